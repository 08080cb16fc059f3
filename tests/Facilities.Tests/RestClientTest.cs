/*
 * A route the test server lacks is expected to throw an Exception whose message names the route.
 */
using WebserviceClients.Rest;

namespace Facilities.Tests
{
    public class RestClientTest : ComServidor
    {
        [Fact]
        public void ErroDoServidorViraExceptionComAMensagemDele()
        {
            var erro = Assert.Throws<Exception>(() => RestClient.Get<List<int>>("FinanceiroAPI/Inexistente"));
            Assert.Equal("Recurso não encontrado no servidor: FinanceiroAPI/Inexistente", erro.Message);
        }
    }
}
