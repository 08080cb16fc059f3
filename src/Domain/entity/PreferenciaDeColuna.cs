/*
 * Visibility flag for one column, keyed by user id, screen name and column name.
 */
namespace Domain.entity
{
    public class PreferenciaDeColuna
    {
        public int IdUsuario { get; set; }
        public string NomeDaTela { get; set; }
        public string NomeDaColuna { get; set; }
        public bool IsVisivel { get; set; }
    }
}
