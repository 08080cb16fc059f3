/*
 * Versioned currency record with optional first and last quote dates and a last sale value.
 */
using System;

namespace DataTransfer.DTO
{
    public class MoedaDTO : DTOVersionado<MoedaDTO>
    {
        public int Id { get; set; }
        public DateTime? DataDaPrimeiraCotacao { get; set; }
        public DateTime? DataDaUltimaCotacao { get; set; }
        public decimal? ValorDaUltimaCotacaoVenda { get; set; }

        /// <summary>
        /// Forwards to the inherited Copia, so every readable and writable property is copied,
        /// TimeStamp included.
        /// </summary>
        public static void Copy(MoedaDTO origem, MoedaDTO destino)
        {
            Copia(origem, destino);
        }
    }
}
