/*
 * Keeps municipalities from the FinanceiroAPI REST endpoint as a list sorted by
 * NomeESiglaDoEstado, with a lookup by Id. It follows the same pattern as the account cache: data
 * loads on first read, readers wait while a load runs, and objects are reused by Id across
 * reloads. Its Versao feeds the version check in Cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;
using GRDataLink;
using WebserviceClients.Services;
using Facilities.classes;

namespace Facilities.Caches
{
    public class MunicipioCache : CacheBase
    {
        List<MunicipioDTO> municipios;
        Dictionary<int, MunicipioDTO> municipiosDic;

        public List<MunicipioDTO> Municipios
        {
            get
            {
                // If a load is running, for example one started by Cache's refresh, this sleeps in
                // 100 ms steps until carregando clears.
                if (municipios == null || carregando)
                {
                    System.Windows.Forms.Application.UseWaitCursor = true;
                    if (!carregando)
                        Carrega();
                    while (carregando)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    System.Windows.Forms.Application.UseWaitCursor = false;
                }

                return municipios;
            }
        }

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;
            try
            {
                List<MunicipioDTO> tmp = WebserviceClients.Rest.RestClient
                    .Get<List<MunicipioDTO>>("FinanceiroAPI/Municipios").OrderBy(m => m.NomeESiglaDoEstado).ToList();

                // The map built from the previous list lets existing objects be reused, so
                // references elsewhere stay current.
                municipiosDic = municipios == null ? new Dictionary<int, MunicipioDTO>() : municipios.ToDictionary(e => e.Id);

                municipios = municipios ?? new List<MunicipioDTO>();
                municipios.Clear();

                foreach (MunicipioDTO obj in tmp)
                {
                    if (!municipiosDic.ContainsKey(obj.Id))
                    {
                        municipiosDic.Add(obj.Id, obj);
                        municipios.Add(obj);
                    }
                    else
                    {
                        MunicipioDTO original = municipiosDic[obj.Id];

                        municipios.Add(original);

                        // An unchanged TimeStamp keeps the old object as is; otherwise the new
                        // data is copied into it.
                        if (original.TimeStamp.SequenceEqual(obj.TimeStamp))
                            continue;

                        MunicipioDTO.Copia(obj, original);
                    }
                }

                // The map is rebuilt from the final list, so Ids no longer returned by the server
                // are dropped.
                municipiosDic = municipios.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // An empty or unloaded list gives version 0, which makes Cache reload whenever the
            // server reports another version.
            if (municipios == null || !municipios.Any())
                versao = 0;
            else
                versao =
                    municipios.OrderByDescending(e => e.TimeStamp.ConvertToInt())
                        .Select(e => e.TimeStamp.ConvertToInt())
                        .First();
        }

        public MunicipioDTO Consulta(int id)
        {
            if (municipiosDic == null || carregando)
            {
                System.Windows.Forms.Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();

                while (carregando)
                {
                    System.Threading.Thread.Sleep(100);
                }

                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            // An unknown Id returns null.
            return municipiosDic.ContainsKey(id) ? municipiosDic[id] : null;
        }

        public MunicipioDTO Consulta(int? id)
        {
            // A null Id returns null without loading.
            return id.HasValue ? Consulta(id.Value) : null;
        }

        public MunicipioDTO ConsultaPeloCodigoDoIBGE(string codigoDoIBGE)
        {
            // This is a linear scan through Municipios, which loads on first use; it returns the
            // first match or null.
            return Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoDoIBGE);
        }
    }
}
