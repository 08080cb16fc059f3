using System.Linq;
using Facilities.Caches;
using Xunit;

namespace Facilities.Tests
{
    public class EmpresaCacheTest
    {
        [Fact]
        public void EmpresasAtivasVemDoServidor()
        {
            Servidor.Grava("AdministracaoAPI/Empresas", new[]
            {
                new { Id = 1, Ativa = true, RazaoSocial = "Fazenda Boa Vista", CnpjApenasNumeros = "11222333000181", CnpjCpf = "11.222.333/0001-81", TimeStamp = new byte[] { 0, 1 } },
                new { Id = 2, Ativa = false, RazaoSocial = "Agro Antiga", CnpjApenasNumeros = "99888777000166", CnpjCpf = "99.888.777/0001-66", TimeStamp = new byte[] { 0, 2 } }
            });

            Assert.Equal(new[] { "Fazenda Boa Vista" }, Cache.EmpresaCache.EmpresasAtivas.Select(e => e.RazaoSocial));
            Assert.Equal(2, Cache.EmpresaCache.Versao);
        }
    }
}
