/*
 * Two Servicos2 lookups through RestClient.Chama with the session id: ListaObrigacoes returns
 * Obrigacao entities, ListaTiposDeObrigacoes returns plain strings.
 */
using System.Collections.Generic;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Servicos2
    {
        public static List<Obrigacao> ListaObrigacoes(string sessionId) => RestClient.Chama<List<Obrigacao>>(sessionId, "Servicos2/ListaObrigacoes");
        public static List<string> ListaTiposDeObrigacoes(string sessionId) => RestClient.Chama<List<string>>(sessionId, "Servicos2/ListaTiposDeObrigacoes");
    }
}
