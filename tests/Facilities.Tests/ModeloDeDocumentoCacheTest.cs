/*
 * NF models come back sorted by name, Alfa before Zeta, though the server sends Zeta first;
 * RECIBO's Beta is excluded.
 */
namespace Facilities.Tests
{
    public class ModeloDeDocumentoCacheTest : ComServidor
    {
        [Fact]
        public void ListaPorTipoOrdenadaPeloNome()
        {
            Assert.Equal(new[] { "Alfa", "Zeta" }, Cache.ModeloDeDocumentoCache.Lista("NF").Select(m => m.Nome));
        }
    }
}
