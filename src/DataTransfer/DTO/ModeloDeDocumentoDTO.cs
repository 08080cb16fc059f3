/*
 * Versioned document template; TipoDeDocumento here is plain text, not the entity type.
 */
namespace DataTransfer.DTO
{
    public class ModeloDeDocumentoDTO : DTOVersionado<ModeloDeDocumentoDTO>
    {
        public int Id { get; set; }
        public string TipoDeDocumento { get; set; }
        public string Nome { get; set; }
    }
}
