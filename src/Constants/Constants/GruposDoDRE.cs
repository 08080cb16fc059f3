/*
 * Exposes one shared, mutable list of three fixed DRE group names.
 */
using System.Collections.Generic;

namespace Constants.Constants
{
    public static class GruposDoDRE
    {
        public static List<string> GruposParaRelatorio { get; } = new List<string> { "RECEITA BRUTA", "CUSTOS", "DESPESAS" };
    }
}
