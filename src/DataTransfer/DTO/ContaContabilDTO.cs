/*
 * Versioned accounting-account record; the nullable IdContaMae holds another account's Id, and
 * GrupoDoDRE is free text that nothing here checks against GruposDoDRE.
 */
namespace DataTransfer.DTO
{
    public class ContaContabilDTO : DTOVersionado<ContaContabilDTO>
    {
        public int Id { get; set; }
        public bool Ativa { get; set; }
        public string Classificacao { get; set; }
        public int Grau { get; set; }
        public string GrupoDoDRE { get; set; }
        public int CodigoReduzido { get; set; }
        public int? IdContaMae { get; set; }
        public int SequenciaClassificacao { get; set; }
        public string GrupoDeOrcamentoAgricola { get; set; }
        public string TipoDeCustoVariavel { get; set; }
    }
}
