namespace Facilities.Tests
{
    public class TagCacheTest : ComServidor
    {
        [Fact]
        public void TagAssociadaEhAQueAAssociacaoAponta()
        {
            Assert.Equal(2, Cache.TagCache.ConsultaTagAssociada("Compras").Id);
            Assert.Null(Cache.TagCache.ConsultaTagAssociada("Vendas"));
        }
    }
}
