/*
 * Named system parameter stored as text, with typed read-only views computed from Valor on every
 * access.
 */
using System;
using System.Collections.Generic;
using Infra.TypeExtension;

namespace DataTransfer.DTO
{
    public class ParametroDeSistemaDTO : DTOVersionado<ParametroDeSistemaDTO>
    {
        public string Nome { get; set; }
        public string Valor { get; set; }

        public int ValorAsInt => Valor.ToInt();
        /// <summary>
        /// Pieces are trimmed and parsed one by one, so "1, 2,x" gives [1, 2, 0], and null or blank
        /// text gives an empty list.
        /// </summary>
        public List<int> ValorAsIntList => Valor.ToIntList(",");
        public decimal ValorAsDecimal => Valor.ToDecimal();
        public DateTime ValorAsDateTime => MyDate.ParseNull(Valor) ?? DateTime.MinValue;
        /// <summary>
        /// Any text bool.TryParse rejects, null included, reads as false.
        /// </summary>
        public bool ValorAsBool => bool.TryParse(Valor, out var valor) && valor;
    }
}
