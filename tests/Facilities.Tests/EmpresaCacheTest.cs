/*
 * Expects only Fazenda Boa Vista to be active, at version 2. The CNPJ lookup ignores the mask and
 * the trailing space and finds the inactive company 2, which the list of active companies by CNPJ
 * leaves out.
 */
namespace Facilities.Tests
{
    public class EmpresaCacheTest : ComServidor
    {
        [Fact]
        public void EmpresasAtivasVemDoServidor()
        {
            Assert.Equal(new[] { "Fazenda Boa Vista" }, Cache.EmpresaCache.EmpresasAtivas.Select(e => e.RazaoSocial));
            Assert.Equal(2, Cache.EmpresaCache.Versao);
        }

        [Fact]
        public void ConsultaPeloCnpjIgnoraAMascaraEAListaDeAtivasNao()
        {
            Assert.Equal(2, Cache.EmpresaCache.ConsultaEmpresaPeloCnpjCpf("99.888.777/0001-66 ").Id);
            Assert.Empty(Cache.EmpresaCache.ListaEmpresasAtivasPeloCnpjCpf("99.888.777/0001-66"));
        }
    }
}
