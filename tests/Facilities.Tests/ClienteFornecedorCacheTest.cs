/*
 * Checks that the client/supplier cache separates active suppliers from clients, and that supplier
 * 60 is linked by reference to the municipality, accounting account and business unit objects held
 * by their own caches.
 */
namespace Facilities.Tests
{
    public class ClienteFornecedorCacheTest : ComServidor
    {
        [Fact]
        public void FornecedoresAtivosLigamMunicipioContaEUnidade()
        {
            var cache = Cache.ClienteFornecedorCache;
            Assert.Equal(new[] { "Receita Federal" }, cache.FornecedoresAtivos.Select(f => f.Nome));
            Assert.Equal(new[] { "Ana Cliente", "Cooperativa" }, cache.Clientes.Select(f => f.Nome));
            var receita = cache.Consulta(60);
            Assert.Same(Cache.MunicipioCache.Consulta(100), receita.Municipio);
            Assert.Same(Cache.ContaContabilCache.ConsultaContaPorId(13), receita.ContaContabilFornecedor);
            // Supplier 60 is expected to have no client account, so that link stays null.
            Assert.Null(receita.ContaContabilCliente);
            Assert.Same(Cache.UnidadeDeNegocioCache.Consulta(91), receita.UnidadeDeNegocio);
        }
    }
}
