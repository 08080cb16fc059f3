/*
 * Checks code extraction from texts such as "123 - Soja": the leading number, or a default when
 * there is none, and the dotted ISS service code.
 */
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class ExtratorDeCodigosTest
    {
        private readonly ExtratorDeCodigos extrator = new ExtratorDeCodigos();

        [Fact]
        public void ExtraiOCodigoDoInicioDoTexto()
        {
            Assert.Equal(123, extrator.ExtraiCodigo("123 - Soja"));
            Assert.Equal(123, extrator.ExtraiCodigo("123 - Soja", 9));
        }

        [Fact]
        public void TextoSemCodigoDaZeroOuODefault()
        {
            Assert.Equal(0, extrator.ExtraiCodigo("Soja"));
            Assert.Equal(9, extrator.ExtraiCodigo("Soja", 9));
            // A leading 0 counts as no code, so the default 9 is returned.
            Assert.Equal(9, extrator.ExtraiCodigo("0 - Nenhum", 9));
        }

        [Fact]
        public void ExtraiCodigoDeServicoISS()
        {
            Assert.Equal("01.07", extrator.ExtraiCodigoDeServicoISS("01.07 - Suporte"));
            // Text without the dotted form gives null.
            Assert.Null(extrator.ExtraiCodigoDeServicoISS("0107"));
        }
    }
}
