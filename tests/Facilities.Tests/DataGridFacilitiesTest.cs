/*
 * Tests the paste and selection extensions of DataGridView on a shown form. The grid has three
 * columns (Soja, Milho, Trigo) and three rows, and pt-BR is the culture. The constructor sets up
 * the form and the grid, Dispose restores the culture, and xUnit builds a new instance for each
 * test. Paste takes tab- and newline-separated text from the clipboard, starting at the current
 * cell. It is expected to either fill every target cell as a decimal, or throw and change nothing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class DataGridFacilitiesTest : IDisposable
    {
        /// <summary>
        /// Saves the thread culture so Dispose can restore it after the constructor switches to
        /// pt-BR.
        /// </summary>
        private readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
        private readonly Form janela = new Form();
        /// <summary>
        /// AllowUserToAddRows is false, so the grid holds exactly the three added rows and no blank
        /// new-row line.
        /// </summary>
        private readonly DataGridView grade = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };

        public DataGridFacilitiesTest()
        {
            // pt-BR makes the comma the decimal separator, so "1,5" pastes as 1.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            foreach (var nome in new[] { "Soja", "Milho", "Trigo" })
                grade.Columns.Add(nome, nome);
            grade.Rows.Add(3);
            janela.Controls.Add(grade);
            // Shows the form and processes pending messages so the grid is displayed before tests
            // set cells.
            janela.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            janela.Dispose();
            Thread.CurrentThread.CurrentCulture = cultura;
        }

        private object[] linha(int indice)
        {
            return grade.Rows[indice].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
        }

        /// <summary>
        /// Clears the clipboard for null or puts the text on it, then returns the message of the
        /// Exception that Paste must throw; Assert.Throws requires exactly that type.
        /// </summary>
        private string colaRecusado(string texto)
        {
            if (texto == null)
                Clipboard.Clear();
            else
                Clipboard.SetText(texto);
            return Assert.Throws<Exception>(() => grade.Paste()).Message;
        }

        [Fact]
        public void ColaDadosDaAreaDeTransferencia()
        {
            grade.CurrentCell = grade.Rows[1].Cells[1];
            // Two lines of two values, starting at row 1, column 1, fill rows 1–2 in columns 1–2.
            // The trailing line break adds no third row, which would not fit.
            Clipboard.SetText("1,5\t2\r\n3\t4,25\r\n");

            grade.Paste();

            Assert.Equal(new object[] { null, null, null }, linha(0));
            Assert.Equal(new object[] { null, 1.5m, 2m }, linha(1));
            Assert.Equal(new object[] { null, 3m, 4.25m }, linha(2));
        }

        [Fact]
        public void ColarRecusaAreaVaziaOuSomenteLeitura()
        {
            grade.CurrentCell = grade.Rows[0].Cells[0];
            Assert.Equal("Nada a colar!", colaRecusado(null));

            // Column 1 lies inside the paste range, so the paste is refused, and row 0 stays
            // empty: nothing is partly written.
            grade.Columns[1].ReadOnly = true;
            Assert.Equal("Não foi possível colar os dados. Valores somente de leitura não podem ser modificados!", colaRecusado("1\t2"));
            Assert.Equal(new object[] { null, null, null }, linha(0));
        }

        [Fact]
        public void ColarRecusaMaisLinhasQueAGrade()
        {
            // Starting on the last row, a second line has no row to go to.
            grade.CurrentCell = grade.Rows[2].Cells[0];

            Assert.Equal("Número de linhas insuficiente!", colaRecusado("1\r\n2"));
        }

        [Fact]
        public void SelecionaProximaCelulaEditavelEVisivel()
        {
            // Leaves column 0 as the only column that is both editable and visible.
            grade.Columns[1].ReadOnly = true;
            grade.Columns[2].Visible = false;

            grade.SelectCell(0, 0);
            Application.DoEvents();
            // Both SelectCell calls are expected to end on column 0 of row 1; messages are
            // processed first so the move has taken effect.
            Assert.Equal(new[] { 0, 1 }, new[] { grade.CurrentCell.ColumnIndex, grade.CurrentCell.RowIndex });

            grade.SelectCell(2, 2);
            Application.DoEvents();
            Assert.Equal(new[] { 0, 1 }, new[] { grade.CurrentCell.ColumnIndex, grade.CurrentCell.RowIndex });
        }

        [Fact]
        public void SelecionarLinhaForaDaGradeFicaNoLimite()
        {
            grade.Columns[0].Visible = false;

            // Row 99 is clamped to the last row, 2, and later -5 to row 0. With column 0 hidden,
            // the current cell becomes column 1 of the selected row.
            grade.SelectRow(99);
            Assert.Equal(new[] { 2 }, grade.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
            Assert.Same(grade.Rows[2].Cells[1], grade.CurrentCell);

            grade.SelectRow(-5);
            Assert.Equal(new[] { 0 }, grade.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
        }
    }
}
