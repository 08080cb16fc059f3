/*
 * Keeps an in-memory list of stock groups fetched through DataLinkProxy.DataLink, with an Id-keyed
 * dictionary beside it for lookups. Grupos, GruposAtivos and Consulta load on first use by calling
 * Carrega, which reuses instances already held and links each group to its accounting accounts
 * through the ContaContabilCache. Adiciona and Exclui edit list and dictionary together and then
 * recompute versao from the items' TimeStamps.
 */
using DataTransfer.DTO;
using GRDataLink;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WebserviceClients;

namespace Facilities.Caches
{
    public class GrupoDeEstoqueCache : CacheBase
    {
        /// <summary>
        /// Kept in the order the last fetch returned; null until the first Carrega.
        /// </summary>
        List<GrupoDeEstoqueDTO> grupos;
        Dictionary<int, GrupoDeEstoqueDTO> gruposDic;

        public List<GrupoDeEstoqueDTO> Grupos
        {
            get
            {
                // When loaded and not mid-load, this returns the held list itself, which Carrega
                // later clears and refills in place; otherwise it loads and polls carregando every
                // 100 ms under the wait cursor.
                if (grupos != null && !carregando)
                    return grupos;
                else
                {
                    Application.UseWaitCursor = true;
                    if (!carregando)
                        Carrega();
                    while (carregando)
                    {
                        Thread.Sleep(100);
                    }
                    Application.UseWaitCursor = false;
                    return grupos;
                }
            }
        }

        public List<GrupoDeEstoqueDTO> GruposAtivos
        {
            get
            {
                // Reads through Grupos, so it can trigger the first load; builds a new list on
                // each call, with active groups sorted by Nome.
                var gruposAtivos = from g in Grupos where g.Ativo orderby g.Nome select g;
                return gruposAtivos.ToList();
            }
        }

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;
            try
            {
                List<GrupoDeEstoqueDTO> listaGrupoDeEstoqueDTO = DataLinkProxy.DataLink.ListaGruposDeEstoque();

                // Indexed from the previous list before Clear so matching Ids reuse their
                // instances; ToDictionary throws if that list holds two groups with one Id.
                gruposDic = grupos == null ? new Dictionary<int, GrupoDeEstoqueDTO>() : grupos.ToDictionary(e => e.Id);
                grupos = grupos ?? new List<GrupoDeEstoqueDTO>();

                grupos.Clear();
                foreach (GrupoDeEstoqueDTO grupoTmp in listaGrupoDeEstoqueDTO)
                {
                    if (!gruposDic.ContainsKey(grupoTmp.Id))
                    {
                        gruposDic.Add(grupoTmp.Id, grupoTmp);
                        grupos.Add(grupoTmp);
                        // Runs for new and reused groups alike, so account links are resolved
                        // again on every load.
                        carregaObjetosRelacionados(grupoTmp);
                    }
                    else
                    {
                        GrupoDeEstoqueDTO grupo = gruposDic[grupoTmp.Id];
                        grupos.Add(grupo);

                        // Fetched values are copied into the held instance only when the TimeStamp
                        // sequences differ.
                        if (!grupo.TimeStamp.SequenceEqual(grupoTmp.TimeStamp))
                            GrupoDeEstoqueDTO.Copia(grupoTmp, grupo);

                        carregaObjetosRelacionados(grupo);
                    }
                }

                // Rebuilt so groups no longer returned drop out: with held Ids {1,2,3} and fetched
                // {2,4}, the dictionary grows to {1,2,3,4} and is rebuilt as {2,4}.
                gruposDic = grupos.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Largest TimeStamp.ConvertToInt() value, or 0 for a null or empty list; values 10, 42
            // and 7 give 42.
            versao = grupos == null || !grupos.Any() ? 0 :
                grupos.
                OrderByDescending(e => e.TimeStamp.ConvertToInt()).
                Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public GrupoDeEstoqueDTO Consulta(int id)
        {
            if (grupos != null && !carregando)
                return gruposDic.ContainsKey(id) ? gruposDic[id] : null;
            else
            {
                Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();
                while (carregando)
                {
                    Thread.Sleep(100);
                }
                Application.UseWaitCursor = false;
                return gruposDic.ContainsKey(id) ? gruposDic[id] : null;
            }
        }

        public GrupoDeEstoqueDTO Consulta(int? id)
        {
            // A null id returns null without loading anything.
            return !id.HasValue ? null : this.Consulta(id.Value);
        }

        public void Adiciona(GrupoDeEstoqueDTO grupo)
        {
            // Needs a loaded cache; Dictionary.Add throws if the Id is already held.
            grupos.Add(grupo);
            gruposDic.Add(grupo.Id, grupo);
            CalculaVersao();
        }

        public void Exclui(GrupoDeEstoqueDTO grupo)
        {
            // List.Remove matches by Equals and the dictionary by Id; an absent group leaves both
            // unchanged.
            grupos.Remove(grupo);
            gruposDic.Remove(grupo.Id);
            CalculaVersao();
        }

        private void carregaObjetosRelacionados(GrupoDeEstoqueDTO grupo)
        {
            grupo.ContaDeEstoque = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdContaContabil);
            grupo.ContaDeOrcamento = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdContaOrcamento);
            grupo.ContaDeCustoDespesa = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdCustoDespesa);
            grupo.ContaMercadoriasAReceber = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdContaMercadoriasAReceber);
        }
    }
}
