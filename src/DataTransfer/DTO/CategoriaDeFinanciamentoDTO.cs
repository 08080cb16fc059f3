/*
 * Declares CategoriaDeFinanciamentoDTO as a public class without members of its own.
 */
namespace DataTransfer.DTO
{
    public class CategoriaDeFinanciamentoDTO
    {
    }
}
