/*
 * Checks that a cache whose load fails can still load later. It points the REST client at a
 * non-existent path, expects every load to throw, restores the address, then expects each cache to
 * load with a positive version.
 */
using WebserviceClients.Rest;

namespace Facilities.Tests
{
    public class FalhaNaCargaTest : ComServidor
    {
        [Fact]
        public void CargaQueFalhaNaoImpedeAsSeguintes()
        {
            var caches = new CacheBase[]
            {
                new EmpresaCache(), new GrupoDeEstoqueCache(), new MoedaCache(), new RegraDeContabilizacaoDeComprasDORNEVOCache(),
                new ParametroDeSistemaCache(), new AnoAgricolaCache(), new UnidadeDeMedidaCache(), new TagCache(), new MunicipioCache(),
                new CategoriaDeClienteFornecedorCache(), new LocalDeArmazenagemCache(), new ClienteFornecedorCache(),
                new ContaContabilCache(), new ContaIRPFCache(), new ModeloDeDocumentoCache()
            };
            var endereco = RestClient.Endereco;
            RestClient.Endereco = endereco + "fora-do-ar/";
            try
            {
                foreach (var cache in caches)
                    Assert.ThrowsAny<Exception>(() => cache.Carrega());
            }
            finally
            {
                // Restored in finally so other tests never run against the broken address, even
                // when an assertion fails.
                RestClient.Endereco = endereco;
            }

            foreach (var cache in caches)
            {
                cache.Carrega();
                Assert.True(cache.Versao > 0, cache.GetType().Name + " não carregou depois da falha");
            }
        }
    }
}
