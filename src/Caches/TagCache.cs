/*
 * Caches the tags returned by Services.Administracao.ListaTags for the current session in a list
 * and an Id dictionary, with load-or-wait access through Tags and Consulta. Carrega preserves
 * existing TagDTO instances and copies in the ones whose TimeStamp changed. Atualiza and Exclui
 * apply single-tag changes to both collections and recompute versao. The association lookups scan
 * the Associacoes of every tag for a screen name, Tela, and use the first hit in list order.
 */
using DataTransfer.DTO;
using Facilities.classes;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WebserviceClients;


namespace Facilities.Caches
{
    public class TagCache : CacheBase
    {
        List<TagDTO> tags;
        Dictionary<int, TagDTO> tagsDic;

        public List<TagDTO> Tags
        {
            get
            {
                // When loaded and idle this returns the live list, which Atualiza and Exclui also
                // change through this property.
                if (tags != null && !carregando)
                    return tags;
                else
                {
                    Application.UseWaitCursor = true;
                    if (!carregando)
                        Carrega();
                    while (carregando)
                    {
                        Thread.Sleep(100);
                    }
                    Application.UseWaitCursor = false;
                    return tags;
                }
            }

        }

        public override void CalculaVersao()
        {
            versao = (tags == null || !tags.Any()) ? 0 : tags.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;
            try
            {
                var listaTags = Services.Administracao.ListaTags(Login.SessionId);
                // Existing tags are indexed by Id so a reload updates them in place. The list is
                // then refilled only from listaTags, dropping tags the service no longer returns.
                tagsDic = tags == null ? new Dictionary<int, TagDTO>() : tags.ToDictionary(e => e.Id);
                tags = tags ?? new List<TagDTO>();
                tags.Clear();
                foreach (var tag in listaTags)
                {
                    if (!tagsDic.ContainsKey(tag.Id))
                    {
                        tagsDic.Add(tag.Id, tag);
                        tags.Add(tag);
                    }
                    else
                    {
                        var estadoAtual = tagsDic[tag.Id];
                        tags.Add(estadoAtual);
                        if (estadoAtual.TimeStamp.SequenceEqual(tag.TimeStamp))
                            continue;
                        TagDTO.Copia(tag, estadoAtual);
                    }
                }
                // Rebuilt from the refilled list so the index matches it.
                tagsDic = tags.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }


        /// <summary>
        /// Loads or waits like Tags when the index is missing or a load runs; an unknown id returns
        /// null.
        /// </summary>
        public TagDTO Consulta(int id)
        {
            if (tagsDic != null && !carregando)
                return tagsDic.ContainsKey(id) ? tagsDic[id] : null;
            else
            {
                Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();
                while (carregando)
                {
                    Thread.Sleep(100);
                }
                Application.UseWaitCursor = false;
                return tagsDic.ContainsKey(id) ? tagsDic[id] : null;
            }
        }

        /// <summary>
        /// For a known Id, copies the given values into the cached instance so existing holders see
        /// them. For a new Id, adds the object itself to list and index. tagsDic must already exist
        /// when this runs.
        /// </summary>
        public void Atualiza(TagDTO tag)
        {
            if (tagsDic.ContainsKey(tag.Id))
            {
                var estadoAtual = tagsDic[tag.Id];
                TagDTO.Copia(tag, estadoAtual);
            }
            else
            {
                Tags.Add(tag);
                tagsDic.Add(tag.Id, tag);
            }
            CalculaVersao();
        }

        public void Exclui(int idTag)
        {
            // Goes through Consulta, so it loads if needed, and returns without change when the id
            // is not cached.
            var estado = Consulta(idTag);
            if (estado == null)
                return;
            Tags.Remove(estado);
            tagsDic.Remove(idTag);
            CalculaVersao();
        }

        public TagDTO.Associacao ConsultaAssociacao(string tela)
        {
            // Tags are scanned in list order, and the first association whose Tela equals the
            // argument wins even if later tags have one too.
            foreach (var tag in Tags)
            {
                var associacao = tag.Associacoes.FirstOrDefault(a => a.Tela == tela);
                if (associacao == null) continue;
                return associacao;
            }
            return null;
        }

        public TagDTO ConsultaTagAssociada(string tela)
        {
            foreach (var tag in Tags)
            {
                var associacao = tag.Associacoes.FirstOrDefault(a => a.Tela == tela);
                if (associacao == null) continue;
                // Returns the cached tag for the IdTag of the association, looked up again rather
                // than taken from the tag being scanned; null if that id is not cached.
                return Consulta(associacao.IdTag);
            }
            return null;
        }
    }
}
