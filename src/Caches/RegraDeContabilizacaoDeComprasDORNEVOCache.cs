/*
 * Caches the RegraDeContabilizacaoDeComprasJMKDTO items returned by
 * ListaRegrasDeContabilizacaoDeCompraDORNEVO, keyed by IdCliente, so each client maps to at most
 * one rule. Regras and Consulta load on first use and wait on the shared carregando flag while a
 * load runs. Carrega reuses the cached instance for each client still returned, and versao is
 * recomputed after every load or removal.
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

    public class RegraDeContabilizacaoDeComprasDORNEVOCache : CacheBase
    {
        private List<RegraDeContabilizacaoDeComprasJMKDTO> regras;
        private Dictionary<int, RegraDeContabilizacaoDeComprasJMKDTO> regrasDic;

        public List<RegraDeContabilizacaoDeComprasJMKDTO> Regras
        {
            get
            {
                if (regras != null && !carregando) return regras;

                Application.UseWaitCursor = true;
                if (!carregando) Carrega();
                while (carregando) { System.Threading.Thread.Sleep(100); }
                Application.UseWaitCursor = false;
                return regras;
            }
        }

        public override void Carrega()
        {
            if (carregando) return;

            carregando = true;
            try
            {
                var regras = Services.Integracao.ListaRegrasDeContabilizacaoDeCompraDORNEVO(classes.Login.SessionId);

                // The key is IdCliente, not a rule id. Two rules for the same client, whether in
                // the old list or in the fetch, make ToDictionary throw.
                regrasDic = this.regras == null ? new Dictionary<int, RegraDeContabilizacaoDeComprasJMKDTO>() :
                                this.regras.ToDictionary(r => r.IdCliente);
                this.regras = this.regras ?? new List<RegraDeContabilizacaoDeComprasJMKDTO>();
                this.regras.Clear();
                foreach (var regra in regras)
                {
                    if (!regrasDic.ContainsKey(regra.IdCliente))
                    {
                        regrasDic.Add(regra.IdCliente, regra);
                        this.regras.Add(regra);
                        continue;
                    }

                    // For a known client, the cached rule returns to the list, and Copia runs only
                    // when the TimeStamp sequences differ.
                    var regraNoCache = regrasDic[regra.IdCliente];
                    this.regras.Add(regraNoCache);
                    if (regraNoCache.TimeStamp.SequenceEqual(regra.TimeStamp)) continue;

                    RegraDeContabilizacaoDeComprasJMKDTO.Copia(regra, regraNoCache);
                }

                // Rebuilding drops clients the service no longer returns. The finally block clears
                // carregando even if the fetch or the rebuild throws.
                regrasDic = this.regras.ToDictionary(r => r.IdCliente);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Takes the highest ConvertToInt value of any TimeStamp, or 0 when there are no rules;
            // values 3, 8 and 6 give 8.
            versao = regras == null || !regras.Any() ? 0 : regras.OrderByDescending(e => e.TimeStamp.ConvertToInt()).
                                                                  Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public RegraDeContabilizacaoDeComprasJMKDTO Consulta(int? idCliente)
        {
            // A null client returns null before any load is started.
            if (idCliente == null)
                return null;

            if (regras != null && !carregando)
                return regrasDic.ContainsKey(idCliente.Value) ? regrasDic[idCliente.Value] : null;

            Application.UseWaitCursor = true;
            if (!carregando) Carrega();
            while (carregando) { System.Threading.Thread.Sleep(100); }
            Application.UseWaitCursor = false;
            return regrasDic.ContainsKey(idCliente.Value) ? regrasDic[idCliente.Value] : null;
        }

        public void Exclui(RegraDeContabilizacaoDeComprasJMKDTO regra)
        {
            // Needs a loaded cache, since both collections are null until Carrega runs. Removing a
            // client that is absent from the dictionary is a no-op there.
            regras.Remove(regra);
            regrasDic.Remove(regra.IdCliente);
            CalculaVersao();
        }
    }
}
