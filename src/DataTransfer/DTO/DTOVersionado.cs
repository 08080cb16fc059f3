/*
 * Base for DTOs that carry a TimeStamp byte array and share a reflection-based copy.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public abstract class DTOVersionado<T>
    {
        public byte[] TimeStamp { get; set; }

        public static void Copia(T origem, T destino)
        {
            // The copy is shallow: reference values, TimeStamp included, end up shared between
            // origem and destino.
            foreach (var propriedade in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite))
                propriedade.SetValue(destino, propriedade.GetValue(origem, null), null);
        }
    }
}
