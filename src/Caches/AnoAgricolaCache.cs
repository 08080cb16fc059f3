/*
 * Keeps agricultural year DTOs from DataLinkProxy.DataLink in memory as a list plus an Id
 * dictionary, and answers lookups by id, by date and for the current year. Readers that find
 * nothing loaded, or a load in progress, call Carrega if needed and then sleep in 100 ms steps
 * until carregando clears, with the wait cursor shown. Carrega keeps the instances already cached
 * for each Id, copies new data into one only when its TimeStamp sequence differs, and then
 * recomputes versao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using System.Windows.Forms;
using Infra.TypeExtension;
using WebserviceClients.Rest;
using GRDataLink;

namespace Facilities.Caches {
  public class AnoAgricolaCache : CacheBase {
    #region Atributos
    private List<AnoAgricolaDTO> anosAgricolas;
    private Dictionary<int, AnoAgricolaDTO> anosAgricolasDic;
    #endregion

    #region Properties
    public List<AnoAgricolaDTO> AnosAgricolas {
      get {
        if (anosAgricolas == null || carregando) {
          Application.UseWaitCursor = true;
          if (!carregando) Carrega();
          while (carregando) { System.Threading.Thread.Sleep(100); }
          Application.UseWaitCursor = false;
        }

        return anosAgricolas;
      }
    }

    public List<AnoAgricolaDTO> AnosAgricolasAtivos {
      // Rebuilt on every read: active years, ordered descending by AnoFormatado.
      get { return AnosAgricolas.Where(ano => ano.Ativo).OrderByDescending(ano => ano.AnoFormatado).ToList(); }
    }

    public AnoAgricolaDTO AnoAgricolaAtual {
      get {
        // A missing parameter gives a null id, which the int? overload of Consulta turns into
        // null.
        var idAnoAtual = Cache.ParametroDeSistemaCache.Consulta("ID_ANO_AGRICOLA_ATUAL")?.ValorAsInt;
        var anoAtual = Consulta(idAnoAtual);

        if (anoAtual != null)
          return anoAtual;

        if (!AnosAgricolasAtivos.Any())
          throw new Exception("Nenhum ano ativo foi encontrado!");

        // Fallback when the parameter is absent or unknown: the first active year, meaning the one
        // with the highest AnoFormatado.
        return AnosAgricolasAtivos.First();
      }
    }
    #endregion

    #region Métodos
    public override void Carrega() {
      if (carregando) return;
      carregando = true;
      try {
        var listaAnosAgricolas = DataLinkProxy.DataLink.ListaAnosAgricolas();
        #region Código para ajudar na definiçaõ de performance
        // Indexes the previous list so that Ids already cached map to the instances handed out
        // before. On the first load the index starts empty.
        anosAgricolasDic = anosAgricolas == null ?
          new Dictionary<int, AnoAgricolaDTO>() :
          anosAgricolas.ToDictionary(e => e.Id);

        if (anosAgricolas == null)
          anosAgricolas = new List<AnoAgricolaDTO>();

        // The list is rebuilt in server order, so years the server no longer returns drop out of
        // it.
        anosAgricolas.Clear();

        foreach (var a in listaAnosAgricolas) {
          if (!anosAgricolasDic.ContainsKey(a.Id)) {
            anosAgricolasDic.Add(a.Id, a);
            anosAgricolas.Add(a);
            continue;
          }

          var anoAgricolaAux = anosAgricolasDic[a.Id];
          anosAgricolas.Add(anoAgricolaAux);
          if (anoAgricolaAux.TimeStamp.SequenceEqual(a.TimeStamp))
            continue;

          AnoAgricolaDTO.Copia(a, anoAgricolaAux);
        }

        #endregion

        // Rebuilt from the new list so the dictionary also loses the Ids that were dropped.
        anosAgricolasDic = anosAgricolas.ToDictionary(e => e.Id);
        CalculaVersao();
      }
      finally {
        carregando = false;
      }
    }

    public override void CalculaVersao() {
      // versao is the largest converted TimeStamp, for example 9 when the values convert to 5, 9
      // and 7. An empty or unloaded list gives 0.
      versao = anosAgricolas == null || !anosAgricolas.Any() ? 0 :
               anosAgricolas.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
    }

    public AnoAgricolaDTO Consulta(int id) {
      if (anosAgricolasDic == null || carregando) {
        Application.UseWaitCursor = true;
        if (!carregando) Carrega();
        while (carregando) { System.Threading.Thread.Sleep(100); }
        Application.UseWaitCursor = false;
      }
      return anosAgricolasDic.ContainsKey(id) ? anosAgricolasDic[id] : null;
    }

    public AnoAgricolaDTO Consulta(int? id) {
      if (!id.HasValue) return null;
      return Consulta(id.Value);
    }

    public AnoAgricolaDTO Consulta(DateTime data) {
      // Returns the first year whose range, inclusive at both ends, contains data, or null when
      // there is none.
      return AnosAgricolas.FirstOrDefault(a => a.DataInicial <= data && a.DataFinal >= data);
    }
    #endregion
  }
}
