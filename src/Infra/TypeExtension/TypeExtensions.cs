/*
 * Small extension helpers: big-endian bytes to long, lenient parsing that falls back to zero, list
 * joining and in-place replacement, truncation, and formatting of nullable numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.TypeExtension
{
    public static class TypeExtensions
    {
        public static long ConvertToInt(this byte[] timeStamp)
        {
            // Bytes are read most significant first, e.g. {0x01, 0x02} gives 258; null gives 0,
            // and beyond eight bytes the earliest ones shift out.
            long valor = 0;
            foreach (var b in timeStamp ?? new byte[0])
                valor = (valor << 8) | b;

            return valor;
        }

        public static int ToInt(this string valor)
        {
            return int.TryParse(valor, out var numero) ? numero : 0;
        }

        public static decimal ToDecimal(this string valor)
        {
            // Parses with the current culture's decimal separator; null or unparsable text gives
            // 0.
            return decimal.TryParse(valor, out var numero) ? numero : 0;
        }

        public static List<int> ToIntList(this string valor, string separador)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return new List<int>();

            return valor.Split(new[] { separador }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim().ToInt()).ToList();
        }

        public static string FromList(this IEnumerable<string> valores, string separador)
        {
            return string.Join(separador, valores);
        }

        public static string Left(this string valor, int tamanho)
        {
            // Null stays null and short text is unchanged: Left("abc", 5) is "abc", Left("abcdef",
            // 3) is "abc".
            return valor == null || valor.Length <= tamanho ? valor : valor.Substring(0, tamanho);
        }

        public static void Replace<T>(this IList<T> lista, IEnumerable<T> itens)
        {
            // Materializing first lets itens be a query over lista itself without Clear emptying
            // it.
            var novos = itens.ToList();
            lista.Clear();
            foreach (var item in novos)
                lista.Add(item);
        }

        public static string Formatted(this int? valor)
        {
            return valor?.ToString();
        }

        public static string Formatted(this decimal? valor)
        {
            // Thousands grouping and two decimals in the current culture, e.g. 1234.5 shows as
            // 1,234.50 under invariant rules; null stays null.
            return valor?.ToString("#,##0.00");
        }
    }
}
