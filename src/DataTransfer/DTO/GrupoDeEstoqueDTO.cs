/*
 * Versioned stock-group record with four nullable account ids and four ContaContabilDTO properties
 * whose names do not match one to one; nothing in the class links ids to objects, so whoever fills
 * it sets both. ItemDeEstoqueDTO.Grupo refers to this type.
 */
namespace DataTransfer.DTO
{
    public class GrupoDeEstoqueDTO : DTOVersionado<GrupoDeEstoqueDTO>
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Nome { get; set; }
        public int? IdContaContabil { get; set; }
        public ContaContabilDTO ContaDeEstoque { get; set; }
        public int? IdContaOrcamento { get; set; }
        public ContaContabilDTO ContaDeOrcamento { get; set; }
        public int? IdCustoDespesa { get; set; }
        public ContaContabilDTO ContaDeCustoDespesa { get; set; }
        public int? IdContaMercadoriasAReceber { get; set; }
        public ContaContabilDTO ContaMercadoriasAReceber { get; set; }
    }
}
