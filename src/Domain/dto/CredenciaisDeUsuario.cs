/*
 * Declares CredenciaisDeUsuario as a public class without members of its own.
 */
namespace Domain.dto
{
    public class CredenciaisDeUsuario
    {
    }
}
