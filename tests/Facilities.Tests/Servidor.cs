using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Domain.dto;
using DataTransfer.DTO;
using Facilities.classes;
using Newtonsoft.Json;
using WebserviceClients.Rest;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Facilities.Tests
{
    // The ERP server stand-in, started in-process on a free port over a folder that the tests write.
    public static class Servidor
    {
        public static string Pasta { get; } = Path.Combine(Path.GetTempPath(), "facilities-testes-" + Guid.NewGuid().ToString("N"));

        static Servidor()
        {
            Directory.CreateDirectory(Pasta);
            var porta = portaLivre();
            new global::Servidor.Servidor(Pasta, porta).Inicia();
            RestClient.Endereco = $"http://127.0.0.1:{porta}/";
            Login.Session = new Session { SessionId = "sessao-de-teste", Usuario = new UsuarioDTO { Id = 7, Nome = "Ana" } };
        }

        public static void Grava(string caminho, object dados)
        {
            var arquivo = Path.Combine(Pasta, caminho + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            File.WriteAllText(arquivo, JsonConvert.SerializeObject(dados));
        }

        private static int portaLivre()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var porta = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return porta;
        }
    }
}
