/*
 * Extension methods that check a selection of row indices and throw a plain Exception with a
 * user-facing message on the first rule that fails. Checks run in order: null or empty, then lower
 * bound, then upper bound, then the single-item rule. Bounds are inclusive, and overloads without
 * minimo use 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facilities.classes
{
    public static class ValidadorDeIndices
    {
        /// <summary>
        /// E.g. {0, 3} with minimo 0 and maximo 3 passes, while {4} fails the upper bound with
        /// "Seleção inválida!".
        /// </summary>
        public static void Valida(this IEnumerable<int> indices, int minimo, int maximo)
        {
            if (indices == null || !indices.Any())
                throw new Exception("Nenhum item selecionado!");

            if (indices.Min() < minimo)
                throw new Exception("Seleção inválida!");

            if (indices.Max() > maximo)
                throw new Exception("Seleção inválida!");
        }
        
        public static void Valida(this IEnumerable<int> indices, int maximo)
        {
            if (indices == null || !indices.Any())
                throw new Exception("Nenhum item selecionado!");

            if (indices.Min() < 0)
                throw new Exception("Seleção inválida!");

            if (indices.Max() > maximo)
                throw new Exception("Seleção inválida!");
        }

        public static void Valida(this IEnumerable<int> indices, int minimo, int maximo, bool deveConterApenasUm)
        {
            Valida(indices, minimo, maximo);

            // The count check runs only after the range checks pass, so an empty selection reports
            // "Nenhum item selecionado!" first.
            if (deveConterApenasUm && indices.Count() > 1)
                throw new Exception("Para esta operação, selecione apenas um item!");
        }

        public static void Valida(this IEnumerable<int> indices, int maximo, bool deveConterApenasUm)
        {
            Valida(indices, maximo);

            if (deveConterApenasUm && indices.Count() > 1)
                throw new Exception("Para esta operação, selecione apenas um item!");
        }

        /// <summary>
        /// Has no upper bound; only emptiness and negative indices are rejected.
        /// </summary>
        public static void Valida(this IEnumerable<int> indices)
        {
            if (indices == null || !indices.Any())
                throw new Exception("Nenhum item selecionado!");

            if (indices.Min() < 0)
                throw new Exception("Seleção inválida!");
        }

        public static void Valida(this IEnumerable<int> indices, bool deveConterApenasUm)
        {
            if (indices == null || !indices.Any())
                throw new Exception("Nenhum item selecionado!");

            if (indices.Min() < 0)
                throw new Exception("Seleção inválida!");

            if (deveConterApenasUm && indices.Count() > 1)
                throw new Exception("Para esta operação, selecione apenas um item!");
        }
    }
}
