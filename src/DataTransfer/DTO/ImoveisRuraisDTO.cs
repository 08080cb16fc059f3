/*
 * Municipios dictionary keyed by int plus an Itens list, both using nested memberless types.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ImoveisRuraisDTO
    {
        public Dictionary<int, Municipio> Municipios { get; set; }
        public List<Item> Itens { get; set; }

        public class Municipio
        {
        }

        public class Item
        {
        }
    }
}
