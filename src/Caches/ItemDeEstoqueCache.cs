/*
 * Keeps an in-memory list of stock items loaded through DataLinkProxy.DataLink, plus an id
 * dictionary for lookups. Itens and Consulta start Carrega when nothing is loaded and block,
 * polling every 100 ms, while a load runs; the filtered properties all read through Itens and
 * return new lists sorted by name. Carrega reuses existing item objects, copying server data into
 * them only when their TimeStamp differs, so references held elsewhere see the update. Adiciona,
 * Exclui and Limpa change the cache locally, and versao follows the newest TimeStamp.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infra.TypeExtension;
using DataTransfer.DTO;
using Facilities.classes;
using Cache = Facilities.Caches.Cache;
using Constants.VO;
using GRDataLink;


namespace Facilities.Caches
{
    // ReSharper disable once InconsistentNaming
    public class ItemDeEstoqueCache : CacheBase
    {
        /// <summary>
        /// Fixed when the cache is built: only with the remote data link does atualizaReferencias
        /// also resolve Grupo and Unidade from the other caches.
        /// </summary>
        private readonly bool isOnLine = DataLinkProxy.DataLink.GetType() == typeof(RemoteDataLink);

        private List<ItemDeEstoqueDTO> itens;

        private Dictionary<int, ItemDeEstoqueDTO> itensDic;

        public List<ItemDeEstoqueDTO> Itens
        {
            get
            {
                // The list is returned directly only when it is loaded and no load is running;
                // otherwise a load is started if none is in progress and the getter waits for
                // carregando to clear.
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

        public List<ItemDeEstoqueDTO> ItensAtivos
        {
            get { return Itens.Where(i => i.Ativo).OrderBy(i => i.Nome).ToList(); }
        }


        public List<ItemDeEstoqueDTO> ProdutosAgricolas
        {
            get
            {
                var lista = Itens.Where(item => 
                    item.Tipo == TipoDeEstoqueVO.ProdutoAgricola && item.IdCultura.HasValue && item.Ativo).OrderBy(item => item.Nome);
                return lista.ToList();
            }
        }

        public List<ItemDeEstoqueDTO> Produtos
        {
            get
            {
                var lista = Itens.Where(item => (item.Tipo == TipoDeEstoqueVO.Produto || item.Tipo == TipoDeEstoqueVO.ProdutoAgricola) && item.Ativo).OrderBy(item => item.Nome);
                return lista.ToList();
            }
        }

        public List<ItemDeEstoqueDTO> Combustiveis
        {
            get
            {
                var lista = Itens.Where(item => item.Tipo == TipoDeEstoqueVO.Combustivel && item.Ativo).OrderBy(item => item.Nome);
                return lista.ToList();
            }
        }
        public List<ItemDeEstoqueDTO> Insumos
        {
            get
            {
                // An item whose group or budget account is null yields null from the ?. chain and
                // is left out.
                var lista = Itens.Where(item => item.Ativo && item.Grupo?.ContaDeOrcamento?.GrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS" && item.Grupo?.ContaDeOrcamento?.TipoDeCustoVariavel == "INSUMO").OrderBy(item => item.Nome);
                return lista.ToList();
            }
        }
        
        public List<ItemDeEstoqueDTO> ItensComPesagemHabilitada
        {
            get
            {
                var lista = Itens.Where(item => item.PesagemHabilitada && item.Ativo).OrderBy(item => item.Nome);
                return lista.ToList();
            }
        }


        public override void CalculaVersao()
        {
            // versao is the largest TimeStamp converted to int, or 0 when the list is empty or
            // unloaded; stamps converting to 5, 9 and 7 give 9.
            versao = itens != null && itens.Any() ? itens.OrderByDescending(i => i.TimeStamp.ConvertToInt()).Select(i => i.TimeStamp.ConvertToInt()).First() : 0;
        }

        public override void Carrega()
        {
            if (carregando) return;

            carregando = true;
            try
            {
                var lista = DataLinkProxy.DataLink.ListaItensDeEstoque();
                // Indexes the objects from the previous load, so an item the server returns again
                // keeps its existing instance instead of the new one.
                itensDic = itens == null ? new Dictionary<int, ItemDeEstoqueDTO>() : itens.ToDictionary(e => e.Id);
                itens = itens ?? new List<ItemDeEstoqueDTO>();
                // Cleared in place rather than replaced, so a list reference handed out earlier
                // stays the same object; items the server no longer returns drop out here.
                itens.Clear();
                foreach (var item in lista)
                {
                    if (!itensDic.ContainsKey(item.Id))
                    {
                        itensDic.Add(item.Id,item);
                        itens.Add(item);
                        atualizaReferencias(item);
                        continue;
                    }

                    var itemExistente = itensDic[item.Id];
                    itens.Add(itemExistente);
                    // Fields are copied only when the TimeStamp differs; references are refreshed
                    // either way.
                    if (!itemExistente.TimeStamp.SequenceEqual(item.TimeStamp))
                        ItemDeEstoqueDTO.Copia(item, itemExistente);
                    atualizaReferencias(itemExistente);
                }
                // Rebuilt from the final list so ids the server no longer returns are gone from
                // the dictionary too.
                itensDic = itens.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                // Reset in finally so a failed load does not leave waiting readers looping; the
                // exception still reaches the caller.
                carregando = false;
            }
        }

        public ItemDeEstoqueDTO Consulta(int id)
        {
            if (itensDic != null && !carregando)
                return itensDic.ContainsKey(id) ? itensDic[id] : null;
                
            Application.UseWaitCursor = true;
            if (!carregando) Carrega();
            while (carregando)
            {
                Thread.Sleep(100);
            }
            Application.UseWaitCursor = false;
            return itensDic.ContainsKey(id) ? itensDic[id] : null;
        }

        public ItemDeEstoqueDTO Consulta(int? id)
        {
            return id.HasValue ? Consulta(id.Value) : null;
        }

        public void Adiciona(ItemDeEstoqueDTO item)
        {
            if (itens == null) return; // limpo: a próxima leitura já traz o item do servidor
            itens.Add(item);
            itensDic.Add(item.Id,item);
            CalculaVersao();
        }

        public void Exclui(ItemDeEstoqueDTO item)
        {
            if (itens == null) return;
            itens.Remove(item);
            itensDic.Remove(item.Id);
            CalculaVersao();
        }
        public void Limpa()
        {
            itens = null;
            itensDic = null;
        }

        private void atualizaReferencias(ItemDeEstoqueDTO item)
        {
            // Tipo is re-derived from IdTipo on every load, for new and existing items alike.
            item.Tipo = TipoDeEstoqueVO.Tipo(item.IdTipo);
            if (isOnLine)
            {
                item.Grupo = Cache.GrupoDeEstoqueCache.Consulta(item.IdGrupo);
                item.Unidade = Cache.UnidadeDeMedidaCache.Consulta(item.IdUnidade);
            }
        }
    }
}
