/*
 * Entity with an Ativo flag, a Nome and a Natureza text.
 */
namespace Domain.entity
{
    public class EventoFinanceiro
    {
        public bool Ativo { get; set; }
        public string Nome { get; set; }
        public string Natureza { get; set; }
    }
}
