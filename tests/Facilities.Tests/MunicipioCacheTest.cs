/*
 * Expects municipalities sorted by name and state, and the lookup by IBGE code to find Id 100.
 */
namespace Facilities.Tests
{
    public class MunicipioCacheTest : ComServidor
    {
        [Fact]
        public void MunicipiosOrdenadosEConsultaPeloIBGE()
        {
            Assert.Equal(new[] { "Rio Verde - GO", "Sorriso - MT" }, Cache.MunicipioCache.Municipios.Select(m => m.NomeESiglaDoEstado));
            Assert.Equal(100, Cache.MunicipioCache.ConsultaPeloCodigoDoIBGE("5107925").Id);
        }
    }
}
