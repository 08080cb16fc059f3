/*
 * Three Servicos lookups through RestClient.Chama, each sending only the session id. The result
 * types differ per call: ContratoDeServicosProxy items, Servico entities and ServicoISSDTO items.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Servicos
    {
        public static List<ContratoDeServicosProxy> ListaContratosAtivos(string sessionId) => RestClient.Chama<List<ContratoDeServicosProxy>>(sessionId, "Servicos/ListaContratosAtivos");
        public static List<Servico> ListaServicos(string sessionId) => RestClient.Chama<List<Servico>>(sessionId, "Servicos/ListaServicos");
        public static List<ServicoISSDTO> ListaServicosISS(string sessionId) => RestClient.Chama<List<ServicoISSDTO>>(sessionId, "Servicos/ListaServicosISS");
    }
}
