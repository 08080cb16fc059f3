/*
 * Checks the lists that CacheLocal reads from the test server, the filtered lists it derives from
 * them, the joins it makes between them, and that a list the server does not have comes back
 * empty.
 */
namespace Facilities.Tests
{
    public class CacheLocalTest : ComServidor
    {
        [Fact]
        public void ListasVemDoServidor()
        {
            Assert.Equal(2, CacheLocal.Bancos.Count);
            Assert.Equal(new[] { "Ana", "Bruno" }, CacheLocal.Usuarios.Select(u => u.Nome));
        }

        [Fact]
        public void FiltrosDerivadosDasListas()
        {
            Assert.Equal(new[] { "Juros", "Venda" }, CacheLocal.EventosFinanceirosDeEntrada.Select(e => e.Nome));
            // Only one permitted current account is expected, and it authorizes users 7 and 8.
            Assert.Equal(new[] { 7, 8 }, Assert.Single(CacheLocal.ContasCorrentesPermitidas).IdsUsuariosAutorizados);
        }

        [Fact]
        public void ContratosAtivosTrazemClienteEUnidade()
        {
            // Each active contract is expected to carry its client's name and its business unit's
            // name.
            Assert.Equal(new[] { "C1 Receita Federal Matriz", "C2 Ana Cliente Filial Norte" },
                CacheLocal.ContratosDeServicosAtivos.Select(c => $"{c.CodigoOuNumeroDoContrato} {c.NomeDoCliente} {c.NomeDaUnidadeDeNegocio}"));
        }

        [Fact]
        public void ListaQueOServidorNaoTemViraListaVazia()
        {
            // The server has no data for this list, so an empty list is expected rather than null
            // or an exception.
            Assert.Empty(CacheLocal.CategoriasDeFinanciamento);
        }

        [Fact]
        public void ContratosDeMutuoLigadosAsSuasEmpresas()
        {
            // Serves two mutual contracts: one points at company 2, which is served, and one at
            // company 9, which is not. The first is expected to link to "Agro Antiga" and the
            // second to have a null Empresa.
            Servidor.Grava("Financeiro3/ListaContratosDeMutuo", new
            {
                Contratos = new[] { new { IdEmpresa = 2 }, new { IdEmpresa = 9 } },
                Empresas = new[] { new { Id = 2, RazaoSocial = "Agro Antiga" } }
            });

            Assert.Equal(new[] { "Agro Antiga", null }, CacheLocal.ContratosDeMutuo.Select(c => c.Empresa?.RazaoSocial));
        }
    }
}
