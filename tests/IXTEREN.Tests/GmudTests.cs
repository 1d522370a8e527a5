using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Gmud.Lib.Services;
using IXTEREN.Gmud.Lib.Validators;
using Xunit;

namespace IXTEREN.Tests
{
    // G7: capacidade V2 por cliente e release, plano de propagação e limpeza da licença
    public class GmudLicencaV2Tests
    {
        private static readonly InstalledArtifact ReleaseNova = new("LanlalorRpo.exe", "2026.10.2.1", "2026.10.02.01");

        private static LicenceCapability Avaliar(string cliente, ProdutoConfig produto)
            => Funcionalidades.DiagnosticarLicencaV2(cliente, produto, _ => [ReleaseNova]).Capability;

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
            var pasta = Directory.CreateTempSubdirectory().FullName;
            var produto = new ProdutoConfig { Produto = "LanlalorRpo", DiretorioApp = pasta };

            Assert.Equal(LicenceCapability.ClientDisabled, Funcionalidades.AvaliarLicencaV2("LANLALOR", produto));
            Assert.Equal("ARTEFATO_NAO_ENCONTRADO", Funcionalidades.DiagnosticarLicencaV2("cliente1", produto).Reason);
            File.WriteAllText(Path.Combine(pasta, "LanlalorRpo.exe"), "");
            Directory.CreateDirectory(Path.Combine(pasta, "bin"));
            File.WriteAllText(Path.Combine(pasta, "bin", "LanlalorRpo.exe"), "");
            Assert.Equal("MULTIPLOS_ARTEFATOS", Funcionalidades.DiagnosticarLicencaV2("CLIENTE1", produto).Reason);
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
            var ambiente = new Ambiente
            {
                Licença = caso switch { "sem-licenca" => "", "sem-cliente" => "abc", _ => TokenLicencas.V2("CLIENTE1") },
                Produtos = caso == "sem-produtos" ? [] : [new ProdutoConfig { Produto = "LanlalorRpo", IisPool = "PoolRpo" }]
            };
            if (caso is "pool-duplicado" or "pool-legado")
                ambiente.Produtos.Add(new ProdutoConfig { Produto = caso == "pool-duplicado" ? "LanlalorHub" : "WebApp", IisPool = " poolrpo " });

            var erro = Assert.Throws<InvalidOperationException>(() =>
                LicencePropagationPlanner.Create(ambiente, pool => caso != "pool-ausente", evaluate: Avaliar));

            Assert.StartsWith(codigo, erro.Message);
        }

        [Fact]
        public void PoolDeDoisClientesECompartilhado()
        {
            Ambiente Ambiente(string cliente, string pool) => new()
            {
                Licença = TokenLicencas.V2(cliente),
                Produtos = [new ProdutoConfig { Produto = "WebApp", IisPool = "Comum" }, new ProdutoConfig { Produto = "WebApi", IisPool = pool }]
            };

            var compartilhados = LicencePropagationPlanner.FindSharedPools([Ambiente("CLIENTE1", "Um"), Ambiente("CLIENTE2", "Dois")]);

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
            var licenca = valor switch
            {
                "sem-cliente" => TokenLicencas.Jwt(TokenLicencas.HeaderV2, "{\"ver\":2}"),
                "CLIENTE2" or "cliente1" => TokenLicencas.V2(valor),
                _ => valor
            };

            Assert.Equal(esperada, LicenceCleanup.Classify(licenca, "CLIENTE1"));
            Assert.Equal(esperada == LicenceCleanupDecision.RemoveV2, LicenceCleanup.CanRemove(licenca, "CLIENTE1"));
        }
    }

    // G8: inventário dos produtos instalados e nomes de entrega
    public class GmudInventarioTests
    {
        [Fact]
        public void InventarioLeODllAntesDoExeNaPastaENoBin()
        {
            var pasta = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(pasta, "bin"));
            File.Copy(typeof(PathValidator).Assembly.Location, Path.Combine(pasta, "WebApp.dll"));
            File.WriteAllText(Path.Combine(pasta, "WebApp.exe"), "");
            File.WriteAllText(Path.Combine(pasta, "bin", "WebApp.exe"), "");

            var artefatos = ProductInventory.Read(new ProdutoConfig { Produto = "WebApp", DiretorioApp = pasta });

            Assert.Equal(new[] { Path.Combine(pasta, "WebApp.dll"), Path.Combine(pasta, "bin", "WebApp.exe") }, artefatos.Select(a => a.Path));
            Assert.Empty(ProductInventory.Read(new ProdutoConfig { Produto = "ProdutoInexistente", DiretorioApp = pasta }));
            Assert.Empty(ProductInventory.Read(new ProdutoConfig { Produto = "WebApp", DiretorioApp = Path.Combine(pasta, "nao-existe") }));
        }

        [Theory]
        [InlineData("https://arquivos.fornecedor.example/Entregas/CLIENTE1/WebApp-1.2.3.4-HML.zip", true)]
        [InlineData("https://arquivos.fornecedor.example/Entregas/CLIENTE1/WebApp-1.2.3.4-DEV.zip", false)]
        [InlineData("https://arquivos.fornecedor.example/Entregas/DESCONHECIDO/WebApp-1.2.3.4-PRD.zip", false)]
        [InlineData("https://outro.example/Entregas/CLIENTE1/WebApp-1.2.3.4-PRD.zip", false)]
        public void UrlDeEntrega(string url, bool valida)
        {
            Assert.Equal(valida, PathValidator.ValidateUrl(url, out var cliente, out var solucao, out var versao, out var branch));
            if (valida) Assert.Equal(("CLIENTE1", "WebApp", "1.2.3.4", "HML"), (cliente, solucao, versao, branch));
        }

        [Theory]
        [InlineData("WebApp-CLIENTE1-v1.2.3.4-PRD", "WebApp-1.2.3.4-PRD.zip", true)]
        [InlineData("WebApp-CLIENTE1-v1.2.3.4-prd", "WebApp-1.2.3.4-prd.zip", false)]
        [InlineData("WebApp-OUTRO-v1.2.3.4-PRD", "WebApp-1.2.3.zip", false)]
        public void PastaEZipDeEntrega(string nomePasta, string nomeZip, bool valido)
        {
            var pasta = Directory.CreateDirectory(Path.Combine(Directory.CreateTempSubdirectory().FullName, nomePasta));
            var zip = Path.Combine(pasta.Parent!.FullName, nomeZip);
            File.WriteAllText(zip, "");

            Assert.Equal(valido, PathValidator.ValidateDirectory(pasta.Name, out Dictionary<string, string> valores));
            Assert.Equal(valido, PathValidator.ValidateFile(zip, out var solucao, out var versao, out _));
            if (valido) Assert.Equal(("WebApp", "1.2.3.4", "WebApp"), (valores["SolutionName"], versao, solucao));
        }
    }
}
