/*
 * Parses trimmed day-first dates, with or without a time; ParseNull returns null for null or blank
 * text.
 */
using System;
using System.Globalization;

namespace Infra.TypeExtension
{
    public static class MyDate
    {
        private static readonly string[] formatos = { "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy" };

        public static DateTime Parse(string data)
        {
            // Tries the invariant culture first, then the current culture through ParseExact,
            // which throws when neither matches; "05/03/2024" gives 5 March 2024.
            return DateTime.TryParseExact(data.Trim(), formatos, CultureInfo.InvariantCulture, DateTimeStyles.None, out var valor)
                ? valor
                : DateTime.ParseExact(data.Trim(), formatos, CultureInfo.CurrentCulture, DateTimeStyles.None);
        }

        public static DateTime? ParseNull(string data)
        {
            return string.IsNullOrWhiteSpace(data) ? (DateTime?)null : Parse(data);
        }
    }
}
