/*
 * Tests FileWriter.Write, which copies a stream to a folder plus a file name and returns the path,
 * replacing any older file. It also tests the upper-case extension helper and the temporary
 * file-name generator. Each test instance uses its own folder.
 */
using System;
using System.IO;
using System.Text;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class FileWriterTest
    {
        /// <summary>
        /// A fresh folder per instance, ending in a separator, because the tests build paths as
        /// pasta + name.
        /// </summary>
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "filewriter-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public FileWriterTest()
        {
            Directory.CreateDirectory(pasta);
        }

        [Fact]
        public void GravaOsBytesEDevolveOCaminho()
        {
            // Includes zero and 0xFF bytes, which a text round-trip could alter, so the check
            // shows the copy is byte for byte.
            var bytes = new byte[] { 0x25, 0x50, 0x44, 0x46, 0x00, 0xFF };

            var caminho = FileWriter.Write(new MemoryStream(bytes), pasta, "nota.pdf");

            Assert.Equal(pasta + "nota.pdf", caminho);
            Assert.Equal(bytes, File.ReadAllBytes(caminho));
        }

        [Fact]
        public void SubstituiArquivoExistenteSemSobrarBytes()
        {
            // The old content is longer than "novo", so leftover bytes would show if the file were
            // not truncated.
            File.WriteAllText(pasta + "nota.txt", "conteudo antigo e mais longo");

            FileWriter.Write(new MemoryStream(Encoding.ASCII.GetBytes("novo")), pasta, "nota.txt");

            Assert.Equal("novo", File.ReadAllText(pasta + "nota.txt"));
        }

        [Fact]
        public void SemNomeNaoGrava()
        {
            // A null or blank name returns null, and nothing is written to the folder.
            Assert.Null(FileWriter.Write(new MemoryStream(new byte[] { 1 }), pasta, null));
            Assert.Null(FileWriter.Write(new MemoryStream(new byte[] { 1 }), pasta, "  "));
            Assert.Empty(Directory.GetFiles(pasta));
        }

        [Fact]
        public void ExtensaoDoArquivoEmMaiusculas()
        {
            // Only the last extension is taken, without the dot and in upper case.
            Assert.Equal("PDF", FileNameFacilities.GetFileExtension("nota.fiscal.pdf"));
        }

        [Fact]
        public void NomeTemporarioTemAExtensaoPedida()
        {
            var nome = new TempFileFacilities().GenerateFileName(".xml");

            Assert.StartsWith(Path.GetTempPath(), nome);
            // Expects 14 digits, an underscore, 32 lowercase hex digits and the requested
            // extension; a second call gives a different name.
            Assert.Matches(@"^\d{14}_[0-9a-f]{32}\.xml$", Path.GetFileName(nome));
            Assert.NotEqual(nome, new TempFileFacilities().GenerateFileName(".xml"));
        }
    }
}
