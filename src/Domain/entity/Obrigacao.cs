/*
 * Declares the Obrigacao entity as a public class without members.
 */
namespace Domain.entity
{
    public class Obrigacao
    {
    }
}
