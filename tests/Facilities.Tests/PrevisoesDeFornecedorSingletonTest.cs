/*
 * Tests subtraction on the static forecast list: 100 minus 30.5 leaves 69.5, forecast 2 drops to
 * zero and is removed, and unknown Id 99 changes nothing. It does not derive from ComServidor,
 * since no server is involved.
 */
using System.Collections.Generic;
using DataTransfer.Proxy;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class PrevisoesDeFornecedorSingletonTest
    {
        [Fact]
        public void SubtrairReduzOValorEExcluiAPrevisaoZerada()
        {
            PrevisoesDeFornecedorSingleton.Previsoes = new List<PrevisaoDeContaAPagarProxy>
            {
                new PrevisaoDeContaAPagarProxy { Id = 1, Valor = 100m },
                new PrevisaoDeContaAPagarProxy { Id = 2, Valor = 50m }
            };

            PrevisoesDeFornecedorSingleton.SubtraiValorDePrevisao(1, 30.5m);
            PrevisoesDeFornecedorSingleton.SubtraiValorDePrevisao(2, 50m);
            PrevisoesDeFornecedorSingleton.SubtraiValorDePrevisao(99, 10m);

            var previsao = Assert.Single(PrevisoesDeFornecedorSingleton.Previsoes);
            Assert.Equal(1, previsao.Id);
            Assert.Equal(69.5m, previsao.Valor);
        }
    }
}
