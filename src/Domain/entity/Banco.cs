/*
 * Declares the Banco entity as a public class without members.
 */
namespace Domain.entity
{
    public class Banco
    {
    }
}
