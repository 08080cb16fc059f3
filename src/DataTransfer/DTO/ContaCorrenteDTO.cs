/*
 * Carries only a list of user ids, IdsUsuariosAutorizados.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ContaCorrenteDTO
    {
        public List<int> IdsUsuariosAutorizados { get; set; }
    }
}
