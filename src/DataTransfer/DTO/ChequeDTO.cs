/*
 * Flat cheque fields: a decimal Valor, several text fields and DataDeEmissao; nothing here derives
 * the text fields from Valor or the date.
 */
using System;

namespace DataTransfer.DTO
{
    public class ChequeDTO
    {
        public string ValorPorExtenso { get; set; }
        public decimal Valor { get; set; }
        public string NomeDoFavorecido { get; set; }
        public string Localidade { get; set; }
        public string MesPorExtenso { get; set; }
        public DateTime DataDeEmissao { get; set; }
    }
}
