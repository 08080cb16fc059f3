/*
 * Tests raw printing where IMPRESSORAS names a folder and each printer is a .prn file in it that
 * the tests read back. xUnit builds one instance per test, so each test gets its own temporary
 * folder. Dispose puts the variable back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class RawPrinterHelperTest : IDisposable
    {
        /// <summary>
        /// Read before the constructor changes it, so Dispose can restore the previous value, null
        /// included.
        /// </summary>
        private readonly string anteriores = Environment.GetEnvironmentVariable("IMPRESSORAS");
        /// <summary>
        /// A new Guid per instance keeps printer files from ever being shared between tests.
        /// </summary>
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "impressoras-" + Guid.NewGuid().ToString("N"));

        public RawPrinterHelperTest()
        {
            Directory.CreateDirectory(pasta);
            Environment.SetEnvironmentVariable("IMPRESSORAS", pasta);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("IMPRESSORAS", anteriores);
        }

        private byte[] impresso(string impressora)
        {
            return File.ReadAllBytes(Path.Combine(pasta, impressora + ".prn"));
        }

        [Fact]
        public void ImprimeTextoAcrescentandoCadaTrabalho()
        {
            Assert.True(RawPrinterHelper.SendStringToPrinter("Caixa", "Recibo 1\r\n"));
            Assert.True(RawPrinterHelper.SendStringToPrinter("Caixa", "Recibo 2\r\n"));

            // The second job is appended after the first, not written over it.
            Assert.Equal("Recibo 1\r\nRecibo 2\r\n", Encoding.ASCII.GetString(impresso("Caixa")));
        }

        [Fact]
        public void ImprimeOsBytesDoArquivo()
        {
            // All 256 byte values, so any byte changed on the way would show.
            var bytes = new byte[256];
            for (var i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)i;
            var arquivo = Path.Combine(pasta, "etiqueta.bin");
            File.WriteAllBytes(arquivo, bytes);

            Assert.True(RawPrinterHelper.SendFileToPrinter("Etiquetas", arquivo));

            Assert.Equal(bytes, impresso("Etiquetas"));
        }

        [Fact]
        public void ImprimeChequeNaCodificacaoPedida()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            // The cheque is formatted under pt-BR, and the culture is reset right after so other
            // tests keep their own.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var cheque = new FormatadorDeCheque().FormataPadraoSicredi(FormatadorDeChequeTest.Cheque("mil reais"));
            Thread.CurrentThread.CurrentCulture = cultura;
            // Code page 850; the byte comparison below shows the string was encoded with it.
            var cp850 = Encoding.GetEncoding(850);

            RawPrinterHelper.SendStringToPrinter("Cheques", cheque, cp850);

            Assert.Equal(cp850.GetBytes(cheque), impresso("Cheques"));
        }

        [Fact]
        public void SemImpressoraNaoImprime()
        {
            var bytes = Marshal.AllocHGlobal(1);
            try
            {
                // With the variable unset there is no printer folder, so sending fails.
                Environment.SetEnvironmentVariable("IMPRESSORAS", null);
                Assert.False(RawPrinterHelper.SendBytesToPrinter("Caixa", bytes, 1));

                // A folder that does not exist also makes sending fail.
                Environment.SetEnvironmentVariable("IMPRESSORAS", Path.Combine(pasta, "nao-existe"));
                Assert.False(RawPrinterHelper.SendBytesToPrinter("Caixa", bytes, 1));
            }
            finally
            {
                // Frees the one unmanaged byte allocated above.
                Marshal.FreeHGlobal(bytes);
            }
        }
    }
}
