/*
 * Memberless entity returned in a list by Administracao.ListaTiposDeDocumentos.
 */
namespace Domain.entity
{
    public class TipoDeDocumento
    {
    }
}
