/*
 * Tests column preferences for a screen. Saved visibility is applied to grid columns matched by
 * name or by data property, and columns the server did not know get new entries. Saving replaces
 * the passed list's contents with what the server returns.
 */
using System.Windows.Forms;
using Domain.entity;
using Facilities.classes;

namespace Facilities.Tests
{
    public class PreferenciasDeColunasCacheTest : ComServidor
    {
        [Fact]
        public void AplicaEscondeColunasEAcrescentaAsDesconhecidas()
        {
            // Hides "Valor" by column name and "Data", which the grid has only as colData's
            // DataPropertyName.
            Servidor.Grava("Ferramentas/ListaPreferenciasDeColunas/Compras", new[] { new { NomeDaColuna = "Valor", IsVisivel = false }, new { NomeDaColuna = "Data", IsVisivel = false } });
            using (var grade = new DataGridView())
            {
                grade.Columns.Add("Valor", "Valor");
                grade.Columns.Add(new DataGridViewTextBoxColumn { Name = "colData", DataPropertyName = "Data" });
                grade.Columns.Add("Obs", "Obs");
                PreferenciasDeColunasCache.AplicaPreferencias("Compras", grade.Columns);
                // Obs has no saved preference and stays visible.
                Assert.Equal(new[] { false, false, true }, grade.Columns.Cast<DataGridViewColumn>().Select(c => c.Visible));
            }

            // Obs, unknown to the server, is expected as the last entry, filled with the screen
            // name and session user 7.
            var obs = PreferenciasDeColunasCache.RecuperaPreferencias("Compras").Last();
            Assert.Equal(("Obs", "Compras", 7), (obs.NomeDaColuna, obs.NomeDaTela, obs.IdUsuario));
            Assert.True(PreferenciasDeColunasCache.IsVisivel("Compras", "Obs"));
            Assert.False(PreferenciasDeColunasCache.IsVisivel("Compras", "Valor"));
            // A column with no entry reads as not visible.
            Assert.False(PreferenciasDeColunasCache.IsVisivel("Compras", "Inexistente"));
        }

        [Fact]
        public void SalvaTrocaAListaPeloQueOServidorDevolve()
        {
            var original = new PreferenciaDeColuna { NomeDaTela = "Vendas", NomeDaColuna = "Valor", IdUsuario = 7 };
            var preferencias = new List<PreferenciaDeColuna> { original };
            PreferenciasDeColunasCache.SalvaPreferencias(preferencias);
            // SalvaPreferencias changes the passed list in place: it still holds one entry, but
            // that entry is a different instance.
            var salva = Assert.Single(preferencias);
            Assert.NotSame(original, salva);
            Assert.Equal(("Vendas", "Valor", false), (salva.NomeDaTela, salva.NomeDaColuna, salva.IsVisivel));
        }
    }
}
