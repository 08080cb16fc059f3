/*
 * Keeps one process-wide list of payable forecasts that callers share and reduce as amounts are
 * used. The setter copies into the existing list, so references obtained earlier stay current.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.Proxy;

namespace Facilities.classes
{
    public class PrevisoesDeFornecedorSingleton
    {
        public static int IdFornecedor { get; set; }

        private static readonly List<PrevisaoDeContaAPagarProxy> previsoes = new List<PrevisaoDeContaAPagarProxy>();
        public static List<PrevisaoDeContaAPagarProxy> Previsoes
        {
            get { return previsoes; }
            set
            {
                previsoes.Clear();
                previsoes.AddRange(value);
            }
        }

        public static void SubtraiValorDePrevisao(int idPrevisao, decimal valor)
        {
            // An unknown id is ignored.
            var previsao = previsoes.FirstOrDefault(p => p.Id == idPrevisao);

            if (previsao == null)
                return;

            // E.g. a forecast of 100 reduced by 30 keeps 70; reduced by 100 or more it reaches
            // zero or below and is removed.
            previsao.Valor -= valor;

            if (previsao.Valor <= 0)
                ExcluiPrevisao(idPrevisao);
        }

        public static void ExcluiPrevisao(int idPrevisao)
        {
            var previsao = previsoes.FirstOrDefault(p => p.Id == idPrevisao);

            if (previsao == null)
                return;

            previsoes.Remove(previsao);
        }
    }
}
