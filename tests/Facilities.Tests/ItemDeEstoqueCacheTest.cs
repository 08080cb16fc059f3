/*
 * Tests the stock item cache against the shared server data. It covers item links to group and
 * unit instances held by other caches, the lists chosen by item type, clearing, offline loading
 * from a local file, and a reload that keeps instances. Tests that rewrite server files restore
 * them in a finally block, because the static caches and files are shared by later tests.
 */
using System.IO;
using DataTransfer.DTO;
using GRDataLink;
using Newtonsoft.Json.Linq;

namespace Facilities.Tests
{
    public class ItemDeEstoqueCacheTest : ComServidor
    {
        [Fact]
        public void ItensDeEstoqueLigamGrupoEUnidade()
        {
            var soja = Cache.ItemDeEstoqueCache.Consulta(40);
            Assert.Same(Cache.GrupoDeEstoqueCache.Consulta(20), soja.Grupo);
            Assert.Same(Cache.UnidadeDeMedidaCache.Consulta(31), soja.Unidade);
            // Milho shares IdTipo 2 with Soja but is inactive, and it is expected to be absent
            // here and from ProdutosAgricolas.
            Assert.Equal(new[] { "Adubo", "Soja" }, Cache.ItemDeEstoqueCache.Insumos.Select(i => i.Nome));
        }

        [Fact]
        public void TiposSeparamProdutosAgricolasECombustiveis()
        {
            var cache = Cache.ItemDeEstoqueCache;
            Assert.Equal(new[] { "Adubo", "Soja" }, cache.Produtos.Select(i => i.Nome));
            Assert.Equal(new[] { "Soja" }, cache.ProdutosAgricolas.Select(i => i.Nome));
            Assert.Equal(new[] { "Diesel" }, cache.Combustiveis.Select(i => i.Nome));
        }

        [Fact]
        public void LimpaFazAProximaConsultaLerDoServidor()
        {
            // A fresh instance rather than Cache's shared one, so clearing and adding leave other
            // tests' cache untouched.
            var cache = new ItemDeEstoqueCache();
            Assert.NotNull(cache.Consulta(43));
            var itens = JArray.FromObject(Servidor.Base["EstoquesAPI/ItensDeEstoque"]);
            // itens[3] is Milho, so after this write the server knows that item only under Id 44.
            itens[3]["Id"] = 44;
            try
            {
                Servidor.Grava("EstoquesAPI/ItensDeEstoque", itens);
                cache.Limpa();
                // The DTO carries only Id 44, yet the assertion below expects Nome "Milho", which
                // only the rewritten server file holds.
                cache.Adiciona(new ItemDeEstoqueDTO { Id = 44 });

                Assert.Null(cache.Consulta(43));
                Assert.Equal("Milho", cache.Consulta(44).Nome);
            }
            finally
            {
                Servidor.Restaura();
            }
        }

        [Fact]
        public void OfflineOsItensFicamSemGrupoEInsumosNaoFalha()
        {
            _ = Cache.ItemDeEstoqueCache; // builds every cache online before the switch
            // Copies the server item list to the file that the local data link reads from the
            // offline folder.
            Servidor.Grava("offline/ListaItensDeEstoque", Servidor.Base["EstoquesAPI/ItensDeEstoque"]);
            DataLinkProxy.DataLink = new LocalDataLink(Path.Combine(Servidor.Pasta, "offline"));
            try
            {
                var cache = new ItemDeEstoqueCache();
                Assert.Equal(new[] { "Soja" }, cache.ProdutosAgricolas.Select(i => i.Nome));
                Assert.Empty(cache.Insumos);
            }
            finally
            {
                // DataLinkProxy.DataLink is static, so the remote link must be put back before the
                // other tests run.
                DataLinkProxy.DataLink = new RemoteDataLink();
            }
        }

        [Fact]
        public void RecargaMantemAsInstanciasECopiaSoAsAlteradas()
        {
            var cache = Cache.ItemDeEstoqueCache;
            var antes = cache.Itens.ToList();
            var itens = JArray.FromObject(Servidor.Base["EstoquesAPI/ItensDeEstoque"]);
            // Soja gets a new name but keeps TimeStamp {0, 1}, so the reload is expected to keep
            // "Soja".
            itens[0]["Nome"] = "Soja sem versão nova";
            itens[2]["Nome"] = "Diesel S10";
            // Diesel gets the new TimeStamp {0, 9}, so its new name is expected to be copied into
            // the existing item.
            itens[2]["TimeStamp"] = new byte[] { 0, 9 };
            try
            {
                Servidor.Grava("EstoquesAPI/ItensDeEstoque", itens);
                cache.Carrega();

                // The item list must hold the same items in the same order after Carrega.
                Assert.True(antes.SequenceEqual(cache.Itens));
                Assert.Equal("Soja", cache.Consulta(40).Nome);
                Assert.Equal("Diesel S10", cache.Consulta(42).Nome);
                // Diesel's IdUnidade is 32, and its unit must be the unit cache's instance even
                // after the copy.
                Assert.Same(Cache.UnidadeDeMedidaCache.Consulta(32), cache.Consulta(42).Unidade);
                // 9 is the second byte of Diesel's new {0, 9} timestamp.
                Assert.Equal(9, cache.Versao);
            }
            finally
            {
                Servidor.Restaura();
                // Reloads after restoring so the shared cache returns to the base names.
                cache.Carrega();
            }
        }
    }
}
