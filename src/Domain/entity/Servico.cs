/*
 * Declares the Servico entity as a public class without members.
 */
namespace Domain.entity
{
    public class Servico
    {
    }
}
