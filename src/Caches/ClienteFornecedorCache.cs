/*
 * Keeps an in-memory copy of the client/supplier records returned by
 * DataLinkProxy.DataLink.ListaClientesFornecedores, held both as a list and as a dictionary keyed
 * by Id. The getters and Consulta load on first use through Carrega, and if the shared carregando
 * flag shows a load in progress they poll until it clears. Carrega reuses the DTO instances
 * already cached and copies newer data into them. It then resolves each record's municipality,
 * accounting accounts and business unit from other caches. The filtered properties and lookups all
 * read through ClientesFornecedores, so any of them can trigger that load.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using System.Linq;
using Infra.TypeExtension;
using Facilities.classes;
using System.Windows.Forms;
using System.Threading;
using GRDataLink;

namespace Facilities.Caches
{
    public class ClienteFornecedorCache : CacheBase
    {
        /// <summary>
        /// Cached records in service order; null until the first Carrega.
        /// </summary>
        List<ClienteFornecedorDTO> clientesFornecedores;
        /// <summary>
        /// Index by Id over the same instances as the list; Carrega rebuilds it from the list after
        /// each load so both hold the same objects.
        /// </summary>
        Dictionary<int, ClienteFornecedorDTO> clientesFornecedoresDic;


        public List<ClienteFornecedorDTO> ClientesFornecedores
        {
            get
            {
                // Returns the cached list directly when loaded and no load is running. Otherwise
                // it starts a load if none is running and polls every 100 ms until carregando
                // clears, so a caller can block while another thread loads.
                if (clientesFornecedores != null && !carregando)
                    return clientesFornecedores;
                else
                {
                    Application.UseWaitCursor = true;
                    if (!carregando)
                        Carrega();
                    while (carregando)
                    {
                        Thread.Sleep(100);
                    }
                    Application.UseWaitCursor = false;
                    return clientesFornecedores;
                }
            }
        }

        /// <summary>
        /// Each filtered property builds a new list, filtered and sorted by Nome, so callers can
        /// change the result without touching the cache.
        /// </summary>
        public List<ClienteFornecedorDTO> ClientesFornecedoresAtivos
        {
            get
            {
                return ClientesFornecedores.Where(f => f.Ativo).OrderBy(f => f.Nome).ToList();
            }
        }

        public List<ClienteFornecedorDTO> Fornecedores
        {
            get
            {
                return ClientesFornecedores.Where(f => f.IsFornecedor).OrderBy(f => f.Nome).ToList();
            }
        }

        public List<ClienteFornecedorDTO> FornecedoresAtivos
        {
            get
            {
                return ClientesFornecedores.Where(f => f.IsFornecedor && f.Ativo).OrderBy(f => f.Nome).ToList();
            }
        }

        public List<ClienteFornecedorDTO> Funcionarios
        {
            get
            {
                return ClientesFornecedores.Where(f => f.IsFuncionario).OrderBy(f => f.Nome).ToList();
            }
        }

        public List<ClienteFornecedorDTO> FuncionariosAtivos
        {
            get
            {
                return ClientesFornecedores.Where(f => f.IsFuncionario && f.Ativo).OrderBy(f => f.Nome).ToList();
            }
        }

        public List<ClienteFornecedorDTO> FornecedoresEFuncionariosAtivos
        {
            get
            {
                // Keeps records that are suppliers or employees, provided they are active; a
                // record flagged as both appears once.
                return ClientesFornecedores.Where(f => (f.IsFornecedor || f.IsFuncionario) && f.Ativo).OrderBy(f => f.Nome).ToList();
            }
        }

        public List<ClienteFornecedorDTO> Clientes
        {
            get
            {
                return ClientesFornecedores.Where(f => f.IsCliente).OrderBy(f => f.Nome).ToList();
            }
        }

        public List<ClienteFornecedorDTO> ClientesAtivos
        {
            get
            {
                return ClientesFornecedores.Where(f => f.IsCliente && f.Ativo).OrderBy(f => f.Nome).ToList();
            }
        }

        public override void CalculaVersao()
        {
            // Version is the largest TimeStamp.ConvertToInt() value among the cached records, or 0
            // when there are none; ordering descending and taking the first gives that maximum.
            versao = (clientesFornecedores == null || !clientesFornecedores.Any()) ? 0 : clientesFornecedores.OrderByDescending(i => i.TimeStamp.ConvertToInt()).Select(i => i.TimeStamp.ConvertToInt()).First();
        }

        public override void Carrega()
        {
            // A second call while a load runs returns at once; callers that need the data wait in
            // the polling loops of the getters instead.
            if (carregando)
                return;

            carregando = true;
            try
            {
                var listaClientesFornecedores = DataLinkProxy.DataLink.ListaClientesFornecedores();

                // Indexes the previous contents by Id so records already cached keep their object
                // identity, and references held elsewhere see updated values.
                clientesFornecedoresDic = clientesFornecedores == null ? new Dictionary<int, ClienteFornecedorDTO>() : clientesFornecedores.ToDictionary(e => e.Id);
                clientesFornecedores = clientesFornecedores ?? new List<ClienteFornecedorDTO>();
                // The list is refilled only from the service result, so records the service no
                // longer returns are dropped: with cached ids 1 and 2 and a result of 2 and 3, the
                // list ends as the existing 2 instance plus the new 3.
                clientesFornecedores.Clear();
                foreach (var clifor in listaClientesFornecedores)
                {
                    if (!clientesFornecedoresDic.ContainsKey(clifor.Id))
                    {
                        clientesFornecedoresDic.Add(clifor.Id, clifor);
                        clientesFornecedores.Add(clifor);
                        atualizaReferencias(clifor);
                    }
                    else
                    {
                        var estadoAtual = clientesFornecedoresDic[clifor.Id];
                        clientesFornecedores.Add(estadoAtual);
                        // Copies server data into the cached instance only when the TimeStamp
                        // bytes differ; references are resolved again in both cases.
                        if (!estadoAtual.TimeStamp.SequenceEqual(clifor.TimeStamp))
                            ClienteFornecedorDTO.Copia(clifor, estadoAtual);
                        atualizaReferencias(estadoAtual);
                    }
                }
                // Rebuilt from the new list so ids missing from the result leave the index too.
                clientesFornecedoresDic = clientesFornecedores.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                // Cleared even when the service call or a copy throws, so waiting callers stop
                // polling and the exception reaches the caller of Carrega.
                carregando = false;
            }
        }

        public ClienteFornecedorDTO Consulta(int id)
        {
            // Same load-or-wait path as ClientesFornecedores; an unknown id gives null rather than
            // an exception.
            if (clientesFornecedoresDic != null && !carregando)
                return clientesFornecedoresDic.ContainsKey(id) ? clientesFornecedoresDic[id] : null;
            else
            {
                Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();
                while (carregando)
                {
                    Thread.Sleep(100);
                }
                Application.UseWaitCursor = false;
                return clientesFornecedoresDic.ContainsKey(id) ? clientesFornecedoresDic[id] : null;
            }
        }

        public ClienteFornecedorDTO Consulta(int? id)
        {
            // A null id returns null without loading.
            return !id.HasValue ? null : Consulta(id.Value);
        }

        public ClienteFornecedorDTO ConsultaPeloCnpjCpf(string cnpjCpf)
        {
            if (cnpjCpf == null)
                return null;

            // Only the argument is trimmed, not the stored Cnpj or Cpf. The first record in cache
            // order matching either field is returned, and reading ClientesFornecedores loads the
            // cache if needed.
            var query = from ClienteFornecedorDTO clifor in ClientesFornecedores
                        where clifor.Cnpj == cnpjCpf.Trim() || clifor.Cpf == cnpjCpf.Trim()
                        select clifor;

            return query.FirstOrDefault();
        }
        
        /// <summary>
        /// Stored as given, without resolving its references; the list and index must already
        /// exist, so Carrega must have run.
        /// </summary>
        public void Adiciona(ClienteFornecedorDTO clifor)
        {
            clientesFornecedores.Add(clifor);
            clientesFornecedoresDic.Add(clifor.Id, clifor);
            CalculaVersao();
        }

        /// <summary>
        /// Removes from the list by equality with the given object and from the index by its Id,
        /// then recomputes the version.
        /// </summary>
        public void Exclui(ClienteFornecedorDTO clifor)
        {
            clientesFornecedores.Remove(clifor);
            clientesFornecedoresDic.Remove(clifor.Id);
            CalculaVersao();
        }

        /// <summary>
        /// Replaces foreign-key ids with objects from other caches reached through Cache. The
        /// municipality is always looked up; the accounts and business unit only when their id has
        /// a value, otherwise they are set to null.
        /// </summary>
        void atualizaReferencias(ClienteFornecedorDTO clifor)
        {
            clifor.Municipio = Cache.MunicipioCache.Consulta(clifor.IdMunicipio);
            clifor.ContaContabilFornecedor = clifor.IdContaFornecedor == null ? null : Cache.ContaContabilCache.ConsultaContaPorId(clifor.IdContaFornecedor.Value);
            clifor.ContaContabilFuncionario = clifor.IdContaFuncionario == null ? null : Cache.ContaContabilCache.ConsultaContaPorId(clifor.IdContaFuncionario.Value);
            clifor.ContaContabilCliente = clifor.IdContaCliente == null ? null : Cache.ContaContabilCache.ConsultaContaPorId(clifor.IdContaCliente.Value);
            clifor.ContaContabilDeReceita = clifor.IdContaDeReceita == null ? null : Cache.ContaContabilCache.ConsultaContaPorId(clifor.IdContaDeReceita.Value);
            clifor.UnidadeDeNegocio = clifor.IdUnidadeDeNegocio == null ? null : Cache.UnidadeDeNegocioCache.Consulta(clifor.IdUnidadeDeNegocio.Value);
        }
    }
}
