/*
 * Versioned stock item where IdTipo, IdGrupo and IdUnidade sit beside the Tipo, Grupo and Unidade
 * objects, which the class never fills. Tipo can come from TipoDeEstoqueVO.Tipo(IdTipo), which
 * gives null for unknown ids; Program reads Grupo and Unidade null-safely.
 */
using Constants.VO;

namespace DataTransfer.DTO
{
    public class ItemDeEstoqueDTO : DTOVersionado<ItemDeEstoqueDTO>
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Nome { get; set; }
        public int IdTipo { get; set; }
        public TipoDeEstoqueVO Tipo { get; set; }
        public int? IdCultura { get; set; }
        public bool PesagemHabilitada { get; set; }
        public int? IdGrupo { get; set; }
        public GrupoDeEstoqueDTO Grupo { get; set; }
        public int IdUnidade { get; set; }
        public UnidadeDeMedidaDTO Unidade { get; set; }
    }
}
