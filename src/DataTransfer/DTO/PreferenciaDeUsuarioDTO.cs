/*
 * Carries one user's named variable and its string value, keyed by user id.
 */
namespace DataTransfer.DTO
{
    public class PreferenciaDeUsuarioDTO
    {
        public int IdUsuario { get; set; }
        public string NomeDaVariavel { get; set; }
        public string ValorDaVariavel { get; set; }
    }
}
