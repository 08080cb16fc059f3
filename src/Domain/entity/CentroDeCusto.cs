/*
 * Entity holding only Nome; ListaCentrosDeCustos deserializes a list of it.
 */
namespace Domain.entity
{
    public class CentroDeCusto
    {
        public string Nome { get; set; }
    }
}
