/*
 * Declares the Talhao entity as a public class without members.
 */
namespace Domain.entity
{
    public class Talhao
    {
    }
}
