/*
 * Expects the patrimony accounts to be classifications 1.1 and 2.1 and the result accounts 3 and
 * 3.1, chosen by how each classification begins.
 */
namespace Facilities.Tests
{
    public class ContaIRPFCacheTest : ComServidor
    {
        [Fact]
        public void PatrimonioEResultadoPeloInicioDaClassificacao()
        {
            Assert.Equal(new[] { "1.1", "2.1" }, Cache.ContaIRPFCache.ContasDePatrimonio.Select(c => c.Classificacao));
            Assert.Equal(new[] { "3", "3.1" }, Cache.ContaIRPFCache.ContasDeResultado.Select(c => c.Classificacao));
        }
    }
}
