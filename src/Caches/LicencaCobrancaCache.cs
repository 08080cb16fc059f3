/*
 * Remembers the billing license string for each current-account Id, fetching it once per Id from
 * the Financeiro service under the current session. Later calls for that Id return the stored
 * value without a request.
 */
using Facilities.classes;
using System.Collections.Generic;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    public static class LicencaCobrancaCache
    {
        private static readonly Dictionary<int, string> licencas = new Dictionary<int, string>();

        public static string Consulta(int idContaCorrente)
        {
            if (licencas.ContainsKey(idContaCorrente))
                return licencas[idContaCorrente];
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = true;

                var licenca = Financeiro.ConsultaLicencaCobranca(Login.SessionId, idContaCorrente);
                licencas.Add(idContaCorrente, licenca);

                System.Windows.Forms.Application.UseWaitCursor = false;

                return licenca;
            }
        }
    }
}
