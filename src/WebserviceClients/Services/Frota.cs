/*
 * Fetches TipoDeManutencaoDTO items from the Frota/ListaTiposDeManutencoes route through
 * RestClient.Chama, sending the session id.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Frota
    {
        public static List<TipoDeManutencaoDTO> ListaTiposDeManutencoes(string sessionId) => RestClient.Chama<List<TipoDeManutencaoDTO>>(sessionId, "Frota/ListaTiposDeManutencoes");
    }
}
