/*
 * Memberless type into which ContabilidadeGerencial.ListaGrausDeContasContabeis deserializes its
 * result.
 */
namespace DataTransfer.DTO
{
    public class GrauDeContaContabilDTO
    {
    }
}
