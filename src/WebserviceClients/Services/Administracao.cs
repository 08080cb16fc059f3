/*
 * Administration lookups, each posting an empty JSON array through RestClient.Chama to a fixed
 * method path with the caller's session id and deserializing the reply into a list. A server error
 * reply surfaces as an Exception holding the body text, so callers see the server's message rather
 * than an HTTP status.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Administracao
    {
        /// <summary>
        /// This lookup yields the Domain.entity TipoDeDocumento type rather than a DTO.
        /// </summary>
        public static List<TipoDeDocumento> ListaTiposDeDocumentos(string sessionId) => RestClient.Chama<List<TipoDeDocumento>>(sessionId, "Administracao/ListaTiposDeDocumentos");
        public static List<UsuarioDTO> ListaUsuarios(string sessionId) => RestClient.Chama<List<UsuarioDTO>>(sessionId, "Administracao/ListaUsuarios");
        public static List<PerfilDTO> ListaPerfis(string sessionId) => RestClient.Chama<List<PerfilDTO>>(sessionId, "Administracao/ListaPerfis");
        public static List<ModeloDeEmailDTO> ListaModelosDeEmail(string sessionId) => RestClient.Chama<List<ModeloDeEmailDTO>>(sessionId, "Administracao/ListaModelosDeEmail");
        public static List<ElementoDeInterfaceDTO> ListaElementosDeInterface(string sessionId) => RestClient.Chama<List<ElementoDeInterfaceDTO>>(sessionId, "Administracao/ListaElementosDeInterface");
        /// <summary>
        /// Feeds ParametroDeSistemaDTO, whose typed getters read Valor leniently.
        /// </summary>
        public static List<ParametroDeSistemaDTO> ListaParametrosDeSistema(string sessionId) => RestClient.Chama<List<ParametroDeSistemaDTO>>(sessionId, "Administracao/ListaParametrosDeSistema");
        public static List<TagDTO> ListaTags(string sessionId) => RestClient.Chama<List<TagDTO>>(sessionId, "Administracao/ListaTags");
    }
}
