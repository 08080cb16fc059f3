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
    }
}
