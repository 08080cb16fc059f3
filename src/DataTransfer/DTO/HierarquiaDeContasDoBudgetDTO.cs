/*
 * Memberless type returned by ContabilidadeGerencial2.ConsultaHierarquiaDeContasDoBudget.
 */
namespace DataTransfer.DTO
{
    public class HierarquiaDeContasDoBudgetDTO
    {
    }
}
