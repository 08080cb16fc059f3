/*
 * Pairs a session id string with a UsuarioDTO; Program builds one at startup.
 */
using DataTransfer.DTO;

namespace Domain.dto
{
    public class Session
    {
        public string SessionId { get; set; }
        public UsuarioDTO Usuario { get; set; }
    }
}
