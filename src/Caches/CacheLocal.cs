/*
 * Keeps process-wide reference lists that are fetched from remote services and then served from
 * static fields. Each cached property checks its backing field first. When the field is null, it
 * calls a service method with Login.SessionId or calls RestClient.Get with a relative API route,
 * stores the result and returns that same instance, so all callers share one object. The setters,
 * where present, let other code replace a cached value or assign null to force a fresh fetch on
 * the next read. A few computed properties filter a cached list on every read against
 * Login.IdUsuario or a fixed text. The later getters show the wait cursor during the fetch, and
 * many of them cache an empty fallback when the call throws.
 */
using Domain.entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Facilities.classes;
using static GRDataLink.DataLinkProxy;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    /// <summary>
    /// All state here is static, so a value loaded once lives for the rest of the process and is
    /// seen by every caller. It does not matter which Login.SessionId was current when it was
    /// fetched. After a change of session, old entries stay in place until a setter assigns null to
    /// them.
    /// </summary>
    public static class CacheLocal
    {
        private static EventosDeFolhaDePagamentoDTO eventosDeFolha;
        /// <summary>
        /// The ?? form assigns only when the field is null. The first read triggers the GET and
        /// later reads return the stored object. If the call yields null, nothing is cached and the
        /// next read calls again. If the call throws, the exception reaches the caller and the
        /// field keeps its null.
        /// </summary>
        public static EventosDeFolhaDePagamentoDTO EventosDeFolha { get => eventosDeFolha ?? (eventosDeFolha = RestClient.Get<EventosDeFolhaDePagamentoDTO>("FinanceiroAPI/EventosDeFolhaDePagamento/Lista")); set => eventosDeFolha = value; }

        private static List<Obrigacao> obrigacoes;
        /// <summary>
        /// Login.SessionId is read only at load time. ToList builds a new List that becomes the
        /// cached instance, and that instance is returned by reference on every later read. A
        /// caller that adds or removes items therefore changes what every later reader sees.
        /// </summary>
        public static List<Obrigacao> Obrigacoes { get => obrigacoes ?? (obrigacoes = Servicos2.ListaObrigacoes(Login.SessionId).ToList()); set => obrigacoes = value; }


        private static List<string> tiposDeObrigacoes;
        public static List<string> TiposDeObrigacoes { get => tiposDeObrigacoes ?? (tiposDeObrigacoes = Servicos2.ListaTiposDeObrigacoes(Login.SessionId).ToList()); set => tiposDeObrigacoes = value; }


        private static List<TipoDeDocumento> tiposDeDocumentos;
        public static List<TipoDeDocumento> TiposDeDocumentos { get => tiposDeDocumentos ?? (tiposDeDocumentos = Administracao.ListaTiposDeDocumentos(Login.SessionId).ToList()); set => tiposDeDocumentos = value; }


        private static List<Banco> bancos;
        public static List<Banco> Bancos { get => bancos ?? (bancos = Financeiro.ListaBancos(Login.SessionId).ToList()); set => bancos = value; }

        private static List<CulturaDTO> culturas;
        public static List<CulturaDTO> Culturas { get => culturas ?? (culturas = PlanejamentoAgricola.ListaCulturas(Login.SessionId).ToList()); set => culturas = value; }

        private static List<Fazenda> fazendas;
        /// <summary>
        /// Unlike its neighbours, this fetch takes no session argument. It stores the returned list
        /// as is, with no ToList call.
        /// </summary>
        public static List<Fazenda> Fazendas { get => fazendas ?? (fazendas = DataLink.ListaFazendas()); set => fazendas = value; }

        private static List<TabelaDeClassificacaoDeGraosDTO> tabelasDeClassificacaoDeGraos;
        public static List<TabelaDeClassificacaoDeGraosDTO> TabelasDeClassificacaoDeGraos { get => tabelasDeClassificacaoDeGraos ?? (tabelasDeClassificacaoDeGraos = Graos.ListaTabelasDeClassificacaoDTO(Login.SessionId).ToList()); set => tabelasDeClassificacaoDeGraos = value; }

        private static List<OperadorDTO> operadores;
        public static List<OperadorDTO> Operadores { get => operadores ?? (operadores = ControleAgricola.ListaOperadores(Login.SessionId).ToList()); set => operadores = value; }

        private static List<OperacaoAgricolaDTO> operacoesAgricolas;
        /// <summary>
        /// The route is passed to RestClient.Get, and the deserialized list is cached directly. A
        /// GET that throws leaves the field null, so the next read tries again.
        /// </summary>
        public static List<OperacaoAgricolaDTO> OperacoesAgricolas { get => operacoesAgricolas ?? (operacoesAgricolas = RestClient.Get<List<OperacaoAgricolaDTO>>("PlanejamentoAgricolaAPI/OperacoesAgricolas")); set => operacoesAgricolas = value; }

        private static ContratosDeServicosAgricolasDTO contratosDeServicosAgricolas;
        public static ContratosDeServicosAgricolasDTO ContratosDeServicosAgricolas { get => contratosDeServicosAgricolas ?? (contratosDeServicosAgricolas = RestClient.Get<ContratosDeServicosAgricolasDTO>("ControleAgricolaAPI/ContratosDeServicos")); set => contratosDeServicosAgricolas = value; }

        private static List<Talhao> talhoes;
        public static List<Talhao> Talhoes { get => talhoes ?? (talhoes = PlanejamentoAgricola.ListaTalhoes(Login.SessionId).ToList()); set => talhoes = value; }

        private static List<FaturaPadrao> faturasPadrao;
        public static List<FaturaPadrao> FaturasPadrao { get => faturasPadrao ?? (faturasPadrao = Vendas.ListaFaturasPadrao(Login.SessionId).ToList()); set => faturasPadrao = value; }

        private static List<GrauDeContaContabil> grausDoPlanoDeContas;
        /// <summary>
        /// This entity list and GrausDeContasContabeisDTO below come from two separate service
        /// calls and are cached independently. Resetting or replacing one does not refresh the
        /// other.
        /// </summary>
        public static List<GrauDeContaContabil> GrausDoPlanoDeContas { get => grausDoPlanoDeContas ?? (grausDoPlanoDeContas = ContabilidadeGerencial.ListaGrausDeContaContabil(Login.SessionId).ToList()); set => grausDoPlanoDeContas = value; }

        private static List<GrauDeContaContabilDTO> grausDeContasContabeisDTO;
        public static List<GrauDeContaContabilDTO> GrausDeContasContabeisDTO { get => grausDeContasContabeisDTO ?? (grausDeContasContabeisDTO = ContabilidadeGerencial.ListaGrausDeContasContabeis(Login.SessionId).ToList()); set => grausDeContasContabeisDTO = value; }

        private static List<UsuarioDTO> usuarios;
        /// <summary>
        /// The list is sorted by Nome once, at load. A list assigned through the setter is kept in
        /// whatever order it already has, and later reads do not sort it again.
        /// </summary>
        public static List<UsuarioDTO> Usuarios { get => usuarios ?? (usuarios = Administracao.ListaUsuarios(Login.SessionId).OrderBy(u => u.Nome).ToList()); set => usuarios = value; }

        private static List<BalancaProxy> balancas;
        public static List<BalancaProxy> Balancas { get => balancas ?? (balancas = Estoques2.ListaBalancas(Login.SessionId).ToList()); set => balancas = value; }

        private static List<ContaCorrenteDTO> contasCorrentes;
        public static List<ContaCorrenteDTO> ContasCorrentes { get => contasCorrentes ?? (contasCorrentes = Financeiro.ListaContasCorrentes(Login.SessionId).ToList()); set => contasCorrentes = value; }

        /// <summary>
        /// This list is recomputed on every read and never stored. It keeps only accounts whose
        /// IdsUsuariosAutorizados is non-null and contains the current Login.IdUsuario, and it
        /// returns a new list, so editing the result does not touch ContasCorrentes. Reading it
        /// loads ContasCorrentes first if that cache is empty. Example: with accounts A (ids 3, 7),
        /// B (ids null) and C (ids 5) and user 7, only A is returned.
        /// </summary>
        public static List<ContaCorrenteDTO> ContasCorrentesPermitidas => CacheLocal.ContasCorrentes.Where(c => c.IdsUsuariosAutorizados != null && c.IdsUsuariosAutorizados.Contains(Login.IdUsuario)).ToList();

        private static List<CentroDeCusto> centrosDeCustos;
        public static List<CentroDeCusto> CentrosDeCustos { get => centrosDeCustos ?? (centrosDeCustos = ContabilidadeGerencial.ListaCentrosDeCustos(Login.SessionId).OrderBy(centro => centro.Nome).ToList()); set => centrosDeCustos = value; }

        private static List<CentroDeCustoDTO> centrosDeCustosDTO;
        /// <summary>
        /// The three cost-centre caches (entities, DTOs and active DTOs) are filled by three
        /// different service calls. Each is sorted by Nome at load and must be reset on its own.
        /// </summary>
        public static List<CentroDeCustoDTO> CentrosDeCustosDTO { get => centrosDeCustosDTO ?? (centrosDeCustosDTO = ContabilidadeGerencial.ListaCentrosDeCustosDTO(Login.SessionId).OrderBy(centro => centro.Nome).ToList()); set => centrosDeCustosDTO = value; }

        private static List<CentroDeCustoDTO> centrosDeCustosAtivos;
        public static List<CentroDeCustoDTO> CentrosDeCustosAtivos { get => centrosDeCustosAtivos ?? (centrosDeCustosAtivos = ContabilidadeGerencial.ListaCentrosDeCustosAtivos(Login.SessionId).OrderBy(centro => centro.Nome).ToList()); set => centrosDeCustosAtivos = value; }

        private static List<Lavoura> lavouras;
        public static List<Lavoura> Lavouras { get => lavouras ?? (lavouras = PlanejamentoAgricola.ListaLavouras(Login.SessionId).ToList()); set => lavouras = value; }

        private static List<ItemDeImobilizadoDTO> itensDeImobilizadoQueConsomemCombustivel;
        /// <summary>
        /// This getter uses an explicit null check instead of ??, but it behaves the same way: one
        /// fetch on the first read, then the stored list.
        /// </summary>
        public static List<ItemDeImobilizadoDTO> ItensDeImobilizadoQueConsomemCombustivel { get { if (itensDeImobilizadoQueConsomemCombustivel == null) itensDeImobilizadoQueConsomemCombustivel = Imobilizado.ListaItensQueConsomemCombustivel(Login.SessionId).ToList(); return itensDeImobilizadoQueConsomemCombustivel; } set => itensDeImobilizadoQueConsomemCombustivel = value; }

        private static List<ItemDeImobilizadoDTO> itensDeImobilizado;
        /// <summary>
        /// The two boolean arguments are fixed values passed straight to the service, so this cache
        /// holds only the item set those flags select.
        /// </summary>
        public static List<ItemDeImobilizadoDTO> ItensDeImobilizado { get => itensDeImobilizado ?? (itensDeImobilizado = Imobilizado.ListaItensDeImobilizado(Login.SessionId, true, false).ToList()); set => itensDeImobilizado = value; }

        private static List<CategoriaDeImobilizado> categoriasDeImobilizado;
        public static List<CategoriaDeImobilizado> CategoriasDeImobilizado { get => categoriasDeImobilizado ?? (categoriasDeImobilizado = Imobilizado.ListaCategoriasDeImobilizado(Login.SessionId).ToList()); set => categoriasDeImobilizado = value; }

        private static List<NaturezaDeOperacaoDTO> naturezasDeOperacoes;
        public static List<NaturezaDeOperacaoDTO> NaturezasDeOperacoes { get => naturezasDeOperacoes ?? (naturezasDeOperacoes = RestClient.Get<List<NaturezaDeOperacaoDTO>>("VendasAPI/NaturezasDeOperacoes")); set => naturezasDeOperacoes = value; }

        private static List<InscricaoEstadualDTO> inscricoesEstaduais;
        public static List<InscricaoEstadualDTO> InscricoesEstaduais { get => inscricoesEstaduais ?? (inscricoesEstaduais = Vendas.ListaInscricoesEstaduais(Login.SessionId).ToList()); set => inscricoesEstaduais = value; }

        private static List<EventoFinanceiro> eventosFinanceiros;
        /// <summary>
        /// Inactive events are dropped before caching. EventosFinanceiros and both lists derived
        /// from it therefore hold no event with Ativo false, unless one is assigned through the
        /// setter.
        /// </summary>
        public static List<EventoFinanceiro> EventosFinanceiros { get => eventosFinanceiros ?? (eventosFinanceiros = Financeiro.ListaEventosFinanceiros(Login.SessionId).Where(evento => evento.Ativo).OrderBy(evento => evento.Nome).ToList()); set => eventosFinanceiros = value; }

        /// <summary>
        /// Natureza is compared with the exact text ENTRADA using C# string equality, which is
        /// ordinal and case-sensitive. An event whose Natureza is anything else, including a
        /// lower-case spelling or null, appears neither here nor in EventosFinanceirosDeSaida. A
        /// new sorted list is built on each read.
        /// </summary>
        public static List<EventoFinanceiro> EventosFinanceirosDeEntrada => CacheLocal.EventosFinanceiros.Where(evento => evento.Natureza == "ENTRADA").OrderBy(evento => evento.Nome).ToList();

        /// <summary>
        /// This uses the same per-read filter as EventosFinanceirosDeEntrada, with SAIDA as the
        /// text to match.
        /// </summary>
        public static List<EventoFinanceiro> EventosFinanceirosDeSaida => CacheLocal.EventosFinanceiros.Where(evento => evento.Natureza == "SAIDA").OrderBy(evento => evento.Nome).ToList();

        private static List<ContaDeEmailDTO> contasDeEmail;
        public static List<ContaDeEmailDTO> ContasDeEmail { get { if (contasDeEmail != null) return contasDeEmail; contasDeEmail = RestClient.Get<List<ContaDeEmailDTO>>("AdministracaoAPI/ContasDeEmail").OrderBy(c => c.Descricao).ToList(); return contasDeEmail; } set => contasDeEmail = value; }

        private static List<ContratoDeServicosProxy> contratosDeServicosAtivos;
        public static List<ContratoDeServicosProxy> ContratosDeServicosAtivos
        {
            get
            {
                // The null check comes first, so the name lookups below run only on the first
                // load. A list assigned through the setter is returned as given, without
                // NomeDoCliente or NomeDaUnidadeDeNegocio being filled in.
                if (contratosDeServicosAtivos != null) return contratosDeServicosAtivos;

                // The service class is named by its full namespace because, inside CacheLocal, a
                // bare Servicos resolves to the Servicos property declared further down. The same
                // applies to the calls in Servicos and ServicosISS.
                contratosDeServicosAtivos = WebserviceClients.Services.Servicos.ListaContratosAtivos(Login.SessionId).OrderBy(c => c.CodigoOuNumeroDoContrato).ToList();

                // Each contract is enriched in place with names read from
                // Cache.ClienteFornecedorCache and Cache.UnidadeDeNegocioCache, keyed by IdCliente
                // and IdUnidadeDeNegocio. The names are copied once, so they reflect what those
                // caches held at the moment of this first load.
                foreach (var contratoAtivo in contratosDeServicosAtivos)
                {
                    contratoAtivo.NomeDoCliente = Cache.ClienteFornecedorCache.Consulta(contratoAtivo.IdCliente).Nome;
                    contratoAtivo.NomeDaUnidadeDeNegocio = Cache.UnidadeDeNegocioCache.Consulta(contratoAtivo.IdUnidadeDeNegocio).Nome;
                }

                return contratosDeServicosAtivos;
            }
            set => contratosDeServicosAtivos = value;
        }

        private static List<ParametroDeFolhaDePagamentoDTO> parametrosDeFolhaDePagamento;
        public static List<ParametroDeFolhaDePagamentoDTO> ParametrosDeFolhaDePagamento { get => parametrosDeFolhaDePagamento ?? (parametrosDeFolhaDePagamento = Financeiro3.ListaParametrosDeFolhaDePagamento(Login.SessionId)); set => parametrosDeFolhaDePagamento = value; }

        private static List<Servico> servicos;
        public static List<Servico> Servicos { get => servicos ?? (servicos = WebserviceClients.Services.Servicos.ListaServicos(Login.SessionId).ToList()); set => servicos = value; }

        private static List<ServicoISSDTO> servicosISS;
        public static List<ServicoISSDTO> ServicosISS { get => servicosISS ?? (servicosISS = WebserviceClients.Services.Servicos.ListaServicosISS(Login.SessionId)); set => servicosISS = value; }

        private static List<CfopDTO> cfops;
        public static List<CfopDTO> Cfops { get => cfops ?? (cfops = ContabilidadeGerencial2.ListaCfops(Login.SessionId).ToList()); set => cfops = value; }

        private static List<CfopDTO> cfopsUtilizaveisEmNFSe;
        public static List<CfopDTO> CfopsUtilizaveisEmNFSe { get => cfopsUtilizaveisEmNFSe ?? (cfopsUtilizaveisEmNFSe = ContabilidadeGerencial2.ListaCfopsUtilizaveisEmNFSe(Login.SessionId).ToList()); set => cfopsUtilizaveisEmNFSe = value; }

        private static List<CfopDTO> cfopsUtilizaveisEmCTe;
        /// <summary>
        /// This property has no setter, so once it is loaded the list cannot be replaced or reset
        /// through CacheLocal. There is no catch, so a failed GET reaches the caller and the next
        /// read retries.
        /// </summary>
        public static List<CfopDTO> CfopsUtilizaveisEmCTe { get { if (cfopsUtilizaveisEmCTe != null) return cfopsUtilizaveisEmCTe; cfopsUtilizaveisEmCTe = RestClient.Get<List<CfopDTO>>("ContabilidadeGerencialAPI/CfopsUtilizaveisEmCTe"); return cfopsUtilizaveisEmCTe; } }

        private static List<Granja> granjas;
        public static List<Granja> Granjas { get => granjas ?? (granjas = Racao.ListaGranjas(Login.SessionId, true, false).OrderBy(granja => granja.Nome).ToList()); set => granjas = value; }

        /// <summary>
        /// This is computed from Granjas on each read. A farm is kept when any entry in its
        /// UsuariosAutorizados has IdUsuario equal to Login.IdUsuario. A farm whose list names the
        /// user twice still appears once, and a farm without the user is left out. The result is a
        /// new list sorted by Nome.
        /// </summary>
        public static List<Granja> GranjasAutorizadasAoUsuario => CacheLocal.Granjas.Where(granja => granja.UsuariosAutorizados.Select(c => c.IdUsuario).Contains(Login.IdUsuario)).OrderBy(granja => granja.Nome).ToList();

        private static List<ItemDeEstoqueDTO> racoes;
        public static List<ItemDeEstoqueDTO> Racoes { get => racoes ?? (racoes = RestClient.Get<List<ItemDeEstoqueDTO>>("RacoesAPI/Racoes")); set => racoes = value; }

        private static List<ContaDeAdiantamentoDTO> contasDeAdiantamento;
        public static List<ContaDeAdiantamentoDTO> ContasDeAdiantamento { get => contasDeAdiantamento ?? (contasDeAdiantamento = Financeiro2.ListaContasDeAdiantamento(Login.SessionId).ToList()); set => contasDeAdiantamento = value; }

        private static List<string> locaisDeEntregaDeContratosDeVendaDeGraos;
        public static List<string> LocaisDeEntregaDeContratosDeVendaDeGraos { get => locaisDeEntregaDeContratosDeVendaDeGraos ?? (locaisDeEntregaDeContratosDeVendaDeGraos = Vendas.ListaLocaisDeEntrega(Login.SessionId).ToList()); set => locaisDeEntregaDeContratosDeVendaDeGraos = value; }

        private static List<string> nomesDeRequisitantesDeMateriais;
        public static List<string> NomesDeRequisitantesDeMateriais { get => nomesDeRequisitantesDeMateriais ?? (nomesDeRequisitantesDeMateriais = Estoques.ListaNomesDeRequisitantes(Login.SessionId).ToList()); set => nomesDeRequisitantesDeMateriais = value; }

        private static List<string> especialidades;
        public static List<string> Especialidades { get => especialidades ?? (especialidades = Compras.ListaEspecialidades(Login.SessionId).ToList()); set => especialidades = value; }

        private static List<MotoristaDTO> motoristas;
        public static List<MotoristaDTO> Motoristas { get { if (motoristas != null) return motoristas; motoristas = Graos.ListaMotoristas(Login.SessionId).ToList(); return motoristas; } set => motoristas = value; }

        private static List<string> locaisDeDestinoDosRomaneios;
        public static List<string> LocaisDeDestinoDosRomaneios { get => locaisDeDestinoDosRomaneios ?? (locaisDeDestinoDosRomaneios = Graos.ListaLocaisDeDestinoDosRomaneios(Login.SessionId).ToList()); set => locaisDeDestinoDosRomaneios = value; }

        private static List<TabelaDeCustosDeRecepcaoProxy> tabelasDeCustosDeRecepcao;
        public static List<TabelaDeCustosDeRecepcaoProxy> TabelasDeCustosDeRecepcao { get => tabelasDeCustosDeRecepcao ?? (tabelasDeCustosDeRecepcao = RestClient.Get<List<TabelaDeCustosDeRecepcaoProxy>>("GraosAPI/TabelasDeCustosDeRecepcao/Tabelas")); set => tabelasDeCustosDeRecepcao = value; }

        private static List<OrigemDeIntegracaoDTO> origensDeIntegracao;
        public static List<OrigemDeIntegracaoDTO> OrigensDeIntegracao { get => origensDeIntegracao ?? (origensDeIntegracao = RestClient.Get<List<OrigemDeIntegracaoDTO>>("IntegracaoAPI/OrigensDeIntegracao")); set => origensDeIntegracao = value; }

        private static List<CentroDeCustoDTO> centrosDeCustosAtivosRelacionadosAGranjas;
        /// <summary>
        /// The wait cursor is shown only on a real fetch, and finally restores the default cursor
        /// even when the service throws. There is no catch, so the exception reaches the caller and
        /// the field stays null, and the next read tries again. The result is stored without a
        /// ToList call.
        /// </summary>
        public static List<CentroDeCustoDTO> CentrosDeCustosAtivosRelacionadosAGranjas { get { if (centrosDeCustosAtivosRelacionadosAGranjas != null) return centrosDeCustosAtivosRelacionadosAGranjas; try { CursorFacilities.showWait(); centrosDeCustosAtivosRelacionadosAGranjas = Racao.ListaCentrosDeCustosAtivosRelacionadosAGranjas(Login.SessionId); } finally { CursorFacilities.showDefault(); } return centrosDeCustosAtivosRelacionadosAGranjas; } set => centrosDeCustosAtivosRelacionadosAGranjas = value; }

        private static List<CentroDeCustoDTO> centrosDeCustosDaPecuaria;
        /// <summary>
        /// The origin is passed as the fixed text Local de pecuária. This cache holds only the cost
        /// centres the service returns for that exact text.
        /// </summary>
        public static List<CentroDeCustoDTO> CentrosDeCustosDaPecuaria { get { if (centrosDeCustosDaPecuaria != null) return centrosDeCustosDaPecuaria; try { CursorFacilities.showWait(); centrosDeCustosDaPecuaria = ContabilidadeGerencial.ListaCentrosDeCustosDaOrigem(Login.SessionId, "Local de pecuária").ToList(); } finally { CursorFacilities.showDefault(); } return centrosDeCustosDaPecuaria; } set => centrosDeCustosDaPecuaria = value; }

        private static List<LocalDePecuariaDTO> locaisDePecuaria;
        public static List<LocalDePecuariaDTO> LocaisDePecuaria { get { if (locaisDePecuaria != null) return locaisDePecuaria; try { CursorFacilities.showWait(); locaisDePecuaria = PecuariaService.ListaLocaisDePecuaria(Login.SessionId).ToList(); } finally { CursorFacilities.showDefault(); } return locaisDePecuaria; } set => locaisDePecuaria = value; }

        private static List<RacaAnimalDTO> racasAnimais;
        public static List<RacaAnimalDTO> RacasAnimais { get { if (racasAnimais != null) return racasAnimais; try { CursorFacilities.showWait(); racasAnimais = PecuariaService.ListaRacasAnimais(Login.SessionId).ToList(); } finally { CursorFacilities.showDefault(); } return racasAnimais; } set => racasAnimais = value; }

        private static List<ContratoDeMutuoDTO> contratosDeMutuo;
        /// <summary>
        /// Denormalize is called on the returned container before its Contratos list is taken, so
        /// the cached list is the one held after that call. Only Contratos is kept, and the
        /// container itself is not stored.
        /// </summary>
        public static List<ContratoDeMutuoDTO> ContratosDeMutuo { get { if (contratosDeMutuo != null) return contratosDeMutuo; try { CursorFacilities.showWait(); var container = Financeiro3.ListaContratosDeMutuo(Login.SessionId); container.Denormalize(); contratosDeMutuo = container.Contratos; } finally { CursorFacilities.showDefault(); } return contratosDeMutuo; } set => contratosDeMutuo = value; }

        private static List<PerfilDTO> perfis;
        /// <summary>
        /// Any exception is swallowed and an empty list is cached in its place, so a failed load is
        /// remembered. Later reads get the empty list without calling the service again until the
        /// setter assigns null. The cursor is still restored by finally.
        /// </summary>
        public static List<PerfilDTO> Perfis { get { if (perfis != null) return perfis; try { CursorFacilities.showWait(); perfis = Administracao.ListaPerfis(Login.SessionId).OrderBy(p => p.Nome).ToList(); } catch { perfis = new List<PerfilDTO>(); } finally { CursorFacilities.showDefault(); } return perfis; } set => perfis = value; }

        private static HierarquiaDeContasDoBudgetDTO contasDoBudget;
        /// <summary>
        /// On failure, the cached value is a HierarquiaDeContasDoBudgetDTO built by its
        /// parameterless constructor. Callers get a non-null object, and like the other fallbacks
        /// it stays until reset through the setter.
        /// </summary>
        public static HierarquiaDeContasDoBudgetDTO ContasDoBudget { get { if (contasDoBudget != null) return contasDoBudget; try { CursorFacilities.showWait(); contasDoBudget = ContabilidadeGerencial2.ConsultaHierarquiaDeContasDoBudget(Login.SessionId); } catch { contasDoBudget = new HierarquiaDeContasDoBudgetDTO(); } finally { CursorFacilities.showDefault(); } return contasDoBudget; } set => contasDoBudget = value; }

        private static List<UnidadeDaFederacaoDTO> unidadesDaFederacao;
        /// <summary>
        /// Like Perfis, a failed GET caches an empty list, so callers can enumerate the result
        /// without a null check.
        /// </summary>
        public static List<UnidadeDaFederacaoDTO> UnidadesDaFederacao { get { if (unidadesDaFederacao != null) return unidadesDaFederacao; try { CursorFacilities.showWait(); unidadesDaFederacao = RestClient.Get<List<UnidadeDaFederacaoDTO>>("FinanceiroAPI/UnidadesDaFederacao"); } catch { unidadesDaFederacao = new List<UnidadeDaFederacaoDTO>(); } finally { CursorFacilities.showDefault(); } return unidadesDaFederacao; } set => unidadesDaFederacao = value; }

        private static ImoveisRuraisDTO imoveisRurais;
        /// <summary>
        /// The filter is sent with an empty, non-null IdsMunicipios list. If the call fails, the
        /// fallback is built with empty Municipios and Itens collections, so callers can enumerate
        /// both without null checks. That fallback is cached like the others.
        /// </summary>
        public static ImoveisRuraisDTO ImoveisRurais { get { if (imoveisRurais != null) return imoveisRurais; try { CursorFacilities.showWait(); var filtro = new FiltroDeImoveisRuraisDTO { IdsMunicipios = new List<int>() }; imoveisRurais = Imobilizado.ListaImoveisRurais(Login.SessionId, filtro); } catch { imoveisRurais = new ImoveisRuraisDTO { Municipios = new Dictionary<int, ImoveisRuraisDTO.Municipio>(), Itens = new List<ImoveisRuraisDTO.Item>() }; } finally { CursorFacilities.showDefault(); } return imoveisRurais; } set => imoveisRurais = value; }
        
        private static List<VariedadeDTO> variedades;
        /// <summary>
        /// Here the null check sits inside the try, so finally runs on every read, including cache
        /// hits. Each access resets the cursor to default even when the wait cursor was never
        /// shown. Every getter below in this class uses the same layout.
        /// </summary>
        public static List<VariedadeDTO> Variedades { get { try { if (variedades != null) return variedades; CursorFacilities.showWait(); variedades = RestClient.Get<List<VariedadeDTO>>("PlanejamentoAgricolaAPI/Variedades"); } catch { variedades = new List<VariedadeDTO>(); } finally { CursorFacilities.showDefault(); } return variedades; } set => variedades = value; }

        private static List<ModeloDeEmailDTO> modelosDeEmails;
        public static List<ModeloDeEmailDTO> ModelosDeEmails { get { try { if (modelosDeEmails != null) return modelosDeEmails; CursorFacilities.showWait(); modelosDeEmails = Administracao.ListaModelosDeEmail(Login.SessionId).ToList(); } catch { modelosDeEmails = new List<ModeloDeEmailDTO>(); } finally { CursorFacilities.showDefault(); } return modelosDeEmails; } set => modelosDeEmails = value; }

        private static List<CategoriaDeClienteFornecedorDTO> categoriasDeClientesFornecedores;
        /// <summary>
        /// The service result is stored directly, without ToList. On failure an empty list is
        /// cached in the same way as for the neighbouring getters.
        /// </summary>
        public static List<CategoriaDeClienteFornecedorDTO> CategoriasDeClientesFornecedores { get { try { if (categoriasDeClientesFornecedores != null) return categoriasDeClientesFornecedores; CursorFacilities.showWait(); categoriasDeClientesFornecedores = Financeiro3.ListaCategoriasDeClientesFornecedores(Login.SessionId); } catch { categoriasDeClientesFornecedores = new List<CategoriaDeClienteFornecedorDTO>(); } finally { CursorFacilities.showDefault(); } return categoriasDeClientesFornecedores; } set => categoriasDeClientesFornecedores = value; }

        private static List<TipoDeManutencaoDTO> tiposDeManutencoes;
        public static List<TipoDeManutencaoDTO> TiposDeManutencoes { get { try { if (tiposDeManutencoes != null) return tiposDeManutencoes; CursorFacilities.showWait(); tiposDeManutencoes = Frota.ListaTiposDeManutencoes(Login.SessionId).ToList(); } catch { tiposDeManutencoes = new List<TipoDeManutencaoDTO>(); } finally { CursorFacilities.showDefault(); } return tiposDeManutencoes; } set => tiposDeManutencoes = value; }

        private static List<CondutorDTO> condutores;
        public static List<CondutorDTO> Condutores { get { try { if (condutores != null) return condutores; CursorFacilities.showWait(); condutores = Vendas.ListaCondutores(Login.SessionId).ToList(); } catch { condutores = new List<CondutorDTO>(); } finally { CursorFacilities.showDefault(); } return condutores; } set => condutores = value; }

        private static List<VeiculoDTO> veiculos;
        public static List<VeiculoDTO> Veiculos { get { try { if (veiculos != null) return veiculos; CursorFacilities.showWait(); veiculos = Vendas.ListaVeiculos(Login.SessionId).ToList(); } catch { veiculos = new List<VeiculoDTO>(); } finally { CursorFacilities.showDefault(); } return veiculos; } set => veiculos = value; }

        private static List<ProprietarioDeVeiculoDTO> proprietariosDeVeiculos;
        public static List<ProprietarioDeVeiculoDTO> ProprietariosDeVeiculos { get { try { if (proprietariosDeVeiculos != null) return proprietariosDeVeiculos; CursorFacilities.showWait(); proprietariosDeVeiculos = Vendas.ListaProprietariosDeVeiculos(Login.SessionId).ToList(); } catch { proprietariosDeVeiculos = new List<ProprietarioDeVeiculoDTO>(); } finally { CursorFacilities.showDefault(); } return proprietariosDeVeiculos; } set => proprietariosDeVeiculos = value; }

        private static List<ElementoDeInterfaceDTO> elementosDeInterface;
        /// <summary>
        /// This property has no setter. The loaded list, or the empty fallback cached after a
        /// failure, stays for the life of the process.
        /// </summary>
        public static List<ElementoDeInterfaceDTO> ElementosDeInterface { get { try { if (elementosDeInterface != null) return elementosDeInterface; CursorFacilities.showWait(); elementosDeInterface = Administracao.ListaElementosDeInterface(Login.SessionId).ToList(); } catch { elementosDeInterface = new List<ElementoDeInterfaceDTO>(); } finally { CursorFacilities.showDefault(); } return elementosDeInterface; } }

        private static PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO planoDeContasDaDemonstracaoDeFluxoDeCaixa;
        /// <summary>
        /// This getter never shows the wait cursor and never caches its fallback. On failure it
        /// returns a new placeholder holding one group with one default-constructed Conta, and the
        /// next read calls the service again. There is no setter, so a successful result cannot be
        /// reset.
        /// </summary>
        public static PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO PlanoDeContasDaDemonstracaoDeFluxoDeCaixa { get { try { if (planoDeContasDaDemonstracaoDeFluxoDeCaixa != null) return planoDeContasDaDemonstracaoDeFluxoDeCaixa; planoDeContasDaDemonstracaoDeFluxoDeCaixa = RestClient.Get<PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO>("ContabilidadeGerencialAPI/PlanoDeContasDaDemonstracaoDeFluxoDeCaixa"); return planoDeContasDaDemonstracaoDeFluxoDeCaixa; } catch { return new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO { Grupos = new List<PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Grupo> { new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Grupo { Contas = new List<PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Conta> { new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Conta() } } } }; } finally { CursorFacilities.showDefault(); } } }

        private static List<CategoriaDeFinanciamentoDTO> categoriasDeFinanciamento;
        public static List<CategoriaDeFinanciamentoDTO> CategoriasDeFinanciamento { get { try { if (categoriasDeFinanciamento != null) return categoriasDeFinanciamento; CursorFacilities.showWait(); categoriasDeFinanciamento = RestClient.Get<List<CategoriaDeFinanciamentoDTO>>("FinanceiroAPI/CategoriasDeFinanciamento"); } catch { categoriasDeFinanciamento = new List<CategoriaDeFinanciamentoDTO>(); } finally { CursorFacilities.showDefault(); } return categoriasDeFinanciamento; } set => categoriasDeFinanciamento = value; }

        private static GranjasDTO granjasAtivasPermitidas;
        /// <summary>
        /// The fallback wraps an empty Granjas list. A failed load therefore looks like an empty
        /// result to callers and is kept until the setter assigns null.
        /// </summary>
        public static GranjasDTO GranjasAtivasPermitidas { get { try { if (granjasAtivasPermitidas != null) return granjasAtivasPermitidas; CursorFacilities.showWait(); granjasAtivasPermitidas = RestClient.Get<GranjasDTO>("RacoesAPI/Granjas/GranjasAtivasPermitidas"); } catch { granjasAtivasPermitidas = new GranjasDTO { Granjas = new List<GranjasDTO.GranjaDTO>() }; } finally { CursorFacilities.showDefault(); } return granjasAtivasPermitidas; } set => granjasAtivasPermitidas = value; }

        private static List<CategoriaDeRacaoDTO> categoriasDeRacoes;
        public static List<CategoriaDeRacaoDTO> CategoriasDeRacoes { get { try { if (categoriasDeRacoes != null) return categoriasDeRacoes; CursorFacilities.showWait(); categoriasDeRacoes = RestClient.Get<List<CategoriaDeRacaoDTO>>("RacoesAPI/CategoriasDeRacoes"); } catch { categoriasDeRacoes = new List<CategoriaDeRacaoDTO>(); } finally { CursorFacilities.showDefault(); } return categoriasDeRacoes; } set => categoriasDeRacoes = value; }

        private static List<FaseDeCulturaDTO> fasesDasCulturas;
        /// <summary>
        /// As in the getters above, the null check sits inside the try. A cache hit still passes
        /// through finally and resets the cursor, and a failed GET caches an empty list.
        /// </summary>
        public static List<FaseDeCulturaDTO> FasesDasCulturas { get { try { if (fasesDasCulturas != null) return fasesDasCulturas; CursorFacilities.showWait(); fasesDasCulturas = RestClient.Get<List<FaseDeCulturaDTO>>("PlanejamentoAgricolaAPI/FasesDasCulturas"); } catch { fasesDasCulturas = new List<FaseDeCulturaDTO>(); } finally { CursorFacilities.showDefault(); } return fasesDasCulturas; } set => fasesDasCulturas = value; }
    }
}
