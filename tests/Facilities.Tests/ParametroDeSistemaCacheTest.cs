/*
 * Tests the system parameter cache against the shared parameter list. It covers typed reads,
 * neutral values for a missing name, flags derived from parameters, and tax withholding settings
 * built from parameters plus the account and supplier data.
 */
namespace Facilities.Tests
{
    public class ParametroDeSistemaCacheTest : ComServidor
    {
        private readonly ParametroDeSistemaCache parametros = Cache.ParametroDeSistemaCache;

        [Fact]
        public void ValoresTipados()
        {
            Assert.Equal(51, parametros.ValorDeParametroAsInt("ID_ANO_AGRICOLA_ATUAL"));
            Assert.Equal(2.5m, parametros.ValorDeParametroAsDecimal("TAXA"));
            // The stored text is "31/12/2024", so it is expected to parse day first.
            Assert.Equal(new DateTime(2024, 12, 31), parametros.ValorDeParametroAsDateTime("DATA_DE_CORTE"));
            Assert.True(parametros.ValorDeParametroAsBool("BLOQUEIA"));
            // CULTURAS is "1, 2,3", so the list parse must accept a space after a comma.
            Assert.Equal(new[] { 1, 2, 3 }, parametros.ValorDeParametroAsIntList("CULTURAS"));
        }

        [Fact]
        public void ParametroAusenteDaValoresNeutros()
        {
            Assert.Equal(0, parametros.ValorDeParametroAsInt("AUSENTE"));
            Assert.Equal(DateTime.MinValue, parametros.ValorDeParametroAsDateTime("AUSENTE"));
            Assert.False(parametros.ValorDeParametroAsBool("AUSENTE"));
            Assert.Empty(parametros.ValorDeParametroAsIntList("AUSENTE"));
        }

        [Fact]
        public void FlagsVemDosParametros()
        {
            // VERTICAL holds "Agrícola" in the data set.
            Assert.True(parametros.IsVerticalAgricola);
            Assert.False(parametros.IsVerticalServicos);
            // Both the accept flag and the payable warning flag follow from
            // REGRA_VENCIMENTO_CONTAS_PAGAR_FINAL_DE_SEMANA being "1".
            Assert.True(parametros.IsAceitarVencimentosDeContasAPagarEmFinalDeSemana);
            Assert.False(parametros.IsAvisarSobreVencimentoDeContasAPagarEmFinalDeSemana);
            Assert.True(parametros.IsAvisarSobreVencimentoDeContasAReceberEmFinalDeSemana); // ausente vale 0
        }

        [Fact]
        public void RetencoesTrazemDiaFornecedorENome()
        {
            var retencoes = parametros.ParametrosDasRetencoesDeImpostos;
            // Day 20 and supplier 60 come from DIA_VENCIMENTO_IR_RETIDO and
            // ID_FORNECEDOR_PROVISAO_IR_RETIDO, and the name is supplier 60's in the clients and
            // suppliers list.
            Assert.Equal(20, retencoes.ParametroIR.DiaDeVencimento);
            Assert.Equal(60, retencoes.ParametroIR.IdFornecedor);
            Assert.Equal("Receita Federal", retencoes.ParametroIR.NomeDoFornecedor);
            // CONTA_CONTABIL_RETENCOES_IR is 301, which is account 11's CodigoReduzido, so the
            // account is found by code rather than by Id.
            Assert.Same(Cache.ContaContabilCache.ConsultaContaPorCodigo(301), retencoes.ParametroIR.ContaContabil);
            // No PIS parameters exist, so day 0 and an empty supplier name are expected.
            Assert.Equal(0, retencoes.ParametroPIS.DiaDeVencimento);
            Assert.Equal(string.Empty, retencoes.ParametroPIS.NomeDoFornecedor);
        }
    }
}
