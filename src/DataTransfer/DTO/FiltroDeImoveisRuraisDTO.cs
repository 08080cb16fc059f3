/*
 * Filter carrying only a list of municipality ids, IdsMunicipios.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroDeImoveisRuraisDTO
    {
        public List<int> IdsMunicipios { get; set; }
    }
}
