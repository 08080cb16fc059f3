/*
 * Tests FormatadorDeCheque.FormataPadraoSicredi on a cheque for 1234.5 dated 5 March 2024. It
 * checks the fixed-column layout and how the amount in words is split over two lines. The result
 * is split on Environment.NewLine so each line can be compared.
 */
using System;
using System.Globalization;
using System.Threading;
using DataTransfer.DTO;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class FormatadorDeChequeTest : IDisposable
    {
        private readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;

        public FormatadorDeChequeTest()
        {
            // pt-BR makes the amount print as "1.234,50".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = cultura;
        }

        public static ChequeDTO Cheque(string valorPorExtenso)
        {
            return new ChequeDTO
            {
                Valor = 1234.5m,
                ValorPorExtenso = valorPorExtenso,
                NomeDoFavorecido = "Cooperativa Agrícola Sul",
                Localidade = "Passo Fundo",
                MesPorExtenso = "março",
                DataDeEmissao = new DateTime(2024, 3, 5)
            };
        }

        private static string[] linhas(string cheque)
        {
            return cheque.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        }

        [Fact]
        public void FormataNoPadraoSicredi()
        {
            var cheque = new FormatadorDeCheque().FormataPadraoSicredi(Cheque("mil reais"));

            // The amount is in parentheses after 50 spaces. The words start after 8 spaces and are
            // padded with asterisks to 66 characters (8 + 10 + 48). The third line is 2 spaces
            // plus 56 asterisks, 58 in all. Then come the payee, the place and date after 27
            // spaces, and eight empty lines.
            var esperado = new[]
            {
                new string(' ', 50) + "(1.234,50)",
                new string(' ', 8) + "mil reais " + new string('*', 48),
                "  " + new string('*', 56),
                "  Cooperativa Agrícola Sul",
                "  " + new string(' ', 27) + "Passo Fundo, 05   março         2024",
                "", "", "", "", "", "", "", ""
            };
            Assert.Equal(esperado, linhas(cheque));
        }

        [Fact]
        public void ValorPorExtensoLongoContinuaNaSegundaLinha()
        {
            var extenso = "um milhão duzentos e trinta e quatro mil quinhentos e sessenta e sete reais e oitenta centavos";

            var cheque = linhas(new FormatadorDeCheque().FormataPadraoSicredi(Cheque(extenso)));

            // Line two breaks at a word boundary: 8 + 54 = 62 characters, because "sessenta" would
            // not fit. Line three is 2 + 41 + 15 = 58 characters, padded to the same width as the
            // all-asterisk line.
            Assert.Equal(new string(' ', 8) + "um milhão duzentos e trinta e quatro mil quinhentos e ", cheque[1]);
            Assert.Equal("  sessenta e sete reais e oitenta centavos " + new string('*', 15), cheque[2]);
        }

        [Fact]
        public void ValorPorExtensoAlemDeDuasLinhasFicaTodoNaSegunda()
        {
            var extenso = "novecentos e noventa e nove milhões novecentos e noventa e nove mil novecentos e noventa e nove reais e noventa e nove centavos";

            var cheque = linhas(new FormatadorDeCheque().FormataPadraoSicredi(Cheque(extenso)));

            // This first line reaches 67 characters with its trailing space. The rest goes on line
            // two at 71 characters, past the 58-character width, with no asterisks.
            Assert.Equal(new string(' ', 8) + "novecentos e noventa e nove milhões novecentos e noventa e ", cheque[1]);
            Assert.Equal("  nove mil novecentos e noventa e nove reais e noventa e nove centavos ", cheque[2]);
        }
    }
}
