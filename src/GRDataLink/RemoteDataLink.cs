/*
 * Gets each reference list with a GET through RestClient: the fixed resource path is appended to
 * RestClient.Endereco, and Login.SessionId goes along as the header. A server error response comes
 * back as an Exception holding the body text, and the JSON reply is deserialized straight into the
 * list type.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;
using WebserviceClients.Rest;

namespace GRDataLink
{
    public class RemoteDataLink : IDataLink
    {
        public List<EmpresaDTO> ListaEmpresas() => RestClient.Get<List<EmpresaDTO>>("AdministracaoAPI/Empresas");
        public List<GrupoDeEstoqueDTO> ListaGruposDeEstoque() => RestClient.Get<List<GrupoDeEstoqueDTO>>("EstoquesAPI/GruposDeEstoque");
        public List<ItemDeEstoqueDTO> ListaItensDeEstoque() => RestClient.Get<List<ItemDeEstoqueDTO>>("EstoquesAPI/ItensDeEstoque");
        public List<AnoAgricolaDTO> ListaAnosAgricolas() => RestClient.Get<List<AnoAgricolaDTO>>("PlanejamentoAgricolaAPI/AnosAgricolas");
        public List<ClienteFornecedorDTO> ListaClientesFornecedores() => RestClient.Get<List<ClienteFornecedorDTO>>("FinanceiroAPI/ClientesFornecedores");
        /// <summary>
        /// No user filter is applied here; the result is whatever the Permitidos resource returns
        /// for the session sent.
        /// </summary>
        public List<LocalDeArmazenagemDTO> ListaLocaisDeArmazenagemPermitidos() => RestClient.Get<List<LocalDeArmazenagemDTO>>("EstoquesAPI/LocaisDeArmazenagem/Permitidos");
        public List<Fazenda> ListaFazendas() => RestClient.Get<List<Fazenda>>("PlanejamentoAgricolaAPI/Fazendas");
    }
}
