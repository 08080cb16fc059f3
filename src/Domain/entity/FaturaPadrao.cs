/*
 * Declares the FaturaPadrao entity as a public class without members.
 */
namespace Domain.entity
{
    public class FaturaPadrao
    {
    }
}
