/*
 * Caches business units fetched from the ContabilidadeGerencial service as a list plus an id
 * dictionary. Reads through Unidades or Consulta start a load when nothing is loaded and wait,
 * polling every 100 ms, while one runs. Carrega merges by id, keeping existing objects and copying
 * server data into them when their TimeStamp differs. The parent and child properties split units
 * by whether IdUnidadeMae is set, sorted by name, and versao follows the newest TimeStamp.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infra.TypeExtension;
using DataTransfer.DTO;
using Facilities.classes;
using WebserviceClients;

namespace Facilities.Caches
{
    // ReSharper disable once InconsistentNaming
    public class UnidadeDeNegocioCache : CacheBase
    {
        private List<UnidadeDeNegocioDTO> unidades;

        private Dictionary<int, UnidadeDeNegocioDTO> unidadesDic;

        public List<UnidadeDeNegocioDTO> Unidades
        {
            get
            {
                if (unidades != null && !carregando)
                    return unidades;
                
                Application.UseWaitCursor = true;
                if (!carregando) Carrega();
                while (carregando)
                {
                    Thread.Sleep(100);
                }
                Application.UseWaitCursor = false;
                return unidades;
            }
        }

        /// <summary>
        /// Parents are units without IdUnidadeMae; the Ativas variants also require Ativa, and
        /// every call builds a new list.
        /// </summary>
        public List<UnidadeDeNegocioDTO> UnidadesMaes => Unidades.Where(u => !u.IdUnidadeMae.HasValue).OrderBy(u => u.Nome).ToList();

        public List<UnidadeDeNegocioDTO> UnidadesMaesAtivas => Unidades.Where(u => !u.IdUnidadeMae.HasValue && u.Ativa).OrderBy(u => u.Nome).ToList();

        public List<UnidadeDeNegocioDTO> UnidadesFilhas => Unidades.Where(u => u.IdUnidadeMae.HasValue).OrderBy(u => u.Nome).ToList();

        public List<UnidadeDeNegocioDTO> UnidadesFilhasAtivas => Unidades.Where(u => u.IdUnidadeMae.HasValue && u.Ativa).OrderBy(u => u.Nome).ToList();

        public override void Carrega()
        {
            if (carregando) return;

            carregando = true;
            try
            {
                var lista = Services.ContabilidadeGerencial.ListaUnidadesDeNegocio(Login.SessionId).ToList();
                // Previous objects keyed by id, so a unit returned again keeps its existing
                // instance and references to it stay valid.
                unidadesDic = unidades == null ? new Dictionary<int, UnidadeDeNegocioDTO>() : unidades.ToDictionary(e => e.Id);
                unidades = unidades ?? new List<UnidadeDeNegocioDTO>();
                unidades.Clear();
                foreach (var unidade in lista)
                {
                    if (!unidadesDic.ContainsKey(unidade.Id))
                    {
                        unidadesDic.Add(unidade.Id,unidade);
                        unidades.Add(unidade);
                        continue;
                    }

                    var unidadeExistente = unidadesDic[unidade.Id];
                    unidades.Add(unidadeExistente);
                    // Same TimeStamp means nothing changed; the existing object is already back in
                    // the list.
                    if (unidadeExistente.TimeStamp.SequenceEqual(unidade.TimeStamp)) continue;
                    UnidadeDeNegocioDTO.Copia(unidade, unidadeExistente);
                }
                // Rebuilt from the merged list so ids the server no longer returns are dropped.
                unidadesDic = unidades.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }


        public override void CalculaVersao()
        {
            versao = unidades != null && unidades.Any() ? unidades.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First() : 0;
        }

        public void Adiciona(UnidadeDeNegocioDTO unidade)
        {
            // Goes through Unidades, so an unloaded cache is loaded first and unidadesDic exists
            // before the Add on the next line.
            Unidades.Add(unidade);
            unidadesDic.Add(unidade.Id, unidade);
            CalculaVersao();
        }

        public UnidadeDeNegocioDTO Consulta(int id)
        {
            if (unidadesDic != null && !carregando)
                return unidadesDic.ContainsKey(id) ? unidadesDic[id] : null;
                
            Application.UseWaitCursor = true;
            if (!carregando) Carrega();
            while (carregando)
            {
                Thread.Sleep(100);
            }
            Application.UseWaitCursor = false;
            // After the wait, the lookup reads the dictionary filled by the load; null for an
            // unknown id.
            return unidadesDic.ContainsKey(id) ? unidadesDic[id] : null;
        }

        public UnidadeDeNegocioDTO Consulta(int? id)
        {
            return id.HasValue ? Consulta(id.Value) : null;
        }
    }
}
