using System.Linq;

namespace Constants.VO
{
    public class TipoDeEstoqueVO
    {
        public static TipoDeEstoqueVO Produto { get; } = new TipoDeEstoqueVO(1, "Produto");
        public static TipoDeEstoqueVO ProdutoAgricola { get; } = new TipoDeEstoqueVO(2, "Produto agrícola");
        public static TipoDeEstoqueVO Combustivel { get; } = new TipoDeEstoqueVO(3, "Combustível");

        public int Id { get; }
        public string Nome { get; }

        private TipoDeEstoqueVO(int id, string nome)
        {
            Id = id;
            Nome = nome;
        }

        public static TipoDeEstoqueVO Tipo(int idTipo)
        {
            return new[] { Produto, ProdutoAgricola, Combustivel }.FirstOrDefault(t => t.Id == idTipo);
        }
    }
}
