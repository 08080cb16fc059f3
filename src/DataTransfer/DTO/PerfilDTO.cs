/*
 * Data-transfer class that carries a single string, Nome.
 */
namespace DataTransfer.DTO
{
    public class PerfilDTO
    {
        public string Nome { get; set; }
    }
}
