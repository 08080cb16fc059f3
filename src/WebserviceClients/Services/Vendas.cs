/*
 * Six Vendas lookups through RestClient.Chama, each sending only the session id and a route formed
 * from the class and method names. ListaFaturasPadrao returns FaturaPadrao entities,
 * ListaLocaisDeEntrega returns plain strings, and the other four return DTO lists.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Vendas
    {
        /// <summary>
        /// The only call here that returns a domain entity rather than a DTO.
        /// </summary>
        public static List<FaturaPadrao> ListaFaturasPadrao(string sessionId) => RestClient.Chama<List<FaturaPadrao>>(sessionId, "Vendas/ListaFaturasPadrao");
        public static List<InscricaoEstadualDTO> ListaInscricoesEstaduais(string sessionId) => RestClient.Chama<List<InscricaoEstadualDTO>>(sessionId, "Vendas/ListaInscricoesEstaduais");
        public static List<string> ListaLocaisDeEntrega(string sessionId) => RestClient.Chama<List<string>>(sessionId, "Vendas/ListaLocaisDeEntrega");
        public static List<CondutorDTO> ListaCondutores(string sessionId) => RestClient.Chama<List<CondutorDTO>>(sessionId, "Vendas/ListaCondutores");
        public static List<VeiculoDTO> ListaVeiculos(string sessionId) => RestClient.Chama<List<VeiculoDTO>>(sessionId, "Vendas/ListaVeiculos");
        public static List<ProprietarioDeVeiculoDTO> ListaProprietariosDeVeiculos(string sessionId) => RestClient.Chama<List<ProprietarioDeVeiculoDTO>>(sessionId, "Vendas/ListaProprietariosDeVeiculos");
    }
}
