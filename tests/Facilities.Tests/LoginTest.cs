/*
 * Tests Login's preference helpers and its access check. Values written with SetPreferencia come
 * back through the matching typed getter, and writing a key twice keeps one entry. Access is
 * granted through a permitted descendant element.
 */
using DataTransfer.DTO;
using Facilities.classes;

namespace Facilities.Tests
{
    public class LoginTest : ComServidor
    {
        [Fact]
        public void PreferenciasTipadasVoltamComoForamGravadas()
        {
            // Starts from an empty static list so values from other tests cannot leak in.
            Login.Preferencias = new List<PreferenciaDeUsuarioDTO>();
            var corte = new DateTime(2024, 3, 5, 14, 30, 15);
            Login.SetPreferencia("linhas", 25);
            Login.SetPreferencia("resumo", true);
            Login.SetPreferencia("corte", corte);
            // The order 3, 1, 2 must come back unchanged, so the list is not sorted when stored.
            Login.SetPreferencia("safras", new List<int> { 3, 1, 2 });

            Assert.Equal(25, Login.GetPreferenciaAsInt("linhas", 0));
            Assert.True(Login.GetPreferenciaAsBool("resumo", false));
            Assert.Equal(corte, Login.GetPreferenciaAsDateTime("corte", DateTime.MinValue));
            Assert.Equal(new[] { 3, 1, 2 }, Login.GetPreferenciaAsIntList("safras"));
            // "taxa" was never set, so the given default comes back.
            Assert.Equal(2.5m, Login.GetPreferenciaAsDecimal("taxa", 2.5m));
            // 7 is the session user Id set by Servidor's static constructor.
            Assert.Equal(7, Login.Preferencias[0].IdUsuario);
        }

        [Fact]
        public void IntNuloGravadoComoZeroVoltaODefault()
        {
            Login.Preferencias = new List<PreferenciaDeUsuarioDTO>();
            Login.SetPreferencia("filtro", 4);
            // Rewrites the same key rather than adding one (Assert.Single below), and reading it
            // gives the default 9, not the earlier 4.
            Login.SetPreferencia("filtro", (int?)null);
            Assert.Equal(9, Login.GetPreferenciaAsInt("filtro", (int?)9));
            Assert.Single(Login.Preferencias);
        }

        [Fact]
        public void PodeAcessarPorUmDescendentePermitido()
        {
            // Only element 3 is permitted. The interface elements data chains 1 to 2 to 3, and 4
            // has only child 5, so 1 is reachable through 3 and 4 is not.
            Login.Permissoes = new Dictionary<int, PermissaoPorFuncionalidadeDTO> { [3] = new PermissaoPorFuncionalidadeDTO() };
            try
            {
                Assert.True(Login.PodeAcessar(1));
                Assert.False(Login.PodeAcessar(4));
            }
            finally
            {
                // Permissoes is static, so it is cleared for the other tests.
                Login.Permissoes = null;
            }
        }
    }
}
