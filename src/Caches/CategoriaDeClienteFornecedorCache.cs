/*
 * Keeps an in-memory list of CategoriaDeClienteFornecedorDTO items fetched from the Financeiro3
 * service, plus a dictionary keyed by Id for lookups. Reading Categorias or calling Consulta
 * triggers the first load, and while a load runs the caller blocks by polling the shared
 * carregando flag. A reload keeps the already cached object for each id still returned, so
 * references handed out earlier remain the ones in the list. versao is recomputed after every
 * load, addition or removal.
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

    public class CategoriaDeClienteFornecedorCache : CacheBase
    {
        private List<CategoriaDeClienteFornecedorDTO> categorias;
        private Dictionary<int, CategoriaDeClienteFornecedorDTO> categoriasDic;

        public List<CategoriaDeClienteFornecedorDTO> Categorias
        {
            get
            {
                // This returns the live list, not a copy. Otherwise the getter loads, and the
                // sleep loop only spins when another thread is already inside Carrega, because a
                // Carrega call made here returns before the loop starts.
                if (categorias != null && !carregando) return categorias;

                Application.UseWaitCursor = true;
                if (!carregando) Carrega();
                while (carregando) { System.Threading.Thread.Sleep(100); }
                Application.UseWaitCursor = false;
                return categorias;
            }
        }

        public override void Carrega()
        {
            if (carregando) return;

            carregando = true;
            try
            {
                var categorias = Services.Financeiro3.ListaCategoriasDeClientesFornecedores(classes.Login.SessionId);

                // Indexes the previous contents by Id so that fetched items with known ids reuse
                // the cached instance. The list object itself is cleared and refilled rather than
                // replaced.
                categoriasDic = this.categorias == null ? new Dictionary<int, CategoriaDeClienteFornecedorDTO>() :
                                this.categorias.ToDictionary(e => e.Id);
                this.categorias = this.categorias ?? new List<CategoriaDeClienteFornecedorDTO>();
                this.categorias.Clear();
                foreach (var categoria in categorias)
                {
                    if (!categoriasDic.ContainsKey(categoria.Id))
                    {
                        categoriasDic.Add(categoria.Id, categoria);
                        this.categorias.Add(categoria);
                        continue;
                    }

                    // For a known id, the cached object goes back into the list, and Copia runs
                    // with the fetched item only when the TimeStamp sequences differ.
                    var categoriaNoCache = categoriasDic[categoria.Id];
                    this.categorias.Add(categoriaNoCache);
                    if (!categoriaNoCache.TimeStamp.SequenceEqual(categoria.TimeStamp))
                        CategoriaDeClienteFornecedorDTO.Copia(categoria, categoriaNoCache);
                }

                // Rebuilding from the new list drops ids the service no longer returns. A repeated
                // id in the fetched data makes ToDictionary throw, and the finally block still
                // clears carregando.
                categoriasDic = this.categorias.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Takes the largest ConvertToInt value of any TimeStamp, or 0 for a null or empty
            // list; values 5, 9 and 7 give 9.
            versao = categorias == null || !categorias.Any() ? 0 : categorias.OrderByDescending(e => e.TimeStamp.ConvertToInt()).
                                                                              Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public CategoriaDeClienteFornecedorDTO Consulta(int id)
        {
            if (categorias != null && !carregando) return categoriasDic.ContainsKey(id) ? categoriasDic[id] : null;

            Application.UseWaitCursor = true;
            if (!carregando) Carrega();
            while (carregando) { System.Threading.Thread.Sleep(100); }
            Application.UseWaitCursor = false;
            return categoriasDic.ContainsKey(id) ? categoriasDic[id] : null;
        }

        /// <summary>
        /// Needs a prior load, since both collections are null before one, and an id not yet
        /// cached, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public void Adiciona(CategoriaDeClienteFornecedorDTO categoria)
        {
            categorias.Add(categoria);
            categoriasDic.Add(categoria.Id, categoria);
            CalculaVersao();
        }

        public void Exclui(CategoriaDeClienteFornecedorDTO categoria)
        {
            // Removing an id that is absent from the dictionary is a no-op there.
            categorias.Remove(categoria);
            categoriasDic.Remove(categoria.Id);
            CalculaVersao();
        }
    }
}
