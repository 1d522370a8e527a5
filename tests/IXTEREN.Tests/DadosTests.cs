/*
 * Tests IXTEREN.Dados through reflection, loading it with IXTEREN.Util into a collectible load
 * context so each test starts with fresh statics. DadosBase writes appsettings.json, a UDL and
 * ACESSO.ini into a temporary folder, points APP_CONFIG_FILE and the current folder there, and
 * only then loads the assembly; Dispose undoes this and unloads. Tests reach types with Tipo and
 * call members with Chamar. CarregarScriptsDoTeste registers this test assembly as the script DLL,
 * so CriarProc scans the SQL scripts embedded in it.
 */
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Xml;
using IXTEREN.Util;
using Xunit;

namespace IXTEREN.Tests
{
    // 001 keeps settings, credentials and rules in statics for the whole process, read from
    // APP_CONFIG_FILE: each test loads IXTEREN.Util and IXTEREN.Dados anew and runs alone.
    [CollectionDefinition("Dados", DisableParallelization = true)]
    public class DadosColecao { }

    [Collection("Dados")]
    public abstract class DadosBase : IDisposable
    {
        /// <summary>
        /// Collectible (base(true)) so Dispose can unload it; every "IXTEREN." assembly is loaded
        /// from the output folder into this context, giving IXTEREN.Util its own statics, and
        /// returning null sends any other name to the default context.
        /// </summary>
        private class Contexto : AssemblyLoadContext
        {
            public Contexto() : base(true) { }

            protected override Assembly Load(AssemblyName nome) =>
                nome.Name.StartsWith("IXTEREN.") ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, nome.Name + ".dll")) : null;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the previous APP_CONFIG_FILE
        /// value and current folder are captured before the constructor changes them.
        /// </summary>
        protected readonly string dir = Directory.CreateTempSubdirectory("dados").FullName;
        private readonly object configAnterior = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE");
        private readonly string pastaAnterior = Directory.GetCurrentDirectory();
        private readonly Contexto contexto = new Contexto();
        private readonly Assembly dados;

        protected DadosBase()
        {
            // The installation's files, as the application ships them: settings pointing at the
            // UDL folder, the UDL (UTF-16, as Windows writes it) and ACESSO.ini with 3DES credentials.
            File.WriteAllText(Path.Combine(dir, "appsettings.json"), "{ \"DiretorioUdls\": \"" + dir + "\" }");
            // Written as UTF-16 and read for the BPOBACKEND alias; the loopback address on port 1
            // with a one-second timeout is where the tests expect every open to fail with a
            // SqlException.
            File.WriteAllText(Path.Combine(dir, "BPOBACKEND.UDL"), "[oledb]\r\n; Everything after this line is an OLE DB initstring\r\n" +
                "Provider=SQLOLEDB.1;Persist Security Info=False;Initial Catalog=BASETESTE;Data Source=127.0.0.1,1;Connect Timeout=1\r\n", Encoding.Unicode);
            // IXTEREN.Util from the default context encrypts here; the copy inside Contexto runs
            // the same code, so IXTEREN.Dados gets usuario_teste and senha_teste back, as the
            // connection test checks.
            var cripto = FactoryUtil.CreateCriptografia("3DES");
            File.WriteAllText(Path.Combine(dir, "ACESSO.ini"),
                $"[ACESSO]\r\nUSERNAME={cripto.Criptografar("usuario_teste")}\r\nPASSWORD={cripto.Criptografar("senha_teste")}\r\nTRUSTSERVERCERTIFICATE=S\r\n");
            // Set before IXTEREN.Dados loads, since it reads its settings from this file.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(dir, "appsettings.json"));
            Directory.SetCurrentDirectory(dir); // a host runs in its content root
            dados = contexto.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "IXTEREN.Dados.dll"));
        }

        /// <summary>
        /// Reverses the constructor: the current folder moves back before the temporary folder,
        /// which is current until then, is deleted.
        /// </summary>
        public void Dispose()
        {
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configAnterior);
            Directory.SetCurrentDirectory(pastaAnterior);
            contexto.Unload();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Names starting "IXTEREN.Util." are full names looked up in the context's IXTEREN.Util,
        /// so enums match the ones IXTEREN.Dados uses; other names get "IXTEREN.Dados." in front,
        /// so Tipo("CriarProc") is IXTEREN.Dados.CriarProc. An unknown name throws.
        /// </summary>
        protected Type Tipo(string nome) => nome.StartsWith("IXTEREN.Util.")
            ? contexto.LoadFromAssemblyName(new AssemblyName("IXTEREN.Util")).GetType(nome, true) : dados.GetType("IXTEREN.Dados." + nome, true);

        /// <summary>
        /// alvo is a Type for static members, otherwise an instance. The overload is matched on the
        /// runtime types of args, so none may be null: Chamar(dal, "GetDataSet2", "JD_Consulta",
        /// "SELECT 1") finds GetDataSet2(string, string). The inner exception is rethrown so
        /// Assert.Throws sees what the member threw, not the reflection wrapper.
        /// </summary>
        protected static object Chamar(object alvo, string metodo, params object[] args)
        {
            var tipo = alvo as Type ?? alvo.GetType();
            var m = tipo.GetMethod(metodo, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance,
                args.Select(a => a.GetType()).ToArray());
            try { return m.Invoke(alvo is Type ? null : alvo, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>The scripts embedded in this test assembly, configured as 004 does (sigla BP or TB, alias BPOBACKEND).</summary>
        protected string CarregarScriptsDoTeste(string sigla = "BP", params string[] dllsIgnoradas)
        {
            // The copied test assembly is the only DLL here, so the scans see just its scripts.
            string dlls = Directory.CreateDirectory(Path.Combine(dir, "dlls")).FullName;
            File.Copy(typeof(DadosBase).Assembly.Location, Path.Combine(dlls, "IXTEREN.Tests.dll"));
            var config = Activator.CreateInstance(Tipo("ConfiguracaoRegrasAcesso"));
            // The enum values come from Tipo, the context's types, so ProcDLL's constructor
            // accepts them.
            var alias = Array.CreateInstance(Tipo("IXTEREN.Util.DML.EnumAlias"), 1);
            alias.SetValue(Enum.Parse(Tipo("IXTEREN.Util.DML.EnumAlias"), "BPOBACKEND"), 0);
            var proc = Activator.CreateInstance(Tipo("ProcDLL"), Enum.Parse(Tipo("IXTEREN.Util.DML.EnumSigla"), sigla), alias, "IXTEREN.Tests.dll");
            var procs = ((dynamic)config).Procs;
            procs.GetType().GetMethod("Add").Invoke(procs, new[] { proc });
            ((dynamic)config).NoProcs.AddRange(dllsIgnoradas);
            // The returned dlls folder is what GerarRegraAcessoXML, SalvarProcs, PegaScriptPronto
            // and CriarProcs are given.
            Chamar(Tipo("CriarProc"), "CarregarConfiguracao", config, dir, "", "");
            return dlls;
        }
    }

    public class DadosConexaoTests : DadosBase
    {
        [Fact]
        public void UdlEAcessoIniMontamAConexaoEAAberturaFalhaSemServidor()
        {
            var dal = Chamar(Tipo("FactoryDados"), "CreateDALDados", "BPOBACKEND");
            string conexao = (string)Chamar(dal, "StringConexao");
            // Provider and Persist Security Info are dropped, the ACESSO.ini user and password
            // appended in quotes, and TRUSTSERVERCERTIFICATE=S becomes
            // TrustServerCertificate=True.
            Assert.Equal("Initial Catalog=BASETESTE;Data Source=127.0.0.1,1;Connect Timeout=1;User ID=\"usuario_teste\";Password=\"senha_teste\";TrustServerCertificate=True", conexao);

            // The failure is wrapped in a plain Exception whose message names the alias, with the
            // SqlException inside.
            var erro = Assert.Throws<Exception>(() => Chamar(dal, "GetDataSet2", "JD_Consulta", "SELECT 1"));
            Assert.StartsWith("Comando solicitado, BPOBACKEND,", erro.Message);
            Assert.Equal("SqlException", erro.InnerException.GetType().Name);

            // No SEMUDL.UDL exists: the connection string is empty, and opening fails with an
            // InvalidOperationException in the same wrapper.
            var semUdl = Chamar(Tipo("FactoryDados"), "CreateDALDados", "SEMUDL");
            Assert.Equal("", Chamar(semUdl, "StringConexao"));
            erro = Assert.Throws<Exception>(() => Chamar(semUdl, "GetDataSet2", "JD_Consulta", "SELECT 1"));
            Assert.IsType<InvalidOperationException>(erro.InnerException);
        }
    }

    public class DadosScriptsTests : DadosBase
    {
        [Fact]
        public void ScriptsEmbutidosSaoSalvosReescritos()
        {
            string dlls = CarregarScriptsDoTeste();
            // The rules are generated first, as the program does, so the scripts are scanned twice.
            Chamar(Tipo("CriarProc"), "GerarRegraAcessoXML", dlls);
            // Writes the BPOBACKEND procedures to BPOBACKEND.sql in dir.
            Chamar(Tipo("CriarProc"), "SalvarProcs", dir, false, dlls);

            string salvo = File.ReadAllText(Path.Combine(dir, "BPOBACKEND.sql"), Encoding.Latin1);
            Assert.Contains("CREATE PROCEDURE P_TESTE_GRAVA\r\n    @ATIVO bit,\r\n    @CHAVE uniqueidentifier\r\nWith Encryption AS", salvo);
            // A quoted bare owner placeholder takes the owner alone; a placeholder with an owner is replaced once.
            Assert.Contains("SELECT 'dbo.'\r\nUPDATE dbo.PESSOA SET", salvo);
            Assert.Contains("CREATE PROCEDURE P_TESTE_SEL", salvo);
            Assert.Contains("FROM BASETESTE..PESSOA", salvo);
            // One GO per procedure, P_TESTE_GRAVA and P_TESTE_SEL.
            Assert.Equal(2, salvo.Split('\n').Count(l => l.Trim() == "GO"));
            Assert.Equal(salvo.Trim(), ((string)Chamar(Tipo("CriarProc"), "PegaScriptPronto", dlls)).Trim());
        }

        [Fact]
        public void DllIgnoradaContinuaIgnoradaDepoisDasRegras()
        {
            // The lower-case name still matches the copied IXTEREN.Tests.dll, and the DLL stays
            // ignored after GerarRegraAcessoXML has scanned the folder.
            string dlls = CarregarScriptsDoTeste("BP", "ixteren.tests.dll");
            Chamar(Tipo("CriarProc"), "GerarRegraAcessoXML", dlls);
            Chamar(Tipo("CriarProc"), "SalvarProcs", dir, false, dlls);
            Assert.False(File.Exists(Path.Combine(dir, "BPOBACKEND.sql")));
        }

        [Fact]
        public void OrdemPorAliasEDllDeixaAsEntradasSemDllNoFim()
        {
            // More than 16 entries, so the sort partitions instead of inserting one by one.
            dynamic lista = Activator.CreateInstance(Tipo("ArrayProceduresPorSistemaDLL"));
            // Aliases cycle with i % 3; i = 0, 4, …, 28 (eight entries) get no DLL and the other
            // 22 get D0.dll to D4.dll by i % 5, e.g. i = 1 is ALIAS1 with D1.dll and i = 4 is
            // ALIAS1 with none.
            for (int i = 0; i < 30; i++)
                lista.Add((dynamic)Activator.CreateInstance(Tipo("ProceduresPorSistemaDLL"), new[] { "ALIAS" + i % 3 }, i % 4 == 0 ? "" : $"D{i % 5}.dll"));
            lista.Sort((dynamic)Activator.CreateInstance(Tipo("ProcedurePorSistemaDLLComparerOrderAliasDLL")));

            var ordem = ((IEnumerable<dynamic>)lista).Select(p => (string)(p.Udls[0] + p.Dll)).ToList();
            Assert.All(ordem.Skip(22), o => Assert.DoesNotContain(".dll", o));
            // The 22 entries with a DLL come first, in current-culture order of alias then DLL.
            Assert.Equal(ordem.Take(22).OrderBy(o => o, StringComparer.CurrentCulture), ordem.Take(22));
        }

        [Fact]
        public void CriarProcsSemServidorRegistraCadaFalhaComOAliasERetorna1()
        {
            var log = new NLog.Targets.MemoryTarget { Layout = "${message}" };
            NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(log, NLog.LogLevel.Error);
            try
            {
                // With no server every procedure fails and CriarProcs returns 1; the finally
                // clears NLog so later tests don't log into this target.
                Assert.Equal(1, Chamar(Tipo("CriarProc"), "CriarProcs", false, CarregarScriptsDoTeste(), ""));
            }
            finally { NLog.LogManager.Configuration = null; }
            // Each procedure's failure names the file, the alias and the installation, then the detail of the error.
            Assert.Contains(log.Logs, l => l.StartsWith("Ocorreram erros na execução do arquivo P_TESTE_SEL.") &&
                l.Contains("Alias: BPOBACKEND, Código de instalação: .") && l.Contains("Wizards. <br>Comando solicitado, BPOBACKEND,"));
        }
    }

    public class DadosRegrasTests : DadosBase
    {
        [Fact]
        public void RegrasDeAcessoListamProceduresEParametros()
        {
            Chamar(Tipo("CriarProc"), "GerarRegraAcessoXML", CarregarScriptsDoTeste());

            var xml = (XmlDocument)Tipo("CriarProc").GetProperty("Docregras").GetValue(null);
            // Flattens each Regra to "ID return-type alias:" followed by the name, type and
            // direction of each param.
            var regras = xml.SelectNodes("/Regras_de_acesso/Regra").Cast<XmlElement>()
                .Select(r => r.GetAttribute("ID") + " " + r.GetAttribute("Tipo_Retorno") + " " + r.GetAttribute("Alias") + ":" +
                    string.Concat(r.SelectNodes("param").Cast<XmlElement>().Select(p => $" {p.GetAttribute("Nome")} {p.GetAttribute("Tipo")} {p.GetAttribute("TipoParam")}")));
            // SQL bit and uniqueidentifier come out as bool and Guid, and the alias carries a
            // trailing semicolon.
            Assert.Equal(new[] { "P_TESTE_GRAVA int BPOBACKEND;: @ATIVO bool input @CHAVE Guid input",
                                 "P_TESTE_SEL dataset BPOBACKEND;: @ID int input @NOME string output" }, regras);
        }

        [Fact]
        public void TipoDeParametroDesconhecidoParaAsRegras()
        {
            // The TB scripts reach a parameter type with no entry in the rule generator's lookup,
            // whose KeyNotFoundException escapes unwrapped.
            var erro = Assert.Throws<KeyNotFoundException>(() => Chamar(Tipo("CriarProc"), "GerarRegraAcessoXML", CarregarScriptsDoTeste("TB")));
            Assert.StartsWith("A chave que você está procurando não foi encontrada.", erro.Message);
        }

        [Fact]
        public void DALDadosConfereComandoEParametrosPelasRegras()
        {
            Chamar(Tipo("CriarProc"), "GerarRegraAcessoXML", CarregarScriptsDoTeste());
            var dal = Chamar(Tipo("FactoryDados"), "CreateDALDados", "BPOBACKEND");

            // P_TESTE_GRAVA takes two parameters, so a single value fails the check.
            object[] valores = { true };
            var erro = Assert.Throws<Exception>(() => Chamar(dal, "DevolverParameterXML", "P_TESTE_GRAVA", valores, ""));
            Assert.Contains("Parâmetros inválidos para o alias atual.", erro.Message);

            var regra = Chamar(dal, "DevolverParameterXML", "P_TESTE_GRAVA", new object[] { true, Guid.Empty }, "");
            var tipos = ((System.Collections.IEnumerable)((dynamic)regra).Parametros).Cast<object>()
                .Select(p => Chamar(dal, "StrToDbType", (string)p.GetType().GetProperty("Tipo").GetValue(p)));
            Assert.Equal(new object[] { System.Data.DbType.Boolean, System.Data.DbType.Guid }, tipos);

            // ExecuteScalar checks the command against the rules, then opens: no server answers here.
            dynamic d = dal;
            // ExecuteScalar takes ref and out arguments, which Chamar's lookup by argument types
            // can't match, so it is called through dynamic.
            object[] sel = { 1, "" };
            object resultado;
            // A procedure absent from the rules fails before any connection is tried.
            erro = Assert.Throws<Exception>(() => d.ExecuteScalar("P_NAO_EXISTE", ref sel, out resultado));
            Assert.StartsWith("Falha na camada de serviço de regra de acesso.<br>O alias solicitado", erro.InnerException.Message);
            // A known procedure passes the check and fails only at opening.
            erro = Assert.Throws<Exception>(() => d.ExecuteScalar("P_TESTE_SEL", ref sel, out resultado));
            Assert.Equal("SqlException", erro.InnerException.GetType().Name);
        }
    }
}
