/*
 * Flat row pairing client and business-unit ids with their names, plus the contract code or number
 * as text.
 */
namespace DataTransfer.Proxy
{
    public class ContratoDeServicosProxy
    {
        public string CodigoOuNumeroDoContrato { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
    }
}
