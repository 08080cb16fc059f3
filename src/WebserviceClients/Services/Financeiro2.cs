/*
 * Fetches ContaDeAdiantamentoDTO items through RestClient.Chama on the
 * Financeiro2/ListaContasDeAdiantamento route, sending the caller's session id.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Financeiro2
    {
        public static List<ContaDeAdiantamentoDTO> ListaContasDeAdiantamento(string sessionId) => RestClient.Chama<List<ContaDeAdiantamentoDTO>>(sessionId, "Financeiro2/ListaContasDeAdiantamento");
    }
}
