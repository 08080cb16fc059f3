/*
 * Expects stock group 20 to reuse the account cache's instance for account 13 and to resolve
 * budget account 12 (code 302) though it is inactive, with no cost account, while inactive group
 * 21 stays out of GruposAtivos.
 */
namespace Facilities.Tests
{
    public class GrupoDeEstoqueCacheTest : ComServidor
    {
        [Fact]
        public void GruposLigamAsContasContabeis()
        {
            var sementes = Cache.GrupoDeEstoqueCache.Consulta(20);
            Assert.Same(Cache.ContaContabilCache.ConsultaContaPorId(13), sementes.ContaDeEstoque);
            Assert.Equal(302, sementes.ContaDeOrcamento.CodigoReduzido);
            Assert.Null(sementes.ContaDeCustoDespesa);
            Assert.Equal(new[] { "Sementes" }, Cache.GrupoDeEstoqueCache.GruposAtivos.Select(g => g.Nome));
        }
    }
}
