// Stand-in for the ERP server, which can't be had here: answers the client's REST and web-service calls
// from JSON files in a data folder (see README). It does not check sessions.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servidor
{
    public class Servidor
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string pasta;

        public Servidor(string pasta, int porta)
        {
            this.pasta = pasta;
            listener.Prefixes.Add($"http://127.0.0.1:{porta}/");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("uso: Servidor.exe <pasta-de-dados> [porta]");
                Environment.Exit(2);
            }

            var porta = args.Length > 1 ? int.Parse(args[1]) : 8080;
            new Servidor(args[0], porta).Inicia();
            Console.WriteLine($"Servidor em http://127.0.0.1:{porta}/ com os dados de {args[0]}");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Inicia()
        {
            listener.Start();
            new Thread(atende) { IsBackground = true }.Start();
        }

        private void atende()
        {
            while (listener.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                string corpo;
                using (var leitor = new StreamReader(contexto.Request.InputStream, Encoding.UTF8))
                    corpo = leitor.ReadToEnd();

                var caminho = Uri.UnescapeDataString(contexto.Request.Url.AbsolutePath).Trim('/');
                var resposta = Responde(caminho, corpo);
                contexto.Response.StatusCode = resposta == null ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(resposta ?? $"Recurso não encontrado no servidor: {caminho}");
                contexto.Response.ContentType = resposta == null ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
            }
        }

        public string Responde(string caminho, string corpo)
        {
            var argumentos = string.IsNullOrWhiteSpace(corpo) ? null : JToken.Parse(corpo);
            var valores = argumentos is JValue ? new[] { argumentos } : (argumentos as JArray)?.ToArray();

            if (valores != null && valores.Any() && valores.All(v => v is JValue))
            {
                var nome = string.Join("_", valores.Select(v => v.ToString(Formatting.None).Trim('"')));
                var arquivoDosArgumentos = Path.Combine(pasta, caminho, nome + ".json");
                if (File.Exists(arquivoDosArgumentos))
                    return File.ReadAllText(arquivoDosArgumentos);
            }

            var arquivo = Path.Combine(pasta, caminho + ".json");
            if (File.Exists(arquivo))
                return File.ReadAllText(arquivo);

            if (caminho.Split('/').Last().StartsWith("Salva") && valores != null && valores.Any())
                return valores[0].ToString(Formatting.None);

            return null;
        }
    }
}
