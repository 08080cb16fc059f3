namespace Facilities.Tests
{
    public class ContaContabilCacheTest : ComServidor
    {
        [Fact]
        public void MaiorGrauDefineAnaliticasEContasDoDRE()
        {
            var cache = Cache.ContaContabilCache;
            Assert.Equal(2, cache.MaiorGrau);
            Assert.Equal(new[] { 13, 11, 12 }, cache.ContasAnaliticas.Select(c => c.Id));
            Assert.Equal(new[] { 11, 12 }, cache.ContasDoDRE.Select(c => c.Id));
            Assert.Equal(2, cache.MaiorSequenciaClassificacao(cache.ConsultaContaPorId(10)));
        }

        [Fact]
        public void ConsultaContaPorCodigoReduzido()
        {
            Assert.Equal(12, Cache.ContaContabilCache.ConsultaContaPorCodigo(302).Id);
            Assert.Null(Cache.ContaContabilCache.ConsultaContaPorCodigo(999));
        }
    }
}
