/*
 * Closed set of three stock types with ids 1 to 3; the private constructor allows no other
 * instances, so each id has one shared object.
 */
using System.Linq;

namespace Constants.VO
{
    public class TipoDeEstoqueVO
    {
        public static TipoDeEstoqueVO Produto { get; } = new TipoDeEstoqueVO(1);
        public static TipoDeEstoqueVO ProdutoAgricola { get; } = new TipoDeEstoqueVO(2);
        public static TipoDeEstoqueVO Combustivel { get; } = new TipoDeEstoqueVO(3);

        public int Id { get; }

        private TipoDeEstoqueVO(int id)
        {
            Id = id;
        }

        public static TipoDeEstoqueVO Tipo(int idTipo)
        {
            // An unknown id, such as 0 or 4, yields null.
            return new[] { Produto, ProdutoAgricola, Combustivel }.FirstOrDefault(t => t.Id == idTipo);
        }
    }
}
