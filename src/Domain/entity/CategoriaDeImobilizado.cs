/*
 * Declares CategoriaDeImobilizado as a public entity class without members.
 */
namespace Domain.entity
{
    public class CategoriaDeImobilizado
    {
    }
}
