/*
 * Three PlanejamentoAgricola lookups through RestClient.Chama that take only the session id.
 * ListaCulturas returns DTOs, while Talhao and Lavoura come back as entities from Domain.entity.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class PlanejamentoAgricola
    {
        public static List<CulturaDTO> ListaCulturas(string sessionId) => RestClient.Chama<List<CulturaDTO>>(sessionId, "PlanejamentoAgricola/ListaCulturas");
        public static List<Talhao> ListaTalhoes(string sessionId) => RestClient.Chama<List<Talhao>>(sessionId, "PlanejamentoAgricola/ListaTalhoes");
        public static List<Lavoura> ListaLavouras(string sessionId) => RestClient.Chama<List<Lavoura>>(sessionId, "PlanejamentoAgricola/ListaLavouras");
    }
}
