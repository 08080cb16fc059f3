/*
 * One withheld tax with its account, due day, supplier id and supplier name;
 * ParametrosDasRetencoesDeImpostosDTO groups six of these.
 */
namespace DataTransfer.DTO
{
    public class ParametroDaRetencaoDeImpostoDTO
    {
        public string Imposto { get; set; }
        public ContaContabilDTO ContaContabil { get; set; }
        public int DiaDeVencimento { get; set; }
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
    }
}
