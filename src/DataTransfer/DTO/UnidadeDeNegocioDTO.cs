/*
 * Versioned business unit; IdUnidadeMae holds another unit's Id, or null when there is none.
 */
namespace DataTransfer.DTO
{
    public class UnidadeDeNegocioDTO : DTOVersionado<UnidadeDeNegocioDTO>
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool Ativa { get; set; }
        public int? IdUnidadeMae { get; set; }
    }
}
