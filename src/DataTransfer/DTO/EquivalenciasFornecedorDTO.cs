/*
 * List of Classe and Valor string pairs, held in the nested Item type.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class EquivalenciasFornecedorDTO
    {
        public List<Item> Itens { get; set; }

        public class Item
        {
            public string Classe { get; set; }
            public string Valor { get; set; }
        }
    }
}
