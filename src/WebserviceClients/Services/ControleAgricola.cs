/*
 * Fetches the operator list through RestClient.Chama, passing the session id and the route
 * "ControleAgricola/ListaOperadores".
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class ControleAgricola
    {
        public static List<OperadorDTO> ListaOperadores(string sessionId) => RestClient.Chama<List<OperadorDTO>>(sessionId, "ControleAgricola/ListaOperadores");
    }
}
