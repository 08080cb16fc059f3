/*
 * Management-accounting lookups through RestClient.Chama, each posting to a fixed method path with
 * the caller's session id; only ListaCentrosDeCustosDaOrigem sends an argument, the others post an
 * empty array.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class ContabilidadeGerencial
    {
        /// <summary>
        /// Near-twin names: this path yields GrauDeContaContabil entities, while
        /// ListaGrausDeContasContabeis below calls a different path and yields DTOs.
        /// </summary>
        public static List<GrauDeContaContabil> ListaGrausDeContaContabil(string sessionId) => RestClient.Chama<List<GrauDeContaContabil>>(sessionId, "ContabilidadeGerencial/ListaGrausDeContaContabil");
        public static List<GrauDeContaContabilDTO> ListaGrausDeContasContabeis(string sessionId) => RestClient.Chama<List<GrauDeContaContabilDTO>>(sessionId, "ContabilidadeGerencial/ListaGrausDeContasContabeis");
        /// <summary>
        /// Likewise this path yields CentroDeCusto entities, while the next three return
        /// CentroDeCustoDTO from their own paths.
        /// </summary>
        public static List<CentroDeCusto> ListaCentrosDeCustos(string sessionId) => RestClient.Chama<List<CentroDeCusto>>(sessionId, "ContabilidadeGerencial/ListaCentrosDeCustos");
        public static List<CentroDeCustoDTO> ListaCentrosDeCustosDTO(string sessionId) => RestClient.Chama<List<CentroDeCustoDTO>>(sessionId, "ContabilidadeGerencial/ListaCentrosDeCustosDTO");
        public static List<CentroDeCustoDTO> ListaCentrosDeCustosAtivos(string sessionId) => RestClient.Chama<List<CentroDeCustoDTO>>(sessionId, "ContabilidadeGerencial/ListaCentrosDeCustosAtivos");
        /// <summary>
        /// origem travels as a one-element JSON array, so "X" posts ["X"] and null posts [null].
        /// </summary>
        public static List<CentroDeCustoDTO> ListaCentrosDeCustosDaOrigem(string sessionId, string origem) => RestClient.Chama<List<CentroDeCustoDTO>>(sessionId, "ContabilidadeGerencial/ListaCentrosDeCustosDaOrigem", origem);
        public static List<UnidadeDeNegocioDTO> ListaUnidadesDeNegocio(string sessionId) => RestClient.Chama<List<UnidadeDeNegocioDTO>>(sessionId, "ContabilidadeGerencial/ListaUnidadesDeNegocio");
    }
}
