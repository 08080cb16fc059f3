/*
 * Checks the accounting-account cache: the highest level and the analytic and DRE accounts derived
 * from it, lookups by id and by short code, and that Reinicia clears what was loaded.
 */
using DataTransfer.DTO;
using Newtonsoft.Json.Linq;

namespace Facilities.Tests
{
    public class ContaContabilCacheTest : ComServidor
    {
        [Fact]
        public void MaiorGrauDefineAnaliticasEContasDoDRE()
        {
            var cache = Cache.ContaContabilCache;
            Assert.Equal(2, cache.MaiorGrau);
            // At highest level 2 the analytic accounts are expected in the order 13, 11, 12, and
            // the DRE accounts are the subset 11 and 12.
            Assert.Equal(new[] { 13, 11, 12 }, cache.ContasAnaliticas.Select(c => c.Id));
            Assert.Equal(new[] { 11, 12 }, cache.ContasDoDRE.Select(c => c.Id));
            // The highest classification sequence under account 10 is expected to be 2.
            Assert.Equal(2, cache.MaiorSequenciaClassificacao(cache.ConsultaContaPorId(10)));
        }

        [Fact]
        public void ConsultaContaPorCodigoReduzido()
        {
            Assert.Equal(12, Cache.ContaContabilCache.ConsultaContaPorCodigo(302).Id);
            Assert.Null(Cache.ContaContabilCache.ConsultaContaPorCodigo(999));
        }

        [Fact]
        public void ReiniciaFazAProximaConsultaLerDoServidor()
        {
            // Works on its own instance, so resetting it leaves the shared
            // Cache.ContaContabilCache untouched.
            var cache = new ContaContabilCache();
            Assert.NotNull(cache.ConsultaContaPorCodigo(101));
            var contas = JArray.FromObject(Servidor.Base["ContabilidadeGerencialAPI/ContasContabeis"]);
            // Changes the fourth served account to id 14 with short code 102; the assertions below
            // expect that id 13 and code 101 then disappear.
            contas[3]["Id"] = 14;
            contas[3]["CodigoReduzido"] = 102;
            try
            {
                Servidor.Grava("ContabilidadeGerencialAPI/ContasContabeis", contas);
                // After Reinicia the old accounts are gone: ids 13 and 101 are no longer found,
                // and code 102 finds the account added after the reset.
                cache.Reinicia();
                cache.AdicionaConta(new ContaContabilDTO { Id = 14, CodigoReduzido = 102 });

                Assert.Null(cache.ConsultaContaPorId(13));
                Assert.Null(cache.ConsultaContaPorCodigo(101));
                Assert.Equal(14, cache.ConsultaContaPorCodigo(102).Id);
            }
            finally
            {
                Servidor.Restaura();
            }
        }
    }
}
