/*
 * Versioned municipality record; Program prints NomeESiglaDoEstado for each active supplier.
 */
namespace DataTransfer.DTO
{
    public class MunicipioDTO : DTOVersionado<MunicipioDTO>
    {
        public int Id { get; set; }
        public string NomeESiglaDoEstado { get; set; }
        public string CodigoIBGE { get; set; }
    }
}
