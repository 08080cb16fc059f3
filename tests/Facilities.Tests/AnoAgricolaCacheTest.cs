/*
 * Checks the agricultural-year cache against the test server's data: the current year, the active
 * years newest first, lookup by date, and which year becomes current when the system parameter
 * naming it is missing.
 */
using Newtonsoft.Json.Linq;

namespace Facilities.Tests
{
    public class AnoAgricolaCacheTest : ComServidor
    {
        [Fact]
        public void AnoAtualVemDoParametro()
        {
            Assert.Equal("2024/2025", Cache.AnoAgricolaCache.AnoAgricolaAtual.AnoFormatado);
            Assert.Equal(new[] { "2024/2025", "2023/2024" }, Cache.AnoAgricolaCache.AnosAgricolasAtivos.Select(a => a.AnoFormatado));
        }

        [Fact]
        public void ConsultaPorDataAchaOAnoQueAContem()
        {
            // The year with Id 50 is expected to span 30 June 2024; 1 January 2020 lies in no
            // served year, so Consulta gives null.
            Assert.Equal(50, Cache.AnoAgricolaCache.Consulta(new DateTime(2024, 6, 30)).Id);
            Assert.Null(Cache.AnoAgricolaCache.Consulta(new DateTime(2020, 1, 1)));
        }

        [Fact]
        public void SemOParametroDoAnoAtualFicaOAtivoMaisRecente()
        {
            // Removes the first served parameter, which this test expects to be the one naming the
            // current year.
            var parametros = JArray.FromObject(Servidor.Base["Administracao/ListaParametrosDeSistema"]);
            parametros.RemoveAt(0);
            try
            {
                Servidor.Grava("Administracao/ListaParametrosDeSistema", parametros);
                // The parameter cache must be reloaded so the edit takes effect; the finally block
                // restores the served data and reloads again, so later tests see the original
                // parameters.
                Cache.ParametroDeSistemaCache.Carrega();
                Assert.Equal("2024/2025", Cache.AnoAgricolaCache.AnoAgricolaAtual.AnoFormatado);
            }
            finally
            {
                Servidor.Restaura();
                Cache.ParametroDeSistemaCache.Carrega();
            }
        }
    }
}
