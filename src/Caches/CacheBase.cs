/*
 * Base for entity caches: subclasses set versao in CalculaVersao, raise carregando while Carrega
 * runs, and may drop data in Reinicia.
 */
using WebserviceClients.Services;
using Facilities.classes;

namespace Facilities.Caches
{
    public abstract class CacheBase
    {
        protected long versao;

        protected bool carregando;

        public abstract void Carrega();

        public abstract void CalculaVersao();

        public long Versao
        {
          get
          {
            return versao;
          }
        }

        public virtual void Reinicia()
        {
        }
    }
}
