/*
 * Keeps the chart of accounts from the ContabilidadeGerencialAPI REST endpoint as a list sorted by
 * Classificacao, with lookups by Id and by CodigoReduzido. Contas and the lookup methods load on
 * first use. If a load is already running, they sleep in 100 ms steps under a wait cursor until
 * carregando clears. Carrega reuses existing DTO objects by Id and copies fresh data into them
 * only when TimeStamp changed, so references held elsewhere stay current. AdicionaConta and
 * ExcluiConta patch the local collections in place, and Reinicia clears them so the next read
 * reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;
using GRDataLink;
using WebserviceClients.Services;
using Facilities.classes;
using Constants.Constants;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public class ContaContabilCache : CacheBase
    {
        List<ContaContabilDTO> contas;
        Dictionary<int, ContaContabilDTO> contasPorIdDic;
        Dictionary<int, ContaContabilDTO> contasPorCodigoDic;

        public List<ContaContabilDTO> Contas
        {
            get
            {
                if (contas == null || carregando)
                {
                    System.Windows.Forms.Application.UseWaitCursor = true;
                    if (!carregando)
                        Carrega();
                    while (carregando)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    System.Windows.Forms.Application.UseWaitCursor = false;
                }

                return contas;
            }
        }

        public List<ContaContabilDTO> ContasAtivas
        {
            get
            {
                // Each call builds a new filtered list sorted by Classificacao, so changes to it
                // do not reach the cache.
                return Contas.Where(c => c.Ativa).OrderBy(c => c.Classificacao).ToList();
            }
        }

        public List<ContaContabilDTO> ContasSinteticas
        {
            get
            {
                // MaiorGrau is evaluated inside the predicate, so the whole list is scanned again
                // for each account. With grades 1 to 4, accounts of grade 1 to 3 are synthetic and
                // grade 4 ones are analytic.
                return Contas.Where(c => c.Grau < MaiorGrau).OrderBy(c => c.Classificacao).ToList();
            }
        }

        public List<ContaContabilDTO> ContasAnaliticas
        {
            get
            {
                return Contas.Where(c => c.Grau == MaiorGrau).OrderBy(c => c.Classificacao).ToList();
            }
        }

        public List<ContaContabilDTO> ContasDoDRE
        {
            get
            {
                var ret = Contas.Where(c => Constants.Constants.GruposDoDRE.GruposParaRelatorio.Contains(c.GrupoDoDRE) && c.Grau == MaiorGrau).OrderBy(c => c.Classificacao);
                return ret.ToList();
            }
        }

        public List<ContaContabilDTO> ContasDeReceita
        {
            get
            {
                // An account whose reduced code equals this parameter counts as revenue even when
                // its GrupoDoDRE is not RECEITA BRUTA.
                var codigoFaturamentoAntecipado = Cache.ParametroDeSistemaCache.ValorDeParametroAsInt("CONTA_CONTABIL_FATURAMENTO_ANTECIPADO_CLIENTES");

                var ret = Contas.Where(c => c.Ativa && c.Grau == MaiorGrau && (c.GrupoDoDRE == "RECEITA BRUTA" || c.CodigoReduzido == codigoFaturamentoAntecipado)).OrderBy(c => c.Classificacao);
                return ret.ToList();
            }
        }

        public List<ContaContabilDTO> ContasDeCustosEDespesas
        {
            get
            {
                var ret = Contas.Where(c => c.Ativa && c.Grau == MaiorGrau && (c.GrupoDoDRE == "CUSTOS" || c.GrupoDoDRE == "DESPESAS")).OrderBy(c => c.Classificacao);
                return ret.ToList();
            }
        }

        public ContaContabilDTO ContaDeDespesasAReembolsar
        {
            get
            {
                // This goes through the shared Cache.ContaContabilCache instance, not necessarily
                // this one.
                return Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_DESPESAS_A_REEMBOLSAR");
            }
        }

        public int MaiorGrau
        {
            get
            {
                // With no accounts loaded, Max on the empty sequence throws
                // InvalidOperationException.
                return Contas.Max(c => c.Grau);
            }
        }

        public override void Carrega()
        {
            // A second caller during a load returns at once; readers then wait on carregando
            // instead.
            if (carregando)
                return;

            carregando = true;
            try
            {
                List<ContaContabilDTO> tmp = RestClient.Get<List<ContaContabilDTO>>("ContabilidadeGerencialAPI/ContasContabeis").OrderBy(c => c.Classificacao).ToList();

                // The Id map is rebuilt from the previous list so that accounts already held can
                // be found and reused.
                contasPorIdDic = contas == null ? new Dictionary<int, ContaContabilDTO>() : contas.ToDictionary(e => e.Id);

                // The same list instance is kept and only cleared, so code holding a reference to
                // it sees the refreshed contents.
                contas = contas ?? new List<ContaContabilDTO>();
                contas.Clear();

                // Accounts missing from the new response drop out because the list was cleared.
                // Known Ids keep their old object, which is overwritten only when the TimeStamp
                // bytes differ.
                foreach (ContaContabilDTO obj in tmp)
                {
                    if (!contasPorIdDic.ContainsKey(obj.Id))
                    {
                        contasPorIdDic.Add(obj.Id, obj);
                        contas.Add(obj);
                    }
                    else
                    {
                        ContaContabilDTO original = contasPorIdDic[obj.Id];

                        contas.Add(original);

                        if (original.TimeStamp.SequenceEqual(obj.TimeStamp))
                            continue;

                        ContaContabilDTO.Copia(obj, original);
                    }
                }

                contasPorIdDic = contas.ToDictionary(u => u.Id);
                // Only positive reduced codes are indexed; ToDictionary throws if two accounts
                // share one.
                contasPorCodigoDic = contas.Where(c => c.CodigoReduzido > 0).ToDictionary(c => c.CodigoReduzido);

                CalculaVersao();
            }
            finally
            {
                // Clearing the flag in finally lets waiting readers stop looping even when the
                // fetch throws.
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // The version is the largest TimeStamp converted to int. For timestamps converting to
            // 10, 42 and 17 it is 42, which Cache compares with the server's.
            if (contas == null || !contas.Any())
                versao = 0;
            else
                versao =
                    contas.OrderByDescending(e => e.TimeStamp.ConvertToInt())
                        .Select(e => e.TimeStamp.ConvertToInt())
                        .First();
        }

        public ContaContabilDTO ConsultaContaPorId(int id)
        {
            if (contasPorIdDic == null || carregando)
            {
                System.Windows.Forms.Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();

                while (carregando)
                {
                    System.Threading.Thread.Sleep(100);
                }

                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            // An unknown Id returns null rather than throwing.
            return contasPorIdDic.ContainsKey(id) ? contasPorIdDic[id] : null;
        }

        public ContaContabilDTO ConsultaContaPorId(int? id)
        {
            return !id.HasValue ? null : ConsultaContaPorId(id.Value);
        }

        public ContaContabilDTO ConsultaContaPorCodigo(int codigoReduzido)
        {
            if (contasPorCodigoDic == null || carregando)
            {
                System.Windows.Forms.Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();

                while (carregando)
                {
                    System.Threading.Thread.Sleep(100);
                }

                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            return contasPorCodigoDic.ContainsKey(codigoReduzido) ? contasPorCodigoDic[codigoReduzido] : null;
        }

        public ContaContabilDTO ConsultaContaParametrizada(string nomeDoParametro)
        {
            int codigoContaContabil = Cache.ParametroDeSistemaCache.ValorDeParametroAsInt(nomeDoParametro);

            // A parameter value of 0 is treated as unset and returns null without a lookup.
            if (codigoContaContabil == 0)
                return null;

            return ConsultaContaPorCodigo(codigoContaContabil);
        }

        public int MaiorSequenciaClassificacao(ContaContabilDTO conta)
        {
            if (conta == null)
                return 0;

            // Children are the accounts whose IdContaMae is this account's Id. For children with
            // sequences 1, 2 and 5 the result is 5, and 0 when there are none.
            var ret = Contas.Where(c => c.IdContaMae == conta.Id).ToList();
            return ret.Any() ? ret.Max(c => c.SequenciaClassificacao) : 0;
        }

        public void AdicionaConta(ContaContabilDTO conta)
        {
            if (contas == null)
                return; // reiniciado: a próxima leitura já traz a conta do servidor

            contas.Add(conta);
            // The sorted copy is put back into the same list instance so outside references stay
            // valid.
            var contasOrdenadas = contas.OrderBy(c => c.Classificacao).ToList();
            contas.Clear();
            contas.AddRange(contasOrdenadas);
            // Dictionary.Add throws if an account with this Id is already cached.
            contasPorIdDic.Add(conta.Id, conta);

            if (conta.CodigoReduzido > 0)
                contasPorCodigoDic.Add(conta.CodigoReduzido, conta);

            CalculaVersao();
        }

        public void ExcluiConta(ContaContabilDTO conta)
        {
            if (contas == null)
                return;

            contas.Remove(conta);
            contasPorIdDic.Remove(conta.Id);

            if (conta.CodigoReduzido > 0)
                contasPorCodigoDic.Remove(conta.CodigoReduzido);

            CalculaVersao();
        }

        public override void Reinicia()
        {
            // Nulling all three makes the null checks in Contas and the lookups trigger a fresh
            // Carrega.
            contas = null;
            contasPorIdDic = null;
            contasPorCodigoDic = null;
        }
    }
}
