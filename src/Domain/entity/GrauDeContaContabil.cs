/*
 * Memberless entity into which ContabilidadeGerencial.ListaGrausDeContaContabil deserializes its
 * result.
 */
namespace Domain.entity
{
    public class GrauDeContaContabil
    {
    }
}
