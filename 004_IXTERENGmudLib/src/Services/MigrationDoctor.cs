/*
 * Diagnoses whether one environment is ready for a migration feature and returns an exit code. The
 * code is 0 when everything passed, 1 when any check failed, and 2 when nothing failed but some
 * input or live check is still pending. RunAsync resolves the environment and validates a
 * requirements matrix against installed artifact versions. It then probes product health endpoints
 * on localhost and, when online with a key, the configuration status snapshot. Each probe returns
 * null on success or a message, and local Fail and Pending helpers log it and set the flags that
 * decide the code.
 */
using IXTEREN.Clientes;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Gmud.Lib.Managers;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;

namespace IXTEREN.Gmud.Lib.Services;

public sealed class MigrationDoctor(
    AppSettings settings,
    IisManager iis,
    ILogger<MigrationDoctor> logger)
{
    /// <summary>
    /// These are compared exactly against the feature argument; any other value takes the LogAPI
    /// key, product name and port defaults in RunAsync.
    /// </summary>
    public const string AcessoFeature = "reestruturacao-appacesso";
    public const string LogApiFeature = "reestruturacao-logapi";

    public async Task<int> RunAsync(string feature, string environment, string? requirementsPath, bool online, string scope)
    {
        var failed = false;
        var pending = false;

        // Both helpers only log and set a flag, so checks keep running and one run reports several
        // problems; later blocks test failed to skip work that needs earlier inputs.
        void Fail(string code, string detail) { failed = true; logger.LogError("{Code}: {Detail}", code, detail); }
        void Pending(string code, string detail) { pending = true; logger.LogWarning("{Code}: {Detail}", code, detail); }

        // A blank name matches every entry, so it passes only with exactly one configured
        // environment. Example: a blank name with two environments gives a count of 2 and fails,
        // and so does a name that matches nothing.
        var candidates = settings.Ambientes.Where(a => string.IsNullOrWhiteSpace(environment) || a.Nome == environment).ToList();
        if (candidates.Count != 1)
        {
            Fail("SSOT-AMBIENTE", "Informe o ambiente para teste físico e legado.");
        }

        if (string.IsNullOrWhiteSpace(requirementsPath))
        {
            Pending("REQ-INPUT", "Entregue a matriz homologada da feature; nenhum esquema mínimo é inventado.");
        }
        else if (!failed)
        {
            var errors = ValidateRequirements(candidates[0], feature, requirementsPath);
            foreach (var error in errors)
            {
                Fail("REQ-INVALID", error);
            }
        }

        // Live probes need a matrix and no failure so far, so any validation error skips them and
        // the result stays 1.
        if (!string.IsNullOrWhiteSpace(requirementsPath) && !failed)
        {
            // Redirects are not followed, so a redirect to a login page shows up as a 3xx status
            // in the probes; the 10-second timeout surfaces there as OperationCanceledException.
            using var probeClient = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(10) };
            // The matrix is parsed again; reaching here means ValidateRequirements read it with no
            // errors, so it deserialized to a non-null object.
            var requirements = Newtonsoft.Json.JsonConvert.DeserializeObject<MigrationRequirements>(File.ReadAllText(requirementsPath))!;
            // The JD.SQL product is preferred; otherwise the first configured product supplies the
            // port.
            var product = candidates[0].Produtos?.FirstOrDefault(p => p.ProdutoIXTEREN == ProdutoIXTEREN.JdSQL)
                ?? candidates[0].Produtos?.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(requirements.HealthPath) || product?.Porta is null)
            {
                Fail("HEALTH-REQ", "Matriz e ambiente precisam informar caminho de saúde e produto/porta.");
            }
            else
            {
                // HealthPath is trimmed of slashes and appended to the JD.SQL route, so "/health/"
                // and "health" give the same URL. Every check name in the matrix must then be
                // reported Healthy by this single endpoint.
                var status = await ProbeHealthAsync(probeClient, new Uri($"http://127.0.0.1:{product.Porta}{ProdutoIXTEREN.JdSQL.GetPath()}{requirements.HealthPath!.Trim('/')}"),
                    requirements.HealthChecks?.Select(h => h.Name!).ToList() ?? []);
                if (!string.IsNullOrWhiteSpace(status)) Fail("HEALTH-FAILED", status);
            }

            var healthChecks = requirements.HealthChecks ?? [];
            // An empty list does not fail, but it keeps the result at 2 or higher.
            if (healthChecks.Count == 0)
            {
                Pending("HEALTH-CHECKS", "Informe os health checks obrigatórios do ApiCommons homologados para o release.");
            }

            foreach (var health in healthChecks)
            {
                // Each check uses its own product's port and falls back to the main product's
                // port. The base path has no fallback, so a check naming a product not configured
                // here fails.
                var healthProduct = candidates[0].Produtos?.FirstOrDefault(p => p.Produto == health.Product);
                var healthPort = healthProduct?.Porta ?? product?.Porta;
                var basePath = healthProduct?.ProdutoIXTEREN.GetPath();
                if (healthPort is null || string.IsNullOrWhiteSpace(basePath) || string.IsNullOrWhiteSpace(health.Path))
                {
                    Fail("HEALTH-CHECK-REQ", $"Health check '{health.Name}' precisa de caminho e porta do produto '{health.Product}'.");
                    continue;
                }

                // Example: the name "db sql" becomes "?name=db%20sql", and the probe requires
                // exactly that check in the response.
                var query = string.IsNullOrWhiteSpace(health.Name) ? string.Empty : "?name=" + Uri.EscapeDataString(health.Name!);
                var checkStatus = await ProbeHealthAsync(probeClient, new Uri($"http://127.0.0.1:{healthPort}/{basePath.Trim('/')}/{health.Path!.Trim('/')}{query}"), [health.Name!]);
                if (!string.IsNullOrWhiteSpace(checkStatus)) Fail("HEALTH-CHECK-FAILED", checkStatus);
            }

            // Any feature other than AcessoFeature uses the LogAPI variable, product name and
            // default port.
            var keyEnv = feature == AcessoFeature ? "IXTEREN_ACESSO_GMUD_API_KEY" : "IXTEREN_LOGAPI_GMUD_API_KEY";
            var keyProductName = feature == AcessoFeature ? "Acesso" : "LogAPI";
            var keyProduct = candidates[0].Produtos?.FirstOrDefault(p => p.Produto == keyProductName);
            // This literal port is used only when the product is absent from the environment's
            // product list.
            var port = keyProduct?.Porta ?? (feature == AcessoFeature ? 447 : 296);
            // The key comes only from the process environment and is sent as a header, not logged.
            var key = Environment.GetEnvironmentVariable(keyEnv);
            var productRoute = keyProduct?.ProdutoIXTEREN.GetPath()
                ?? (feature == AcessoFeature ? ProdutoIXTEREN.Acesso.GetPath() : ProdutoIXTEREN.LogAPI.GetPath());
            var statusSnapshotUrl = $"http://127.0.0.1:{port}{productRoute}configuracoes-ambiente/status-snapshot";
            bool endpointAccepted;
            // Both --online and a non-empty key are required; otherwise the live check is only
            // pending.
            if (online && !string.IsNullOrWhiteSpace(key))
            {
                var lookupStatus = await ProbeConfigurationAsync(probeClient, new Uri(statusSnapshotUrl + "?scope=" + Uri.EscapeDataString(scope)), key, scope);
                if (string.IsNullOrWhiteSpace(lookupStatus))
                {
                    endpointAccepted = true;
                }
                else
                {
                    Fail("CFG-ENDPOINT", $"Endpoint REST de status não aprovado: {lookupStatus}");
                    endpointAccepted = false;
                }
            }
            else
            {
                endpointAccepted = false;
                Pending("CFG-LIVE-INPUT", $"Use --online com ambiente autorizado e {keyEnv} como variável de ambiente.");
            }

            // A rejected endpoint adds this pending entry as well, but failed already makes the
            // result 1.
            if (endpointAccepted)
            {
                logger.LogInformation("Leitura aberta JD.SQL → Acesso/LogAPI; segredo lido apenas do ambiente e não registrado.");
            }
            else
            {
                Pending("CFG-POLICY", "Endpoint aberto sem esquema aceito não foi aplicado. Kernel continua fail-closed/local-first.");
            }
        }

        // Failure outranks pending. Example: one Fail and two Pending calls return 1, and only
        // Pending calls return 2.
        return failed ? 1 : pending ? 2 : 0;
    }

    /// <summary>
    /// Returns problems as messages rather than throwing, and an empty list means success.
    /// Matrix-level problems return one message at once, while per-artifact problems accumulate.
    /// Success requires the matrix to name this feature and every artifact to exist inside its
    /// product directory at or above its minimum version.
    /// </summary>
    internal static IReadOnlyList<string> ValidateRequirements(Ambiente environment, string feature, string path)
    {
        var errors = new List<string>();
        try
        {
            var requirements = JsonConvert.DeserializeObject<MigrationRequirements>(File.ReadAllText(path));
            // A missing or unparsable feature, or an empty artifact list, makes the per-artifact
            // checks meaningless, so only this message is returned.
            if (requirements?.Feature != feature || requirements.Artifacts is null || requirements.Artifacts.Count == 0)
            {
                return new[] { "A matriz deve identificar a feature e conter os artefatos homologados." };
            }
            if (requirements.Artifacts.Any(a => a is null))
            {
                return new[] { "A matriz contém entrada de artefato nula." };
            }
            if (!requirements.Artifacts.Any(a => a.Product == "Acesso"))
            {
                errors.Add("A matriz deve incluir o produto Acesso.");
            }

            if (feature == LogApiFeature && !requirements.Artifacts.Any(a => a.Product == "JD.SQL"))
            {
                errors.Add("A matriz de Log API deve incluir JD.SQL.");
            }

            foreach (var requirement in requirements.Artifacts)
            {
                // JD.SQL uses the environment's JD.SQL directory; other products are looked up by
                // name in Produtos and use their app directory.
                var directory = requirement.Product == "JD.SQL"
                    ? environment.DiretorioJDSQL
                    : environment.Produtos?.FirstOrDefault(p => p.Produto == requirement.Product)?.DiretorioApp;
                if (string.IsNullOrWhiteSpace(directory) ||
                    string.IsNullOrWhiteSpace(requirement.Artifact) ||
                    !Version.TryParse(requirement.MinimumVersion, out var minimum))
                {
                    errors.Add($"{requirement.Product}: diretório, artefato ou versão mínima inválidos.");
                    continue;
                }
                // A single trailing separator stops sibling folders from passing the prefix test.
                // Example: root "C:\app\" rejects "C:\app2\x.dll", and GetFullPath resolves ".."
                // before the check.
                var root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                var file = Path.GetFullPath(Path.Combine(root, requirement.Artifact));
                // Rooted artifact paths are rejected as well, since Path.Combine discards the root
                // when the second part is rooted.
                if (!file.StartsWith(root, StringComparison.OrdinalIgnoreCase) || Path.IsPathRooted(requirement.Artifact))
                {
                    errors.Add($"{requirement.Product}: artefato deve estar dentro do diretório publicado.");
                    continue;
                }
                if (!File.Exists(file))
                {
                    errors.Add($"{requirement.Product}: artefato obrigatório ausente ({requirement.Artifact}).");
                    continue;
                }
                if (!Version.TryParse(ProductInventory.ReadArtifact(file).FileVersion, out var found))
                {
                    errors.Add($"{requirement.Product}: FileVersion não determinada.");
                }
                else if (found < minimum)
                {
                    errors.Add($"{requirement.Product}: instalada {found}, mínima homologada {minimum}.");
                }
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException or ArgumentException or NotSupportedException)
        {
            // Only these exception types become a message, naming just the type and appended to
            // any earlier errors; others propagate to the caller.
            errors.Add($"Não foi possível ler a matriz/artefato: {ex.GetType().Name}.");
        }
        return errors;
    }

    /// <summary>
    /// Returns null when the status snapshot matches the expected contract and scope, or a
    /// diagnostic message otherwise; the key travels only in the X-Api-Key header.
    /// </summary>
    internal static async Task<string?> ProbeConfigurationAsync(HttpClient client, Uri uri, string key, string scope)
    {
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, uri);
            request.Headers.Add("X-Api-Key", key);
            using var response = await client.SendAsync(request);
            if (response.StatusCode != HttpStatusCode.OK)
            {
                // Every non-200 status is a failure mapped to guidance. 3xx codes arrive because
                // RunAsync's client does not follow redirects, so a 302 gives the redirect
                // message.
                var action = (int)response.StatusCode switch
                {
                    401 or 403 => "chave rejeitada ou autorização insuficiente.",
                    404 => "rota ausente; verificar versão e caminho virtual do IIS.",
                    503 => "serviço indisponível; verificar chave no Acesso e diagnóstico do servidor.",
                    >= 300 and < 400 => "redirecionamento não seguido; verificar URL/autenticação.",
                    _ => "consultar diagnóstico do servidor."
                };
                return $"HTTP {(int)response.StatusCode}: {action}";
            }
            // A 200 with an HTML body, such as a login or proxy page, is rejected by media type
            // before parsing.
            if (response.Content.Headers.ContentType?.MediaType != "application/json")
                return "HTTP 200 sem contrato JSON; possível página de login/proxy.";
            var payload = JObject.Parse(await response.Content.ReadAsStringAsync());
            // Property names match case-insensitively, but the scope value must equal the
            // requested one exactly.
            var receivedScope = payload.GetValue("scope", StringComparison.OrdinalIgnoreCase)?.Value<string>();
            var version = payload.GetValue("version", StringComparison.OrdinalIgnoreCase)?.Value<string>();
            if (payload.GetValue("rules", StringComparison.OrdinalIgnoreCase) is not JArray rules ||
                receivedScope != scope || string.IsNullOrWhiteSpace(version))
            {
                return "Snapshot não corresponde ao contrato ou ao escopo solicitado.";
            }
            // An empty rule array is reported separately from a malformed one.
            if (rules.Count == 0) return "Snapshot vazio; validar catálogo provisionado pelo JD.SQL.";
            // Every rule must be an object with a non-blank string ruleKey and an integer level.
            // Example: a level of "3", sent as a string, fails.
            if (rules.Any(rule => rule is not JObject obj || obj.GetValue("ruleKey", StringComparison.OrdinalIgnoreCase)?.Type != JTokenType.String ||
                string.IsNullOrWhiteSpace(obj.GetValue("ruleKey", StringComparison.OrdinalIgnoreCase)!.Value<string>()) ||
                obj.GetValue("level", StringComparison.OrdinalIgnoreCase)?.Type != JTokenType.Integer))
                return "Regras do snapshot não correspondem ao contrato esperado.";
            return null;
        }
        catch (OperationCanceledException) { return "Timeout ao consultar o plano de controle."; }
        catch (HttpRequestException) { return "Falha de rede ou TLS ao consultar o plano de controle."; }
        catch (Exception ex) when (ex is JsonException or ArgumentException or InvalidOperationException)
        {
            // JObject.Parse errors, including a body that is a JSON array rather than an object,
            // land here; other exception types propagate.
            return "Resposta ou configuração incompatível com o contrato esperado.";
        }
    }

    /// <summary>
    /// Passes only on HTTP 200 with a JSON body whose status is exactly "Healthy" and whose checks
    /// array holds, for each required name, an entry with that key and status "Healthy". An empty
    /// required list fails, so callers must name at least one check.
    /// </summary>
    internal static async Task<string?> ProbeHealthAsync(HttpClient client, Uri uri, IReadOnlyList<string> requiredChecks)
    {
        try
        {
            using var response = await client.GetAsync(uri);
            if (response.StatusCode != HttpStatusCode.OK)
                return $"HTTP {(int)response.StatusCode}; revisar saúde, rota e versão do consumidor (ApiCommons usa 428 para Unhealthy e 500 para Degraded).";
            if (response.Content.Headers.ContentType?.MediaType != "application/json")
                return "Resposta sem contrato JSON.";
            var payload = JObject.Parse(await response.Content.ReadAsStringAsync());
            // The status comparison is case-sensitive, so "healthy" fails.
            if (payload.Value<string>("status") != "Healthy" || payload["checks"] is not JArray checks) return "Health check não está Healthy ou contrato inválido.";
            // Example: required ["db"] with checks [{key:"db",status:"Degraded"}] fails even
            // though the overall status is Healthy.
            if (requiredChecks.Count == 0 || requiredChecks.Any(name => !checks.OfType<JObject>().Any(check => check.Value<string>("key") == name && check.Value<string>("status") == "Healthy")))
                return "Check obrigatório ausente ou não saudável; não basta o status HTTP geral.";
            return null;
        }
        catch (OperationCanceledException) { return "Timeout no health check."; }
        catch (HttpRequestException) { return "Falha de rede/TLS no health check."; }
        catch (Exception ex) when (ex is JsonException or ArgumentException or InvalidOperationException) { return "Resposta incompatível com o contrato ApiCommons."; }
    }
}
