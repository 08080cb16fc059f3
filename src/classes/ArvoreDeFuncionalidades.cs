/*
 * Collects every descendant of an interface element from the cached element list, walking one
 * generation at a time by parent id.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Facilities.Caches;

namespace Facilities.classes
{
    public static class ArvoreDeFuncionalidades
    {
        public static List<ElementoDeInterfaceDTO> Descendentes(int idElementoDeInterface)
        {
            var descendentes = new List<ElementoDeInterfaceDTO>();
            var filhos = CacheLocal.ElementosDeInterface.Where(e => e.IdElementoPai == idElementoDeInterface).ToList();
            while (filhos.Any())
            {
                descendentes.AddRange(filhos);
                var ids = filhos.Select(f => f.Id).ToList();
                // Already collected elements are skipped, so a parent cycle still ends the loop;
                // e.g. children 2 and 3 of element 1, then 4 under 2, give the list [2,3,4].
                filhos = CacheLocal.ElementosDeInterface.Where(e => e.IdElementoPai.HasValue && ids.Contains(e.IdElementoPai.Value) && !descendentes.Contains(e)).ToList();
            }

            return descendentes;
        }
    }
}
