/*
 * Routes four Financeiro calls through RestClient.Chama with the session id; three return lists,
 * while ConsultaLicencaCobranca sends one account id and returns a string.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Financeiro
    {
        /// <summary>
        /// The current-account id is the only argument sent after the route.
        /// </summary>
        public static string ConsultaLicencaCobranca(string sessionId, int idContaCorrente) => RestClient.Chama<string>(sessionId, "Financeiro/ConsultaLicencaCobranca", idContaCorrente);
        public static List<Banco> ListaBancos(string sessionId) => RestClient.Chama<List<Banco>>(sessionId, "Financeiro/ListaBancos");
        public static List<ContaCorrenteDTO> ListaContasCorrentes(string sessionId) => RestClient.Chama<List<ContaCorrenteDTO>>(sessionId, "Financeiro/ListaContasCorrentes");
        public static List<EventoFinanceiro> ListaEventosFinanceiros(string sessionId) => RestClient.Chama<List<EventoFinanceiro>>(sessionId, "Financeiro/ListaEventosFinanceiros");
    }
}
