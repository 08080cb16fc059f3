/*
 * Versioned storage place tied to one company through IdEmpresa, with a list of authorized user
 * ids.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class LocalDeArmazenagemDTO : DTOVersionado<LocalDeArmazenagemDTO>
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public int IdEmpresa { get; set; }
        public List<int> IdsUsuariosAutorizados { get; set; }
    }
}
