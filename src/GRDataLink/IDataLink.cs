/*
 * Source of seven reference lists, implemented over REST by RemoteDataLink and over JSON files by
 * LocalDataLink; DataLinkProxy.DataLink holds the active one.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;

namespace GRDataLink
{
    public interface IDataLink
    {
        List<EmpresaDTO> ListaEmpresas();
        List<GrupoDeEstoqueDTO> ListaGruposDeEstoque();
        List<ItemDeEstoqueDTO> ListaItensDeEstoque();
        List<AnoAgricolaDTO> ListaAnosAgricolas();
        List<ClienteFornecedorDTO> ListaClientesFornecedores();
        List<LocalDeArmazenagemDTO> ListaLocaisDeArmazenagemPermitidos();
        List<Fazenda> ListaFazendas();
    }
}
