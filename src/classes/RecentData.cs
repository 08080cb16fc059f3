/*
 * Process-wide static slots holding the most recent record of each financial type; there is no
 * logic and nothing here clears them, so values persist until overwritten.
 */
using Domain.entity;
using Domain.dto;
using DataTransfer.DTO;

namespace Facilities.classes
{
    public class RecentData
    {
        public static ContaAPagar ContaAPagar { get; set; }

        public static ContaAReceber ContaAReceber { get; set; }

        public static RecebimentoDeTitulosDTO RecebimentoDeTitulos { get; set; }

        public static NotaFiscalDeServicosDTO NotaFiscalDeServicos { get; set; }
        
        public static LancamentoDeContasAPagarDTO LancamentoDeContasAPagar { get; set; }

        public static MovimentacaoFinanceiraDTO MovimentacaoFinanceira { get; set; }

        public static CompensacaoDeContasAPagarDTO CompensacaoDeContasAPagar { get; set; }
    }
}
