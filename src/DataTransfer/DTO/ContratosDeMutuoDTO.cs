/*
 * Receives contracts and companies as separate lists; Denormalize links them by company Id.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class ContratosDeMutuoDTO
    {
        public List<ContratoDeMutuoDTO> Contratos { get; set; }
        public List<EmpresaDTO> Empresas { get; set; }

        public void Denormalize()
        {
            // ToDictionary throws on duplicate company Ids or a null Empresas list.
            var empresas = Empresas.ToDictionary(e => e.Id);
            foreach (var contrato in Contratos)
                contrato.Empresa = empresas.ContainsKey(contrato.IdEmpresa) ? empresas[contrato.IdEmpresa] : null;
        }
    }
}
