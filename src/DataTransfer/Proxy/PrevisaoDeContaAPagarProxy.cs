/*
 * Flat row carrying only an Id and a decimal Valor.
 */
namespace DataTransfer.Proxy
{
    public class PrevisaoDeContaAPagarProxy
    {
        public int Id { get; set; }
        public decimal Valor { get; set; }
    }
}
