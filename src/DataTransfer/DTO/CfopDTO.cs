/*
 * Memberless type into which both ContabilidadeGerencial2 CFOP list calls deserialize.
 */
namespace DataTransfer.DTO
{
    public class CfopDTO
    {
    }
}
