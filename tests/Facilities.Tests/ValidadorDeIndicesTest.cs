/*
 * Pins down the messages thrown by the Valida extension overloads on selected indices. The
 * overloads take an optional lower bound, an optional upper bound and a flag that allows only one
 * item. Each tested failure throws a plain Exception with one of three fixed messages.
 */
using System;
using System.Collections.Generic;
using Facilities.classes;
using Xunit;

namespace Facilities.Tests
{
    public class ValidadorDeIndicesTest
    {
        /// <summary>
        /// Assert.Throws requires exactly Exception, so a derived type such as ArgumentException
        /// would fail the test.
        /// </summary>
        private static string mensagem(Action valida)
        {
            return Assert.Throws<Exception>(valida).Message;
        }

        [Fact]
        public void IndicesDentroDosLimitesPassam()
        {
            var indices = new[] { 2 };

            indices.Valida(1, 3);
            indices.Valida(3);
            indices.Valida(1, 3, true);
            indices.Valida(3, true);
            // With no bounds, only negative indices are rejected, as -1 fails below.
            indices.Valida();
            indices.Valida(true);
            // With the flag false, two indices pass, and both bounds of 1 and 3 are inclusive.
            new[] { 1, 3 }.Valida(1, 3, false);
        }

        [Fact]
        public void SemIndicesNenhumItemSelecionado()
        {
            // A null sequence gets the same message as an empty one.
            IEnumerable<int> nenhum = null;
            var vazio = new int[0];

            Assert.Equal("Nenhum item selecionado!", mensagem(() => nenhum.Valida(0, 3)));
            Assert.Equal("Nenhum item selecionado!", mensagem(() => vazio.Valida(0, 3)));
            Assert.Equal("Nenhum item selecionado!", mensagem(() => vazio.Valida(3)));
            Assert.Equal("Nenhum item selecionado!", mensagem(() => nenhum.Valida()));
            Assert.Equal("Nenhum item selecionado!", mensagem(() => vazio.Valida(true)));
        }

        [Fact]
        public void IndiceForaDosLimitesESelecaoInvalida()
        {
            Assert.Equal("Seleção inválida!", mensagem(() => new[] { 0, 2 }.Valida(1, 3)));
            Assert.Equal("Seleção inválida!", mensagem(() => new[] { 2, 4 }.Valida(1, 3)));
            // With only an upper bound, -1 still fails, so negative indices are rejected.
            Assert.Equal("Seleção inválida!", mensagem(() => new[] { -1 }.Valida(3)));
            Assert.Equal("Seleção inválida!", mensagem(() => new[] { 4 }.Valida(3)));
            Assert.Equal("Seleção inválida!", mensagem(() => new[] { -1 }.Valida()));
            Assert.Equal("Seleção inválida!", mensagem(() => new[] { -1 }.Valida(false)));
        }

        [Fact]
        public void MaisDeUmItemQuandoSoUmEPermitido()
        {
            const string apenasUm = "Para esta operação, selecione apenas um item!";
            var dois = new[] { 1, 2 };

            Assert.Equal(apenasUm, mensagem(() => dois.Valida(1, 3, true)));
            Assert.Equal(apenasUm, mensagem(() => dois.Valida(3, true)));
            Assert.Equal(apenasUm, mensagem(() => dois.Valida(true)));
            // The out-of-range 4 wins over the two-item rule, so the range is checked before the
            // count of items.
            Assert.Equal("Seleção inválida!", mensagem(() => new[] { 1, 4 }.Valida(3, true)));
        }
    }
}
