/*
 * Wraps a list of the nested, memberless GranjaDTO type.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class GranjasDTO
    {
        public List<GranjaDTO> Granjas { get; set; }

        public class GranjaDTO
        {
        }
    }
}
