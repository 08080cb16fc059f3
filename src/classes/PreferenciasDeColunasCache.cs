/*
 * Caches per-screen column visibility preferences fetched from a web service and applies them to
 * WinForms or WPF grids. The first RecuperaPreferencias for a screen fetches and stores the list;
 * later calls return that same list instance. Entries added by AplicaPreferencias and the in-place
 * replacement by SalvaPreferencias therefore change the cached data directly.
 */
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;
using System.Linq;
using GRDataLink;

namespace Facilities.classes
{
    public class PreferenciasDeColunasCache
    {
        /// <summary>
        /// Keyed by screen name and never evicted, so entries live as long as the process.
        /// </summary>
        private static readonly Dictionary<string, List<PreferenciaDeColuna>> cache = new Dictionary<string, List<PreferenciaDeColuna>>();

        public static List<PreferenciaDeColuna> RecuperaPreferencias(string nomeDaTela)
        {
            if (cache.ContainsKey(nomeDaTela))
                return cache[nomeDaTela];

            // The wait cursor appears only on a cache miss, around the remote call.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            var preferencias = WebserviceClients.Services.Ferramentas.ListaPreferenciasDeColunas(Login.SessionId, nomeDaTela).ToList();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            cache.Add(nomeDaTela, preferencias);
            return preferencias;
        }

        public static bool IsVisivel(string nomeDaTela, string nomeDaColuna)
        {
            var coluna = RecuperaPreferencias(nomeDaTela).Where(p => p.NomeDaColuna == nomeDaColuna).FirstOrDefault();
            // A column with no stored preference counts as hidden here, unlike AplicaPreferencias,
            // which treats it as visible.
            return coluna != null && coluna.IsVisivel;
        }

        public static void SalvaPreferencias(List<PreferenciaDeColuna> preferencias)
        {
            // Saving happens only when the data link is exactly RemoteDataLink; subclasses and
            // other links return silently.
            if (DataLinkProxy.DataLink.GetType() != typeof (RemoteDataLink)) return;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            var colunas = WebserviceClients.Services.Ferramentas.SalvaPreferenciasDeColunas(Login.SessionId, preferencias.ToArray());
            // Replacing the contents in place keeps the same list object, so passing the cached
            // list updates the cache with what the service returned.
            preferencias.Clear();
            preferencias.AddRange(colunas);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        public static void AplicaPreferencias(string nomeDaTela, System.Windows.Forms.DataGridViewColumnCollection columns)
        {
            var preferencias = RecuperaPreferencias(nomeDaTela);
            foreach (System.Windows.Forms.DataGridViewColumn coluna in columns)
            {
                // The key is the bound property when there is one, else the column name.
                var nomeDaColuna = string.IsNullOrEmpty(coluna.DataPropertyName) ? coluna.Name : coluna.DataPropertyName;
                // SingleOrDefault throws if the cached list holds two entries for this name.
                var prefs = preferencias.Where(p => p.NomeDaColuna == nomeDaColuna).SingleOrDefault();
                
                // Unknown columns get a visible entry added to the cached list, so they are shown
                // and are included in a later save.
                if (prefs == null)
                {
                    prefs = new PreferenciaDeColuna();
                    prefs.IdUsuario = Login.IdUsuario;
                    prefs.IsVisivel = true;
                    prefs.NomeDaColuna = nomeDaColuna;
                    prefs.NomeDaTela = nomeDaTela;
                    preferencias.Add(prefs);
                }

                coluna.Visible = prefs.IsVisivel;
            }
        }

        public static void AplicaPreferencias(string nomeDaTela, System.Windows.Controls.DataGrid grid)
        {
            var preferencias = RecuperaPreferencias(nomeDaTela);
            foreach (System.Windows.Controls.DataGridColumn coluna in grid.Columns)
            {
                // Template and other unbound columns are left untouched.
                if (!(coluna is System.Windows.Controls.DataGridBoundColumn))
                    continue;

                var colunaVinculada = (System.Windows.Controls.DataGridBoundColumn)coluna;
                var binding = (System.Windows.Data.Binding)colunaVinculada.Binding;

                // The binding path is the key, e.g. a column bound to "Cliente.Nome" is stored
                // under "Cliente.Nome".
                var nomeDaColuna = binding.Path.Path;
                var prefs = preferencias.FirstOrDefault(p => p.NomeDaColuna == nomeDaColuna);

                if (prefs == null)
                {
                    prefs = new PreferenciaDeColuna
                    {
                        IdUsuario = Login.IdUsuario,
                        IsVisivel = true,
                        NomeDaColuna = nomeDaColuna,
                        NomeDaTela = nomeDaTela
                    };
                    
                    preferencias.Add(prefs);
                }

                // Collapsed removes the column from the layout instead of leaving an empty gap.
                colunaVinculada.Visibility = prefs.IsVisivel ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
    }
}
