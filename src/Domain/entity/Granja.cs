/*
 * Entity with a Nome and a list of UsuarioAutorizadoDaGranja entries.
 */
using System.Collections.Generic;

namespace Domain.entity
{
    public class Granja
    {
        public string Nome { get; set; }
        public List<UsuarioAutorizadoDaGranja> UsuariosAutorizados { get; set; }
    }
}
