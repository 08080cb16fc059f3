/*
 * Caches each supplier's list of value equivalences fetched from the REST API and answers lookups
 * of one class and value against it. Consulta goes through recuperaEquivalenciasDoFornecedor,
 * which fills the static dictionary on first use for that supplier, and RemoveFornecedor evicts an
 * entry so the next lookup fetches it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cache = Facilities.Caches.Cache;
using DataTransfer.DTO;
using Facilities.classes;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    // ReSharper disable once InconsistentNaming
    public class EquivalenciaDeFornecedorCache
    {
        /// <summary>
        /// Static, so one cache is shared by every caller for the life of the process; an entry
        /// stays until RemoveFornecedor drops it.
        /// </summary>
        private static readonly Dictionary<int, EquivalenciasFornecedorDTO> dicionario = new Dictionary<int, EquivalenciasFornecedorDTO>();

        public static EquivalenciasFornecedorDTO.Item Consulta(int idFornecedor, string classe, string valor)
        {
            var equivalencias = recuperaEquivalenciasDoFornecedor(idFornecedor);
            // Classe must match exactly, while Valor is compared after trimming and upper-casing
            // both sides, so a stored " abc" matches "ABC "; null when nothing matches.
            return equivalencias.Itens.FirstOrDefault(e => e.Classe == classe && e.Valor.Trim().ToUpper()==valor.Trim().ToUpper());
        }

        public static void RemoveFornecedor(int idFornecedor)
        {
            if (!dicionario.ContainsKey(idFornecedor)) return;
            dicionario.Remove(idFornecedor);    
        }
        

        private static EquivalenciasFornecedorDTO recuperaEquivalenciasDoFornecedor(int idFornecedor)
        {
            if (dicionario.ContainsKey(idFornecedor)) return dicionario[idFornecedor];
            try
            {
                CursorFacilities.showWait();
                var equivalencias = RestClient.Post<EquivalenciasFornecedorDTO>("EstoquesAPI/EquivalenciasFornecedores/ListaEquivalenciasDoFornecedor", idFornecedor);
                dicionario.Add(idFornecedor, equivalencias);
                return equivalencias;
            }
            catch (Exception)
            {
                // The empty result is returned but not stored, so the next call for this supplier
                // asks the server again.
                return new EquivalenciasFornecedorDTO{Itens = new List<EquivalenciasFornecedorDTO.Item>()};
            }
            finally
            {
                CursorFacilities.showDefault();
            }
        }
    }
}
