/*
 * Builds a withheld-tax parameter from a tax name and an account, leaving DiaDeVencimento and
 * IdFornecedor at zero and NomeDoFornecedor null.
 */
using DataTransfer.DTO;

namespace Domain.ContabilidadeGerencial
{
    public class ParametrosDasRetencoesDeImpostosFactory
    {
        public ParametroDaRetencaoDeImpostoDTO CriaParametro(string imposto, ContaContabilDTO conta)
        {
            return new ParametroDaRetencaoDeImpostoDTO { Imposto = imposto, ContaContabil = conta };
        }
    }
}
