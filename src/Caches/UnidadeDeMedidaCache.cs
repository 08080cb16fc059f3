/*
 * Caches units of measure fetched with RestClient from EstoquesAPI/UnidadesDeMedida, held as a
 * list plus an Id dictionary and loaded lazily with a blocking wait. Carrega merges the fetched
 * units into the instances already cached, copying only when a TimeStamp differs. It then links
 * each unit that has an IdUnidadeBasica to the cached object for that basic unit. The class
 * filters the list into basic units, active units and active units that fit a stock item. It looks
 * units up by id or by abbreviation, and Adiciona and Exclui update both collections in place.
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

namespace Facilities.Caches {
  public class UnidadeDeMedidaCache : CacheBase {
    #region Atributos
    private List<UnidadeDeMedidaDTO> unidades;
    private Dictionary<int, UnidadeDeMedidaDTO> unidadesDic;
    #endregion

    #region Properties
    public List<UnidadeDeMedidaDTO> Unidades {
      get {
        if (unidades == null || carregando) {
          Application.UseWaitCursor = true;
          if (!carregando) Carrega();
          while (carregando) { System.Threading.Thread.Sleep(100); }
          Application.UseWaitCursor = false;
        }

        return unidades;
      }
    }

    public List<UnidadeDeMedidaDTO> UnidadesBasicas {
      // Units with no IdUnidadeBasica, sorted by Abreviatura.
      get { return Unidades.Where(u => !u.IdUnidadeBasica.HasValue).OrderBy(u => u.Abreviatura).ToList(); }
    }

    public List<UnidadeDeMedidaDTO> UnidadesAtivas {
      get {
        // Reads through the shared Cache.UnidadeDeMedidaCache instance, not through this object's
        // own fields.
        var unidadesAtivas = Cache.UnidadeDeMedidaCache.Unidades
                                  .Where(u => u.IsAtiva)
                                  .OrderBy(u => u.Abreviatura);
        return unidadesAtivas.ToList();
      }
    }

    #endregion

    #region Métodos
    public override void Carrega() {
      if (carregando) return;
      carregando = true;
      try {
        var unidadesDeMedida = RestClient.Get<List<UnidadeDeMedidaDTO>>("EstoquesAPI/UnidadesDeMedida");
        #region Código para ajudar na definiçaõ de performance
        // Indexes the previous list so that Ids already cached keep their existing instances.
        unidadesDic = unidades == null ?
          new Dictionary<int, UnidadeDeMedidaDTO>() :
          unidades.ToDictionary(e => e.Id);

        if (unidades == null)
          unidades = new List<UnidadeDeMedidaDTO>();

        unidades.Clear();

        foreach (var u in unidadesDeMedida) {
          if (!unidadesDic.ContainsKey(u.Id)) {
            unidadesDic.Add(u.Id, u);
            unidades.Add(u);
            continue;
          }

          var umAux = unidadesDic[u.Id];
          unidades.Add(umAux);
          if (umAux.TimeStamp.SequenceEqual(u.TimeStamp))
            continue;

          UnidadeDeMedidaDTO.Copia(u, umAux);
        }

        // The dictionary has to be rebuilt before linking, so that every link points to an
        // instance in the current list.
        unidadesDic = unidades.ToDictionary(u => u.Id);

        foreach (var u in unidades) {
          if (!u.IdUnidadeBasica.HasValue)
            continue;

          // When the basic unit is not in the cache, UnidadeBasica keeps whatever value it had
          // before.
          if (!unidadesDic.ContainsKey(u.IdUnidadeBasica.Value))
            continue;

          u.UnidadeBasica = unidadesDic[u.IdUnidadeBasica.Value];
        }
        #endregion

        CalculaVersao();
      }
      finally {
        carregando = false;
      }
    }

    public override void CalculaVersao() {
      // versao is the highest converted TimeStamp, or 0 when there are no units.
      versao = unidades == null || !unidades.Any() ? 0 :
               unidades.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
    }

    public UnidadeDeMedidaDTO Consulta(int id) {
      if (unidadesDic == null || carregando) {
        Application.UseWaitCursor = true;
        if (!carregando) Carrega();
        while (carregando) { System.Threading.Thread.Sleep(100); }
        Application.UseWaitCursor = false;
      }
      return unidadesDic.ContainsKey(id) ? unidadesDic[id] : null;
    }

    public UnidadeDeMedidaDTO Consulta(int? id) {
      if (!id.HasValue) return null;
      return Consulta(id.Value);
    }

    public UnidadeDeMedidaDTO Consulta(string abreviatura) {
      if (string.IsNullOrEmpty(abreviatura)) return null;
      // The match ignores case and surrounding spaces, so " kg" finds a unit whose abbreviation is
      // "KG".
      return Unidades.FirstOrDefault(u => u.Abreviatura.Trim().ToUpper() == abreviatura.Trim().ToUpper());
    }

    public void Adiciona(UnidadeDeMedidaDTO unidade) {
      // With nothing loaded, a full Carrega runs instead, and the unit passed in is not added
      // directly.
      if (unidades == null) Carrega();
      else {
        unidades.Add(unidade);
        // Dictionary.Add throws for an Id that is already cached.
        unidadesDic.Add(unidade.Id, unidade);

        CalculaVersao();
      }
    }

    public void Exclui(UnidadeDeMedidaDTO unidade) {
      unidades.Remove(unidade);
      unidadesDic.Remove(unidade.Id);

      CalculaVersao();
    }

    public List<UnidadeDeMedidaDTO> UnidadesAtivasCompativeis(ItemDeEstoqueDTO itemDeEstoque) {
      var unidadesAtivas = Cache.UnidadeDeMedidaCache.Unidades
                                .Where(u => u.IsAtiva && (itemDeEstoque == null || u.Id == itemDeEstoque.IdUnidade || u.IdUnidadeBasica == itemDeEstoque.IdUnidade))
                                .OrderBy(u => u.Abreviatura);
      return unidadesAtivas.ToList();
    }
    #endregion
  }
}
