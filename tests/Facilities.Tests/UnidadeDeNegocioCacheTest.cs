/*
 * Checks how the business-unit cache splits units into parent units and child units, and how each
 * active list narrows its group.
 */
namespace Facilities.Tests
{
    public class UnidadeDeNegocioCacheTest : ComServidor
    {
        [Fact]
        public void MaesEFilhasPelaUnidadeMae()
        {
            var cache = Cache.UnidadeDeNegocioCache;
            Assert.Equal(new[] { "Antiga", "Matriz" }, cache.UnidadesMaes.Select(u => u.Nome));
            // "Antiga" drops out of this list, so it is an inactive parent.
            Assert.Equal(new[] { "Matriz" }, cache.UnidadesMaesAtivas.Select(u => u.Nome));
            Assert.Equal(new[] { "Filial Norte", "Filial Sul" }, cache.UnidadesFilhas.Select(u => u.Nome));
            Assert.Equal(new[] { "Filial Norte" }, cache.UnidadesFilhasAtivas.Select(u => u.Nome));
        }
    }
}
