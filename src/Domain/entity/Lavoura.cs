/*
 * Declares the Lavoura entity as a public class without members.
 */
namespace Domain.entity
{
    public class Lavoura
    {
    }
}
