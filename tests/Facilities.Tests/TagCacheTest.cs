/*
 * Checks the tag cache against data served through the ComServidor base. It covers the shared
 * cache's associated-tag lookup, and shows that a fresh cache forgets a tag once the server's tag
 * list no longer has it and the cache is reloaded.
 */
using Newtonsoft.Json.Linq;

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

        [Fact]
        public void RecargaEsqueceATagQueOServidorRemoveu()
        {
            var cache = new TagCache();
            Assert.NotNull(cache.Consulta(2));
            var tags = JArray.FromObject(Servidor.Base["Administracao/ListaTags"]);
            // Removing the second entry is expected to drop the tag with Id 2, which the
            // assertions below rely on.
            tags.RemoveAt(1);
            try
            {
                Servidor.Grava("Administracao/ListaTags", tags);
                cache.Carrega();
                Assert.Null(cache.Consulta(2));
                Assert.Null(cache.ConsultaTagAssociada("Compras"));
            }
            finally
            {
                // This sits in finally so the server data is restored even when an assertion
                // fails.
                Servidor.Restaura();
            }
        }
    }
}
