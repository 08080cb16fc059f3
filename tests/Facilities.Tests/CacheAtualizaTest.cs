/*
 * Checks that Cache.Atualiza compares each cache's version with the server's cache-info list and
 * reloads only the caches whose version differs. The company cache keeps its version while the
 * currency cache is given version plus one, and the served data of both is then changed. Only the
 * currency cache is expected to reload.
 */
using Newtonsoft.Json.Linq;

namespace Facilities.Tests
{
    public class CacheAtualizaTest : ComServidor
    {
        [Fact]
        public void RecarregaSoOsCachesComOutraVersaoNoServidor()
        {
            var empresas = Cache.EmpresaCache;
            var moedas = Cache.MoedaCache;
            Assert.NotEmpty(empresas.Empresas);
            Assert.NotEmpty(moedas.Moedas);
            Servidor.Grava("Ferramentas/ListaCacheInfos", new[] { new { Nome = "EmpresaCache", Versao = empresas.Versao }, new { Nome = "MoedaCache", Versao = moedas.Versao + 1 } });
            var novasEmpresas = JArray.FromObject(Servidor.Base["AdministracaoAPI/Empresas"]);
            // Marking the second company active would give two active companies if the company
            // cache reloaded; Assert.Single below therefore proves it did not.
            novasEmpresas[1]["Ativa"] = true;
            novasEmpresas[1]["TimeStamp"] = new byte[] { 1, 0 };
            var novasMoedas = JArray.FromObject(Servidor.Base["Financeiro3/ListaMoedas"]);
            novasMoedas[2]["TimeStamp"] = new byte[] { 1, 0 };
            try
            {
                Servidor.Grava("AdministracaoAPI/Empresas", novasEmpresas);
                Servidor.Grava("Financeiro3/ListaMoedas", novasMoedas);
                // After this call the currency cache is expected at version 256 and the company
                // cache still at 2.
                Cache.Atualiza(new List<CacheBase> { empresas, moedas });

                Assert.Equal(256, moedas.Versao);
                Assert.Equal(2, empresas.Versao);
                Assert.Single(empresas.EmpresasAtivas);
            }
            finally
            {
                // Restores the served data and reloads both caches, because Atualiza changed the
                // shared instances.
                Servidor.Restaura();
                empresas.Carrega();
                moedas.Carrega();
            }
        }
    }
}
