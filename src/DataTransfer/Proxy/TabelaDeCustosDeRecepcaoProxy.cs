/*
 * Declares TabelaDeCustosDeRecepcaoProxy as a public class without members of its own.
 */
namespace DataTransfer.Proxy
{
    public class TabelaDeCustosDeRecepcaoProxy
    {
    }
}
