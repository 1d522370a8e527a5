/*
 * Tests the GMUD library and the IXTEREN.Gmud program verbs. The first group calls functions
 * directly: V2 licence capability by product, release and client, the propagation planner, cleanup
 * classification, the installed product inventory and the delivery URL, folder and zip names. The
 * second group builds a GmudCenario per test, a temporary HML environment whose settings file, IIS
 * file, PATH and NLog target are process-wide, so its collection runs without parallelism and
 * Dispose restores them. Those tests run Program verbs or PackageManager steps and check iis.xml,
 * the captured log, written files and requests an HttpListener receives.
 */
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Gmud.Lib.Services;
using IXTEREN.Gmud.Lib.Validators;
using Xunit;

namespace IXTEREN.Tests
{
    // Capacidade V2 por cliente e release, plano de propagação e limpeza da licença
    public class GmudLicencaV2Tests
    {
        /// <summary>
        /// The only artifact Avaliar's inventory returns, so its result depends on client and
        /// product alone.
        /// </summary>
        private static readonly InstalledArtifact ReleaseNova = new("LanlalorRpo.exe", "2026.10.2.1", "2026.10.02.01");

        /// <summary>
        /// Passes an inventory function that ignores the product and returns ReleaseNova instead of
        /// scanning DiretorioApp; the planner tests also use it as their evaluate callback.
        /// </summary>
        private static LicenceCapability Avaliar(string cliente, ProdutoConfig produto)
            => Funcionalidades.DiagnosticarLicencaV2(cliente, produto, _ => [ReleaseNova]).Capability;

        /// <summary>
        /// Each row gives product, release and client and expects a capability with its reason
        /// code; the fourth and fifth rows share a release that is supported for one client and
        /// gets SEM_CORTE_PARA_FAMILIA for another, and WebApp is Unsupported whatever its release.
        /// </summary>
        [Theory]
        [InlineData("LanlalorRpo", "2026.10.02.01", null, LicenceCapability.Supported, "RELEASE_COMPATIVEL")]
        [InlineData("LanlalorRpo", "2026.10.01.05", null, LicenceCapability.Unsupported, "RELEASE_ANTERIOR_AO_CORTE")]
        [InlineData("LanlalorHub", "2026.09.01.01", null, LicenceCapability.Unknown, "RELEASE_DIARIA_ANTERIOR_NAO_VERIFICADA")]
        [InlineData("LanlalorRpo", "2026.S3940.01", "LANLALOR", LicenceCapability.Supported, "RELEASE_COMPATIVEL")]
        [InlineData("LanlalorRpo", "2026.S3940.01", "CLIENTE1", LicenceCapability.Unknown, "SEM_CORTE_PARA_FAMILIA")]
        [InlineData("LanlalorRpo", "2026.13.40.01", null, LicenceCapability.Unknown, "FORMATO_RELEASE_INVALIDO")]
        [InlineData("WebApp", "2026.10.02.01", null, LicenceCapability.Unsupported, "PRODUTO_NAO_MIGRADO")]
        public void ReleaseDecideACapacidade(string produto, string release, string cliente, LicenceCapability esperada, string motivo)
        {
            var resultado = Funcionalidades.DiagnosticarRelease(Enum.Parse<IXTEREN.Clientes.ProdutoIXTEREN>(produto), release, cliente);

            Assert.Equal(esperada, resultado.Capability);
            Assert.Equal(motivo, resultado.Reason);
        }

        [Fact]
        public void ClienteEProdutoInstaladoDecidemACapacidade()
        {
            // An empty folder, so nothing is found until the files below are written.
            var pasta = Directory.CreateTempSubdirectory().FullName;
            var produto = new ProdutoConfig { Produto = "LanlalorRpo", DiretorioApp = pasta };

            // This client code is ClientDisabled even with nothing installed.
            Assert.Equal(LicenceCapability.ClientDisabled, Funcionalidades.AvaliarLicencaV2("LANLALOR", produto));
            // A lower-case client gets past the client check to the inventory, which finds nothing
            // in the empty folder.
            Assert.Equal("ARTEFATO_NAO_ENCONTRADO", Funcionalidades.DiagnosticarLicencaV2("cliente1", produto).Reason);
            // With the executable both in the folder and in bin, two artifacts are found.
            File.WriteAllText(Path.Combine(pasta, "LanlalorRpo.exe"), "");
            Directory.CreateDirectory(Path.Combine(pasta, "bin"));
            File.WriteAllText(Path.Combine(pasta, "bin", "LanlalorRpo.exe"), "");
            Assert.Equal("MULTIPLOS_ARTEFATOS", Funcionalidades.DiagnosticarLicencaV2("CLIENTE1", produto).Reason);
            // An unknown product name gives PRODUTO_INVALIDO, with no folder configured at all.
            Assert.Equal("PRODUTO_INVALIDO", Funcionalidades.DiagnosticarLicencaV2("CLIENTE1", new ProdutoConfig { Produto = "Nenhum" }).Reason);
            Assert.Equal(LicenceCapability.Supported, Avaliar("CLIENTE1", produto));
        }

        [Theory]
        [InlineData("sem-licenca", "LICENCA_V2_AUSENTE")]
        [InlineData("sem-produtos", "LICENCA_V2_INVENTARIO_VAZIO")]
        [InlineData("sem-cliente", "LICENCA_V2_CLIENTE_INVALIDO")]
        [InlineData("pool-ausente", "LICENCA_V2_POOL_AUSENTE")]
        [InlineData("pool-duplicado", "LICENCA_V2_POOL_DUPLICADO")]
        [InlineData("pool-legado", "LICENCA_V2_POOL_LEGADO_COMPARTILHADO")]
        [InlineData("sem-chave", "LICENCA_V2_INVALIDA: produto LanlalorRpo, motivo InvalidSignature")]
        public void PlanoRecusaComOCodigoDoCaso(string caso, string codigo)
        {
            // "sem-licenca" uses an empty licence, "sem-cliente" a string that isn't a token, and
            // every other case a V2 token for CLIENTE1; only "sem-produtos" has no products.
            var ambiente = new Ambiente
            {
                Licença = caso switch { "sem-licenca" => "", "sem-cliente" => "abc", _ => TokenLicencas.V2("CLIENTE1") },
                Produtos = caso == "sem-produtos" ? [] : [new ProdutoConfig { Produto = "LanlalorRpo", IisPool = "PoolRpo" }]
            };
            // The second pool differs only by case and surrounding spaces; with the non-WebApp
            // product it counts as duplicated, with WebApp as a shared legacy pool.
            if (caso is "pool-duplicado" or "pool-legado")
                ambiente.Produtos.Add(new ProdutoConfig { Produto = caso == "pool-duplicado" ? "LanlalorHub" : "WebApp", IisPool = " poolrpo " });

            // The pool-exists callback is false only for "pool-ausente". With the same token and
            // product, "pool-ausente" reports the missing pool while "sem-chave", whose pool
            // exists, is refused with InvalidSignature, so the pool checks run before that
            // refusal.
            var erro = Assert.Throws<InvalidOperationException>(() =>
                LicencePropagationPlanner.Create(ambiente, pool => caso != "pool-ausente", evaluate: Avaliar));

            // StartsWith, since a message can carry detail after the code, as the "sem-chave" row
            // shows.
            Assert.StartsWith(codigo, erro.Message);
        }

        [Fact]
        public void PoolDeDoisClientesECompartilhado()
        {
            // Each client has WebApp on the pool "Comum" and WebApi on its own pool.
            Ambiente Ambiente(string cliente, string pool) => new()
            {
                Licença = TokenLicencas.V2(cliente),
                Produtos = [new ProdutoConfig { Produto = "WebApp", IisPool = "Comum" }, new ProdutoConfig { Produto = "WebApi", IisPool = pool }]
            };

            var compartilhados = LicencePropagationPlanner.FindSharedPools([Ambiente("CLIENTE1", "Um"), Ambiente("CLIENTE2", "Dois")]);

            // "Comum" is used by both clients, "Um" and "Dois" by one each, so only "Comum" is
            // shared.
            Assert.Equal(new[] { "Comum" }, compartilhados);
        }

        [Theory]
        [InlineData(null, LicenceCleanupDecision.Absent)]
        [InlineData(" ", LicenceCleanupDecision.Empty)]
        [InlineData("nao-e-v2", LicenceCleanupDecision.NotV2)]
        [InlineData("sem-cliente", LicenceCleanupDecision.ClientUnknown)]
        [InlineData("CLIENTE2", LicenceCleanupDecision.OtherClient)]
        [InlineData("cliente1", LicenceCleanupDecision.RemoveV2)]
        public void LimpezaSoRemoveAV2DoProprioCliente(string valor, LicenceCleanupDecision esperada)
        {
            // "sem-cliente" is a token with the V2 header and no client claim; "CLIENTE2" and
            // "cliente1" become V2 tokens for those clients; null, blank and "nao-e-v2" pass as
            // they are.
            var licenca = valor switch
            {
                "sem-cliente" => TokenLicencas.Jwt(TokenLicencas.HeaderV2, "{\"ver\":2}"),
                "CLIENTE2" or "cliente1" => TokenLicencas.V2(valor),
                _ => valor
            };

            // "cliente1" matches "CLIENTE1" despite the case and is the only RemoveV2 row.
            Assert.Equal(esperada, LicenceCleanup.Classify(licenca, "CLIENTE1"));
            Assert.Equal(esperada == LicenceCleanupDecision.RemoveV2, LicenceCleanup.CanRemove(licenca, "CLIENTE1"));
        }
    }

    // Inventário dos produtos instalados e nomes de entrega
    public class GmudInventarioTests
    {
        [Fact]
        public void InventarioLeODllAntesDoExeNaPastaENoBin()
        {
            // WebApp.dll, a real assembly copied from the library, and WebApp.exe sit in the
            // folder, and a second WebApp.exe in bin.
            var pasta = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(pasta, "bin"));
            File.Copy(typeof(PathValidator).Assembly.Location, Path.Combine(pasta, "WebApp.dll"));
            File.WriteAllText(Path.Combine(pasta, "WebApp.exe"), "");
            File.WriteAllText(Path.Combine(pasta, "bin", "WebApp.exe"), "");

            var artefatos = ProductInventory.Read(new ProdutoConfig { Produto = "WebApp", DiretorioApp = pasta });

            // Per folder the dll is read before the exe, so the root gives WebApp.dll with its exe
            // left out, and bin, holding only an exe, gives bin/WebApp.exe.
            Assert.Equal(new[] { Path.Combine(pasta, "WebApp.dll"), Path.Combine(pasta, "bin", "WebApp.exe") }, artefatos.Select(a => a.Path));
            // An unknown product or a missing folder gives an empty list, not an exception.
            Assert.Empty(ProductInventory.Read(new ProdutoConfig { Produto = "ProdutoInexistente", DiretorioApp = pasta }));
            Assert.Empty(ProductInventory.Read(new ProdutoConfig { Produto = "WebApp", DiretorioApp = Path.Combine(pasta, "nao-existe") }));
        }

        /// <summary>
        /// Only the HML row is valid: a DEV branch, a client the validator doesn't know or another
        /// host is refused.
        /// </summary>
        [Theory]
        [InlineData("https://arquivos.fornecedor.example/Entregas/CLIENTE1/WebApp-1.2.3.4-HML.zip", true)]
        [InlineData("https://arquivos.fornecedor.example/Entregas/CLIENTE1/WebApp-1.2.3.4-DEV.zip", false)]
        [InlineData("https://arquivos.fornecedor.example/Entregas/DESCONHECIDO/WebApp-1.2.3.4-PRD.zip", false)]
        [InlineData("https://outro.example/Entregas/CLIENTE1/WebApp-1.2.3.4-PRD.zip", false)]
        public void UrlDeEntrega(string url, bool valida)
        {
            Assert.Equal(valida, PathValidator.ValidateUrl(url, out var cliente, out var solucao, out var versao, out var branch));
            // The valid URL yields the client from its path and solution, version and branch from
            // the file name.
            if (valida) Assert.Equal(("CLIENTE1", "WebApp", "1.2.3.4", "HML"), (cliente, solucao, versao, branch));
        }

        /// <summary>
        /// Folders are named Solution-CLIENT-vVersion-BRANCH and zips Solution-Version-BRANCH.zip;
        /// a lower-case branch fails both, and so does the last row, with an unknown client and a
        /// zip without branch.
        /// </summary>
        [Theory]
        [InlineData("WebApp-CLIENTE1-v1.2.3.4-PRD", "WebApp-1.2.3.4-PRD.zip", true)]
        [InlineData("WebApp-CLIENTE1-v1.2.3.4-prd", "WebApp-1.2.3.4-prd.zip", false)]
        [InlineData("WebApp-OUTRO-v1.2.3.4-PRD", "WebApp-1.2.3.zip", false)]
        public void PastaEZipDeEntrega(string nomePasta, string nomeZip, bool valido)
        {
            // The folder goes inside a fresh temporary folder and the zip is written next to it.
            var pasta = Directory.CreateDirectory(Path.Combine(Directory.CreateTempSubdirectory().FullName, nomePasta));
            var zip = Path.Combine(pasta.Parent!.FullName, nomeZip);
            File.WriteAllText(zip, "");

            // ValidateDirectory takes the folder name alone and ValidateFile the zip's full path;
            // for the valid row SolutionName, the version and the solution are read back.
            Assert.Equal(valido, PathValidator.ValidateDirectory(pasta.Name, out Dictionary<string, string> valores));
            Assert.Equal(valido, PathValidator.ValidateFile(zip, out var solucao, out var versao, out _));
            if (valido) Assert.Equal(("WebApp", "1.2.3.4", "WebApp"), (valores["SolutionName"], versao, solucao));
        }
    }
}

namespace IXTEREN.Tests
{
    using System.IO.Compression;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Text.Json;
    using CommandLine;
    using IXTEREN.Gmud;
    using IXTEREN.Gmud.Lib.Interfaces;
    using IXTEREN.Gmud.Lib.Managers;
    using Microsoft.Extensions.DependencyInjection;

    // Variáveis de ambiente (IIS, robocopy, chave da API) e o cliente ativo são do processo: sem paralelismo.
    [CollectionDefinition(nameof(GmudCenario), DisableParallelization = true)]
    public class GmudColecao { }

    /// <summary>Ambiente HML feito à mão numa pasta temporária, carregado e ligado como o IXTEREN.GMUD faz.</summary>
    internal sealed class GmudCenario : IDisposable
    {
        public readonly string Raiz = Directory.CreateTempSubdirectory("gmud").FullName;
        /// <summary>
        /// Read before the constructor prepends the stubs folder, so Dispose can put PATH back.
        /// </summary>
        private readonly string pathAnterior = Environment.GetEnvironmentVariable("PATH");
        /// <summary>O que os serviços registram no log (NLog).</summary>
        public readonly NLog.Targets.MemoryTarget Log = new() { Layout = "${message}" };
        public string P(string nome) => Path.Combine(Raiz, nome);
        /// <summary>
        /// Read on each access, so assertions see what the services have written since.
        /// </summary>
        public string IisXml => File.ReadAllText(P("iis.xml"));

        /// <summary>
        /// pools and sites are raw XML fragments placed inside applicationPools and sites.
        /// </summary>
        public GmudCenario(string pools = "", string sites = "")
        {
            // The services read and write IIS pools, variables and sites in the file named here,
            // as the iis.xml assertions show.
            Environment.SetEnvironmentVariable("IXTEREN_IIS_STUB_FILE", P("iis.xml"));
            // Walks up from the output folder to the first ancestor holding stubs/robocopy; with
            // none, pasta ends up null and Path.Combine throws ArgumentNullException.
            var pasta = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(pasta, "stubs", "robocopy"))) pasta = Path.GetDirectoryName(pasta);
            // Prepended so commands in stubs are found before any of the same name elsewhere on
            // PATH.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(pasta, "stubs") + Path.PathSeparator + pathAnterior);
            // Info level, so the pool variable listing and product scan messages the tests look
            // for reach Log; this replaces the process's NLog configuration.
            NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(Log, NLog.LogLevel.Info);
            File.WriteAllText(P("iis.xml"), $"<configuration><system.applicationHost><applicationPools>{pools}</applicationPools><sites>{sites}</sites></system.applicationHost></configuration>");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("IXTEREN_IIS_STUB_FILE", null);
            Environment.SetEnvironmentVariable("PATH", pathAnterior);
            NLog.LogManager.Configuration = null;
            Directory.Delete(Raiz, true);
        }

        /// <summary>
        /// Writes one HML environment with three products; porta is used only by the Acesso
        /// product, and webhook stays null unless a test passes one.
        /// </summary>
        public string Settings(int porta = 0, string webhook = null)
        {
            File.WriteAllText(P("appsettings.json"), JsonSerializer.Serialize(new
            {
                WebhookUrl = webhook,
                Ambientes = new[] { new {
                    // The licence is a V2 token for the same client code the package folder names
                    // carry.
                    Nome = "HML", Licença = TokenLicencas.V2("BRARENIX"), Dominio = "hml.exemplo.local",
                    DiretorioUDLs = P("udls"), DiretorioJDSQL = P("jdsql"), DiretorioGMUD_Entregas = P("entregas"), DiretorioGMUD_Backup = P("backup"),
                    UsuarioDB = "userdb_hml", UsuarioAplicacoes = "userapp_hml",
                    Produtos = new object[] {
                        new { Produto = "Acesso", IisPool = "Acesso_HML", DiretorioApp = P("Acesso"), Porta = porta, ApiKey = "chave-acesso" },
                        new { Produto = "ApiAcesso", IisPool = "ApiAcesso_HML", DiretorioApp = P("ApiAcesso") },
                        new { Produto = "WebApp", IisPool = "WebApp_HML", DiretorioApp = P("WebApp") } } } }
            }));
            return P("appsettings.json");
        }

        /// <summary>
        /// Every call rewrites appsettings.json, loads it with the program's loader and builds a
        /// provider whose input service answers "S"; the caller disposes it.
        /// </summary>
        public ServiceProvider Servicos(int porta = 0, string webhook = null)
            => IXTEREN.Gmud.Program.CriarServicos(IXTEREN.Gmud.Program.CarregarAppSettings(Settings(porta, webhook)), new Respostas());

        /// <summary>
        /// Parses among the three verbs; a parse error gives NotParsed, and the cast then throws
        /// InvalidCastException.
        /// </summary>
        public static T Opcoes<T>(params string[] args)
            => (T)((Parsed<object>)Parser.Default.ParseArguments<GmudOptions, ConfigVerbOptions, DoctorOptions>(args)).Value;

        /// <summary>Assembly com o nome e a versão de produto que o FileVersionInfo lê.</summary>
        public static void Artefato(string arquivo, string produto, string versao)
        {
            var ab = new PersistedAssemblyBuilder(new AssemblyName(produto), typeof(object).Assembly);
            // The product attribute gets produto and the file and informational versions get
            // versao, so FileVersionInfo reports versao as both FileVersion and ProductVersion, as
            // the doctor scan log shows.
            foreach (var tipo in new[] { typeof(AssemblyProductAttribute), typeof(AssemblyFileVersionAttribute), typeof(AssemblyInformationalVersionAttribute) })
                ab.SetCustomAttribute(new CustomAttributeBuilder(tipo.GetConstructor([typeof(string)])!, [tipo == typeof(AssemblyProductAttribute) ? produto : versao]));
            ab.DefineDynamicModule(produto);
            // Save writes to the given path, so the parent folder is made first.
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo)!);
            ab.Save(arquivo);
        }

        /// <summary>
        /// Binding port 0 lets the system pick a free loopback port, which is read and released for
        /// the HttpListener and the settings to use.
        /// </summary>
        public static int PortaLivre()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        /// <summary>Responde "S" a toda pergunta (senhas e confirmações).</summary>
        private sealed class Respostas : IUserInputService
        {
            /// <summary>
            /// Every prompt, password or confirmation, gets "S".
            /// </summary>
            public string GetInput(string prompt) => "S";
            public string GetValidPath(string prompt) => "S";
            public string GetRequiredInput(string prompt) => "S";
            public string GetMaskedInput(string prompt, bool required = true, char mask = '*') => "S";
        }
    }

    // Gmud: a licença recusa primeiro e o relatório vai ao webhook; atrás dela, pasta e .zip instalados
    [Collection(nameof(GmudCenario))]
    public class GmudInstalacaoTests
    {
        [Fact]
        public async Task LicencaRecusaEWebhookRecebeORelatorio()
        {
            using var cenario = new GmudCenario();
            var porta = GmudCenario.PortaLivre();
            // Listens on the free port; the webhook URL in the settings points at /hook on it.
            using var ouvinte = new HttpListener { Prefixes = { $"http://127.0.0.1:{porta}/" } };
            ouvinte.Start();
            // Takes only the first request, returns its content type and body, and closes the
            // response so the sender can finish.
            var recebido = ouvinte.GetContextAsync().ContinueWith(t =>
            {
                var corpo = new StreamReader(t.Result.Request.InputStream).ReadToEnd();
                t.Result.Response.Close();
                return (t.Result.Request.ContentType, corpo);
            });
            using var sp = cenario.Servicos(webhook: $"http://127.0.0.1:{porta}/hook");

            // No package exists at that path: exit code 1 comes from the licence being refused
            // first.
            var codigo = await IXTEREN.Gmud.Program.Gmud(sp, GmudCenario.Opcoes<GmudOptions>("gmud", "-p", cenario.P("WebApp-BRARENIX-v1.2.3.4-HML")));

            var (tipo, corpo) = await recebido;
            Assert.Equal(1, codigo);
            // The report is multipart: a payload_json part with the environment title and a
            // logs.txt file.
            Assert.StartsWith("multipart/form-data", tipo);
            Assert.Contains("name=payload_json", corpo);
            Assert.Contains("GMUD Ambiente - HML", corpo);
            Assert.Contains("filename=logs.txt", corpo);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PacoteValidadoCopiadoComBackupPoolEJdSql(bool zip)
        {
            // The WebApp_HML pool exists in iis.xml, so installing can stop and start it.
            using var cenario = new GmudCenario(pools: "<add name=\"WebApp_HML\" />");
            using var sp = cenario.Servicos();
            var pacote = Path.Combine(cenario.P("pacote"), "WebApp-BRARENIX-v1.2.3.4-HML");
            GmudCenario.Artefato(Path.Combine(pacote, "bin", "WebApp.dll"), "WebApp", "1.2.3.4");
            File.WriteAllText(Path.Combine(pacote, "novo.txt"), "novo");
            GmudCenario.Artefato(Path.Combine(cenario.P("WebApp"), "bin", "WebApp.dll"), "WebApp", "1.0.0.0");
            File.WriteAllText(Path.Combine(cenario.P("WebApp"), "Web.config"), "<configuration />");
            var jdsql = Directory.CreateDirectory(cenario.P("jdsql")).FullName;
            // A shell script that appends its arguments to args.txt in its working folder, made
            // executable with mode 755 (octal); the assertion reads args.txt from the jdsql
            // folder, so it runs there.
            File.WriteAllText(Path.Combine(jdsql, "JD.SQL.exe"), "#!/bin/sh\necho \"$@\" >> args.txt\n");
            File.SetUnixFileMode(Path.Combine(jdsql, "JD.SQL.exe"), (UnixFileMode)Convert.ToInt32("755", 8));
            var arquivoZip = cenario.P("WebApp-1.2.3.4-HML.zip");
            // The zip holds the contents of pacote, so the named package folder is its top entry.
            if (zip) ZipFile.CreateFromDirectory(cenario.P("pacote"), arquivoZip);

            // Como o GmudService faz depois da licença.
            var pm = sp.GetRequiredService<PackageManager>();
            pm.SetInstallOptions(GmudCenario.Opcoes<GmudOptions>("gmud", "-p", zip ? arquivoZip : pacote));
            sp.GetRequiredService<AppSettings>().Ambientes.SetAmbienteAtual("HML");
            // Extraction then runs twice, the second time over files already extracted.
            if (zip) pm.ValidateZipFileAndExtractPackage(arquivoZip); // extraído antes (--dry-run)
            // The zip path extracts and validates, the folder path only validates; both give the
            // folder and the product.
            var (dir, produto) = zip ? pm.ValidateZipFileAndExtractPackage(arquivoZip) : pm.ValidateDirectory(pacote);

            Assert.True(pm.Install(dir, produto!.Value));
            var bin = Path.Combine(cenario.P("WebApp"), "bin");
            Assert.Equal("1.2.3.4", System.Diagnostics.FileVersionInfo.GetVersionInfo(Path.Combine(bin, "WebApp.dll")).FileVersion);
            Assert.True(File.Exists(Path.Combine(cenario.P("WebApp"), "novo.txt")));
            // One backup zip named with the replaced version and a suffix.
            Assert.Single(Directory.GetFiles(cenario.P("backup"), "WebApp-1.0.0.0_*.zip"));
            Assert.Contains("name=\"WebApp_HML\" state=\"Started\"", cenario.IisXml);
            // The executable in DiretorioJDSQL runs four times, with -N, -A, -I and -R each
            // followed by the installed bin folder, in that order.
            Assert.Equal(new[] { "-N", "-A", "-I", "-R" }.Select(o => $"{o} {bin}"), File.ReadAllLines(Path.Combine(jdsql, "args.txt")));
        }

        [Fact]
        public void BackupOuCopiaQueFalhaReiniciaOPoolERestauraAVersao()
        {
            using var cenario = new GmudCenario(pools: "<add name=\"WebApp_HML\" />");
            using var sp = cenario.Servicos();
            var pacote = Path.Combine(cenario.P("pacote"), "WebApp-BRARENIX-v1.2.3.4-HML");
            GmudCenario.Artefato(Path.Combine(pacote, "bin", "WebApp.dll"), "WebApp", "1.2.3.4");
            Directory.CreateDirectory(Path.Combine(pacote, "Views"));
            var dll = Path.Combine(cenario.P("WebApp"), "bin", "WebApp.dll");
            GmudCenario.Artefato(dll, "WebApp", "1.0.0.0");
            File.WriteAllText(Path.Combine(cenario.P("WebApp"), "Views"), ""); // a file where the package has a folder: the copy fails
            File.WriteAllText(cenario.P("backup"), ""); // a file where the backup folder goes: the backup fails
            var pm = sp.GetRequiredService<PackageManager>();
            pm.SetInstallOptions(GmudCenario.Opcoes<GmudOptions>("gmud", "-p", pacote));
            sp.GetRequiredService<AppSettings>().Ambientes.SetAmbienteAtual("HML");

            // The backup or the copy throws IOException out of Install, and the pool is still
            // started again.
            Assert.Throws<IOException>(() => pm.Install(pacote, IXTEREN.Clientes.ProdutoIXTEREN.WebApp));
            Assert.Contains("name=\"WebApp_HML\" state=\"Started\"", cenario.IisXml);
            // Removing the blocking file lets the backup run; the Views file still makes the copy
            // fail.
            File.Delete(cenario.P("backup"));
            // OldInstall reports the failure with false instead of throwing, and the old dll is
            // back at 1.0.0.0.
            Assert.False(pm.OldInstall(pacote, IXTEREN.Clientes.ProdutoIXTEREN.WebApp));
            Assert.Equal("1.0.0.0", System.Diagnostics.FileVersionInfo.GetVersionInfo(dll).FileVersion);
            Assert.Contains("name=\"WebApp_HML\" state=\"Started\"", cenario.IisXml);
        }
    }

    // Config: setup, variáveis de ambiente dos pools e hardening do site no IIS stand-in
    [Collection(nameof(GmudCenario))]
    public class GmudConfigTests
    {
        [Fact]
        public void SetupCriaPastasAcessoIniEPools()
        {
            using var cenario = new GmudCenario();
            using var sp = cenario.Servicos();

            // The Windows features can't be installed here: setup stops before the pools.
            Assert.Throws<InvalidOperationException>(() => IXTEREN.Gmud.Program.Config(sp, GmudCenario.Opcoes<ConfigVerbOptions>("config", "--setup", "--criar-pool", "--instalar-pre-requisitos")));
            // Stopped at the prerequisites, so no pool was written.
            Assert.DoesNotContain("Acesso_HML", cenario.IisXml);
            // Without --instalar-pre-requisitos setup runs through and returns 0.
            Assert.Equal(0, IXTEREN.Gmud.Program.Config(sp, GmudCenario.Opcoes<ConfigVerbOptions>("config", "--setup", "--criar-pool")));

            Assert.True(Directory.Exists(cenario.P("Acesso")) && Directory.Exists(cenario.P("entregas")));
            var ini = File.ReadAllLines(Path.Combine(cenario.P("udls"), "ACESSO.ini"));
            // The second line of ACESSO.ini is USERNAME= with UsuarioDB encrypted by 3DES, read
            // back with IXTEREN.Util.
            Assert.Equal("userdb_hml", IXTEREN.Util.FactoryUtil.CreateCriptografia("3DES").Descriptografar(ini[1]["USERNAME=".Length..]));
            Assert.Contains("name=\"Acesso_HML\"", cenario.IisXml);
            Assert.Contains("name=\"ApiAcesso_HML\"", cenario.IisXml);
        }

        [Fact]
        public void VariaveisDefinidasListadasRenovadasERemovidas()
        {
            using var cenario = new GmudCenario(pools: "<add name=\"Acesso_HML\" /><add name=\"ApiAcesso_HML\" />");
            using var sp = cenario.Servicos();
            var iis = sp.GetRequiredService<IisManager>();
            int Config(string opcao) => IXTEREN.Gmud.Program.Config(sp, GmudCenario.Opcoes<ConfigVerbOptions>("config", opcao));

            Assert.Equal(0, Config("--set-env-vars"));
            var chave = iis.GetApplicationPoolEnvironmentVariable("Acesso_HML", "IXTEREN_TOKEN_KEY");
            // The URL variable is built from Dominio and the product name, and the API key comes
            // from the product's ApiKey in the settings.
            Assert.Equal("https://hml.exemplo.local/Acesso/", iis.GetApplicationPoolEnvironmentVariable("Acesso_HML", "LANLALOR_BRARENIX__URL_AcessoConsig"));
            Assert.Equal("chave-acesso", iis.GetApplicationPoolEnvironmentVariable("Acesso_HML", "LANLALOR_BRARENIX__ApiKeyAcesso"));
            Assert.Equal(0, Config("--list-env-vars"));
            Assert.Contains("--- Variaveis do pool: ApiAcesso_HML", cenario.Log.Logs);
            Assert.Equal(0, Config("--renew-keys"));
            Assert.NotEqual(chave, iis.GetApplicationPoolEnvironmentVariable("ApiAcesso_HML", "IXTEREN_TOKEN_KEY"));
            Assert.Equal(0, Config("--remove-env-vars"));
            // After removal no IXTEREN_TOKEN variable is left in iis.xml.
            Assert.DoesNotContain("IXTEREN_TOKEN", cenario.IisXml);
        }

        [Fact]
        public void HardeningSimuladoAplicadoELido()
        {
            using var cenario = new GmudCenario(sites: "<site name=\"Site HML\" id=\"1\" />");
            using var sp = cenario.Servicos();
            // Every call starts with config --secure-server and adds the given options.
            int Config(params string[] args) => IXTEREN.Gmud.Program.Config(sp, GmudCenario.Opcoes<ConfigVerbOptions>(["config", "--secure-server", .. args]));
            var antes = cenario.IisXml;

            Assert.Throws<ArgumentException>(() => Config());
            // --dry-run returns 0 and leaves iis.xml unchanged.
            Assert.Equal(0, Config("--iis-site", "Site HML", "--dry-run"));
            Assert.Equal(antes, cenario.IisXml);
            // 600 is the HSTS max-age in seconds, read back below as a TimeSpan.
            Assert.Equal(0, Config("--iis-site", "Site HML", "--hsts-max-age", "600"));
            Assert.Equal(0, Config("--iis-site", "Site HML", "--secure-status"));
            // StatusOnly reads the site settings back: HSTS on, TRACE denied and X-Frame-Options
            // SAMEORIGIN, though neither of the last two was passed as an option.
            var status = sp.GetRequiredService<IisManager>().ConfigureSecurity(new IisSecurityOptions { SiteName = "Site HML", StatusOnly = true });
            Assert.True(status.HstsEnabled && status.TraceMethodDenied);
            Assert.Equal(TimeSpan.FromSeconds(600), status.HstsMaxAge);
            Assert.Equal("SAMEORIGIN", status.XFrameOptions);
        }
    }

    // Doctor: configurações, varredura, licença, conversão, produtos e diagnóstico de migração
    [Collection(nameof(GmudCenario))]
    public class GmudDoctorTests
    {
        [Fact]
        public async Task DoctorValidaEscaneiaConverteERecusaALicenca()
        {
            using var cenario = new GmudCenario();
            using var sp = cenario.Servicos();
            Task<int> Doctor(params string[] args) => IXTEREN.Gmud.Program.Doctor(sp, GmudCenario.Opcoes<DoctorOptions>(["doctor", .. args]));
            // A copy whose DiretorioJDSQL key is renamed, so validation misses it and returns 1.
            File.WriteAllText(cenario.P("sem-jdsql.json"), File.ReadAllText(cenario.P("appsettings.json")).Replace("\"DiretorioJDSQL\"", "\"Outro\""));
            GmudCenario.Artefato(Path.Combine(cenario.P("Acesso"), "Acesso.exe"), "Acesso", "2.0.0.0");
            // The old flat format, with the product's folder and pool under DiretorioAcesso and
            // IisPoolAcesso.
            File.WriteAllText(cenario.P("antigo.json"), "{\"Nome\":\"PRD\",\"DiretorioUDLs\":\"/u\",\"DiretorioAcesso\":\"/a\",\"IisPoolAcesso\":\"Acesso_PRD\"}");
            var r = cenario.Raiz;
            // Every folder in the service settings points at Raiz, which exists.
            File.WriteAllText(cenario.P("bpo.json"), JsonSerializer.Serialize(new { AppSettings = new { DiretorioUdls = r, DiretorioProcessamentoArquivos = r, DiretorioLog = r, DiretorioLogProcessamento = r, Produto = 1, GravaLog = "S", GravaLogProcessamento = "N" } }));
            // The GravaLog key renamed, so this validation returns 1.
            File.WriteAllText(cenario.P("bpo-sem-log.json"), File.ReadAllText(cenario.P("bpo.json")).Replace("\"GravaLog\"", "\"Outro\""));

            Assert.Equal(0, await Doctor("--validate-appSettings", "--path", cenario.P("appsettings.json")));
            Assert.Equal(1, await Doctor("--validate-appSettings", "--path", cenario.P("sem-jdsql.json")));
            Assert.Equal(0, await Doctor("--validate-bpo-servicos", cenario.P("bpo.json")));
            Assert.Equal(1, await Doctor("--validate-bpo-servicos", cenario.P("bpo-sem-log.json")));
            Assert.Equal(1, await Doctor("--licenca"));
            Assert.Equal(0, await Doctor("--scan", "--list-produtos"));
            // The scan logs each product with its file path, FileVersion and ProductVersion.
            Assert.Contains(cenario.Log.Logs, l => l.StartsWith("Acesso (") && l.EndsWith("Acesso.exe - FileVersion 2.0.0.0 - ProductVersion 2.0.0.0"));
            // Converts antigo.json in place; loading it gives one environment with a single Acesso
            // product taken from the Acesso-suffixed keys.
            Assert.Equal(0, await Doctor("--convert-appSettings", "--path", cenario.P("antigo.json")));
            var convertido = IXTEREN.Gmud.Program.CarregarAppSettings(cenario.P("antigo.json")).Ambientes.Single();
            Assert.Equal(("PRD", "Acesso", "/a", "Acesso_PRD"), (convertido.Nome, convertido.Produtos.Single().Produto, convertido.Produtos[0].DiretorioApp, convertido.Produtos[0].IisPool));
        }

        [Fact]
        public async Task MigracaoResponde0Online1VersaoVelha2Pendente()
        {
            using var cenario = new GmudCenario();
            var porta = GmudCenario.PortaLivre();
            // porta becomes the Acesso product's port, where the listener below answers.
            using var sp = cenario.Servicos(porta);
            GmudCenario.Artefato(Path.Combine(cenario.P("Acesso"), "Acesso.exe"), "Acesso", "2.0.0.0");
            // Writes a requirements file named after the minimum version for the Acesso.exe
            // artifact, with one health check, and returns its path.
            string Matriz(string minima)
            {
                File.WriteAllText(cenario.P(minima), "{\"Feature\":\"reestruturacao-appacesso\",\"HealthPath\":\"health\",\"Artifacts\":[{\"Product\":\"Acesso\",\"Artifact\":\"Acesso.exe\",\"MinimumVersion\":\"" + minima
                    + "\"}],\"HealthChecks\":[{\"Name\":\"db\",\"Product\":\"Acesso\",\"Path\":\"health\"}]}");
                return cenario.P(minima);
            }
            using var ouvinte = new HttpListener { Prefixes = { $"http://127.0.0.1:{porta}/" } };
            ouvinte.Start();
            var respondendo = Task.Run(async () =>
            {
                while (ouvinte.IsListening)
                {
                    var c = await ouvinte.GetContextAsync();
                    // Só as rotas exatas respondem: saúde geral (rota do JD.SQL), check do produto e snapshot.
                    var json = c.Request.Url!.PathAndQuery switch
                    {
                        "/Acesso/configuracoes-ambiente/status-snapshot?scope=HML" => "{\"scope\":\"HML\",\"version\":\"7\",\"rules\":[{\"ruleKey\":\"acesso.login\",\"level\":2}]}",
                        "/JD.SQL/health" or "/Acesso/health?name=db" => "{\"status\":\"Healthy\",\"checks\":[{\"key\":\"db\",\"status\":\"Healthy\"}]}",
                        _ => null
                    };
                    // Paths other than the three exact ones get 404 with an empty body.
                    c.Response.StatusCode = json is null ? 404 : 200;
                    json ??= "";
                    c.Response.ContentType = "application/json";
                    await c.Response.OutputStream.WriteAsync(System.Text.Encoding.UTF8.GetBytes(json));
                    c.Response.Close();
                }
            });
            // Every call checks the reestruturacao-appacesso migration.
            Task<int> Doctor(params string[] args) => IXTEREN.Gmud.Program.Doctor(sp, GmudCenario.Opcoes<DoctorOptions>(["doctor", "--migration", "reestruturacao-appacesso", .. args]));
            // Set for the online checks and cleared in finally, since environment variables belong
            // to the process.
            Environment.SetEnvironmentVariable("IXTEREN_ACESSO_GMUD_API_KEY", "chave-local");
            try
            {
                Assert.Equal(0, await Doctor("--requirements", Matriz("1.0.0.0"), "--online", "--scope", "HML"));
                Assert.Equal(1, await Doctor("--requirements", Matriz("3.0.0.0"), "--online", "--scope", "HML"));
                // Without --online the live checks stay pending: 2, with the CFG-LIVE-INPUT
                // message logged.
                Assert.Equal(2, await Doctor("--requirements", Matriz("1.0.0.0")));
                Assert.Contains("CFG-LIVE-INPUT: Use --online com ambiente autorizado e IXTEREN_ACESSO_GMUD_API_KEY como variável de ambiente.", cenario.Log.Logs);
                // Without a requirements file the result is also 2.
                Assert.Equal(2, await Doctor());
            }
            finally
            {
                Environment.SetEnvironmentVariable("IXTEREN_ACESSO_GMUD_API_KEY", null);
            }
        }
    }
}
