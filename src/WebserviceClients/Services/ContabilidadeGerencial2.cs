/*
 * Further accounting lookups through RestClient.Chama that send no arguments: two CFOP list
 * variants and one budget account hierarchy.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class ContabilidadeGerencial2
    {
        public static List<CfopDTO> ListaCfops(string sessionId) => RestClient.Chama<List<CfopDTO>>(sessionId, "ContabilidadeGerencial2/ListaCfops");
        public static List<CfopDTO> ListaCfopsUtilizaveisEmNFSe(string sessionId) => RestClient.Chama<List<CfopDTO>>(sessionId, "ContabilidadeGerencial2/ListaCfopsUtilizaveisEmNFSe");
        /// <summary>
        /// Returns a single object rather than a list, so an empty reply body deserializes to null.
        /// </summary>
        public static HierarquiaDeContasDoBudgetDTO ConsultaHierarquiaDeContasDoBudget(string sessionId) => RestClient.Chama<HierarquiaDeContasDoBudgetDTO>(sessionId, "ContabilidadeGerencial2/ConsultaHierarquiaDeContasDoBudget");
    }
}
