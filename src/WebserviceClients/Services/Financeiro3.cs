/*
 * Four parameterless Financeiro3 lookups, each passing only the session id and a route of class
 * and method name to RestClient.Chama.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Financeiro3
    {
        public static List<MoedaDTO> ListaMoedas(string sessionId) => RestClient.Chama<List<MoedaDTO>>(sessionId, "Financeiro3/ListaMoedas");
        public static List<ParametroDeFolhaDePagamentoDTO> ListaParametrosDeFolhaDePagamento(string sessionId) => RestClient.Chama<List<ParametroDeFolhaDePagamentoDTO>>(sessionId, "Financeiro3/ListaParametrosDeFolhaDePagamento");
        public static List<CategoriaDeClienteFornecedorDTO> ListaCategoriasDeClientesFornecedores(string sessionId) => RestClient.Chama<List<CategoriaDeClienteFornecedorDTO>>(sessionId, "Financeiro3/ListaCategoriasDeClientesFornecedores");
        /// <summary>
        /// Unlike the other three, this returns a single ContratosDeMutuoDTO rather than a list, so
        /// its shape is set by that DTO and not by a list of items.
        /// </summary>
        public static ContratosDeMutuoDTO ListaContratosDeMutuo(string sessionId) => RestClient.Chama<ContratosDeMutuoDTO>(sessionId, "Financeiro3/ListaContratosDeMutuo");
    }
}
