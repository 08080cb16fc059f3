/*
 * Expects only item 70 in ItensAtivos, inactive 71 still found by Id, and null for a null Id.
 */
namespace Facilities.Tests
{
    public class ItemDeImobilizadoCacheTest : ComServidor
    {
        [Fact]
        public void ItensAtivosEConsultaPorId()
        {
            Assert.Equal(new[] { 70 }, Cache.ItemDeImobilizadoCache.ItensAtivos.Select(i => i.Id));
            Assert.False(Cache.ItemDeImobilizadoCache.Consulta(71).Ativo);
            Assert.Null(Cache.ItemDeImobilizadoCache.Consulta(null));
        }
    }
}
