/*
 * Versioned unit of measure; the nullable IdUnidadeBasica and UnidadeBasica refer to another unit
 * of this same type.
 */
namespace DataTransfer.DTO
{
    public class UnidadeDeMedidaDTO : DTOVersionado<UnidadeDeMedidaDTO>
    {
        public int Id { get; set; }
        public string Abreviatura { get; set; }
        public bool IsAtiva { get; set; }
        public int? IdUnidadeBasica { get; set; }
        public UnidadeDeMedidaDTO UnidadeBasica { get; set; }
    }
}
