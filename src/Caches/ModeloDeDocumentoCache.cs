/*
 * Caches the document templates returned by Services.Ferramentas.ListaModelosDeDocumentos for the
 * current session, as a list plus an Id dictionary. Modelos and Consulta call Carrega on first
 * use, or poll every 100 ms while the carregando flag is set. Reloads keep existing template
 * instances and copy in server data whose TimeStamp changed. CalculaVersao then sets versao from
 * the newest TimeStamp.
 */
using DataTransfer.DTO;
using Facilities.classes;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WebserviceClients;

namespace Facilities.Caches
{
    public class ModeloDeDocumentoCache : CacheBase
    {
        List<ModeloDeDocumentoDTO> modelos;
        Dictionary<int, ModeloDeDocumentoDTO> modelosDic;

        public List<ModeloDeDocumentoDTO> Modelos
        {
            get
            {
                if (modelos != null && !carregando)
                    return modelos;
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
                    return modelos;
                }
            }

        }

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;
            try
            {
                var listaModelos = Services.Ferramentas.ListaModelosDeDocumentos(Login.SessionId);
                // Previous contents indexed by Id so reloaded templates reuse their existing
                // objects instead of being replaced.
                modelosDic = modelos == null ? new Dictionary<int, ModeloDeDocumentoDTO>() : modelos.ToDictionary(e => e.Id);
                modelos = modelos ?? new List<ModeloDeDocumentoDTO>();
                // Refilled from the service result only, so templates no longer returned drop out
                // of the list and, after the rebuild below, out of the index.
                modelos.Clear();
                foreach (var modelo in listaModelos)
                {
                    if (!modelosDic.ContainsKey(modelo.Id))
                    {
                        modelosDic.Add(modelo.Id, modelo);
                        modelos.Add(modelo);
                    }
                    else
                    {
                        var estadoAtual = modelosDic[modelo.Id];
                        modelos.Add(estadoAtual);
                        // Unchanged TimeStamp bytes mean nothing to copy; the existing instance is
                        // already back in the list.
                        if (estadoAtual.TimeStamp.SequenceEqual(modelo.TimeStamp))
                            continue;
                        ModeloDeDocumentoDTO.Copia(modelo, estadoAtual);
                    }
                }
                modelosDic = modelos.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Largest ConvertToInt value over all template timestamps, or 0 for an empty or
            // unloaded cache.
            versao = (modelos==null || !modelos.Any()) ? 0 : modelos.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public ModeloDeDocumentoDTO Consulta(int id)
        {
            if (modelosDic != null && !carregando)
                return modelosDic.ContainsKey(id) ? modelosDic[id] : null;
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
                return modelosDic.ContainsKey(id) ? modelosDic[id] : null;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on TipoDeDocumento. The result is a new list sorted by Nome,
        /// and reading Modelos can trigger a load.
        /// </summary>
        public List<ModeloDeDocumentoDTO> Lista(string tipoDeDocumento)
        {
            return Modelos.Where(m => m.TipoDeDocumento == tipoDeDocumento).OrderBy(m => m.Nome).ToList();
        }

        /// <summary>
        /// Requires Carrega to have run, since it writes straight to the list and index; the
        /// version is recomputed to include the new TimeStamp.
        /// </summary>
        public void Adiciona(ModeloDeDocumentoDTO modelo)
        {
            modelos.Add(modelo);
            modelosDic.Add(modelo.Id, modelo);
            CalculaVersao();
        }

        public void Exclui(ModeloDeDocumentoDTO modelo)
        {
            // List removal uses equality with the given object; index removal uses its Id.
            modelos.Remove(modelo);
            modelosDic.Remove(modelo.Id);
            CalculaVersao();
        }
    }
}
