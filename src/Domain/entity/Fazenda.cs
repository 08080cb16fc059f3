/*
 * Declares the Fazenda entity class, which has no members.
 */
namespace Domain.entity
{
    public class Fazenda
    {
    }
}
