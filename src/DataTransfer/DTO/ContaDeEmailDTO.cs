/*
 * Carries only a Descricao text for the e-mail account.
 */
namespace DataTransfer.DTO
{
    public class ContaDeEmailDTO
    {
        public string Descricao { get; set; }
    }
}
