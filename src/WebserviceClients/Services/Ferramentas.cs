/*
 * Wraps four Ferramentas routes on RestClient.Chama: cache infos looked up by names, column
 * preferences read or saved per screen, and document templates. Every call sends the session id
 * first.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Ferramentas
    {
        /// <summary>
        /// The names array is cast to object so it goes as one argument value rather than being
        /// turned into an object array of its elements.
        /// </summary>
        public static List<CacheInfoDTO> ListaCacheInfos(string sessionId, string[] nomes) => RestClient.Chama<List<CacheInfoDTO>>(sessionId, "Ferramentas/ListaCacheInfos", (object)nomes);
        public static List<PreferenciaDeColuna> ListaPreferenciasDeColunas(string sessionId, string nomeDaTela) => RestClient.Chama<List<PreferenciaDeColuna>>(sessionId, "Ferramentas/ListaPreferenciasDeColunas", nomeDaTela);
        /// <summary>
        /// Returns whatever list the save route answers with.
        /// </summary>
        public static List<PreferenciaDeColuna> SalvaPreferenciasDeColunas(string sessionId, PreferenciaDeColuna[] preferencias) => RestClient.Chama<List<PreferenciaDeColuna>>(sessionId, "Ferramentas/SalvaPreferenciasDeColunas", (object)preferencias);
        public static List<ModeloDeDocumentoDTO> ListaModelosDeDocumentos(string sessionId) => RestClient.Chama<List<ModeloDeDocumentoDTO>>(sessionId, "Ferramentas/ListaModelosDeDocumentos");
    }
}
