/*
 * Carries only a Nome; three ContabilidadeGerencial calls deserialize lists of it.
 */
namespace DataTransfer.DTO
{
    public class CentroDeCustoDTO
    {
        public string Nome { get; set; }
    }
}
