/*
 * Tests DropFacilities.FileDrop on synthetic drag data. A single dropped file path is returned as
 * is; nothing to drop gives null; two files are refused. Dragged content described by
 * FileGroupDescriptor and FileContents is written to the temporary folder under its own name, and
 * that path is returned.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class DropFacilitiesTest
    {
        /// <summary>
        /// Wraps the data in DragEventArgs with Copy as the allowed and the chosen effect; the key
        /// state and coordinates are placeholders.
        /// </summary>
        private static string solta(DataObject dados)
        {
            return new DropFacilities().FileDrop(new DragEventArgs(dados, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        private static DataObject arquivos(params string[] caminhos)
        {
            var dados = new DataObject();
            dados.SetData(DataFormats.FileDrop, caminhos);
            return dados;
        }

        [Fact]
        public void SoltarUmArquivoDaOCaminho()
        {
            Assert.Equal("/dados/nota.xml", solta(arquivos("/dados/nota.xml")));
            Assert.Null(solta(new DataObject()));
        }

        [Fact]
        public void SoltarDoisArquivosERecusado()
        {
            var erro = Assert.Throws<Exception>(() => solta(arquivos("/dados/a.xml", "/dados/b.xml")));

            Assert.Equal("Apenas um arquivo por vez!", erro.Message);
        }

        /// <summary>
        /// Puts the ASCII name at byte 76 of a zero-filled 512-byte descriptor, and the body as a
        /// UTF-8 FileContents stream.
        /// </summary>
        private static DataObject anexo(string nome, string conteudo)
        {
            var descritor = new byte[512];
            Encoding.ASCII.GetBytes(nome).CopyTo(descritor, 76);
            var dados = new DataObject();
            dados.SetData("FileGroupDescriptor", new MemoryStream(descritor));
            dados.SetData("FileContents", new MemoryStream(Encoding.UTF8.GetBytes(conteudo)));
            return dados;
        }

        [Fact]
        public void AnexoSoltoEGravadoNaPastaTemporaria()
        {
            // A GUID in the name keeps runs from colliding in the shared temporary folder.
            var nome = "anexo-" + Guid.NewGuid().ToString("N") + ".txt";

            var caminho = solta(anexo(nome, "Pedido de compra"));

            // Expects the file under the full temporary path with the dropped name, holding the
            // dropped text; it is deleted afterwards.
            Assert.Equal(Path.Combine(Path.GetFullPath(Path.GetTempPath()), nome), caminho);
            Assert.Equal("Pedido de compra", File.ReadAllText(caminho));
            File.Delete(caminho);
            // A name of ".." is refused with an exception instead of being written.
            Assert.Equal("Nome de arquivo inválido!", Assert.Throws<Exception>(() => solta(anexo("..", "x"))).Message);
        }
    }
}
