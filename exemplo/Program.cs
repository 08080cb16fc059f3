/*
 * Console entry point that points the REST client at a server, installs a fixed session, then
 * prints companies, two system parameters, products, active suppliers and a bank count read
 * through the cache classes. Any exception stops the run with exit code 1.
 */
using System;
using System.Linq;
using DataTransfer.DTO;
using Domain.dto;
using Facilities.Caches;
using Facilities.classes;
using WebserviceClients.Rest;

namespace Exemplo
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // The first argument, when given, replaces the local default; RestClient appends
            // resource paths like "AdministracaoAPI/Empresas" directly to this value, so it needs
            // a trailing slash.
            RestClient.Endereco = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
            // Set before the first cache access, since RestClient.Get and Post send
            // Login.SessionId as the SessionId header.
            Login.Session = new Session { SessionId = "exemplo", Usuario = new UsuarioDTO { Id = 1, Nome = "Exemplo" } };

            try
            {
                Console.WriteLine("Empresas ativas:");
                foreach (var empresa in Cache.EmpresaCache.EmpresasAtivas)
                    Console.WriteLine($"  {empresa.RazaoSocial} ({empresa.CnpjCpf})");

                Console.WriteLine($"Vertical agrícola: {(Cache.ParametroDeSistemaCache.IsVerticalAgricola ? "sim" : "não")}");
                Console.WriteLine($"Dia de vencimento do IR retido: {Cache.ParametroDeSistemaCache.ValorDeParametroAsInt("DIA_VENCIMENTO_IR_RETIDO")}");

                Console.WriteLine("Produtos:");
                foreach (var item in Cache.ItemDeEstoqueCache.Produtos)
                    Console.WriteLine($"  {item.Nome}: grupo {item.Grupo?.Nome}, unidade {item.Unidade?.Abreviatura}");

                Console.WriteLine("Fornecedores ativos:");
                foreach (var fornecedor in Cache.ClienteFornecedorCache.FornecedoresAtivos)
                    Console.WriteLine($"  {fornecedor.Nome} ({fornecedor.Municipio?.NomeESiglaDoEstado})");

                Console.WriteLine($"Bancos: {CacheLocal.Bancos.Count}");
            }
            catch (Exception ex)
            {
                // GetBaseException reaches the innermost exception, so a nested failure still
                // prints its root message, such as the server body RestClient rethrows.
                Console.Error.WriteLine("Erro: " + ex.GetBaseException().Message);
                Environment.Exit(1);
            }
        }
    }
}
