/*
 * Tests the purchase accounting rule cache keyed by client Id. It expects a hit for 62, none for
 * 61 or null, and a reload that drops client 60 once the server no longer lists it.
 */
using Newtonsoft.Json.Linq;

namespace Facilities.Tests
{
    public class RegraDeContabilizacaoDORNEVOCacheTest : ComServidor
    {
        [Fact]
        public void RegraConsultadaPeloCliente()
        {
            var cache = Cache.RegraDeContabilizacaoDORNEVOCache;
            Assert.Equal(62, cache.Consulta(62).IdCliente);
            Assert.Null(cache.Consulta(61));
            Assert.Null(cache.Consulta(null));
        }

        [Fact]
        public void RecargaEsqueceARegraQueOServidorRemoveu()
        {
            // A separate instance, so the reload leaves the shared cache unchanged.
            var cache = new RegraDeContabilizacaoDeComprasDORNEVOCache();
            Assert.NotNull(cache.Consulta(60));
            var regras = JArray.FromObject(Servidor.Base["Integracao/ListaRegrasDeContabilizacaoDeCompraDORNEVO"]);
            // Index 1 is the rule for client 60.
            regras.RemoveAt(1);
            try
            {
                Servidor.Grava("Integracao/ListaRegrasDeContabilizacaoDeCompraDORNEVO", regras);
                cache.Carrega();
                Assert.Null(cache.Consulta(60));
            }
            finally
            {
                Servidor.Restaura();
            }
        }
    }
}
