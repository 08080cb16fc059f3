/*
 * Declares MovimentacaoFinanceiraDTO, a data-transfer class that has no members.
 */
namespace DataTransfer.DTO
{
    public class MovimentacaoFinanceiraDTO
    {
    }
}
