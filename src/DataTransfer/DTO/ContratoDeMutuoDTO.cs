/*
 * Contract holding IdEmpresa plus an Empresa object that ContratosDeMutuoDTO.Denormalize fills.
 */
namespace DataTransfer.DTO
{
    public class ContratoDeMutuoDTO
    {
        public int IdEmpresa { get; set; }
        public EmpresaDTO Empresa { get; set; }
    }
}
