/*
 * Posts an empty argument array to Compras/ListaEspecialidades and returns a plain string list.
 */
using System.Collections.Generic;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Compras
    {
        public static List<string> ListaEspecialidades(string sessionId) => RestClient.Chama<List<string>>(sessionId, "Compras/ListaEspecialidades");
    }
}
