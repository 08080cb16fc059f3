/*
 * Three Graos lookups through RestClient.Chama, each sending just the session id; two return DTO
 * lists and ListaLocaisDeDestinoDosRomaneios returns plain strings.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Graos
    {
        /// <summary>
        /// The route keeps the DTO suffix of the method name.
        /// </summary>
        public static List<TabelaDeClassificacaoDeGraosDTO> ListaTabelasDeClassificacaoDTO(string sessionId) => RestClient.Chama<List<TabelaDeClassificacaoDeGraosDTO>>(sessionId, "Graos/ListaTabelasDeClassificacaoDTO");
        public static List<MotoristaDTO> ListaMotoristas(string sessionId) => RestClient.Chama<List<MotoristaDTO>>(sessionId, "Graos/ListaMotoristas");
        public static List<string> ListaLocaisDeDestinoDosRomaneios(string sessionId) => RestClient.Chama<List<string>>(sessionId, "Graos/ListaLocaisDeDestinoDosRomaneios");
    }
}
