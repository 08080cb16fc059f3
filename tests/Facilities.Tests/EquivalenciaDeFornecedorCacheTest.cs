/*
 * Checks supplier equivalence lookups, which the cache reads from the test server by supplier id.
 */
namespace Facilities.Tests
{
    public class EquivalenciaDeFornecedorCacheTest : ComServidor
    {
        [Fact]
        public void ConsultaPelaClasseIgnorandoCaixaEEspacos()
        {
            Servidor.Grava("EstoquesAPI/EquivalenciasFornecedores/ListaEquivalenciasDoFornecedor/60",
                new { Itens = new[] { new { Classe = "Item", Valor = "SC" }, new { Classe = "Unidade", Valor = " sc " } } });
            // The query "Sc " matches the stored " sc " regardless of case and surrounding spaces
            // on either side, and the stored value comes back unchanged; "KG" matches nothing.
            Assert.Equal(" sc ", EquivalenciaDeFornecedorCache.Consulta(60, "Unidade", "Sc ").Valor);
            Assert.Null(EquivalenciaDeFornecedorCache.Consulta(60, "Unidade", "KG"));
        }

        [Fact]
        public void FornecedorSemEquivalenciasNoServidorNaoAchaNada()
        {
            // Supplier 61 has no served data, so the lookup is expected to give null rather than
            // throw.
            Assert.Null(EquivalenciaDeFornecedorCache.Consulta(61, "Unidade", "SC"));
        }
    }
}
