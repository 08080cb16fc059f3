/*
 * Serves each list from a JSON file in one folder, naming the file after the interface method that
 * asked, so ListaEmpresas reads ListaEmpresas.json.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using DataTransfer.DTO;
using Domain.entity;
using Newtonsoft.Json;

namespace GRDataLink
{
    public class LocalDataLink : IDataLink
    {
        private readonly string pasta;

        public LocalDataLink(string pasta)
        {
            this.pasta = pasta;
        }

        public List<EmpresaDTO> ListaEmpresas() => le<EmpresaDTO>();
        public List<GrupoDeEstoqueDTO> ListaGruposDeEstoque() => le<GrupoDeEstoqueDTO>();
        public List<ItemDeEstoqueDTO> ListaItensDeEstoque() => le<ItemDeEstoqueDTO>();
        public List<AnoAgricolaDTO> ListaAnosAgricolas() => le<AnoAgricolaDTO>();
        public List<ClienteFornecedorDTO> ListaClientesFornecedores() => le<ClienteFornecedorDTO>();
        public List<LocalDeArmazenagemDTO> ListaLocaisDeArmazenagemPermitidos() => le<LocalDeArmazenagemDTO>();
        public List<Fazenda> ListaFazendas() => le<Fazenda>();

        /// <summary>
        /// CallerMemberName fills metodo with the calling method's name, so each public method must
        /// call le directly and pass no argument; renaming a method changes the file it reads. A
        /// missing file throws from File.ReadAllText, and a file holding just null gives a null
        /// list.
        /// </summary>
        private List<T> le<T>([CallerMemberName] string metodo = null)
        {
            return JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(Path.Combine(pasta, metodo + ".json")));
        }
    }
}
