/*
 * Wraps five Imobilizado routes on RestClient.Chama, each sending the session id first. Results
 * come as DTOs, domain entities or proxies depending on the call, and two calls send extra
 * arguments after the route.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Imobilizado
    {
        public static List<ItemDeImobilizadoDTO> ListaItensQueConsomemCombustivel(string sessionId) => RestClient.Chama<List<ItemDeImobilizadoDTO>>(sessionId, "Imobilizado/ListaItensQueConsomemCombustivel");
        /// <summary>
        /// The two flags are sent positionally in this order after the route, so swapping them
        /// swaps which one the receiving side reads.
        /// </summary>
        public static List<ItemDeImobilizadoDTO> ListaItensDeImobilizado(string sessionId, bool apenasAtivos, bool incluiBaixados) => RestClient.Chama<List<ItemDeImobilizadoDTO>>(sessionId, "Imobilizado/ListaItensDeImobilizado", apenasAtivos, incluiBaixados);
        public static List<CategoriaDeImobilizado> ListaCategoriasDeImobilizado(string sessionId) => RestClient.Chama<List<CategoriaDeImobilizado>>(sessionId, "Imobilizado/ListaCategoriasDeImobilizado");
        /// <summary>
        /// The filter object is sent whole, and the answer is one ImoveisRuraisDTO, not a list.
        /// </summary>
        public static ImoveisRuraisDTO ListaImoveisRurais(string sessionId, FiltroDeImoveisRuraisDTO filtro) => RestClient.Chama<ImoveisRuraisDTO>(sessionId, "Imobilizado/ListaImoveisRurais", filtro);
        public static List<ItemDeImobilizadoProxy> ListaItensDeImobilizadoProxy(string sessionId) => RestClient.Chama<List<ItemDeImobilizadoProxy>>(sessionId, "Imobilizado/ListaItensDeImobilizadoProxy");
    }
}
