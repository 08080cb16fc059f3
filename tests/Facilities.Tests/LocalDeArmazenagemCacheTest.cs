/*
 * Tests the storage location cache online and offline, with the session user Id 7 set in Servidor.
 * Offline, the permitted list is read from a local file and the full list throws.
 */
using System.IO;
using GRDataLink;

namespace Facilities.Tests
{
    public class LocalDeArmazenagemCacheTest : ComServidor
    {
        [Fact]
        public void LocaisSaoOsDeEmpresasEPermitidosOsDoUsuario()
        {
            // Location 82 belongs to company 99, which the companies list lacks, so only 80 and 81
            // appear, sorted by name.
            Assert.Equal(new[] { "Armazém A", "Silo B" }, Cache.LocalDeArmazenagemCache.Locais.Select(l => l.Nome));
            // Of those two, only Silo B lists user 7 as authorised.
            Assert.Equal(new[] { "Silo B" }, Cache.LocalDeArmazenagemCache.LocaisPermitidos.Select(l => l.Nome));
        }

        [Fact]
        public void OfflineLePermitidosDoArquivoERecusaLocais()
        {
            var cache = Cache.LocalDeArmazenagemCache; // builds every cache online before the switch
            Servidor.Grava("offline/ListaLocaisDeArmazenagemPermitidos", new[] { new { Id = 83, Nome = "Silo local" } });
            DataLinkProxy.DataLink = new LocalDataLink(Path.Combine(Servidor.Pasta, "offline"));
            try
            {
                Assert.Equal(new[] { "Silo local" }, cache.LocaisPermitidos.Select(l => l.Nome));
                // Reading Locais offline is expected to throw an Exception with exactly this
                // message.
                Assert.Equal("Operação não permitida em modo offline!", Assert.Throws<Exception>(() => cache.Locais).Message);
            }
            finally
            {
                DataLinkProxy.DataLink = new RemoteDataLink();
            }
        }
    }
}
