/*
 * Declares the ContaAReceber entity as a public class without members.
 */
namespace Domain.entity
{
    public class ContaAReceber
    {
    }
}
