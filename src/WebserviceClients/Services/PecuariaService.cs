/*
 * Two PecuariaService lookups, each passing only the session id and a route named after the method
 * to RestClient.Chama, and each returning a list of DTOs.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public static class PecuariaService
    {
        public static List<LocalDePecuariaDTO> ListaLocaisDePecuaria(string sessionId) => RestClient.Chama<List<LocalDePecuariaDTO>>(sessionId, "PecuariaService/ListaLocaisDePecuaria");
        public static List<RacaAnimalDTO> ListaRacasAnimais(string sessionId) => RestClient.Chama<List<RacaAnimalDTO>>(sessionId, "PecuariaService/ListaRacasAnimais");
    }
}
