// Stand-in for the product's GED API (document storage), which can't be had here.
// Saves, returns, lists and deletes documents in a folder (setting Pasta) and answers health,
// on 127.0.0.1 at the port of setting Porta (0 = a free one). With setting ApiKey, the x-api-key header must match.
// Start by hand: dotnet run --project stubs/GedStub -- --Porta 5080 --Pasta /tmp/ged --ApiKey chave
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using System;
using System.IO;
using System.Linq;

namespace GedStub
{
    public record GedRequisicao(string NomeArquivoCompleto, int NumeroProposta, string ArquivoBase64, bool RetornarPath);

    public static class GedStubApp
    {
        public static void Main(string[] args)
        {
            var app = Criar(args);
            app.Start();
            Console.WriteLine("GED stub em " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }

        public static WebApplication Criar(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var porta = builder.Configuration.GetValue("Porta", 0);
            var pasta = builder.Configuration["Pasta"] ?? Path.Combine(Path.GetTempPath(), "gedstub");
            var apiKey = builder.Configuration["ApiKey"];
            var app = builder.Build();
            app.Urls.Add($"http://127.0.0.1:{porta}");
            Directory.CreateDirectory(pasta);

            app.Use(async (ctx, next) =>
            {
                if (!string.IsNullOrEmpty(apiKey) && ctx.Request.Headers["x-api-key"] != apiKey)
                    await Erro(401, "Chave de API inválida.").ExecuteAsync(ctx);
                else
                    await next(ctx);
            });

            string Caminho(int sistema, GedRequisicao r) =>
                Path.Combine(pasta, sistema.ToString(), r.NumeroProposta.ToString(), Path.GetFileName(r.NomeArquivoCompleto ?? ""));
            object Base(string mensagem, string path = null) => new { statusCode = 200, statusCodeDescription = "OK", sucesso = true, mensagem, path };

            app.MapPost("/api/Ged/{sistema:int}/Documento", (int sistema, GedRequisicao r) =>
            {
                var caminho = Caminho(sistema, r);
                Directory.CreateDirectory(Path.GetDirectoryName(caminho));
                File.WriteAllBytes(caminho, Convert.FromBase64String(r.ArquivoBase64 ?? ""));
                return Results.Json(Base("Documento salvo.", r.RetornarPath ? caminho : null));
            });
            app.MapPost("/api/Ged/{sistema:int}/Documento/Download", (int sistema, GedRequisicao r) =>
            {
                var caminho = Caminho(sistema, r);
                if (!File.Exists(caminho)) return Erro(404, "Documento não encontrado.");
                return Results.Json(new { baseResponse = Base("Documento encontrado.", r.RetornarPath ? caminho : null), arquivoBase64 = Convert.ToBase64String(File.ReadAllBytes(caminho)) });
            });
            app.MapPost("/api/Ged/{sistema:int}/Documentos/Download", (int sistema, GedRequisicao r) =>
            {
                var dir = Path.Combine(pasta, sistema.ToString(), r.NumeroProposta.ToString());
                var arquivos = Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f).ToArray() : Array.Empty<string>();
                return Results.Json(new { baseResponse = Base($"{arquivos.Length} documento(s)."), pathArquivos = arquivos });
            });
            app.MapDelete("/api/Ged/{sistema:int}/Documento", (int sistema, [FromBody] GedRequisicao r) =>
            {
                var caminho = Caminho(sistema, r);
                if (!File.Exists(caminho)) return Erro(404, "Documento não encontrado.");
                File.Delete(caminho);
                return Results.Json(Base("Documento excluído."));
            });
            app.MapGet("/api/HealthCheck", () =>
            {
                var status = Directory.Exists(pasta) ? "Healthy" : "Unhealthy";
                return Results.Json(new { status, checks = new[] { new { key = "Diretorio", status, description = pasta } } });
            });
            return app;
        }

        private static IResult Erro(int status, string mensagem) =>
            Results.Json(new { mensagem, apiParceiro = "GED", statusCodeParceiro = status }, statusCode: status);
    }
}
