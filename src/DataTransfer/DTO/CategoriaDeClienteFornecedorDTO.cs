/*
 * Versioned category DTO carrying only an Id besides the TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class CategoriaDeClienteFornecedorDTO : DTOVersionado<CategoriaDeClienteFornecedorDTO>
    {
        public int Id { get; set; }
    }
}
