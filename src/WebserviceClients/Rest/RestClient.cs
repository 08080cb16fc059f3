/*
 * Static JSON-over-HTTP client. Get and Post send Login.SessionId, while Chama takes the session
 * explicitly and posts its arguments as a JSON array. All three go through Envia, which appends
 * the resource to Endereco, sets the SessionId header and deserializes the reply body into T.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Facilities.classes;
using Newtonsoft.Json;

namespace WebserviceClients.Rest
{
    public static class RestClient
    {
        public static string Endereco { get; set; }

        public static T Get<T>(string recurso)
        {
            return Envia<T>("GET", recurso, Login.SessionId, null);
        }

        public static T Post<T>(string recurso, object corpo)
        {
            return Envia<T>("POST", recurso, Login.SessionId, JsonConvert.SerializeObject(corpo));
        }

        internal static T Chama<T>(string sessionId, string metodo, params object[] argumentos)
        {
            // The arguments always form an array: Chama(s, m, "x") posts ["x"], and a call without
            // arguments posts [].
            return Envia<T>("POST", metodo, sessionId, JsonConvert.SerializeObject(argumentos));
        }

        private static T Envia<T>(string verbo, string recurso, string sessionId, string json)
        {
            var requisicao = (HttpWebRequest)WebRequest.Create(Endereco + recurso);
            requisicao.Method = verbo;
            // A null session still sends the header, with an empty value.
            requisicao.Headers["SessionId"] = sessionId ?? string.Empty;
            if (json != null)
            {
                var corpo = Encoding.UTF8.GetBytes(json);
                requisicao.ContentType = "application/json; charset=utf-8";
                // The body must be fully written to the request stream before GetResponse sends
                // the request.
                using (var stream = requisicao.GetRequestStream())
                    stream.Write(corpo, 0, corpo.Length);
            }

            try
            {
                using (var resposta = requisicao.GetResponse())
                    return JsonConvert.DeserializeObject<T>(le(resposta));
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // HTTP error replies become a plain Exception carrying the server's body text;
                // failures without a response, such as a refused connection, propagate as
                // WebException.
                throw new Exception(le(ex.Response));
            }
        }

        private static string le(WebResponse resposta)
        {
            using (var leitor = new StreamReader(resposta.GetResponseStream(), Encoding.UTF8))
                return leitor.ReadToEnd();
        }
    }
}
