/*
 * Holds the fixed-asset items fetched from the Imobilizado service for the current session. Itens
 * loads the list on first read and waits, polling every 100 ms, while a load is in progress;
 * ItensAtivos and Consulta filter that list. Each Carrega replaces the list wholesale.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataTransfer.Proxy;
using Facilities.classes;
using WebserviceClients;

namespace Facilities.Caches
{
    // ReSharper disable once InconsistentNaming
    public class ItemDeImobilizadoCache : CacheBase
    {
        private List<ItemDeImobilizadoProxy> itens;

        public List<ItemDeImobilizadoProxy> Itens
        {
            get
            {
                if (itens != null && !carregando)
                    return itens;
                
                Application.UseWaitCursor = true;
                if (!carregando) Carrega();
                while (carregando)
                {
                    Thread.Sleep(100);
                }
                Application.UseWaitCursor = false;
                return itens;
            }
        }

        public List<ItemDeImobilizadoProxy> ItensAtivos
        {
            get { return Itens.Where(i => i.Ativo).ToList(); }
        }

        public ItemDeImobilizadoProxy Consulta(int? id)
        {
            // A linear search through Itens, so the first lookup can trigger the load; null for a
            // null id or an id not found.
            return id.HasValue ? Itens.Where(item => item.Id == id.Value).FirstOrDefault() : null;
        }

        public override void Carrega()
        {
            if (carregando) return;

            carregando = true;
            try
            {
                itens = Services.Imobilizado.ListaItensDeImobilizadoProxy(Login.SessionId).ToList();
            }
            finally
            {
                carregando = false;
            }
        }


        /// <summary>
        /// Left empty, so this cache never changes versao.
        /// </summary>
        public override void CalculaVersao()
        {
        }
    }
}
