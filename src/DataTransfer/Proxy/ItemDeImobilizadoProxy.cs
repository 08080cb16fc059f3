/*
 * Flat row carrying only an Id and an Ativo flag.
 */
namespace DataTransfer.Proxy
{
    public class ItemDeImobilizadoProxy
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
    }
}
