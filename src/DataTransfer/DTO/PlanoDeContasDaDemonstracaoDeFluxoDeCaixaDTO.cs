/*
 * Cash-flow plan held as a list of Grupo, each containing a list of the memberless Conta type.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO
    {
        public List<Grupo> Grupos { get; set; }

        public class Grupo
        {
            public List<Conta> Contas { get; set; }
        }

        public class Conta
        {
        }
    }
}
