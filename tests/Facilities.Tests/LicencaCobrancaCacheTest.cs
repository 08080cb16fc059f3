/*
 * The first read of account 5's license is cached: after the server value changes, Consulta still
 * returns "LIC-5".
 */
namespace Facilities.Tests
{
    public class LicencaCobrancaCacheTest : ComServidor
    {
        [Fact]
        public void LicencaVemPelaContaEFicaEmCache()
        {
            Servidor.Grava("Financeiro/ConsultaLicencaCobranca/5", "LIC-5");
            Assert.Equal("LIC-5", LicencaCobrancaCache.Consulta(5));
            Servidor.Grava("Financeiro/ConsultaLicencaCobranca/5", "LIC-NOVA");
            Assert.Equal("LIC-5", LicencaCobrancaCache.Consulta(5));
        }
    }
}
