/*
 * Declares LocalDePecuariaDTO, a data-transfer class that has no members.
 */
namespace DataTransfer.DTO
{
    public class LocalDePecuariaDTO
    {
    }
}
