/*
 * Tests the IXTEREN.Padrao host and service helpers end to end: configuration loading and licence
 * checks at startup and at run time, the mapping of exceptions to HTTP status, user message and
 * API error output, the Esteira import and export file, margin reuse through an in-memory
 * repository, SIAPE response parsing, the address and phone validators, the API-key header
 * handler, API logging to SQLite through NLog, and the GED client against a local stub server.
 * Tests that set environment variables or write files restore or delete them in finally blocks or
 * in disposal. Those that replace the NLog configuration join the non-parallel LogsNLog
 * collection.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using FluentValidation;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Extensions;
using IXTEREN.Padrao.Handlers;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Licenciamento;
using IXTEREN.Padrao.Log;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Modelos.Esteira;
using IXTEREN.Padrao.Servicos;
using IXTEREN.Padrao.Servicos.Esteira;
using IXTEREN.Padrao.Servicos.Parceiros.Serpro;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Padrao.Validators;
using IXTEREN.Token.Infraestrutura;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging.Abstractions;
using NLog.Targets;
using Xunit;
using static IXTEREN.Padrao.Modelos.Parceiros.SerproModels;
using ILogApiService = IXTEREN.Padrao.Interfaces.ILogApiService;
using IRegraLogApi = IXTEREN.Padrao.Interfaces.IRegraLogApi;

namespace IXTEREN.Tests;

/// <summary>
/// Tests that set environment variables use random client names, so their variables cannot clash
/// with each other's.
/// </summary>
public class PadraoTests
{
    // Licença V2 bem formada (RS256 com kid) e não assinada: sem a chave pública ela nunca passa.
    private static readonly string LicencaSemChave = string.Join(".",
        B64("{\"alg\":\"RS256\",\"kid\":\"k1\",\"typ\":\"JWT\"}"), B64("{\"ver\":\"2\",\"client\":\"ACME\"}"), "assinatura");

    /// <summary>
    /// Base64url without padding, the form of JWT segments: + becomes -, / becomes _, and trailing
    /// = are dropped.
    /// </summary>
    private static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    [Fact]
    public void PadraoHost_ArquivoPrefixoELicencaNaPartida()
    {
        // A unique environment name gives a unique appsettings file name, so no other run shares
        // the file.
        var ambiente = "Development-" + Guid.NewGuid().ToString("N");
        var arquivo = Path.Combine(AppContext.BaseDirectory, $"appsettings.{ambiente}.json");
        File.WriteAllText(arquivo, "{\"Chave\":\"arquivo\",\"Licence\":\"" + LicencaSemChave + "\"}");
        var cliente = "P" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();
        try
        {
            // DisableDefaults keeps the builder from adding its usual configuration sources, so
            // the values asserted below come only from the library's own loaders.
            var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { EnvironmentName = ambiente, DisableDefaults = true });
            // Finds appsettings.{environment}.json in the application folder and reports its full
            // path through caminho.
            var root = builder.LoadConfigurationFromFile(out var caminho);
            Assert.Equal(arquivo, caminho);
            Assert.Equal("arquivo", root["Chave"]);

            // A variable named LANLALOR_{client}__Chave becomes the key Chave and overrides the
            // file's value.
            Environment.SetEnvironmentVariable($"LANLALOR_{cliente}__Chave", "ambiente");
            Assert.Equal("ambiente", builder.Configuration.LoadConfigurationFromEnvironment(cliente)["Chave"]);

            // Em desenvolvimento a licença recusada só é registrada e a partida continua.
            Assert.Same(builder, builder.EnsureValidLicence(root, out _));

            var producao = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { EnvironmentName = Environments.Production, DisableDefaults = true });
            // In Production the same licence is refused by throwing, and the exception maps to 417
            // Expectation Failed.
            var ex = Assert.ThrowsAny<BaseIxterenException>(() => producao.EnsureValidLicence(root, out _));
            Assert.Equal(HttpStatusCode.ExpectationFailed, ex.GetExceptionCorrespondingStatusCode());
            // Changes the key in memory only; an empty licence then fails with MsgErroException
            // instead.
            root["Licence"] = "";
            Assert.Throws<MsgErroException>(() => producao.EnsureValidLicence(root, out _));
        }
        finally
        {
            // Both the file and the variable are removed even when an assertion fails.
            File.Delete(arquivo);
            Environment.SetEnvironmentVariable($"LANLALOR_{cliente}__Chave", null);
        }
    }

    [Fact]
    public void PadraoLicenca_RuntimeRecusaComStatus()
    {
        var cliente = "R" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();
        var validador = new LicenceRuntimeValidator();
        // The client variable is process-wide; its previous value is put back in finally.
        var clienteAnterior = Environment.GetEnvironmentVariable(LicenceEnvironmentVariables.ClientVariable);
        try
        {
            Environment.SetEnvironmentVariable(LicenceEnvironmentVariables.ClientVariable, null);
            // Without the client variable the status is EnvironmentVariableMissing.
            Assert.Equal(LicenceValidationStatus.EnvironmentVariableMissing, validador.Validate(cliente, "API").Status);

            Environment.SetEnvironmentVariable(LicenceEnvironmentVariables.ClientVariable, cliente);
            // A client other than the one in the variable gives InvalidClient; the right client
            // with no licence variable gives Missing.
            Assert.Equal(LicenceValidationStatus.InvalidClient, validador.Validate("OUTRO", "API").Status);
            Assert.Equal(LicenceValidationStatus.Missing, validador.Validate(cliente, "API").Status);

            // The well-formed unsigned licence is placed in that client's licence variable and
            // refused as InvalidSignature.
            Environment.SetEnvironmentVariable(LicenceEnvironmentVariables.GetLicenceVariable(cliente), LicencaSemChave);
            var decisao = validador.Validate(cliente, "API");
            Assert.False(decisao.IsValid);
            Assert.Equal(LicenceValidationStatus.InvalidSignature, decisao.Status);
        }
        finally
        {
            Environment.SetEnvironmentVariable(LicenceEnvironmentVariables.ClientVariable, clienteAnterior);
            Environment.SetEnvironmentVariable(LicenceEnvironmentVariables.GetLicenceVariable(cliente), null);
        }
    }

    /// <summary>
    /// Each row holds an exception, its status, title and severity. ApiParceiroException takes its
    /// status from the partner code and is a warning for 404 but an error for 503. An
    /// AggregateException gets 500, but its title and severity come from the NotFoundException
    /// inside. ArgumentNullException is a 400 warning.
    /// </summary>
    public static TheoryData<Exception, HttpStatusCode, string, Severity> Familias => new()
    {
        { new UnauthorizedException("m"), HttpStatusCode.Unauthorized, "Acesso não autorizado", Severity.Error },
        { new ArgumentNullException("p", "m"), HttpStatusCode.BadRequest, "Requisição inválida", Severity.Warning },
        { new NotFoundException("m"), HttpStatusCode.NotFound, "Recurso não encontrado", Severity.Warning },
        { new MsgWarningException("m"), HttpStatusCode.NotAcceptable, "Aviso", Severity.Warning },
        { new MsgErroException("m"), HttpStatusCode.PreconditionFailed, "Erro tratado", Severity.Error },
        { new JsonDifferentThanExpectedException("m"), HttpStatusCode.Conflict, "Json diferente do esperado", Severity.Error },
        { new PackageException("m"), HttpStatusCode.ExpectationFailed, "Erro no pacote", Severity.Error },
        { new ApiParceiroException(503, "apiPix", "FaseConsulta", "{}", "m"), HttpStatusCode.ServiceUnavailable, "Requisição API PIX sem sucesso", Severity.Error },
        { new ApiParceiroException(404, "apiPix", "FaseConsulta", "{}", "m"), HttpStatusCode.NotFound, "Requisição API PIX sem sucesso", Severity.Warning },
        { new IntegracaoGestoraException("m {0}", new TimeoutException()), HttpStatusCode.InternalServerError, "Erro não tratado", Severity.Error },
        { new AggregateException(new NotFoundException("m")), HttpStatusCode.InternalServerError, "Recurso não encontrado", Severity.Warning },
    };

    [Theory]
    [MemberData(nameof(Familias))]
    public void PadraoExcecao_StatusMensagemESaida(Exception ex, HttpStatusCode status, string titulo, Severity gravidade)
    {
        Assert.Equal(status, ex.GetExceptionCorrespondingStatusCode());
        var mensagem = ex.GetMensagemUsuario("Salvar");
        Assert.Equal(titulo, mensagem.Titulo);
        Assert.Equal(gravidade, mensagem.Gravidade);
        // The user message starts with the operation name, " : " and the exception message.
        Assert.StartsWith("Salvar : m", mensagem.Mensagem);
        if (ex is BaseIxterenException ixteren)
        {
            // For the library's own exceptions the API output keeps the type name and message,
            // gives 0 when there is no partner status, and converts back with the same partner
            // API.
            var saida = ixteren.ToOutputErrorApi();
            Assert.Equal(ex.GetType().Name, saida.TipoExcecao);
            Assert.Equal(ex.Message, saida.Mensagem);
            Assert.Equal(ixteren.StatusCodeParceiro ?? 0, saida.StatusCodeParceiro);
            Assert.Equal(ixteren.ApiParceiro, saida.ToIxterenException().ApiParceiro);
            // The AutoMapper profile must give the same partner fields as ToOutputErrorApi; its
            // StatusCodeParceiro is nullable, hence ?? 0.
            var mapeada = new AutoMapper.MapperConfiguration(c => c.AddProfile<MappingProfile>()).CreateMapper().Map<OutputErrorApi>(ixteren);
            Assert.Equal((saida.ApiParceiro, saida.Fase, saida.StatusCodeParceiro), (mapeada.ApiParceiro, mapeada.Fase, mapeada.StatusCodeParceiro ?? 0));
        }
    }

    [Fact]
    public void PadraoExcecao_InternaFicaComoCausaERespostaDeParceiroViraExcecao()
    {
        var interna = new TimeoutException();
        // A message with braces is kept literally, not formatted, and the given exception stays
        // the cause.
        var ex = new IntegracaoGestoraException("Falha {Gestora}", HttpStatusCode.BadGateway, interna);
        Assert.Same(interna, ex.InnerException);
        Assert.Equal("Falha {Gestora}", ex.Message);

        var corpo = "{\"mensagem\":\"Saldo insuficiente\",\"apiParceiro\":\"apiBanco\",\"fase\":\"Averbacao\",\"statusCodeParceiro\":422}";
        // Builds the exception from a partner response body: message, phase and partner status
        // come from the JSON, while the partner name is the last argument upper-cased, not the
        // body's apiParceiro.
        var gerada = Assert.IsAssignableFrom<BaseIxterenException>(new GenerateIxterenException().GenerateException(interna, corpo, HttpStatusCode.UnprocessableEntity, "Banco"));
        Assert.Equal(("Saldo insuficiente", "BANCO", "Averbacao", 422), (gerada.Message, gerada.ApiParceiro, gerada.Fase, gerada.StatusCodeParceiro));
    }

    [Fact]
    public void PadraoEsteira_ExportaImportaERecusaLayoutOuVersao()
    {
        // Produto has surrounding spaces; the file read back shows it trimmed, with Layout and
        // Versao 1 filled in.
        var arquivo = new EsteiraModeloArquivo
        {
            Produto = " cartao ",
            Modelo = new EsteiraModelo { Nome = "Cartão", Atividades = { new EsteiraAtividadeArquivo { NumeroAtividade = 10, Descricao = "Análise" } } }
        };
        var json = EsteiraImportExportService.Serializar(arquivo);
        var lido = EsteiraImportExportService.DesserializarValidar(json);
        Assert.Equal((EsteiraImportExportService.LAYOUT, 1, "cartao"), (lido.Layout, lido.Versao, lido.Produto));
        Assert.Equal("Análise", Assert.Single(lido.Modelo.Atividades).Descricao);

        Assert.Throws<EsteiraLayoutInvalidoException>(() => EsteiraImportExportService.DesserializarValidar(json.Replace(EsteiraImportExportService.LAYOUT, "OUTRO.LAYOUT")));
        // Relies on the serialised JSON writing "versao": 1 with a space after the colon; version
        // 2 is refused as unsupported.
        Assert.Throws<EsteiraVersaoNaoSuportadaException>(() => EsteiraImportExportService.DesserializarValidar(json.Replace("\"versao\": 1", "\"versao\": 2")));
        // Only the product holds lowercase cartao, so this turns the product into FGTS, which
        // makes the file invalid.
        Assert.Throws<EsteiraArquivoInvalidoException>(() => EsteiraImportExportService.DesserializarValidar(json.Replace("cartao", "FGTS")));
    }

    /// <summary>
    /// In-memory IGestoraMargemRepository: Insert(0) keeps the newest row first, the row count is
    /// returned as the id, and status C maps to Concluido, anything else to Pendente; the two
    /// methods these tests do not reach throw.
    /// </summary>
    public class MargensEmMemoria : IGestoraMargemRepository
    {
        public readonly List<BaseGestoraMargem> Linhas = new();

        public int IncluirGestoraMargem(string pLoginUsuario, string pIP, string pCPF, string pServMatri, ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, float pMargem, string pTipoMargem, int pCodigoPromotora, int pCodEmpr, int pStatusErro, bool statusReq, string pStatusMargem)
        {
            // Create takes the company code before the promotora code, the reverse of this
            // method's parameters, so they are passed swapped.
            var linha = BaseGestoraMargem.Create(pLoginUsuario, pIP, pCPF, pServMatri, pGestora, pTipoServico, pMargem, pTipoMargem, pCodEmpr, pCodigoPromotora, pStatusErro, statusReq, pStatusMargem == "C" ? TipoStatusMargem.Concluido : TipoStatusMargem.Pendente);
            // Each insert is stamped now; the tests then move DataConsulta back to put the row
            // inside or outside the reuse window.
            linha.DataConsulta = DateTime.Now;
            Linhas.Insert(0, linha);
            return Linhas.Count;
        }

        public IEnumerable<IGestoraMargem> ConsultaGestoraMargem(string pCPF, string pServMatri, ProcessadoraMargem pGestora, TipoServicoGestora pTipoServico, int pCodEmpr, string pTipoMargem) =>
            Linhas.Where(l => l.CPF == pCPF && l.ServMatri == pServMatri && l.Gestora == pGestora && l.TipoServico == pTipoServico && l.CodEmpr == pCodEmpr && l.TipoMargem == pTipoMargem);

        public void AlterarValorMargemStatus(int pCodigoGestorMargem, float pMargem, string pStatus) => throw new NotSupportedException();

        public IEnumerable<IGestoraMargem> ConsultaGestoraMargemWebhook(string pCPF, string pServMatri) => throw new NotSupportedException();
    }

    /// <summary>
    /// Minutes inside and outside each processor's reuse window: a Zetra query is reused at 9
    /// minutes but not at 11, a BankTools one at 29 but not at 31.
    /// </summary>
    [Theory]
    [InlineData(ProcessadoraMargem.Zetra, 9, 11)]
    [InlineData(ProcessadoraMargem.BankTools, 29, 31)]
    public void PadraoMargem_ReusaConsultaDentroDaJanela(ProcessadoraMargem gestora, int minutosDentro, int minutosFora)
    {
        var repositorio = new MargensEmMemoria();
        var servico = new BaseGestoraMargemService<MargensEmMemoria>(repositorio, NullLogger<BaseGestoraMargemService<MargensEmMemoria>>.Instance);
        // The row is stored with a masked CPF and looked up below with digits only, and is still
        // found.
        servico.IncluirHistoricoGestoraMargem(BaseGestoraMargem.Create("usu", "127.0.0.1", "123.456.789-09", "M1", gestora, TipoServicoGestora.CONSULTA_MARGEM, 350.5, "A", 7, 0, 0, true, TipoStatusMargem.Concluido));

        // Row 0 is the newest, and the only one here.
        repositorio.Linhas[0].DataConsulta = DateTime.Now.AddMinutes(-minutosDentro);
        var reuso = servico.ValidaEBuscaValorMargemBase("12345678909", "M1", gestora, 7, "A");
        Assert.True(reuso.IsValid);
        Assert.Equal(350.5, reuso.Margem);

        repositorio.Linhas[0].DataConsulta = DateTime.Now.AddMinutes(-minutosFora);
        Assert.False(servico.ValidaEBuscaValorMargemBase("12345678909", "M1", gestora, 7, "A").IsValid);
        // Another registration number finds nothing to reuse.
        Assert.False(servico.ValidaEBuscaValorMargemBase("12345678909", "M2", gestora, 7, "A").IsValid);
    }

    [Fact]
    public void PadraoMargem_BankToolsPendenteAvisa()
    {
        var repositorio = new MargensEmMemoria();
        var servico = new BaseGestoraMargemService<MargensEmMemoria>(repositorio, NullLogger<BaseGestoraMargemService<MargensEmMemoria>>.Instance);
        // A pending BankTools row (status P), looked up this time with a masked CPF, makes the
        // lookup warn instead of returning a value.
        servico.IncluirGestoraMargem("usu", "ip", "12345678909", "M1", ProcessadoraMargem.BankTools, TipoServicoGestora.CONSULTA_MARGEM, 0, "A", 0, 7, 0, true, "P");
        Assert.Throws<MsgWarningException>(() => servico.ValidaEBuscaValorMargemBase("123.456.789-09", "M1", ProcessadoraMargem.BankTools, 7, "A"));
    }

    /// <summary>
    /// {0} and {1} are filled with cdRetCode and dsRetCode; the rest is one bond holding one
    /// product.
    /// </summary>
    private const string RespostaSiape = "<response><dtOperacao>13/12/2026</dtOperacao><nome>MARIA</nome>"
        + "<vinculoFuncional><codOrgao>17000</codOrgao><cnpjOrgao>00394460000141</cnpjOrgao><cdMatricula>1234567</cdMatricula>"
        + "<produto><cdRubrica>30001</cdRubrica><dsRubrica>EMPRESTIMO</dsRubrica><cdConvenio>55</cdConvenio><vlMargemDisp>812.40</vlMargemDisp></produto></vinculoFuncional>"
        + "<cdRetCode>{0}</cdRetCode><dsRetCode>{1}</dsRetCode></response>";

    [Fact]
    public void PadraoSiape_RespostaViraModeloOuExcecao()
    {
        var siape = new SiapeService(NullLogger<SiapeService>.Instance);
        // Return code 0000 is success, and the XML becomes the response model.
        var resposta = siape.ProcessarResposta<ResponseConsultarAutorizacoes>(string.Format(RespostaSiape, "0000", "Serviço realizado com sucesso."), "Consulta");
        var dominio = resposta.ToModeloDominio();
        // Set to the cdRubrica of the response's only product before the summary is built.
        dominio.CodigoRubricaEmpregador = 30001;
        var resumo = SerproHelpers.PopularDadosServidorSerpro("1234567", "17000", dominio);
        Assert.Equal(("MARIA", "1234567", 812.40m, 55), (resumo.NomeServidor, resumo.Matricula, resumo.ValorMargemDisponivel, resumo.CodigoConvenio));

        var erro = Assert.Throws<IntegracaoGestoraException>(() => siape.ProcessarResposta<ResponseConsultarAutorizacoes>(string.Format(RespostaSiape, "8014", "Servidor inexistente."), "Consulta"));
        // A non-success code becomes IntegracaoGestoraException with the message Erro: code: -
        // description.
        Assert.Equal("Erro: 8014: - Servidor inexistente.", erro.Message);

        // XML of another shape is reported as JsonDifferentThanExpectedException carrying status
        // 200, the raw answer and SIAPE as the partner.
        var invalida = Assert.Throws<JsonDifferentThanExpectedException>(() => siape.ProcessarResposta<ResponseConsultarAutorizacoes>("<outro/>", "Consulta"));
        Assert.Equal((200, "<outro/>", "SIAPE"), (invalida.StatusCodeParceiro, invalida.RespostaParceiro, invalida.ApiParceiro));
        // A blank answer gives ApiParceiroException instead.
        Assert.Throws<ApiParceiroException>(() => siape.ProcessarResposta<ResponseConsultarAutorizacoes>(" ", "Consulta"));
    }

    [Fact]
    public void PadraoSiape_VinculoAusenteAvisaComMatricula()
    {
        // A null bond entry leads to a warning whose message ends with the registration number.
        var ex = Assert.Throws<MsgWarningException>(() => SerproHelpers.PopularDadosServidorSerpro("7654321", "", new ConsultaMargemSerproResponse { VinculosFuncionais = new() { null } }));
        Assert.EndsWith("matricula 7654321", ex.Message);
    }

    /// <summary>
    /// Plain model for EnderecoValidator; the test sets only CEP and Cidade.
    /// </summary>
    public class Endereco : IEnderecoModel
    {
        public IXTEREN.Padrao.DML.Tipos.TipoEndereco TipoEndereco { get; set; }
        public string CEP { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }

    /// <summary>
    /// Plain model for TelefoneValidator.
    /// </summary>
    public class Telefone : ITelefoneModel
    {
        public TipoTelefone TipoTelefone { get; set; }
        public string DDD { get; set; }
        public string NumeroTelefone { get; set; }
        public TipoOperadora Operadora { get; set; }
    }

    [Fact]
    public void PadraoValidadores_EnderecoETelefone()
    {
        var endereco = new EnderecoValidator();
        // Adds the required-city rule to the validator's own rules; its error follows the CEP
        // error, which is only a warning.
        endereco.AddValidacaoCidade();
        Assert.True(endereco.Validate(new Endereco { CEP = "01001-000", Cidade = "São Paulo" }).IsValid);
        var ruim = endereco.Validate(new Endereco { CEP = "0100" });
        Assert.Equal(new[] { "Deve estar no formato 00000-000 ou 00000000", "O campo 'Cidade' é de preenchimento obrigatório." }, ruim.Errors.Select(e => e.ErrorMessage));
        Assert.Equal(Severity.Warning, ruim.Errors[0].Severity);

        var telefone = new TelefoneValidator();
        // Adds the required-DDD rule; the number rule reports first.
        telefone.AddValidacaoDDD();
        Assert.True(telefone.Validate(new Telefone { DDD = "11", NumeroTelefone = "987654321" }).IsValid);
        var semNumero = telefone.Validate(new Telefone { DDD = "" });
        Assert.Equal(new[] { "O campo 'Número de telefone' é de preenchimento obrigatório.", "O campo 'DDD' é de preenchimento obrigatório." }, semNumero.Errors.Select(e => e.ErrorMessage));
        // HandleValidationErrors throws ValidationException when the result holds errors.
        Assert.Throws<ValidationException>(() => semNumero.HandleValidationErrors());
    }

    [Fact]
    public async Task PadraoHeader_ApiKeyChegaAoServidorLocal()
    {
        // Binding port 0 gets a free port from the system, which is then released for
        // HttpListener.
        var livre = new TcpListener(IPAddress.Loopback, 0);
        livre.Start();
        var porta = ((IPEndPoint)livre.LocalEndpoint).Port;
        livre.Stop();
        using var servidor = new HttpListener();
        servidor.Prefixes.Add($"http://127.0.0.1:{porta}/");
        servidor.Start();
        // The wait for a request starts before the request is sent, so the request cannot be
        // missed.
        var contexto = servidor.GetContextAsync();

        // The handler from ApiIxterenHeaderHandler.Create sends the key in the X-Api-Key header.
        using var cliente = new HttpClient(ApiIxterenHeaderHandler.Create("chave-123"));
        var envio = cliente.GetAsync($"http://127.0.0.1:{porta}/saude");
        var recebido = await contexto;
        Assert.Equal("chave-123", recebido.Request.Headers["X-Api-Key"]);
        // Answering 204 and closing the response lets the client's GetAsync complete.
        recebido.Response.StatusCode = 204;
        recebido.Response.Close();
        Assert.Equal(HttpStatusCode.NoContent, (await envio).StatusCode);
    }
}

/// <summary>
/// Joins the non-parallel LogsNLog collection because it replaces the process-wide NLog
/// configuration.
/// </summary>
[Collection("LogsNLog")]
public class PadraoLogApiTests
{
    /// <summary>
    /// One method with an explicit rule name and one without, which is declared as
    /// ApiParceiroDeTeste.Cadastrar.
    /// </summary>
    public class ApiParceiroDeTeste
    {
        [IXTEREN.Padrao.Atributos.ExternalServiceAttribute("Teste.Consultar")]
        public void Consultar() { }

        [IXTEREN.Padrao.Atributos.ExternalServiceAttribute]
        public void Cadastrar() { }
    }

    // Serviço de Log API da aplicação: grava no SQLite indicado e só tem a regra "Teste.Consultar".
    private sealed class LogApiSqlite(string conexao) : ILogApiService
    {
        /// <summary>
        /// Request id counter: GerarIDRequest gives 1, then 2, and so on for each instance.
        /// </summary>
        private int _id;
        public DatabaseTarget RetornaConfiguracoesDatabase(string nomeTarget) => new()
        {
            DBProvider = "Microsoft.Data.Sqlite.SqliteConnection, Microsoft.Data.Sqlite",
            ConnectionString = conexao,
            CommandText = "insert into LOGAPI values (@IDREQ, @NRPROP, @ENDPOINT, @METHOD, @LOGIN, @STATUSCODE, @BODY)"
        };
        public int GerarIDRequest() => ++_id;
        /// <summary>
        /// Only Teste.Consultar has a rule, at level 0; any other name gives null and is not
        /// logged.
        /// </summary>
        public IRegraLogApi ConsultarRegra(string nomeRegra) => nomeRegra == "Teste.Consultar" ? new RegraLogApi { Endpoint = nomeRegra, Nivel = 0 } : null;
        public IEnumerable<IRegraLogApi> ConsultarRegras() => [ConsultarRegra("Teste.Consultar")];
        /// <summary>
        /// The members below are not reached by this test and throw.
        /// </summary>
        public void IncluirLogAPI(int numeroProposta, MetodosAPI metodoAPI, string loginUsuario, string origem, string xml) => throw new NotSupportedException();
        public int IncluirLogRequest(int numeroProposta, string endPoint, string method, string loginUsuario, string body) => throw new NotSupportedException();
        public void IncluirLogResponse(int idRequisicao, int statusCode, string body) => throw new NotSupportedException();
        public System.Data.DataSet ConsultarLogApiExterna(DateTime dataInicio, DateTime dataFinal, string endPoint, int numeroProposta) => throw new NotSupportedException();
        public int IncluirLogWebHook(int numeroProposta, string endPoint, string body) => throw new NotSupportedException();
        public void LogWebHookAlterarNroProposta(int idRequisicao, int numeroProposta) => throw new NotSupportedException();
        public System.Data.DataSet ConsultarLogWebHookProposta(int numeroProposta) => throw new NotSupportedException();
        public ILogWebHookModel ConsultarLogWebHookIDRequisicao(int idRequisicao) => throw new NotSupportedException();
        public void AtualizarParametrosLog(List<Tuple<string, int>> pParametrosLog) => throw new NotSupportedException();
        public List<Tuple<string, int>> ConsultarParametrosLog() => throw new NotSupportedException();
        public void AtualizarRegras(IEnumerable<IRegraLogApi> pRegrasLogApi) => throw new NotSupportedException();
    }

    [Fact]
    public void PadraoLogApi_GravaRequisicaoERespostaEVerificaRegras()
    {
        var arquivo = Path.Combine(Path.GetTempPath(), $"logapi-{Guid.NewGuid():N}.db");
        // Pooling=False closes each connection fully, so the database file can be deleted at the
        // end.
        var conexao = $"Data Source={arquivo};Pooling=False";
        using (var banco = new SqliteConnection(conexao))
        {
            banco.Open();
            using var criar = banco.CreateCommand();
            criar.CommandText = "create table LOGAPI (IDREQ, NRPROP, ENDPOINT, METHOD, LOGIN, STATUSCODE, BODY)";
            criar.ExecuteNonQuery();
        }
        var servico = new LogApiSqlite(conexao);
        // A new empty configuration, so Configurar adds its target to a known state rather than to
        // one left by another test.
        NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
        ConfiguradorLogApi.Configurar(servico);
        var log = new GravaLog(servico, "maria");
        // Request for proposal 42 by POST; a row is written at once, with STATUSCODE -1.
        log.GravarLogRequisicao("Teste.Consultar", "https://parceiro/consulta", "{\"cpf\":1}", 42, MetodosAPI.Post);
        // The response is a second row with the same request id and status 200; its body ends with
        // Proposta 42 - Resposta: and the response text.
        log.GravarLogResposta("{\"ok\":true}", 200);
        // Outra.Regra has no rule, so nothing is stored and the table keeps 2 rows.
        log.GravarLogRequisicao("Outra.Regra", "https://parceiro/outra", "{}", 43);

        var linhas = new List<string>();
        using (var banco = new SqliteConnection(conexao))
        {
            banco.Open();
            using var ler = banco.CreateCommand();
            ler.CommandText = "select IDREQ || '|' || NRPROP || '|' || ENDPOINT || '|' || METHOD || '|' || LOGIN || '|' || STATUSCODE || '|' || BODY from LOGAPI";
            using var leitor = ler.ExecuteReader();
            while (leitor.Read()) linhas.Add(leitor.GetString(0));
        }
        Assert.Equal(2, linhas.Count);
        Assert.Equal("1|42|https://parceiro/consulta|Post|maria|-1|{\"cpf\":1}", linhas[0]);
        Assert.StartsWith("1|42|https://parceiro/consulta|Post|maria|200|", linhas[1]);
        Assert.EndsWith("Proposta 42 - Resposta: {\"ok\":true}", linhas[1]);

        var declaradas = RegrasLogApiDisponiveis.RetornarRegrasLogApiDisponiveis(new[] { typeof(ApiParceiroDeTeste) });
        var saude = LogApiHealthCheck.Verificar(servico, declaradas);
        // Two rules are declared by the attributes, one is persisted and one target is configured;
        // the declared rule missing from storage makes the status Unhealthy.
        Assert.Equal((2, 1, 1, "Unhealthy"), (saude.RegrasDeclaradas, saude.RegrasPersistidas, saude.TargetsConfigurados, saude.Status));
        Assert.Equal("ApiParceiroDeTeste.Cadastrar", Assert.Single(saude.RegrasNaoPersistidas));
        File.Delete(arquivo);
    }
}

/// <summary>
/// xUnit creates a new instance for each test, so a GED stub server with its own file folder and
/// API key is started before and stopped after every test.
/// </summary>
public class PadraoGedTests : IAsyncLifetime
{
    private readonly string _pasta = Directory.CreateTempSubdirectory().FullName;
    private Microsoft.AspNetCore.Builder.WebApplication _stub;

    public async Task InitializeAsync()
    {
        // Port 0 lets the stub take a free port; Urls.First gives the address it actually bound.
        _stub = GedStub.GedStubApp.Criar(new[] { "--Porta=0", "--Pasta=" + _pasta, "--ApiKey=chave", "--Logging:LogLevel:Default=Warning" });
        await _stub.StartAsync();
    }

    public async Task DisposeAsync()
    {
        // The stub is stopped before its folder is deleted.
        await _stub.DisposeAsync();
        Directory.Delete(_pasta, true);
    }

    // Como o programa o monta: configurações do ambiente (UrlApiGed, ApiKeyGed), IHttpClientFactory e GedService.
    private static IGedService Ged(string url)
    {
        // ApiKeyGed matches the key the stub was started with.
        var settings = new BaseAppSettings { UrlApiGed = url, ApiKeyGed = "chave" };
        // Resolving the service constructs GedService, so a bad URL fails right here, as the last
        // test shows.
        return new ServiceCollection().AddLogging().AddHttpClient()
            .AddSingleton<IAppSettings>(settings).AddSingleton<IConfigAmbiente>(settings)
            .AddScoped<IGedService, GedService>()
            .BuildServiceProvider().CreateScope().ServiceProvider.GetRequiredService<IGedService>();
    }

    [Fact]
    public async Task Ged_SalvaBaixaListaDeletaEChecaSaude()
    {
        var ged = Ged(_stub.Urls.First());
        var req = new Padrao.GEDRequest { NumeroProposta = 42, NomeArquivoCompleto = "rg.pdf", ArquivoBase64 = Convert.ToBase64String(new byte[] { 1, 2, 3 }) };

        // The steps depend on each other: the document saved for proposal 42 is downloaded, listed
        // once and deleted, and is then absent from the list.
        Assert.True((await ged.SalvarDocumentoAsync(3, req)).Sucesso);
        Assert.Equal(req.ArquivoBase64, (await ged.DownloadDocumentoAsync(3, req)).ArquivoBase64);
        Assert.Equal("rg.pdf", Path.GetFileName(Assert.Single((await ged.DownloadTodosDocumentosAsync(3, req)).PathArquivos)));
        Assert.True((await ged.DeletarDocumentoAsync(3, req)).Sucesso);
        Assert.Empty((await ged.DownloadTodosDocumentosAsync(3, req)).PathArquivos);
        Assert.Equal("Healthy", (await ged.HealthCheckAsync()).Status);
    }

    [Fact]
    public async Task Ged_ErroDaApiViraExcecaoDoParceiro()
    {
        var req = new Padrao.GEDRequest { NumeroProposta = 1, NomeArquivoCompleto = "inexistente.pdf" };

        // The stub's 404 for a missing document becomes ApiParceiroException with partner GED and
        // the API's message.
        var ex = await Assert.ThrowsAsync<ApiParceiroException>(() => Ged(_stub.Urls.First()).DownloadDocumentoAsync(3, req));
        Assert.Equal(404, ex.StatusCodeParceiro);
        Assert.Equal("GED", ex.ApiParceiro);
        Assert.Contains("Documento não encontrado.", ex.Message);
    }

    [Fact]
    public void Ged_SemUrlFalhaAoResolver()
    {
        // A blank URL makes resolving IGedService throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => Ged(" "));
    }
}
