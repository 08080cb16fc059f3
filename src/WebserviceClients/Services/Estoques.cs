/*
 * Two lookups through RestClient.Chama, each sending only the session id and a route built as
 * class name slash method name, and returning typed results.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Estoques
    {
        public static List<string> ListaNomesDeRequisitantes(string sessionId) => RestClient.Chama<List<string>>(sessionId, "Estoques/ListaNomesDeRequisitantes");
        public static List<LocalDeArmazenagemDTO> ListaLocaisDeArmazenagem(string sessionId) => RestClient.Chama<List<LocalDeArmazenagemDTO>>(sessionId, "Estoques/ListaLocaisDeArmazenagem");
    }
}
