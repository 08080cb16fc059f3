/*
 * Holds only the IdUsuario of a user listed on a Granja.
 */
namespace Domain.entity
{
    public class UsuarioAutorizadoDaGranja
    {
        public int IdUsuario { get; set; }
    }
}
