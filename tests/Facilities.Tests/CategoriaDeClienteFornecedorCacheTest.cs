/*
 * Expects Consulta(2) to return the very object at index 1 of Categorias, null for the unknown id
 * 3, and version 2.
 */
namespace Facilities.Tests
{
    public class CategoriaDeClienteFornecedorCacheTest : ComServidor
    {
        [Fact]
        public void CategoriasConsultadasPeloId()
        {
            var cache = Cache.CategoriaDeClienteFornecedorCache;
            Assert.Same(cache.Categorias[1], cache.Consulta(2));
            Assert.Null(cache.Consulta(3));
            Assert.Equal(2, cache.Versao);
        }
    }
}
