/*
 * Starts one HTTP server for the whole test run, serving JSON files from a temporary folder, and
 * points the REST client and the login session at it. Base maps each route to its data. Restaura
 * writes every entry as route plus ".json", and Grava writes one, so tests can alter a route's
 * file and restore it afterwards. Touching Servidor runs the static constructor, which
 * ComServidor's constructor forces before any test. Parallel runs are disabled for the assembly
 * because files, caches and session are shared.
 */
global using System;
global using System.Collections.Generic;
global using System.Linq;
global using Facilities.Caches;
global using Xunit;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Domain.dto;
using DataTransfer.DTO;
using Facilities.classes;
using Newtonsoft.Json;
using WebserviceClients.Rest;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Facilities.Tests
{
    // The ERP server stand-in, started in-process on a free port over a folder that the tests write,
    // with one small data set that every cache test shares (the caches are static singletons that load once).
    public static class Servidor
    {
        /// <summary>
        /// A new Guid per run keeps separate runs from reading each other's files.
        /// </summary>
        public static string Pasta { get; } = Path.Combine(Path.GetTempPath(), "facilities-testes-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Keys are routes relative to Pasta. Values are anonymous objects serialized as they
        /// stand, so property names become the JSON fields the caches read. Ids link entries: item
        /// 40 points to group 20 and unit 31, unit 31 to basic unit 30, group 20 to accounts 13 and
        /// 12, and supplier 60 to municipality 100, account 13 and business unit 91. Interface
        /// elements chain 1 to 2 to 3 and 4 to 5, and parameter CONTA_CONTABIL_RETENCOES_IR "301"
        /// matches account 11's code.
        /// </summary>
        public static readonly Dictionary<string, object> Base = new Dictionary<string, object>
        {
            ["AdministracaoAPI/Empresas"] = new[]
            {
                new { Id = 1, Ativa = true, RazaoSocial = "Fazenda Boa Vista", CnpjApenasNumeros = "11222333000181", CnpjCpf = "11.222.333/0001-81", TimeStamp = ts(1) },
                new { Id = 2, Ativa = false, RazaoSocial = "Agro Antiga", CnpjApenasNumeros = "99888777000166", CnpjCpf = "99.888.777/0001-66", TimeStamp = ts(2) }
            },
            ["ContabilidadeGerencialAPI/ContasContabeis"] = new object[]
            {
                new { Id = 10, Ativa = true, Classificacao = "3", Grau = 1, TimeStamp = ts(1) },
                new { Id = 11, Ativa = true, Classificacao = "3.1", Grau = 2, GrupoDoDRE = "RECEITA BRUTA", CodigoReduzido = 301, IdContaMae = 10, SequenciaClassificacao = 1, TimeStamp = ts(2) },
                new { Id = 12, Ativa = false, Classificacao = "3.2", Grau = 2, GrupoDoDRE = "CUSTOS", CodigoReduzido = 302, IdContaMae = 10, SequenciaClassificacao = 2, GrupoDeOrcamentoAgricola = "CUSTOS VARIAVEIS", TipoDeCustoVariavel = "INSUMO", TimeStamp = ts(3) },
                new { Id = 13, Ativa = true, Classificacao = "1.1", Grau = 2, CodigoReduzido = 101, TimeStamp = ts(4) }
            },
            ["EstoquesAPI/GruposDeEstoque"] = new object[]
            {
                new { Id = 20, Ativo = true, Nome = "Sementes", IdContaContabil = 13, IdContaOrcamento = 12, TimeStamp = ts(1) },
                new { Id = 21, Ativo = false, Nome = "Antigos", TimeStamp = ts(2) }
            },
            ["EstoquesAPI/UnidadesDeMedida"] = new object[]
            {
                new { Id = 31, Abreviatura = "SC", IsAtiva = true, IdUnidadeBasica = 30, TimeStamp = ts(2) },
                new { Id = 30, Abreviatura = "KG", IsAtiva = true, TimeStamp = ts(1) },
                new { Id = 32, Abreviatura = "LT", IsAtiva = false, TimeStamp = ts(3) }
            },
            ["EstoquesAPI/ItensDeEstoque"] = new object[]
            {
                new { Id = 40, Ativo = true, Nome = "Soja", IdTipo = 2, IdCultura = 1, IdGrupo = 20, IdUnidade = 31, TimeStamp = ts(1) },
                new { Id = 41, Ativo = true, Nome = "Adubo", IdTipo = 1, IdGrupo = 20, IdUnidade = 30, TimeStamp = ts(2) },
                new { Id = 42, Ativo = true, Nome = "Diesel", IdTipo = 3, IdGrupo = 21, IdUnidade = 32, TimeStamp = ts(3) },
                new { Id = 43, Ativo = false, Nome = "Milho", IdTipo = 2, IdCultura = 2, IdGrupo = 20, IdUnidade = 30, TimeStamp = ts(4) }
            },
            ["Administracao/ListaParametrosDeSistema"] = parametros(
                "ID_ANO_AGRICOLA_ATUAL", "51", "VERTICAL", "Agrícola", "REGRA_VENCIMENTO_CONTAS_PAGAR_FINAL_DE_SEMANA", "1",
                "TAXA", Convert.ToString(2.5m), "DATA_DE_CORTE", "31/12/2024", "BLOQUEIA", "True", "CULTURAS", "1, 2,3",
                "CONTA_CONTABIL_RETENCOES_IR", "301", "DIA_VENCIMENTO_IR_RETIDO", "20", "ID_FORNECEDOR_PROVISAO_IR_RETIDO", "60"),
            ["PlanejamentoAgricolaAPI/AnosAgricolas"] = new[]
            {
                new { Id = 50, Ativo = true, AnoFormatado = "2023/2024", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), TimeStamp = ts(1) },
                new { Id = 51, Ativo = true, AnoFormatado = "2024/2025", DataInicial = new DateTime(2024, 7, 1), DataFinal = new DateTime(2025, 6, 30), TimeStamp = ts(2) },
                new { Id = 52, Ativo = false, AnoFormatado = "2025/2026", DataInicial = new DateTime(2025, 7, 1), DataFinal = new DateTime(2026, 6, 30), TimeStamp = ts(3) }
            },
            ["Imobilizado/ListaItensDeImobilizadoProxy"] = new[] { new { Id = 70, Ativo = true }, new { Id = 71, Ativo = false } },
            ["Estoques/ListaLocaisDeArmazenagem"] = new[]
            {
                new { Id = 80, Nome = "Silo B", IdEmpresa = 1, IdsUsuariosAutorizados = new[] { 7 }, TimeStamp = ts(1) },
                new { Id = 81, Nome = "Armazém A", IdEmpresa = 1, IdsUsuariosAutorizados = new[] { 8 }, TimeStamp = ts(2) },
                new { Id = 82, Nome = "Silo sem empresa", IdEmpresa = 99, IdsUsuariosAutorizados = new[] { 7 }, TimeStamp = ts(3) }
            },
            ["Financeiro3/ListaMoedas"] = new object[]
            {
                new { Id = 1, TimeStamp = ts(1) },
                new { Id = 2, DataDaPrimeiraCotacao = new DateTime(2024, 1, 2), DataDaUltimaCotacao = new DateTime(2024, 5, 2), ValorDaUltimaCotacaoVenda = 5.1m, TimeStamp = ts(2) },
                new { Id = 3, DataDaPrimeiraCotacao = new DateTime(2024, 1, 2), TimeStamp = ts(3) }
            },
            ["ContabilidadeGerencial/ListaUnidadesDeNegocio"] = new object[]
            {
                new { Id = 90, Nome = "Matriz", Ativa = true, TimeStamp = ts(1) },
                new { Id = 91, Nome = "Filial Norte", Ativa = true, IdUnidadeMae = 90, TimeStamp = ts(2) },
                new { Id = 92, Nome = "Filial Sul", Ativa = false, IdUnidadeMae = 90, TimeStamp = ts(3) },
                new { Id = 93, Nome = "Antiga", Ativa = false, TimeStamp = ts(4) }
            },
            ["IRPFService/ListaContasIRPF"] = new[]
            {
                new { Id = 1, Classificacao = "3.1", Grau = 2, TimeStamp = ts(1) },
                new { Id = 2, Classificacao = "2.1", Grau = 2, TimeStamp = ts(2) },
                new { Id = 3, Classificacao = "1.1", Grau = 2, TimeStamp = ts(3) },
                new { Id = 4, Classificacao = "3", Grau = 1, TimeStamp = ts(4) }
            },
            ["FinanceiroAPI/Municipios"] = new[]
            {
                new { Id = 100, NomeESiglaDoEstado = "Sorriso - MT", CodigoIBGE = "5107925", TimeStamp = ts(1) },
                new { Id = 101, NomeESiglaDoEstado = "Rio Verde - GO", CodigoIBGE = "5218805", TimeStamp = ts(2) }
            },
            ["FinanceiroAPI/ClientesFornecedores"] = new object[]
            {
                new { Id = 60, Ativo = true, Nome = "Receita Federal", IsFornecedor = true, IdMunicipio = 100, IdContaFornecedor = 13, IdUnidadeDeNegocio = 91, TimeStamp = ts(1) },
                new { Id = 61, Ativo = false, Nome = "Cooperativa", IsFornecedor = true, IsCliente = true, TimeStamp = ts(2) },
                new { Id = 62, Ativo = true, Nome = "Ana Cliente", IsCliente = true, TimeStamp = ts(3) }
            },
            ["Ferramentas/ListaModelosDeDocumentos"] = new[]
            {
                new { Id = 1, TipoDeDocumento = "NF", Nome = "Zeta", TimeStamp = ts(1) },
                new { Id = 2, TipoDeDocumento = "NF", Nome = "Alfa", TimeStamp = ts(2) },
                new { Id = 3, TipoDeDocumento = "RECIBO", Nome = "Beta", TimeStamp = ts(3) }
            },
            ["Financeiro3/ListaCategoriasDeClientesFornecedores"] = new[] { new { Id = 1, TimeStamp = ts(1) }, new { Id = 2, TimeStamp = ts(2) } },
            ["Administracao/ListaTags"] = new object[]
            {
                new { Id = 1, Associacoes = new[] { new { Tela = "Compras", IdTag = 2 } }, TimeStamp = ts(1) },
                new { Id = 2, Associacoes = new object[0], TimeStamp = ts(2) }
            },
            ["Integracao/ListaRegrasDeContabilizacaoDeCompraDORNEVO"] = new[] { new { IdCliente = 62, TimeStamp = ts(1) }, new { IdCliente = 60, TimeStamp = ts(2) } },
            ["Financeiro/ListaBancos"] = new[] { new { }, new { } },
            ["Administracao/ListaUsuarios"] = new[] { new { Id = 8, Nome = "Bruno" }, new { Id = 7, Nome = "Ana" } },
            ["Financeiro/ListaEventosFinanceiros"] = new[]
            {
                new { Ativo = true, Nome = "Venda", Natureza = "ENTRADA" },
                new { Ativo = true, Nome = "Compra", Natureza = "SAIDA" },
                new { Ativo = false, Nome = "Aluguel", Natureza = "ENTRADA" },
                new { Ativo = true, Nome = "Juros", Natureza = "ENTRADA" }
            },
            ["Financeiro/ListaContasCorrentes"] = new object[] { new { IdsUsuariosAutorizados = new[] { 7, 8 } }, new { IdsUsuariosAutorizados = new[] { 8 } }, new { } },
            ["Servicos/ListaContratosAtivos"] = new[]
            {
                new { CodigoOuNumeroDoContrato = "C2", IdCliente = 62, IdUnidadeDeNegocio = 91 },
                new { CodigoOuNumeroDoContrato = "C1", IdCliente = 60, IdUnidadeDeNegocio = 90 }
            },
            ["Administracao/ListaElementosDeInterface"] = new object[] { new { Id = 1 }, new { Id = 2, IdElementoPai = 1 }, new { Id = 3, IdElementoPai = 2 }, new { Id = 4 }, new { Id = 5, IdElementoPai = 4 } }
        };

        /// <summary>
        /// Runs once on first use of Servidor. It writes the files first so the server answers from
        /// the start, then picks a port, starts the server there, and points RestClient at it on
        /// loopback.
        /// </summary>
        static Servidor()
        {
            Restaura();
            var porta = portaLivre();
            // global:: selects the Servidor class inside the Servidor namespace, not this static
            // class of the same name.
            new global::Servidor.Servidor(Pasta, porta).Inicia();
            RestClient.Endereco = $"http://127.0.0.1:{porta}/";
            // User Id 7 is the one the tests expect for preferences and authorised locations and
            // accounts.
            Login.Session = new Session { SessionId = "sessao-de-teste", Usuario = new UsuarioDTO { Id = 7, Nome = "Ana" } };
        }

        // Writes the shared data set again (tests that change server data call it in their finally).
        public static void Restaura()
        {
            // Rewrites each Base route, undoing changes made with Grava; files for routes outside
            // Base, such as offline/ or license routes, stay as written.
            foreach (var dados in Base)
                Grava(dados.Key, dados.Value);
        }

        /// <summary>
        /// caminho may contain slashes, so EstoquesAPI/ItensDeEstoque becomes
        /// Pasta/EstoquesAPI/ItensDeEstoque.json, and CreateDirectory makes the nested folders
        /// first.
        /// </summary>
        public static void Grava(string caminho, object dados)
        {
            var arquivo = Path.Combine(Pasta, caminho + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            // Json.NET default settings, so byte arrays such as timestamps are written as base64
            // strings.
            File.WriteAllText(arquivo, JsonConvert.SerializeObject(dados));
        }

        /// <summary>
        /// Two-byte timestamp whose second byte is n, so ts(3) is {0, 3}; the item cache test reads
        /// 9 back from a {0, 9} timestamp as Versao.
        /// </summary>
        private static byte[] ts(int n) => new byte[] { 0, (byte)n };

        /// <summary>
        /// Pairs alternating names and values by index: pair i takes elements 2i and 2i+1 and gets
        /// ts(i + 1). The 20 strings in Base give 10 parameters, with VERTICAL as pair 1 carrying
        /// ts(2). An odd count drops the last name through the integer division.
        /// </summary>
        private static object parametros(params string[] nomesEValores)
        {
            return Enumerable.Range(0, nomesEValores.Length / 2).Select(i => new { Nome = nomesEValores[2 * i], Valor = nomesEValores[2 * i + 1], TimeStamp = ts(i + 1) }).ToArray();
        }

        /// <summary>
        /// Port 0 lets the system choose a free loopback port, which is read and then released for
        /// the server to bind.
        /// </summary>
        private static int portaLivre()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var porta = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return porta;
        }
    }

    // Test classes derive from it so that the stand-in and the session exist before any test runs, in any order.
    public abstract class ComServidor
    {
        protected ComServidor()
        {
            // The read itself is discarded; it only forces Servidor's static constructor, which
            // runs once per process whatever test comes first.
            _ = Servidor.Pasta;
        }
    }
}
