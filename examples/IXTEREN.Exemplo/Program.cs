// Exemplo de um programa chamador das bibliotecas: 001 Dados, 002 Util, 003 Padrao, 005 Clientes, 006 Logs, 007 Token.
// Uso: dotnet run --project examples/IXTEREN.Exemplo [-- <url da API GED> [<api key>]]
// Sem URL, sobe o stand-in stubs/GedStub nesta mesma execução, em 127.0.0.1. Os arquivos vão para uma pasta temporária.
using System.Text;
using IXTEREN.Clientes;
using IXTEREN.Dados;
using IXTEREN.Logs.Helpers;
using IXTEREN.Logs.Interfaces;
using IXTEREN.Padrao;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Servicos;
using IXTEREN.Token.Infraestrutura;
using IXTEREN.Util;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using NLog.Targets;
using PI = IXTEREN.Padrao.Interfaces;

var pasta = Directory.CreateTempSubdirectory("ixteren-exemplo-").FullName;
try
{
    // 001 Dados: a instalação tem appsettings.json (DiretorioUdls), <sistema>.UDL e ACESSO.ini com as credenciais em 3DES.
    Console.WriteLine("== Dados (001)");
    var udls = Directory.CreateDirectory(Path.Combine(pasta, "udl")).FullName;
    File.WriteAllText(Path.Combine(udls, "appsettings.json"), "{ \"DiretorioUdls\": \"" + udls + "\" }");
    File.WriteAllText(Path.Combine(udls, "BPOBACKEND.UDL"), "[oledb]\r\n; Everything after this line is an OLE DB initstring\r\n" +
        "Provider=SQLOLEDB.1;Persist Security Info=False;Initial Catalog=BPOBACKEND;Data Source=127.0.0.1,1433\r\n", Encoding.Unicode);
    var cripto = FactoryUtil.CreateCriptografia("3DES");
    File.WriteAllText(Path.Combine(udls, "ACESSO.ini"),
        $"[ACESSO]\r\nUSERNAME={cripto.Criptografar("usuario_exemplo")}\r\nPASSWORD={cripto.Criptografar("senha_exemplo")}\r\n");
    AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(udls, "appsettings.json"));
    Console.WriteLine("Conexão de BPOBACKEND: " + FactoryDados.CreateDALDados("BPOBACKEND").StringConexao());

    // 002 Util
    Console.WriteLine("== Util (002)");
    var cpf = "52998224725";
    Console.WriteLine($"CPF {CpfCNPJ.FormataCpfCNPJ(cpf, CpfCNPJ.TipoCPFCNPJ.CPF)} válido: {CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CPF, cpf)}");
    Console.WriteLine($"CPF 529.982.247-26 válido: {CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CPF, "529.982.247-26")}");
    Console.WriteLine("R$ 1.250,35 por extenso: " + ValorExtenso.Converter(1250.35));

    // 005 Clientes
    Console.WriteLine("== Clientes (005)");
    Sigla.DefineCliente(Sigla.Clientes.TALVETEC);
    Console.WriteLine($"Cliente ativo: {Sigla.Cliente}, sistema {Sigla.NomeSistema}, produto API GED: {Sigla.HasProduct(ProdutoIXTEREN.ApiGED)}");

    // 007 Token: sem licença válida (e sem chave pública aqui), a validação recusa.
    Console.WriteLine("== Token (007)");
    foreach (var licenca in new[] { "", "não-é-uma-licença" })
    {
        var resultado = TokenService.ValidateLicence(new LicenceValidationRequest { Licence = licenca, ExpectedClient = "TALVETEC", ExpectedProduct = "WsConsig" });
        Console.WriteLine($"Licença \"{licenca}\": válida {resultado.IsValid}, status {resultado.Status}");
    }

    // 006 Logs: as regras e o destino (um SQLite) vêm do serviço de Log API do programa.
    Console.WriteLine("== Logs (006)");
    var banco = Path.Combine(pasta, "IXTEREN.Exemplo.Logs.db");
    Consultar(banco, "CREATE TABLE LOGAPI (NRPROP, ENDPOINT, METHOD, DATAEHORA, LOGIN, STATUSCODE, BODY, IDREQ)");
    LogConfigurator.ConfigureNLog(new LogApiSqlite(banco));
    Log.Gravar("{\"cpf\":\"52998224725\"}", LogLevel.Info, 42, null, "/api/proposta/42", 200, null, null, "exemplo", "Proposta.Consultar");
    Log.Gravar("abaixo do nível da regra", LogLevel.Debug, 42, null, "/api/proposta/42", 200, null, null, "exemplo", "Proposta.Consultar");
    LogManager.Flush();
    Console.WriteLine("Banco " + Path.GetFileName(banco) + ", tabela LOGAPI:");
    foreach (var linha in Consultar(banco, "SELECT NRPROP || ' | ' || ENDPOINT || ' | ' || LOGIN || ' | ' || STATUSCODE || ' | ' || BODY FROM LOGAPI"))
        Console.WriteLine("  " + linha);

    // 003 Padrao: uma exceção da regra de negócio vira a resposta de erro da API.
    Console.WriteLine("== Padrao (003)");
    try
    {
        ExceptionFactory.Create<MsgErroException>("Proposta {0} sem margem disponível", 42).AddAcaoNecessaria("Consultar a margem novamente").Throw();
    }
    catch (BaseIxterenException ex)
    {
        var saida = ex.ToOutputErrorApi();
        Console.WriteLine($"HTTP {(int)ex.GetExceptionCorrespondingStatusCode()}, OutputErrorApi: TipoExcecao={saida.TipoExcecao}, Mensagem={saida.Mensagem}, AcaoNecessaria={saida.AcaoNecessaria}");
    }

    // 003 Padrao: documento salvo e lido de volta na API GED (o stand-in, se nenhuma URL foi dada).
    var url = args.Length > 0 ? args[0] : null;
    var apiKey = args.Length > 1 ? args[1] : "chave";
    Microsoft.AspNetCore.Builder.WebApplication stub = null;
    if (url == null)
    {
        stub = GedStub.GedStubApp.Criar(new[] { "--Porta=0", "--Pasta=" + Path.Combine(pasta, "ged"), "--ApiKey=" + apiKey, "--Logging:LogLevel:Default=Warning" });
        await stub.StartAsync();
        url = stub.Urls.First();
    }
    var settings = new BaseAppSettings { UrlApiGed = url, ApiKeyGed = apiKey };
    using (var provedor = new ServiceCollection().AddLogging().AddHttpClient()
        .AddSingleton<PI.IAppSettings>(settings).AddSingleton<PI.IConfigAmbiente>(settings)
        .AddScoped<PI.IGedService, GedService>().BuildServiceProvider())
    using (var escopo = provedor.CreateScope())
    {
        var ged = escopo.ServiceProvider.GetRequiredService<PI.IGedService>();
        var documento = new GEDRequest { NumeroProposta = 42, NomeArquivoCompleto = "contrato.txt", ArquivoBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("Contrato da proposta 42")) };
        Console.WriteLine($"GED em {url}: {(await ged.SalvarDocumentoAsync(3, documento)).Mensagem}");
        var lido = await ged.DownloadDocumentoAsync(3, documento);
        Console.WriteLine("Lido de volta: " + Encoding.UTF8.GetString(Convert.FromBase64String(lido.ArquivoBase64)));
    }
    if (stub != null)
        await stub.DisposeAsync();
}
finally
{
    LogManager.Shutdown();
    SqliteConnection.ClearAllPools();
    Directory.Delete(pasta, true);
}

static List<string> Consultar(string banco, string sql)
{
    using var conexao = new SqliteConnection("Data Source=" + banco);
    conexao.Open();
    using var comando = conexao.CreateCommand();
    comando.CommandText = sql;
    using var leitor = comando.ExecuteReader();
    var linhas = new List<string>();
    while (leitor.Read())
        linhas.Add(leitor.GetString(0));
    return linhas;
}

// Serviço de Log API do programa: uma regra (Proposta.Consultar, nível Info) e o target de banco no SQLite dado.
sealed class LogApiSqlite(string banco) : ILogApiService
{
    private sealed class Regra : IRegraLogApi
    {
        public string Endpoint { get; init; }
        public int Nivel { get; init; }
    }

    public IEnumerable<IRegraLogApi> ConsultarRegras() => new[] { new Regra { Endpoint = "Proposta.Consultar", Nivel = 2 } };

    public DatabaseTarget RetornaConfiguracoesDatabase(string nomeTarget) => new DatabaseTarget
    {
        DBProvider = typeof(SqliteConnection).AssemblyQualifiedName,
        ConnectionString = "Data Source=" + banco,
        CommandText = "INSERT INTO LOGAPI VALUES (@NRPROP, @ENDPOINT, @METHOD, @DATAEHORA, @LOGIN, @STATUSCODE, @BODY, @IDREQ)"
    };
}
