/*
 * Fetches ContaIRPFDTO items through RestClient.Chama on IRPFService/ListaContasIRPF, sending only
 * the session id.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class IRPFService
    {
        public static List<ContaIRPFDTO> ListaContasIRPF(string sessionId) => RestClient.Chama<List<ContaIRPFDTO>>(sessionId, "IRPFService/ListaContasIRPF");
    }
}
