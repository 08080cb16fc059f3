/*
 * Caches storage locations fetched from Services.Estoques for the current session, held as a list
 * plus an Id dictionary. Locais works only when the data link is a RemoteDataLink. It loads lazily
 * with the same wait loop as the other caches and returns only the locations whose IdEmpresa
 * matches a company in Cache.EmpresaCache. LocaisPermitidos narrows that list to the locations
 * that authorize the logged-in user, or asks the data link directly when it is not remote. Carrega
 * reuses cached instances by Id, and Adiciona and Exclui update both collections in place and then
 * recompute versao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using System.Windows.Forms;
using Infra.TypeExtension;
using WebserviceClients.Rest;
using System.Collections.Concurrent;
using WebserviceClients.Services;
using GRDataLink;

namespace Facilities.Caches
{
  public class LocalDeArmazenagemCache : CacheBase
  {
    #region Atributos
    private List<LocalDeArmazenagemDTO> locais;
    private Dictionary<int, LocalDeArmazenagemDTO> locaisDic;
    #endregion

    #region Properties
    public List<LocalDeArmazenagemDTO> Locais
    {
      get {
        // This is an exact type comparison, so a subclass of RemoteDataLink is not treated as
        // remote.
        var isRemoteDataLink = DataLinkProxy.DataLink.GetType() == typeof(RemoteDataLink);
        if (!isRemoteDataLink)
          throw new Exception("Operação não permitida em modo offline!");

        if (locais == null || carregando) {
          Application.UseWaitCursor = true;
          if (!carregando) Carrega();
          while (carregando) { System.Threading.Thread.Sleep(100); }
          Application.UseWaitCursor = false;
        }

        // The inner join drops locations whose company is not in the company cache. Results are
        // sorted by Nome.
        return (from l in locais join e in Cache.EmpresaCache.Empresas on l.IdEmpresa equals e.Id
                orderby l.Nome
                select l).ToList();
      }
    }

    public List<LocalDeArmazenagemDTO> LocaisPermitidos
    {
      get
      {
        var isRemoteDataLink = DataLinkProxy.DataLink.GetType() == typeof(RemoteDataLink);

        // classes.Login.IdUsuario must be in the location's IdsUsuariosAutorizados for it to be
        // listed.
        return isRemoteDataLink
         ? Locais.Where(local => local.IdsUsuariosAutorizados.Contains(classes.Login.IdUsuario)).ToList()
         : DataLinkProxy.DataLink.ListaLocaisDeArmazenagemPermitidos();
      }
    }
    #endregion

    #region Métodos
    public override void Carrega() {
      if (carregando) return;
      carregando = true;
      try {
        var listaLocais = Services.Estoques
                                    .ListaLocaisDeArmazenagem(classes.Login.SessionId)
                                    .OrderBy(l => l.Nome).ToList();
        #region Código para ajudar na definiçaõ de performance
        // Indexes the previous list so that Ids already cached keep their existing instances.
        locaisDic = locais == null ?
          new Dictionary<int, LocalDeArmazenagemDTO>() :
          locais.ToDictionary(l => l.Id);

        if (locais == null)
          locais = new List<LocalDeArmazenagemDTO>();

        locais.Clear();

        foreach (var l in listaLocais) {
          if (!locaisDic.ContainsKey(l.Id)) {
            locaisDic.Add(l.Id, l);
            locais.Add(l);
            continue;
          }

          var lAux = locaisDic[l.Id];
          locais.Add(lAux);

          // No TimeStamp check is made here, so every existing instance receives the fetched data
          // on each load.
          LocalDeArmazenagemDTO.Copia(l, lAux);
        }

        // Rebuilt from the new list so that locations missing from the fetch leave the dictionary
        // too.
        locaisDic = locais.ToDictionary(u => u.Id);
        #endregion

        CalculaVersao();
      }
      finally {
        carregando = false;
      }
    }

    public override void CalculaVersao() {
      versao = locais == null || !locais.Any() ? 0 :
               locais.OrderByDescending(l => l.TimeStamp.ConvertToInt()).Select(l => l.TimeStamp.ConvertToInt()).First();
    }

    public LocalDeArmazenagemDTO Consulta(int id) {
      if (locaisDic == null || carregando) {
        Application.UseWaitCursor = true;
        if (!carregando) Carrega();
        while (carregando) { System.Threading.Thread.Sleep(100); }
        Application.UseWaitCursor = false;
      }
      return locaisDic.ContainsKey(id) ? locaisDic[id] : null;
    }

    public LocalDeArmazenagemDTO Consulta(int? id) {
      if (!id.HasValue) return null;
      return Consulta(id.Value);
    }

    public void Adiciona(LocalDeArmazenagemDTO local) {
      // Expects a loaded cache. Dictionary.Add throws ArgumentException for an Id that is already
      // cached.
      locais.Add(local);
      locaisDic.Add(local.Id, local);

      CalculaVersao();
    }

    public void Exclui(LocalDeArmazenagemDTO local) {
      // The list removal uses the DTO's equality, while the dictionary removal goes by Id.
      locais.Remove(local);
      locaisDic.Remove(local.Id);

      CalculaVersao();
    }
    #endregion
  }
}
