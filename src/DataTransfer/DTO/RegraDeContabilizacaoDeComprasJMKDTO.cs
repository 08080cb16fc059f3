/*
 * Versioned rule carrying only IdCliente besides the inherited TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class RegraDeContabilizacaoDeComprasJMKDTO : DTOVersionado<RegraDeContabilizacaoDeComprasJMKDTO>
    {
        public int IdCliente { get; set; }
    }
}
