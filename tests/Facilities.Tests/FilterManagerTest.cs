/*
 * Tests FilterManager, which builds per-property options from a list of objects and filters the
 * data to the selected ones. Each test gets four Lancamento rows under pt-BR. Options from
 * GetOptions are live: unselecting one takes effect on the next ApplyFilters. A property's options
 * are recomputed from the rows left by the other filters, and its earlier selections are kept.
 * Replacing the data keeps the selections, and filtering leaves the caller's original list intact.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class FilterManagerTest : IDisposable
    {
        /// <summary>
        /// The nullable Safra and Valor let a null value become an option with an empty caption.
        /// </summary>
        public class Lancamento
        {
            public string Fazenda { get; set; }
            public int? Safra { get; set; }
            public decimal? Valor { get; set; }
        }

        private readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
        private readonly FilterManager<Lancamento> filtros;

        public FilterManagerTest()
        {
            // pt-BR sets the option captions for decimals, such as "10,50" and "1.000,00".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            filtros = new FilterManager<Lancamento>(new List<Lancamento>
            {
                new Lancamento { Fazenda = "Boa Vista", Safra = 2024, Valor = 1000m },
                new Lancamento { Fazenda = "Aurora", Safra = 2023, Valor = null },
                new Lancamento { Fazenda = "Boa Vista", Safra = 2023, Valor = 10.5m },
                new Lancamento { Fazenda = "Aurora", Safra = 2024, Valor = 10.5m }
            });
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = cultura;
        }

        /// <summary>
        /// Single throws unless exactly one option has the caption, so typos fail the test.
        /// </summary>
        private static void desmarca(IEnumerable<Domain.selectable.SelectableItem> opcoes, string legenda)
        {
            opcoes.Single(o => o.Caption == legenda).Selected = false;
        }

        private string[] fazendas()
        {
            // Farm and crop year together identify each row, so both order and content are
            // compared.
            return filtros.FilteredData.Select(l => l.Fazenda + " " + l.Safra).ToArray();
        }

        [Fact]
        public void DesmarcarOpcaoFiltraOsDados()
        {
            var opcoes = filtros.GetOptions("Fazenda");
            Assert.Equal(new[] { "Aurora", "Boa Vista" }, opcoes.Select(o => o.Caption));
            Assert.All(opcoes, o => Assert.True(o.Selected));
            Assert.False(filtros.IsFiltered());

            desmarca(opcoes, "Aurora");
            filtros.ApplyFilters();

            // With Aurora unselected, the two Boa Vista rows remain in their original order.
            Assert.Equal(new[] { "Boa Vista 2024", "Boa Vista 2023" }, fazendas());
            Assert.True(filtros.IsFiltered("Fazenda"));
            Assert.False(filtros.IsFiltered("Safra"));
            Assert.True(filtros.IsFiltered());
        }

        [Fact]
        public void OpcoesSaoOrdenadasPeloValorDaPropriedade()
        {
            // Ordered by value, not text: null ("") first, then 10.5 before 1000. The two 10.5
            // rows share one option.
            Assert.Equal(new[] { "", "10,50", "1.000,00" }, filtros.GetOptions("Valor").Select(o => o.Caption));
            Assert.Equal(new[] { "2023", "2024" }, filtros.GetOptions("Safra").Select(o => o.Caption));
        }

        [Fact]
        public void FiltroPosteriorRefazSuasOpcoesMantendoASelecao()
        {
            var porFazenda = filtros.GetOptions("Fazenda");
            // Unselecting 10,50 leaves Boa Vista 2024 (1000) and Aurora 2023 (null).
            desmarca(filtros.GetOptions("Valor"), "10,50");
            filtros.ApplyFilters();
            Assert.Equal(new[] { "Boa Vista 2024", "Aurora 2023" }, fazendas());

            // Unselects Aurora in the Fazenda options taken earlier, leaving only Boa Vista 2024.
            desmarca(porFazenda, "Aurora");
            filtros.ApplyFilters();

            var porValor = filtros.GetOptions("Valor");
            // The Valor options now come only from Boa Vista's rows, so "" drops out; 10,50
            // remains unselected.
            Assert.Equal(new[] { "10,50", "1.000,00" }, porValor.Select(o => o.Caption));
            Assert.Equal(new[] { "1.000,00" }, porValor.SelectedCaptions());
            Assert.Equal(new[] { "Boa Vista 2024" }, fazendas());
        }

        [Fact]
        public void SubstituirOsDadosMantemAsSelecoes()
        {
            desmarca(filtros.GetOptions("Fazenda"), "Aurora");
            filtros.ApplyFilters();

            // The new rows are filtered with the existing selections, so Aurora stays excluded.
            filtros.ReplaceOriginalData(new[]
            {
                new Lancamento { Fazenda = "Aurora", Safra = 2025 },
                new Lancamento { Fazenda = "Boa Vista", Safra = 2025 }
            });

            Assert.Equal(new[] { "Boa Vista 2025" }, fazendas());
            Assert.Equal(new[] { "Boa Vista" }, filtros.GetOptions("Fazenda").SelectedCaptions());
            Assert.Equal(2, filtros.OriginalData.Count);
        }

        [Fact]
        public void FiltrarNaoPerdeOsDadosOriginaisDaBindingList()
        {
            // Filters over a BindingList and checks it still holds all four rows while
            // FilteredData has two.
            var lista = new System.ComponentModel.BindingList<Lancamento>(filtros.OriginalData.ToList());
            var gerente = new FilterManager<Lancamento>(lista);

            desmarca(gerente.GetOptions("Fazenda"), "Aurora");
            gerente.ApplyFilters();

            Assert.Equal(2, gerente.FilteredData.Count);
            Assert.Equal(4, lista.Count);
        }
    }
}
