/*
 * Two Racao lookups through RestClient.Chama with the session id; one returns Granja entities
 * shaped by two flags, the other CentroDeCustoDTO items.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Racao
    {
        /// <summary>
        /// Both flags go after the route in parameter order.
        /// </summary>
        public static List<Granja> ListaGranjas(string sessionId, bool apenasAtivas, bool incluiInativas) => RestClient.Chama<List<Granja>>(sessionId, "Racao/ListaGranjas", apenasAtivas, incluiInativas);
        public static List<CentroDeCustoDTO> ListaCentrosDeCustosAtivosRelacionadosAGranjas(string sessionId) => RestClient.Chama<List<CentroDeCustoDTO>>(sessionId, "Racao/ListaCentrosDeCustosAtivosRelacionadosAGranjas");
    }
}
