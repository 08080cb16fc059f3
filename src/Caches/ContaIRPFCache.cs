/*
 * Caches the IRPF accounts returned by IRPFService, sorted by Classificacao, with one dictionary
 * keyed by Id and one keyed by CodigoReduzido. Carrega merges each fetch into the objects already
 * cached, and each public reader loads on first use, waiting on the shared carregando flag while a
 * load runs. The filtered properties build fresh sorted lists from Contas on every access, several
 * of them relative to MaiorGrau, the highest Grau present. AdicionaConta and ExcluiConta keep the
 * list and both dictionaries in step by hand, and Reinicia discards everything so that the next
 * read reloads from the service.
 */
namespace Facilities.Caches
{
    using DataTransfer.DTO;
    using Infra.TypeExtension;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using WebserviceClients;

    public class ContaIRPFCache : CacheBase
    {
        private List<ContaIRPFDTO> contas;
        private Dictionary<int, ContaIRPFDTO> contasPorIdDic;
        private Dictionary<int, ContaIRPFDTO> contasPorCodigoDic;

        public List<ContaIRPFDTO> Contas
        {
            get
            {
                if (contas != null && !carregando) return contas;

                Application.UseWaitCursor = true;
                if (!carregando) Carrega();
                while (carregando) { System.Threading.Thread.Sleep(100); }
                Application.UseWaitCursor = false;
                return contas;
            }
        }

        /// <summary>
        /// Each of these builds a new list from Contas on every access, ordered by Classificacao.
        /// ContasAnaliticas keeps accounts whose Grau equals MaiorGrau, and ContasSinteticas keeps
        /// anything lower.
        /// </summary>
        public List<ContaIRPFDTO> ContasAtivas => Contas.Where(c => c.Ativa).OrderBy(c => c.Classificacao).ToList();
        public List<ContaIRPFDTO> ContasAnaliticas => Contas.Where(c => c.Grau == MaiorGrau).OrderBy(c => c.Classificacao).ToList();
        public List<ContaIRPFDTO> ContasSinteticas => Contas.Where(c => c.Grau < MaiorGrau).OrderBy(c => c.Classificacao).ToList();
        public List<ContaIRPFDTO> ContasDoDRE
        {
            get
            {
                // Keeps accounts at MaiorGrau whose GrupoDoDRE appears in GruposParaRelatorio.
                var contas = Contas.Where(c => Constants.Constants.GruposDoDRE.GruposParaRelatorio.Contains(c.GrupoDoDRE)
                                               && c.Grau == MaiorGrau).OrderBy(c => c.Classificacao);

                return contas.ToList();
            }
        }
        public List<ContaIRPFDTO> ContasDeReceita
        {
            get
            {
                // An account is listed when it is active and at MaiorGrau, and either its group is
                // RECEITA BRUTA or its CodigoReduzido equals the integer held by this system
                // parameter.
                var codigoFaturamentoAntecipado = Cache.ParametroDeSistemaCache.ValorDeParametroAsInt("CONTA_CONTABIL_FATURAMENTO_ANTECIPADO_CLIENTES");
                var contas = Contas.Where(c => c.Ativa && c.Grau == MaiorGrau
                                               && (c.GrupoDoDRE == "RECEITA BRUTA"
                                                   || c.CodigoReduzido == codigoFaturamentoAntecipado)
                                         ).OrderBy(c => c.Classificacao);

                return contas.ToList();
            }
        }
        public List<ContaIRPFDTO> ContasDeCustosEDespesas
        {
            get
            {
                // Keeps active accounts at MaiorGrau whose group is either CUSTOS or DESPESAS.
                var contas = Contas.Where(c => c.Ativa && c.Grau == MaiorGrau
                                               && (c.GrupoDoDRE == "CUSTOS" || c.GrupoDoDRE == "DESPESAS")
                                         ).OrderBy(c => c.Classificacao);

                return contas.ToList();
            }
        }

        public List<ContaIRPFDTO> ContasDePatrimonio
        {
            get
            {
                // Splits on the first two characters as Left returns them: "1.4.01" lands here and
                // "3.1.02" lands in ContasDeResultado. The two properties are exact complements
                // over Contas.
                var contas = Contas.Where(c => c.Classificacao.Left(2) == "1." ||
                                               c.Classificacao.Left(2) == "2.").OrderBy(c => c.Classificacao);

                return contas.ToList();
            }
        }
        public List<ContaIRPFDTO> ContasDeResultado
        {
            get
            {
                var contas = Contas.Where(c => c.Classificacao.Left(2) != "1." &&
                                               c.Classificacao.Left(2) != "2.").OrderBy(c => c.Classificacao);

                return contas.ToList();
            }
        }

        /// <summary>
        /// Scans every account on each call. On an empty list Enumerable.Max throws
        /// InvalidOperationException, so every property that uses MaiorGrau throws too.
        /// </summary>
        public int MaiorGrau => Contas.Max(c => c.Grau);

        public override void Carrega()
        {
            if (carregando) return;

            carregando = true;
            try
            {
                // The fetch is sorted before merging, so the rebuilt list comes out ordered by
                // Classificacao.
                var contas = Services.IRPFService.ListaContasIRPF(classes.Login.SessionId).OrderBy(c => c.Classificacao).ToList();

                contasPorIdDic = this.contas == null ? new Dictionary<int, ContaIRPFDTO>() :
                                this.contas.ToDictionary(e => e.Id);
                this.contas = this.contas ?? new List<ContaIRPFDTO>();
                this.contas.Clear();
                foreach (var conta in contas)
                {
                    if (!contasPorIdDic.ContainsKey(conta.Id))
                    {
                        contasPorIdDic.Add(conta.Id, conta);
                        this.contas.Add(conta);
                        continue;
                    }

                    var contaNoCache = contasPorIdDic[conta.Id];
                    this.contas.Add(contaNoCache);
                    // The cached instance stays in the list, and Copia runs only when the
                    // TimeStamp sequences differ.
                    if (contaNoCache.TimeStamp.SequenceEqual(conta.TimeStamp)) continue;

                    ContaIRPFDTO.Copia(conta, contaNoCache);
                }
                // Rebuilding drops ids the service no longer returns. The code index covers only
                // CodigoReduzido values above 0, and two accounts sharing a positive code make
                // ToDictionary throw.
                contasPorIdDic = this.contas.ToDictionary(u => u.Id);

                contasPorCodigoDic = this.contas.Where(c => c.CodigoReduzido > 0).ToDictionary(c => c.CodigoReduzido);

                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Takes the highest ConvertToInt value of any TimeStamp, or 0 when there are no
            // accounts; values 2, 6 and 4 give 6.
            versao = contas == null || !contas.Any() ? 0 : contas.OrderByDescending(e => e.TimeStamp.ConvertToInt()).
                                                                  Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public ContaIRPFDTO ConsultaContaPorId(int id)
        {
            // The guard checks the dictionary rather than the list; both are null before the first
            // load and after Reinicia, so either state triggers a load.
            if (contasPorIdDic != null && !carregando) return contasPorIdDic.ContainsKey(id) ? contasPorIdDic[id] : null;

            Application.UseWaitCursor = true;
            if (!carregando) Carrega();
            while (carregando) { System.Threading.Thread.Sleep(100); }
            Application.UseWaitCursor = false;
            return contasPorIdDic.ContainsKey(id) ? contasPorIdDic[id] : null;
        }

        public ContaIRPFDTO ConsultaContaPorId(int? id)
        {
            // A null id returns null without reading or loading the cache.
            return id == null ? null : ConsultaContaPorId(id.Value);
        }

        public ContaIRPFDTO ConsultaContaPorCodigo(int codigoReduzido)
        {
            if (contasPorCodigoDic != null && !carregando) return contasPorCodigoDic.ContainsKey(codigoReduzido) ? contasPorCodigoDic[codigoReduzido] : null;

            Application.UseWaitCursor = true;
            if (!carregando) Carrega();
            while (carregando) { System.Threading.Thread.Sleep(100); }
            Application.UseWaitCursor = false;
            return contasPorCodigoDic.ContainsKey(codigoReduzido) ? contasPorCodigoDic[codigoReduzido] : null;
        }

        public ContaIRPFDTO ConsultaContaParametrizada(string nomeDoParametro)
        {
            var codigoReduzido = Cache.ParametroDeSistemaCache.ValorDeParametroAsInt(nomeDoParametro);

            // A parameter value of 0 is treated as unset and returns null without any lookup.
            return codigoReduzido == 0 ? null : ConsultaContaPorCodigo(codigoReduzido);
        }

        public int MaiorSequenciaClassificacao(ContaIRPFDTO conta)
        {
            // Returns the highest SequenciaClassificacao among the direct children of conta, or 0
            // when it has none; children numbered 1, 2 and 4 give 4.
            var contasFilhas = Contas.Where(c => c.IdContaMae == conta.Id).ToList();

            return contasFilhas.Any() ? contasFilhas.Max(c => c.SequenciaClassificacao) : 0;
        }

        public void AdicionaConta(ContaIRPFDTO conta)
        {
            if (contas == null) return; // reiniciado: a próxima leitura já traz a conta do servidor

            contas.Add(conta);
            // OrderBy is stable, and the same list instance is refilled, so holders of Contas see
            // the new account in Classificacao order. Dictionary.Add throws if the Id or positive
            // code is already present.
            var contasOrdenadas = contas.OrderBy(c => c.Classificacao).ToList();
            contas.Clear();
            contas.AddRange(contasOrdenadas);
            contasPorIdDic.Add(conta.Id, conta);
            if (conta.CodigoReduzido > 0)
                contasPorCodigoDic.Add(conta.CodigoReduzido, conta);

            CalculaVersao();
        }

        public void ExcluiConta(ContaIRPFDTO conta)
        {
            if (contas == null) return;

            contas.Remove(conta);
            contasPorIdDic.Remove(conta.Id);
            // Only positive codes were indexed, matching the rule in Carrega and AdicionaConta.
            if (conta.CodigoReduzido > 0)
                contasPorCodigoDic.Remove(conta.CodigoReduzido);

            CalculaVersao();
        }

        public override void Reinicia()
        {
            // With everything null, the next read runs Carrega from an empty dictionary, so fresh
            // objects replace the old ones instead of being merged into them.
            contas = null;
            contasPorIdDic = null;
            contasPorCodigoDic = null;
        }
    }
}
