/*
 * Versioned company record; Program prints RazaoSocial and CnpjCpf of each active company.
 */
namespace DataTransfer.DTO
{
    public class EmpresaDTO : DTOVersionado<EmpresaDTO>
    {
        public int Id { get; set; }
        public bool Ativa { get; set; }
        public string RazaoSocial { get; set; }
        public string CnpjApenasNumeros { get; set; }
        public string CnpjCpf { get; set; }
    }
}
