/*
 * Checks that the unit-of-measure cache links units to their basic unit, and that it filters units
 * by active state and by compatibility with an item.
 */
namespace Facilities.Tests
{
    public class UnidadeDeMedidaCacheTest : ComServidor
    {
        [Fact]
        public void UnidadesLigamAUnidadeBasica()
        {
            var cache = Cache.UnidadeDeMedidaCache;
            // The padded lowercase " sc" must still find the unit whose basic unit is the one with
            // id 30.
            Assert.Same(cache.Consulta(30), cache.Consulta(" sc").UnidadeBasica);
            Assert.Equal(new[] { "KG", "SC" }, cache.UnidadesAtivas.Select(u => u.Abreviatura));
            Assert.Equal(new[] { "SC" }, cache.UnidadesAtivasCompativeis(Cache.ItemDeEstoqueCache.Consulta(40)).Select(u => u.Abreviatura));
        }
    }
}
