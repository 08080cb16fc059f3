/*
 * Versioned party record whose IsFornecedor, IsFuncionario and IsCliente flags are independent, so
 * one record can hold several roles. Each nullable Id property sits beside an object property of
 * the referenced DTO, and the class itself never links the two.
 */
namespace DataTransfer.DTO
{
    public class ClienteFornecedorDTO : DTOVersionado<ClienteFornecedorDTO>
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Nome { get; set; }
        public bool IsFornecedor { get; set; }
        public bool IsFuncionario { get; set; }
        public bool IsCliente { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public int? IdMunicipio { get; set; }
        /// <summary>
        /// Only IdMunicipio may arrive filled, so Municipio can be null; Program reads it as
        /// Municipio?.NomeESiglaDoEstado for that reason.
        /// </summary>
        public MunicipioDTO Municipio { get; set; }
        public int? IdContaFornecedor { get; set; }
        public ContaContabilDTO ContaContabilFornecedor { get; set; }
        public int? IdContaFuncionario { get; set; }
        public ContaContabilDTO ContaContabilFuncionario { get; set; }
        public int? IdContaCliente { get; set; }
        public ContaContabilDTO ContaContabilCliente { get; set; }
        public int? IdContaDeReceita { get; set; }
        public ContaContabilDTO ContaContabilDeReceita { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public UnidadeDeNegocioDTO UnidadeDeNegocio { get; set; }
    }
}
