/*
 * Currency 3, which has only a first quote date, is expected to be excluded.
 */
namespace Facilities.Tests
{
    public class MoedaCacheTest : ComServidor
    {
        [Fact]
        public void MoedasAtivasSaoAPadraoEAsCotadas()
        {
            Assert.Equal(new[] { 1, 2 }, Cache.MoedaCache.MoedasAtivas.Select(m => m.Id));
        }
    }
}
