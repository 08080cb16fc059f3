/*
 * Holds the system parameters fetched from the Administracao web service, keyed by Nome, and turns
 * them into typed values and flags for the rest of the program. Consulta and Parametros load on
 * first use through Carrega, which keeps existing parameter instances and copies in changed
 * values. The ValorDeParametro methods and the Is flags all read through Consulta. A separate
 * tax-withholding settings object is assembled lazily from these parameters, from accounts in the
 * ContaContabilCache and from supplier names in the ClienteFornecedorCache, and stays cached until
 * ReiniciaParametrosDasRetencoesDeImpostos discards it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;
using System.Windows.Forms;
using System.Threading;
using Domain.ContabilidadeGerencial;

namespace Facilities.Caches
{
    public class ParametroDeSistemaCache : CacheBase
    {
        List<ParametroDeSistemaDTO> parametros;
        /// <summary>
        /// Keyed by parameter name; Consulta tests this field, not the list, to decide whether a
        /// load is needed.
        /// </summary>
        Dictionary<string, ParametroDeSistemaDTO> parametrosDic;
        /// <summary>
        /// Built on the first read of ParametrosDasRetencoesDeImpostos; only
        /// ReiniciaParametrosDasRetencoesDeImpostos sets it back to null.
        /// </summary>
        ParametrosDasRetencoesDeImpostosDTO parametrosDasRetencoesDeImpostos;

        public List<ParametroDeSistemaDTO> Parametros
        {
            get
            {
                // Returns the held list itself, so callers see it cleared and refilled in place by
                // later loads.
                if (parametros != null && !carregando)
                    return parametros;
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
                    return parametros;
                }
            }
        }

        public ParametrosDasRetencoesDeImpostosDTO ParametrosDasRetencoesDeImpostos
        {
            get
            {
                // The first read builds the object; later reads return the same instance even if
                // the parameters were reloaded in the meantime.
                if (parametrosDasRetencoesDeImpostos == null)
                    montaParametrosDasRetencoesDeImpostos();

                return parametrosDasRetencoesDeImpostos;
            }
        }


        public bool IsVerticalAgricola
        {
            get
            {
                // Exact, case-sensitive comparison against the parameter's Valor.
                return ValorDeParametro("VERTICAL") == "Agrícola";
            }
        }

        public bool IsVerticalServicos
        {
            get
            {
                return ValorDeParametro("VERTICAL") == "Serviços";
            }
        }

        public bool IsSafrasModelo1
        {
            get
            {
                // IsSafrasModelo1 and IsSafrasModelo2 read the same parameter, so at most one of
                // them is true.
                return ValorDeParametro("MODELO_SAFRAS") == "1";
            }
        }

        public bool IsSafrasModelo2
        {
            get
            {
                return ValorDeParametro("MODELO_SAFRAS") == "2";
            }
        }

        public bool IsAvisarSobreVencimentoDeContasAPagarEmFinalDeSemana
        {
            get
            {
                // One parameter drives both payable flags: 0 turns on warning and acceptance, 1
                // acceptance only, 2 warning only, and any other value neither.
                var p = ValorDeParametroAsInt("REGRA_VENCIMENTO_CONTAS_PAGAR_FINAL_DE_SEMANA");

                return p == 0 || p == 2;
            }
        }

        public bool IsAceitarVencimentosDeContasAPagarEmFinalDeSemana
        {
            get
            {
                var p = ValorDeParametroAsInt("REGRA_VENCIMENTO_CONTAS_PAGAR_FINAL_DE_SEMANA");

                return p == 0 || p == 1;
            }
        }

        public bool IsAvisarSobreVencimentoDeContasAReceberEmFinalDeSemana
        {
            get
            {
                // Same encoding as the payable rule, read from the receivable parameter.
                var p = ValorDeParametroAsInt("REGRA_VENCIMENTO_CONTAS_RECEBER_FINAL_DE_SEMANA");

                return p == 0 || p == 2;
            }
        }

        public bool IsAceitarVencimentosDeContasAReceberEmFinalDeSemana
        {
            get
            {
                var p = ValorDeParametroAsInt("REGRA_VENCIMENTO_CONTAS_RECEBER_FINAL_DE_SEMANA");

                return p == 0 || p == 1;
            }
        }

        public ParametroDeSistemaDTO Consulta(string nome)
        {
            // Unknown names give null.
            if (parametrosDic != null && !carregando)
                return parametrosDic.ContainsKey(nome) ? parametrosDic[nome] : null;
            else
            {
                // Otherwise it loads under the wait cursor and polls carregando every 100 ms
                // before the lookup.
                Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();
                while (carregando)
                {
                    Thread.Sleep(100);
                }
                Application.UseWaitCursor = false;
                return parametrosDic.ContainsKey(nome) ? parametrosDic[nome] : null;
            }
        }

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;
            try
            {
                List<ParametroDeSistemaDTO> listaParametro = WebserviceClients.Services.Administracao.ListaParametrosDeSistema(classes.Login.SessionId).ToList();

                // Indexed from the previous list before Clear so parameters with the same Nome
                // keep their instances; a repeated Nome in that list makes ToDictionary throw.
                parametrosDic = parametros == null ? new Dictionary<string, ParametroDeSistemaDTO>() : parametros.ToDictionary(e => e.Nome);
                parametros = parametros ?? new List<ParametroDeSistemaDTO>();

                parametros.Clear();
                foreach (ParametroDeSistemaDTO parametroTmp in listaParametro)
                {
                    if (!parametrosDic.ContainsKey(parametroTmp.Nome))
                    {
                        parametrosDic.Add(parametroTmp.Nome, parametroTmp);
                        parametros.Add(parametroTmp);
                    }
                    else
                    {
                        ParametroDeSistemaDTO parametro = parametrosDic[parametroTmp.Nome];
                        parametros.Add(parametro);

                        // Values are copied into the held instance only when the TimeStamp
                        // sequences differ.
                        if (!parametro.TimeStamp.SequenceEqual(parametroTmp.TimeStamp))
                            ParametroDeSistemaDTO.Copia(parametroTmp, parametro);
                    }
                }

                // Rebuilt so names the service stopped returning no longer resolve; held A and B
                // with fetched B and C leave only B and C.
                parametrosDic = parametros.ToDictionary(e => e.Nome);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }


        public override void CalculaVersao()
        {
            // versao becomes the largest TimeStamp.ConvertToInt() value, or 0 with no parameters.
            versao = parametros == null || !parametros.Any() ? 0 :
                parametros.
                OrderByDescending(e => e.TimeStamp.ConvertToInt()).
                Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public string ValorDeParametro(string nome)
        {
            // A missing parameter is replaced by a new ParametroDeSistemaDTO, so the caller gets
            // that object's Valor instead of an exception.
            var parametro = Consulta(nome) ?? new ParametroDeSistemaDTO();

            return parametro.Valor;
        }

        public Int32 ValorDeParametroAsInt(string nome)
        {
            // The conversion is done by the DTO's ValorAsInt; the other typed readers below use
            // the same fallback for missing names.
            var parametro = Consulta(nome) ?? new ParametroDeSistemaDTO();

            return parametro.ValorAsInt;
        }

        public List<Int32> ValorDeParametroAsIntList(string nome)
        {
            var parametro = Consulta(nome) ?? new ParametroDeSistemaDTO();

            return parametro.ValorAsIntList;
        }

        public Decimal ValorDeParametroAsDecimal(string nome)
        {
            var parametro = Consulta(nome) ?? new ParametroDeSistemaDTO();

            return parametro.ValorAsDecimal;
        }

        public DateTime ValorDeParametroAsDateTime(string nome)
        {
            var parametro = Consulta(nome) ?? new ParametroDeSistemaDTO();

            return parametro.ValorAsDateTime;
        }

        public Boolean ValorDeParametroAsBool(string nome)
        {
            var parametro = Consulta(nome) ?? new ParametroDeSistemaDTO();

            return parametro.ValorAsBool;
        }

        public void ReiniciaParametrosDasRetencoesDeImpostos()
        {
            // Discards the cached withholding settings and reloads the parameters, so the next
            // read of ParametrosDasRetencoesDeImpostos rebuilds from fresh values. Carrega returns
            // at once if a load is already running.
            parametrosDasRetencoesDeImpostos = null;
            Carrega();
        }

        private void montaParametrosDasRetencoesDeImpostos()
        {
            // Each of the six taxes gets a factory-made entry tied to the account looked up under
            // its CONTA_CONTABIL_RETENCOES_ parameter name.
            parametrosDasRetencoesDeImpostos = new ParametrosDasRetencoesDeImpostosDTO();
            parametrosDasRetencoesDeImpostos.ParametroIR = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("IR", Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_IR"));
            parametrosDasRetencoesDeImpostos.ParametroPIS = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("PIS", Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_PIS"));
            parametrosDasRetencoesDeImpostos.ParametroCOFINS = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("COFINS", Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_COFINS"));
            parametrosDasRetencoesDeImpostos.ParametroCSLL = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("CSLL", Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_CSLL"));
            parametrosDasRetencoesDeImpostos.ParametroISS = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("ISS", Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_ISS"));
            parametrosDasRetencoesDeImpostos.ParametroINSS = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("INSS", Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_INSS"));

            // Reading Parametros here loads the parameter list if needed. These locals shadow the
            // fields of the same names, and the fields stay untouched.
            var parametros = Parametros.Where(p => p.Nome == "DIA_VENCIMENTO_IR_RETIDO" || p.Nome == "DIA_VENCIMENTO_PIS_RETIDO" || p.Nome == "DIA_VENCIMENTO_COFINS_RETIDA" || p.Nome == "DIA_VENCIMENTO_CSLL_RETIDA" || p.Nome == "DIA_VENCIMENTO_ISS_RETIDO" || p.Nome == "DIA_VENCIMENTO_INSS_RETIDO" || p.Nome == "ID_FORNECEDOR_PROVISAO_IR_RETIDO" || p.Nome == "ID_FORNECEDOR_PROVISAO_PIS_RETIDO" || p.Nome == "ID_FORNECEDOR_PROVISAO_COFINS_RETIDA" || p.Nome == "ID_FORNECEDOR_PROVISAO_CSLL_RETIDA" || p.Nome == "ID_FORNECEDOR_PROVISAO_ISS_RETIDO" || p.Nome == "ID_FORNECEDOR_PROVISAO_INSS_RETIDO");
            var parametrosDic = parametros.ToDictionary(p => p.Nome);

            // A missing due-day or supplier-id parameter leaves 0 for that tax; for example, with
            // no DIA_VENCIMENTO_ISS_RETIDO, ParametroISS.DiaDeVencimento is 0.
            parametrosDasRetencoesDeImpostos.ParametroIR.DiaDeVencimento = parametrosDic.ContainsKey("DIA_VENCIMENTO_IR_RETIDO") ? parametrosDic["DIA_VENCIMENTO_IR_RETIDO"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroPIS.DiaDeVencimento = parametrosDic.ContainsKey("DIA_VENCIMENTO_PIS_RETIDO") ? parametrosDic["DIA_VENCIMENTO_PIS_RETIDO"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroCOFINS.DiaDeVencimento = parametrosDic.ContainsKey("DIA_VENCIMENTO_COFINS_RETIDA") ? parametrosDic["DIA_VENCIMENTO_COFINS_RETIDA"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroCSLL.DiaDeVencimento = parametrosDic.ContainsKey("DIA_VENCIMENTO_CSLL_RETIDA") ? parametrosDic["DIA_VENCIMENTO_CSLL_RETIDA"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroISS.DiaDeVencimento = parametrosDic.ContainsKey("DIA_VENCIMENTO_ISS_RETIDO") ? parametrosDic["DIA_VENCIMENTO_ISS_RETIDO"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroINSS.DiaDeVencimento = parametrosDic.ContainsKey("DIA_VENCIMENTO_INSS_RETIDO") ? parametrosDic["DIA_VENCIMENTO_INSS_RETIDO"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroIR.IdFornecedor = parametrosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_IR_RETIDO") ? parametrosDic["ID_FORNECEDOR_PROVISAO_IR_RETIDO"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroPIS.IdFornecedor = parametrosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_PIS_RETIDO") ? parametrosDic["ID_FORNECEDOR_PROVISAO_PIS_RETIDO"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroCOFINS.IdFornecedor = parametrosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_COFINS_RETIDA") ? parametrosDic["ID_FORNECEDOR_PROVISAO_COFINS_RETIDA"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroCSLL.IdFornecedor = parametrosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_CSLL_RETIDA") ? parametrosDic["ID_FORNECEDOR_PROVISAO_CSLL_RETIDA"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroISS.IdFornecedor = parametrosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_ISS_RETIDO") ? parametrosDic["ID_FORNECEDOR_PROVISAO_ISS_RETIDO"].ValorAsInt : 0;
            parametrosDasRetencoesDeImpostos.ParametroINSS.IdFornecedor = parametrosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_INSS_RETIDO") ? parametrosDic["ID_FORNECEDOR_PROVISAO_INSS_RETIDO"].ValorAsInt : 0;

            // Runs after all six IdFornecedor values are set. It narrows the suppliers to those
            // whose Id is in IdsFornecedores() and keeps only Id and Nome; ToDictionary throws if
            // two suppliers share an Id.
            var fornecedores = Cache.ClienteFornecedorCache.Fornecedores.Where(f => parametrosDasRetencoesDeImpostos.IdsFornecedores().Contains(f.Id)).Select(f => new { f.Id, f.Nome }).ToDictionary(f => f.Id);

            // An IdFornecedor with no matching supplier, such as 0 from a missing parameter when
            // no supplier has Id 0, gets string.Empty as its name.
            parametrosDasRetencoesDeImpostos.ParametroIR.NomeDoFornecedor = fornecedores.ContainsKey(parametrosDasRetencoesDeImpostos.ParametroIR.IdFornecedor) ? fornecedores[parametrosDasRetencoesDeImpostos.ParametroIR.IdFornecedor].Nome : string.Empty;
            parametrosDasRetencoesDeImpostos.ParametroPIS.NomeDoFornecedor = fornecedores.ContainsKey(parametrosDasRetencoesDeImpostos.ParametroPIS.IdFornecedor) ? fornecedores[parametrosDasRetencoesDeImpostos.ParametroPIS.IdFornecedor].Nome : string.Empty;
            parametrosDasRetencoesDeImpostos.ParametroCOFINS.NomeDoFornecedor = fornecedores.ContainsKey(parametrosDasRetencoesDeImpostos.ParametroCOFINS.IdFornecedor) ? fornecedores[parametrosDasRetencoesDeImpostos.ParametroCOFINS.IdFornecedor].Nome : string.Empty;
            parametrosDasRetencoesDeImpostos.ParametroCSLL.NomeDoFornecedor = fornecedores.ContainsKey(parametrosDasRetencoesDeImpostos.ParametroCSLL.IdFornecedor) ? fornecedores[parametrosDasRetencoesDeImpostos.ParametroCSLL.IdFornecedor].Nome : string.Empty;
            parametrosDasRetencoesDeImpostos.ParametroISS.NomeDoFornecedor = fornecedores.ContainsKey(parametrosDasRetencoesDeImpostos.ParametroISS.IdFornecedor) ? fornecedores[parametrosDasRetencoesDeImpostos.ParametroISS.IdFornecedor].Nome : string.Empty;
            parametrosDasRetencoesDeImpostos.ParametroINSS.NomeDoFornecedor = fornecedores.ContainsKey(parametrosDasRetencoesDeImpostos.ParametroINSS.IdFornecedor) ? fornecedores[parametrosDasRetencoesDeImpostos.ParametroINSS.IdFornecedor].Nome : string.Empty;
        }
    }
}
