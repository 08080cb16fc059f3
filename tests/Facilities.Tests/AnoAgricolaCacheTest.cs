namespace Facilities.Tests
{
    public class AnoAgricolaCacheTest : ComServidor
    {
        [Fact]
        public void AnoAtualVemDoParametro()
        {
            Assert.Equal("2024/2025", Cache.AnoAgricolaCache.AnoAgricolaAtual.AnoFormatado);
            Assert.Equal(new[] { "2024/2025", "2023/2024" }, Cache.AnoAgricolaCache.AnosAgricolasAtivos.Select(a => a.AnoFormatado));
        }

        [Fact]
        public void ConsultaPorDataAchaOAnoQueAContem()
        {
            Assert.Equal(50, Cache.AnoAgricolaCache.Consulta(new DateTime(2024, 6, 30)).Id);
            Assert.Null(Cache.AnoAgricolaCache.Consulta(new DateTime(2020, 1, 1)));
        }
    }
}
