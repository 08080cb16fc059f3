/*
 * Groups the six withheld-tax parameters IR, PIS, COFINS, CSLL, ISS and INSS in one object.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ParametrosDasRetencoesDeImpostosDTO
    {
        public ParametroDaRetencaoDeImpostoDTO ParametroIR { get; set; }
        public ParametroDaRetencaoDeImpostoDTO ParametroPIS { get; set; }
        public ParametroDaRetencaoDeImpostoDTO ParametroCOFINS { get; set; }
        public ParametroDaRetencaoDeImpostoDTO ParametroCSLL { get; set; }
        public ParametroDaRetencaoDeImpostoDTO ParametroISS { get; set; }
        public ParametroDaRetencaoDeImpostoDTO ParametroINSS { get; set; }

        public List<int> IdsFornecedores()
        {
            // Returns the six supplier ids in that fixed order, with duplicates and zeros kept; if
            // any of the six parameters is null, the call throws NullReferenceException.
            return new List<int> { ParametroIR.IdFornecedor, ParametroPIS.IdFornecedor, ParametroCOFINS.IdFornecedor, ParametroCSLL.IdFornecedor, ParametroISS.IdFornecedor, ParametroINSS.IdFornecedor };
        }
    }
}
