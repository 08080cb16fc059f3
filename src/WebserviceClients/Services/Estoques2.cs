/*
 * Fetches BalancaProxy items through RestClient.Chama on the Estoques2/ListaBalancas route,
 * sending the caller's session id.
 */
using System.Collections.Generic;
using DataTransfer.Proxy;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Estoques2
    {
        public static List<BalancaProxy> ListaBalancas(string sessionId) => RestClient.Chama<List<BalancaProxy>>(sessionId, "Estoques2/ListaBalancas");
    }
}
