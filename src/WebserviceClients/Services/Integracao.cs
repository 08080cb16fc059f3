/*
 * Fetches RegraDeContabilizacaoDeComprasJMKDTO items through RestClient.Chama, sending the session
 * id and a route matching the method name under Integracao.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class Integracao
    {
        public static List<RegraDeContabilizacaoDeComprasJMKDTO> ListaRegrasDeContabilizacaoDeCompraDORNEVO(string sessionId) => RestClient.Chama<List<RegraDeContabilizacaoDeComprasJMKDTO>>(sessionId, "Integracao/ListaRegrasDeContabilizacaoDeCompraDORNEVO");
    }
}
