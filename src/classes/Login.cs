/*
 * Holds the logged-in session, permissions and user preferences as process-wide static state, and
 * reads and writes preferences as strings with typed wrappers on top. Every typed getter goes
 * through GetPreferencia, which looks up the in-memory Preferencias list by exact name. Every
 * typed setter converts its value to a string and ends in SetPreferencia(string, string). Session,
 * Permissoes and Preferencias are assigned from outside and must be set before the members that
 * read them are used. PodeAcessar combines Permissoes with the functionality tree to decide
 * access.
 */
using DataTransfer.DTO;
using Domain.dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infra.TypeExtension;

namespace Facilities.classes
{
    public class Login
    {
        /// <summary>
        /// Reads through Session without a null check, so it needs Session assigned; SessionId, by
        /// contrast, yields null when Session is null.
        /// </summary>
        public static UsuarioDTO Usuario => Session.Usuario;
        public static Session Session { get; set; }
        public static string SessionId => Session?.SessionId;
        public static Dictionary<int, PermissaoPorFuncionalidadeDTO> Permissoes { get; set; }

        /// <summary>
        /// Returns 0 when the session has no user; SetPreferencia stamps this value on the entries
        /// it creates.
        /// </summary>
        public static int IdUsuario => Session.Usuario != null ? Session.Usuario.Id : 0;
        public static List<PreferenciaDeUsuarioDTO> Preferencias { get; set; }
        public static CredenciaisDeUsuario Credenciais { get; set; }
    

        public static string GetPreferencia(string nomeDaVariavel)
        {
            // Matches names with case-sensitive ordinal equality. SingleOrDefault throws if two
            // entries share a name, so the list must keep names unique; SetPreferencia preserves
            // this by updating an existing entry in place.
            var preferencia = Preferencias.SingleOrDefault(c => c.NomeDaVariavel.Equals(nomeDaVariavel));
            return preferencia?.ValorDaVariavel;
        }

        public static string GetPreferencia(string nomeDaVariavel, string valorDefault)
        {
            var valor = GetPreferencia(nomeDaVariavel);
            return valor ?? valorDefault;
        }

        public static int GetPreferenciaAsInt(string nomeDaVariavel, int valorDefault)
        {
            return GetPreferencia(nomeDaVariavel, valorDefault.ToString()).ToInt();
        }

        /// <summary>
        /// Treats a missing, blank or "0" value as unset, so after SetPreferencia(name,
        /// (int?)null), which stores "0", this returns valorDefault.
        /// </summary>
        public static int? GetPreferenciaAsInt(string nomeDaVariavel, int? valorDefault)
        {
            var valor = GetPreferencia(nomeDaVariavel);
            if (valor == null || valor.Trim().Length == 0 || valor == "0")
                return valorDefault; // default

            return GetPreferencia(nomeDaVariavel, valorDefault.ToString()).ToInt();
        }

        /// <summary>
        /// Convert.ToString gives "True" or "False", which Convert.ToBoolean parses
        /// case-insensitively; a stored value that is not boolean text yields false whatever
        /// valorDefault is.
        /// </summary>
        public static bool GetPreferenciaAsBool(string nomeDaVariavel, bool valorDefault)
        {
            var defaultString = Convert.ToString(valorDefault);
            var valor = GetPreferencia(nomeDaVariavel, defaultString);
            
            try
            {
                return Convert.ToBoolean(valor);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The default is turned into text and parsed back, the same current-culture conversion
        /// SetPreferencia(string, decimal) uses when storing.
        /// </summary>
        public static decimal GetPreferenciaAsDecimal(string nomeDaVariavel, decimal valorDefault)
        {
            var valor = GetPreferencia(nomeDaVariavel, Convert.ToString(valorDefault));
            return valor.ToDecimal();
        }

        public static DateTime GetPreferenciaAsDateTime(string nomeDaVariavel, DateTime valorDefault)
        {
            var valor = GetPreferencia(nomeDaVariavel);
            if (valor == null)
                return valorDefault;

            return MyDate.Parse(valor);
        }

        public static DateTime? GetPreferenciaAsNullableDateTime(string nomeDaVariavel, DateTime? valorDefault)
        {
            var valor = GetPreferencia(nomeDaVariavel);
            return valor == null ? valorDefault : MyDate.ParseNull(valor);
        }

        public static List<int>  GetPreferenciaAsIntList(string nomeDaVariavel)
        {
            return GetPreferencia(nomeDaVariavel).ToIntList(",");
        }

        public static List<int> GetPreferenciaAsIntList(string nomeDaVariavel, List<int> valorDefault)
        {
            var valores = GetPreferencia(nomeDaVariavel).ToIntList(",");
            // An empty parsed list counts as absent, so a preference saved from an empty list
            // reads back as valorDefault.
            return (valores != null && valores.Any()) ? valores : valorDefault;
        }

        /// <summary>
        /// Changes only the in-memory list; nothing here persists it.
        /// </summary>
        public static void SetPreferencia(string nomeDaVariavel, string valor)
        {
            var p = Preferencias.SingleOrDefault(c => c.NomeDaVariavel.Equals(nomeDaVariavel));
            if (p == null)
            {
                p = new PreferenciaDeUsuarioDTO();
                p.IdUsuario = IdUsuario;
                p.NomeDaVariavel = nomeDaVariavel;
                Preferencias.Add(p);
            }

            p.ValorDaVariavel = valor;
        }

        public static void SetPreferencia(string nomeDaVariavel, int valor)
        {
            SetPreferencia(nomeDaVariavel, valor.ToString());
        }

        public static void SetPreferencia(string nomeDaVariavel, int? valor)
        {
            // Null is stored as "0", which cannot be told apart from an explicit zero when read
            // back.
            SetPreferencia(nomeDaVariavel, valor == null ? 0 : valor.Value);
        }

        public static void SetPreferencia(string nomeDaVariavel, bool valor)
        {
            var valorAsString = Convert.ToString(valor);
            SetPreferencia(nomeDaVariavel, valorAsString);
        }

        public static void SetPreferencia(string nomeDaVariavel, DateTime valor)
        {
            // Stores day-first with 24-hour time and seconds; GetPreferenciaAsDateTime reads it
            // back through MyDate.Parse.
            SetPreferencia(nomeDaVariavel, valor.ToString("dd/MM/yyyy HH:mm:ss"));
        }

        public static void SetPreferencia(string nomeDaVariavel, DateTime? valor)
        {
            // Null is stored as an empty string rather than removing the entry, so the entry still
            // exists afterwards.
            var valorAsString = valor == null ? string.Empty : valor.Value.ToString("dd/MM/yyyy HH:mm:ss");
            SetPreferencia(nomeDaVariavel, valorAsString);
        }

        public static void SetPreferencia(string nomeDaVariavel, decimal valor)
        {
            var valorAsString = Convert.ToString(valor);
            SetPreferencia(nomeDaVariavel, valorAsString);
        }
        public static void SetPreferencia(string nomeDaVariavel, List<int> valores)
        {
            // Values are joined with commas, the same separator GetPreferenciaAsIntList splits on.
            var listaAsString = valores.Select(valor => Convert.ToString(valor)).ToList();
            var valorAsString = listaAsString.FromList(",");
            SetPreferencia(nomeDaVariavel, valorAsString);
        }

        /// <summary>
        /// Grants access when the element itself is in Permissoes or when any descendant in
        /// ArvoreDeFuncionalidades is, so a parent stays reachable if one child is permitted; e.g.
        /// element 10 absent but its descendant 12 present returns true.
        /// </summary>
        public static bool PodeAcessar(int idElementoDeInterface)
        {
            var permissoes = Login.Permissoes;

            if (permissoes == null)
                return true; // ainda não leu as permissões do usuário

            if (permissoes.ContainsKey(idElementoDeInterface))
                return true;

            // verifica se algum elemento descendente é acessível
            var descendentes = ArvoreDeFuncionalidades.Descendentes(idElementoDeInterface);
            foreach (var descendente in descendentes)
            {
                if (permissoes.ContainsKey(descendente.Id))
                    return true;
            }

            return false;
        }
    }
}
