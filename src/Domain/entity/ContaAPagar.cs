/*
 * Declares the ContaAPagar entity as a public class without members.
 */
namespace Domain.entity
{
    public class ContaAPagar
    {
    }
}
