/*
 * Holds one shared static instance of each entity cache and reloads a caller-supplied set of
 * caches whose version differs from the server's. Atualiza does nothing unless the active data
 * link is a RemoteDataLink. Otherwise it wraps the list in a Cache and runs threadAtualiza on the
 * calling thread. threadAtualiza makes sure the parameter and account caches are in the list,
 * fetches server cache info by type name through Ferramentas.ListaCacheInfos, and calls Carrega on
 * each cache the server did not report or whose Versao differs.
 */
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using GRDataLink;
using WebserviceClients.Services;
using Facilities.classes;
using System.Threading;

namespace Facilities.Caches
{
    public class Cache
    {
        /// <summary>
        /// This is the caller's own list, not a copy, so caches inserted by threadAtualiza also
        /// appear in the list the caller passed in.
        /// </summary>
        private readonly List<CacheBase> clientCaches;

        /// <summary>
        /// These static instances are the ones other caches reach through Cache, such as
        /// ContaContabilCache reading parameters through Cache.ParametroDeSistemaCache.
        /// </summary>
        public static EmpresaCache EmpresaCache { get; } = new EmpresaCache();
        public static ItemDeEstoqueCache ItemDeEstoqueCache { get; } = new ItemDeEstoqueCache();
        public static AnoAgricolaCache AnoAgricolaCache { get; } = new AnoAgricolaCache();
        public static GrupoDeEstoqueCache GrupoDeEstoqueCache { get; } = new GrupoDeEstoqueCache();
        public static ItemDeImobilizadoCache ItemDeImobilizadoCache { get; } = new ItemDeImobilizadoCache();
        public static LocalDeArmazenagemCache LocalDeArmazenagemCache { get; } = new LocalDeArmazenagemCache();
        public static MoedaCache MoedaCache { get; } = new MoedaCache();
        public static ParametroDeSistemaCache ParametroDeSistemaCache { get; } = new ParametroDeSistemaCache();
        public static UnidadeDeMedidaCache UnidadeDeMedidaCache { get; } = new UnidadeDeMedidaCache();
        public static UnidadeDeNegocioCache UnidadeDeNegocioCache { get; } = new UnidadeDeNegocioCache();
        public static ContaContabilCache ContaContabilCache { get; } = new ContaContabilCache();
        public static ContaIRPFCache ContaIRPFCache { get; } = new ContaIRPFCache();
        public static MunicipioCache MunicipioCache { get; } = new MunicipioCache();
        public static ClienteFornecedorCache ClienteFornecedorCache { get; } = new ClienteFornecedorCache();
        public static ModeloDeDocumentoCache ModeloDeDocumentoCache { get; } = new ModeloDeDocumentoCache();
        public static CategoriaDeClienteFornecedorCache CategoriaDeClienteFornecedorCache { get; } = new CategoriaDeClienteFornecedorCache();
        public static TagCache TagCache { get; } = new TagCache();
        public static RegraDeContabilizacaoDeComprasDORNEVOCache RegraDeContabilizacaoDORNEVOCache { get; } = new RegraDeContabilizacaoDeComprasDORNEVOCache();

        public static void Atualiza(List<CacheBase> clientCaches)
        {
            // The type comparison is exact, so a subclass of RemoteDataLink is not treated as
            // remote.
            bool remoto = DataLinkProxy.DataLink.GetType() == typeof(RemoteDataLink);

            if (!remoto){
                return;
            }

            Cache cache = new Cache(clientCaches);

            cache.threadAtualiza();
        }

        private Cache(List<CacheBase> clientCaches)
        {
            this.clientCaches = clientCaches;
        }

        void atualiza()
        {
            // This runs the same refresh on a new single-threaded-apartment thread, so the caller
            // returns before loading finishes.
            Thread t = new Thread(threadAtualiza);
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        private void threadAtualiza()
        {
            // Caches are matched to server info by runtime type name, and Distinct sends each name
            // once even if the list holds duplicates.
            List<string> lstCaches = clientCaches.Select(c => c.GetType().Name).Distinct().ToList();


            // Both inserts go to position 0, so when both caches are missing the list starts with
            // ParametroDeSistemaCache and then ContaContabilCache.
            if (!lstCaches.Contains(ContaContabilCache.GetType().Name))
            {
                lstCaches.Insert(0, ContaContabilCache.GetType().Name);
                clientCaches.Insert(0, ContaContabilCache);
            }

            if (!lstCaches.Contains(ParametroDeSistemaCache.GetType().Name))
            {
                lstCaches.Insert(0, ParametroDeSistemaCache.GetType().Name);
                clientCaches.Insert(0, ParametroDeSistemaCache);
            }

            // ToDictionary throws if the server returns two infos with the same Nome. On a
            // non-remote link the empty dictionary makes every cache reload.
            Dictionary<string, CacheInfoDTO> dicServidor = DataLinkProxy.DataLink.GetType() == typeof(RemoteDataLink) ?
                Ferramentas.ListaCacheInfos(Login.SessionId, lstCaches.ToArray()).ToDictionary(c => c.Nome) :
                new Dictionary<string, CacheInfoDTO>();

            foreach (CacheBase cli in clientCaches)
            {
                string nomeCli = cli.GetType().Name;
                // The server sent no info for this cache, so it is loaded unconditionally.
                if (!dicServidor.ContainsKey(nomeCli))
                {
                    cli.Carrega();
                    continue;
                }

                CacheInfoDTO serv = dicServidor[nomeCli];
                // For example, a never-loaded cache has Versao 0; against a server version of 57
                // it reloads, while an equal version skips it.
                if (cli.Versao != serv.Versao)
                    cli.Carrega();
            }
        }
    }
}
