/*
 * Declares BalancaProxy as a public class without members of its own.
 */
namespace DataTransfer.Proxy
{
    public class BalancaProxy
    {
    }
}
