/*
 * Tests the logging library. LogConfigurator builds one NLog database target per configured
 * endpoint from a caller-supplied ILogApiService, and Log.Gravar sends entries either to those
 * targets or to the file targets of NLog.config. LogApiRuleStateProvider keeps the applied rule
 * snapshot and the refresh status, and NLogHelper finds and tails log files. The discovery classes
 * read LogApiRule attributes and compare them with configured rules. Tests that change the
 * process-wide NLog configuration share one non-parallel collection and a temporary folder that is
 * removed after each test.
 */
using IXTEREN.Clientes;
using IXTEREN.Logs.Attributes;
using IXTEREN.Logs.Discovery;
using IXTEREN.Logs.Helpers;
using IXTEREN.Logs.Interfaces;
using IXTEREN.Logs.Models;
using IXTEREN.Logs.Services;
using Microsoft.Data.Sqlite;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace IXTEREN.Tests
{
    // NLog's configuration is global to the process: these classes run alone, one after another.
    [CollectionDefinition("LogsNLog", DisableParallelization = true)]
    public class LogsNLogCollection
    {
    }

    /// <summary>
    /// Minimal IRegraLogApi, used both as the rules handed to LogConfigurator and as the declared
    /// and configured lists given to the consistency check.
    /// </summary>
    public sealed class Regra : IRegraLogApi
    {
        public string Endpoint { get; set; }
        public int Nivel { get; set; }
    }

    /// <summary>
    /// Base for tests that write files: each test instance gets its own new temporary folder, and
    /// Dispose undoes the global state before removing it.
    /// </summary>
    public abstract class LogsTempDir : IDisposable
    {
        protected readonly string Dir = Directory.CreateTempSubdirectory("logs-").FullName;

        public void Dispose()
        {
            // Dropping the NLog configuration closes its targets, and clearing the SQLite pools
            // releases pooled connections, so no open handle keeps a file in the folder in use
            // when it is deleted.
            LogManager.Configuration = null;
            SqliteConnection.ClearAllPools();
            Directory.Delete(Dir, true);
        }
    }

    // The library's caller hands in the service; its targets write to a SQLite file.
    [Collection("LogsNLog")]
    public class LogsConfiguratorTests : LogsTempDir
    {
        /// <summary>
        /// Service handed to LogConfigurator: ConsultarRegras supplies the rules and
        /// RetornaConfiguracoesDatabase the target template, whose INSERT names eight parameters
        /// filled from each log entry.
        /// </summary>
        private sealed class LogApiServiceSqlite : ILogApiService
        {
            public string Banco;
            public IRegraLogApi[] Regras;

            public IEnumerable<IRegraLogApi> ConsultarRegras() => Regras;

            public DatabaseTarget RetornaConfiguracoesDatabase(string nomeTarget) => new DatabaseTarget
            {
                DBProvider = typeof(SqliteConnection).AssemblyQualifiedName,
                ConnectionString = "Data Source=" + Banco,
                CommandText = "INSERT INTO LOGAPI VALUES (@NRPROP, @ENDPOINT, @METHOD, @DATAEHORA, @LOGIN, @STATUSCODE, @BODY, @IDREQ)"
            };
        }

        [Fact]
        public void ConfigureNLogCriaUmTargetPorEndpointEGravaNoBanco()
        {
            var banco = Path.Combine(Dir, "log.db");
            using (var conexao = new SqliteConnection("Data Source=" + banco))
            {
                conexao.Open();
                using var comando = conexao.CreateCommand();
                // Columns are declared without types, which SQLite allows; values are stored as
                // the target sends them, which is why the numbers read back at the end are
                // strings.
                comando.CommandText = "CREATE TABLE LOGAPI (NRPROP, ENDPOINT, METHOD, DATAEHORA, LOGIN, STATUSCODE, BODY, IDREQ)";
                comando.ExecuteNonQuery();
            }

            // The base NLog.config logs everything to a file; the API logs must stay out of it.
            var nlogConfig = Path.Combine(AppContext.BaseDirectory, "NLog.config");
            // Written next to the test binaries before ConfigureNLog runs and deleted right after
            // in finally, so this base configuration exists only while the library builds its own;
            // ${{message}} is the interpolated-string escape for the NLog layout ${message}.
            File.WriteAllText(nlogConfig, $"<nlog><targets><target name='arquivo' type='File' fileName='{Path.Combine(Dir, "arquivo.log")}' layout='${{message}}' /></targets>"
                + "<rules><logger name='*' minlevel='Trace' writeTo='arquivo' /></rules></nlog>");
            try
            {
                // Four rules: two for the same endpoint, one for another endpoint and one with an
                // empty endpoint; the assertion below expects one database target per distinct
                // non-empty endpoint, named after it.
                LogConfigurator.ConfigureNLog(new LogApiServiceSqlite
                {
                    Banco = banco,
                    Regras = new IRegraLogApi[]
                    {
                        new Regra { Endpoint = "Proposta.Consultar", Nivel = 2 },
                        new Regra { Endpoint = "Proposta.Consultar", Nivel = 0 },
                        new Regra { Endpoint = "Margem.Consultar", Nivel = 0 },
                        new Regra { Endpoint = "", Nivel = 0 }
                    }
                });
            }
            finally
            {
                File.Delete(nlogConfig);
            }

            Assert.Equal(new[] { "Margem.Consultar", "Proposta.Consultar" },
                LogManager.Configuration.AllTargets.OfType<DatabaseTarget>().Select(t => t.Name).OrderBy(n => n));

            // Gravar returns the request id that is stored in the IDREQ column of the row.
            var idReq = Log.Gravar("corpo", LogLevel.Info, 7, null, "/api/proposta", 200, null, null, "usuario", "Proposta.Consultar");
            // A Debug entry for the same endpoint reaches neither the database, where a single row
            // is read back, nor the file.
            Log.Gravar("abaixo do nivel", LogLevel.Debug, 7, null, "/api/proposta", 200, null, null, "usuario", "Proposta.Consultar");
            // With no endpoint argument the entry goes to the base file target instead; it is the
            // only line the file ends up with.
            Log.Gravar("sem endpoint", LogLevel.Error, 0, null, null, null, null, null, null, "Proposta.Consultar");
            // Flush ensures every write is on disk before the file and the table are read.
            LogManager.Flush();
            Assert.Equal(new[] { "sem endpoint" }, File.ReadAllLines(Path.Combine(Dir, "arquivo.log")));

            using var leitura = new SqliteConnection("Data Source=" + banco);
            leitura.Open();
            using var consulta = leitura.CreateCommand();
            consulta.CommandText = "SELECT NRPROP, ENDPOINT, LOGIN, STATUSCODE, BODY, IDREQ FROM LOGAPI";
            using var linhas = consulta.ExecuteReader();
            Assert.True(linhas.Read());
            // Values come back as text, such as "7" and "200", since the target passes rendered
            // strings into untyped columns; the method and time columns are not checked.
            Assert.Equal(new object[] { "7", "/api/proposta", "usuario", "200", "corpo", idReq },
                Enumerable.Range(0, 6).Select(i => linhas.GetValue(i)).ToArray());
            Assert.False(linhas.Read());
        }
    }

    public class LogsRuleStateProviderTests
    {
        /// <summary>
        /// Fixed clock origin: every time given to the provider is T0 plus some minutes, so the
        /// status fields can be compared exactly.
        /// </summary>
        private static readonly DateTimeOffset T0 = new(2026, 1, 1, 0, 0, 0, TimeSpan.Zero);

        [Fact]
        public void AplicaSnapshotMantemNoNotModifiedERegistraFalha()
        {
            var provedor = new LogApiRuleStateProvider();
            var v1 = new LogApiConfigurationSnapshot("v1", T0, new[] { new LogApiRuleConfiguration(null, "Proposta.Consultar", true, 2) });

            // The first snapshot is applied and reported as a change.
            Assert.True(provedor.Apply(v1, T0.AddMinutes(1)));
            // The same version again returns false and is not applied: the v1 rule is still found
            // below although this snapshot has no rules, and AppliedAtUtc keeps minute 1.
            Assert.False(provedor.Apply(new LogApiConfigurationSnapshot("v1", T0, Array.Empty<LogApiRuleConfiguration>()), T0.AddMinutes(2)));
            // A not-modified answer counts as a successful refresh, at minute 3.
            provedor.RegisterNotModified(T0.AddMinutes(3));
            // The error text is stored trimmed.
            provedor.RegisterFailure(T0.AddMinutes(4), " tempo esgotado ");

            var status = provedor.Status;
            Assert.Equal(("v1", T0.AddMinutes(1), T0.AddMinutes(3), T0.AddMinutes(4), "tempo esgotado"),
                (status.Version, status.AppliedAtUtc, status.LastSuccessfulRefreshUtc, status.LastFailedRefreshUtc, status.LastRefreshError));
            Assert.True(provedor.TryGetRule("Proposta.Consultar", out var regra));
            Assert.Equal(2, regra.Level);
            // A snapshot built without an API name answers under DEFAULT.
            Assert.True(provedor.IsEnabled("DEFAULT", "Proposta.Consultar"));
        }

        [Fact]
        public void RegraDaAplicacaoTemPrioridadeEAmbiguaNaoResolve()
        {
            var provedor = new LogApiRuleStateProvider();
            // For API api: a global rule and an app1 override for Proposta.Consultar, and
            // Margem.Consultar only as two application rules with no global one.
            provedor.Apply(new LogApiConfigurationSnapshot("api", "v1", T0, new[]
            {
                new LogApiRuleConfiguration(null, "Proposta.Consultar", true, 2),
                new LogApiRuleConfiguration("app1", "Proposta.Consultar", false, 6),
                new LogApiRuleConfiguration("app1", "Margem.Consultar", true, 1),
                new LogApiRuleConfiguration("app2", "Margem.Consultar", true, 3)
            }), T0);

            // The app1 rule wins over the global one and disables logging; the padded application
            // id is trimmed before matching.
            Assert.False(provedor.IsEnabled("api", " app1 ", "Proposta.Consultar"));
            // app2 has no rule of its own for this endpoint, so the enabled global rule applies.
            Assert.True(provedor.IsEnabled("api", "app2", "Proposta.Consultar"));
            // Asking without an application gives the global rule, whose ApplicationId is null.
            Assert.True(provedor.TryGetRule("api", "Proposta.Consultar", out var global));
            Assert.Null(global.ApplicationId);
            // This endpoint only has rules for two different applications, so no single rule is
            // resolved.
            Assert.False(provedor.TryGetRule("api", "Margem.Consultar", out _));
            // An API name with no snapshot resolves nothing.
            Assert.False(provedor.TryGetRule("outro", "Proposta.Consultar", out _));
        }
    }

    [Collection("LogsNLog")]
    public class LogsNLogHelperTests : LogsTempDir
    {
        [Fact]
        public void EncontraOsArquivosDoLogEGravaEOFimDoArquivo()
        {
            var config = new LoggingConfiguration();
            config.AddRule(LogLevel.Info, LogLevel.Fatal,
                new FileTarget("arquivo") { FileName = Path.Combine(Dir, "${processname}-${shortdate}.log"), Layout = "${message}" });
            LogManager.Configuration = config;
            for (var i = 1; i <= 5; i++)
            {
                Log.Info<LogsNLogHelperTests>("linha " + i);
            }
            LogManager.Flush();
            // A .log file in the same folder that the target did not write; the single result
            // below shows it is not picked up.
            File.WriteAllText(Path.Combine(Dir, "anotacoes-hoje.log"), "não é log");

            var arquivo = Assert.Single(NLogHelper.GetRecentLogFiles());
            Assert.EndsWith("-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log", arquivo.FileName);
            // ReadTail with 2 gives the last two of the five lines; carriage returns are removed
            // so the check holds with Windows line endings.
            Assert.Equal("linha 4\nlinha 5", NLogHelper.ReadTail(arquivo.FullPath, 2).Replace("\r", ""));
        }

        [Fact]
        public void EncontraLogsDeOutroProdutoPeloNLogConfigDoAmbiente()
        {
            var nlogConfig = Path.Combine(Dir, "NLog.config");
            // External configuration whose file target names crm-${shortdate}.log under
            // ${basedir}/logs.
            File.WriteAllText(nlogConfig, "<nlog><targets><target name='f' type='File' fileName='${basedir}/logs/crm-${shortdate}.log' /></targets></nlog>");
            // Today's log is placed directly beside that NLog.config, not in a logs subfolder, and
            // the helper is still expected to find it.
            File.WriteAllText(Path.Combine(Dir, "crm-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log"), "a\nb\n");
            // The variable that GetExternalLogs reads for sigla logsteste and product crm.
            Environment.SetEnvironmentVariable("LANLALOR_LOGSTESTE__CRM_LOG_CONFIG_PATH", nlogConfig);
            try
            {
                var arquivo = Assert.Single(NLogHelper.GetExternalLogs("logsteste", new[] { "crm" }));
                // Asking for five lines of a two-line file returns both, without the trailing
                // newline.
                Assert.Equal("a\nb", NLogHelper.ReadTail(arquivo.FullPath, 5));
            }
            finally
            {
                // Cleared in finally so the process-wide variable does not reach other tests.
                Environment.SetEnvironmentVariable("LANLALOR_LOGSTESTE__CRM_LOG_CONFIG_PATH", null);
            }
        }
    }

    // Rules that 003's health check and rule listing rest on.
    public class LogsRuleDiscoveryTests
    {
        /// <summary>
        /// Discovery cases: two overloads sharing a name, a private method with an explicit key
        /// limited to app1, and a method without the attribute.
        /// </summary>
        private class ServicoQiTech
        {
            /// <summary>
            /// Limited to applications that have the QiTech integration.
            /// </summary>
            [LogApiRule(Integrations = new[] { IntegracaoAPI.QiTech })]
            public void Enviar() { }

            [LogApiRule]
            public void Enviar(int proposta) { }

            [LogApiRule("Regra.Propria", Applications = new[] { "app1" })]
            private void Consultar() { }

            public void SemRegra() { }
        }

        [Fact]
        public void DescobreRegrasEFiltraPeloContexto()
        {
            var regras = LogApiRuleDiscovery.Discover(new[] { typeof(ServicoQiTech) });
            // Both Enviar overloads collapse into one rule keyed by type and method name, the
            // private method is found under its explicit key, and SemRegra gives nothing.
            Assert.Equal(new[] { "Regra.Propria", "ServicoQiTech.Enviar" }, regras.Select(r => r.Key).OrderBy(k => k));

            var filtro = new LogApiRuleApplicabilityFilter(new LogApiRuleApplicabilityEvaluator());
            // app2 has QiTech, so it gets the Enviar rule but not Regra.Propria, which is only for
            // app1.
            var app2 = filtro.Filter(regras, new LogApiApplicationContext("app2", "Sistema", availableIntegrations: new[] { IntegracaoAPI.QiTech }));
            // app1 lacks the QiTech integration, so only Regra.Propria applies to it.
            var app1 = filtro.Filter(regras, new LogApiApplicationContext("app1", "Sistema"));
            Assert.Equal("ServicoQiTech.Enviar", Assert.Single(app2.ApplicableRules).Key);
            Assert.Equal("Regra.Propria", Assert.Single(app1.ApplicableRules).Key);
        }

        [Fact]
        public void ComparaDeclaradasComConfiguradas()
        {
            // Declared: A, B and a null; configured: a, A, C and a blank.
            var resultado = LogApiRuleConsistencyEvaluator.Evaluate(
                new[] { new Regra { Endpoint = "A" }, new Regra { Endpoint = "B" }, null },
                new[] { new Regra { Endpoint = "a" }, new Regra { Endpoint = "A" }, new Regra { Endpoint = "C" }, new Regra { Endpoint = " " } });

            // The null and the blank are not counted, and a and A match without case as one rule
            // plus one duplicate, so each side counts 2.
            Assert.Equal((2, 2, 1), (resultado.DeclaredRules, resultado.ConfiguredRules, resultado.DuplicateRules));
            // B is declared but not configured, and C configured but not declared.
            Assert.Equal(new[] { "B" }, resultado.UnconfiguredRules);
            Assert.Equal(new[] { "C" }, resultado.ObsoleteRules);
        }
    }
}
