/*
 * Checks the client layer: Sigla holds the active client, set from a client value or from a
 * licence token, and answers questions about that client's products, integrations and system name.
 * The extension methods read a client's sigla, system name, environment-variable prefix and
 * systems from the client values. The product helpers normalise licence product codes.
 */
using IXTEREN.Clientes;
using IXTEREN.Util.DML;
using IXTEREN.Util.Tipos;
using Xunit;
using Cliente = IXTEREN.Clientes.Sigla.Clientes;

namespace IXTEREN.Tests
{
    // O cliente ativo é estático: os testes que o mudam ficam na coleção "Sigla".
    [Collection("Sigla")]
    public class ClientesSiglaTests
    {
        [Fact]
        public void ClienteDefinidoPorEnumResponde()
        {
            Sigla.DefineCliente(Cliente.MEUWELBELOR);

            Assert.True(Sigla.Is(Cliente.MEUWELBELOR));
            Assert.False(Sigla.Is(Cliente.LANLALOR));
            Assert.True(Sigla.Any(Cliente.TALVETEC, Cliente.MEUWELBELOR));
            // Any with no clients given is false.
            Assert.False(Sigla.Any());
            Assert.True(Sigla.HasProduct(ProdutoIXTEREN.FrontCartao));
            Assert.False(Sigla.HasProduct(ProdutoIXTEREN.Comissoes));
            Assert.True(Sigla.HasIntegration(IntegracaoAPI.VortX));
            Assert.False(Sigla.HasIntegration(IntegracaoAPI.BigDATA));
            // NomeSistema need not match the client's own name: for MEUWELBELOR it is BPO.
            Assert.Equal("BPO", Sigla.NomeSistema);
        }

        [Fact]
        public void ClienteDefinidoPelaLicenca()
        {
            // The client can also come from a licence token for the sigla talvetec.
            Sigla.DefineCliente(TokenLicencas.V2("talvetec"));
            Assert.True(Sigla.Is(Cliente.TALVETEC));
            Assert.True(Sigla.HasProduct(ProdutoIXTEREN.ApiGED));
            Assert.False(Sigla.HasIntegration(IntegracaoAPI.BPO));
            // Through Sigla, TALVETEC's NomeSistema is LanlaLor, while GetNomeSistema on the same
            // client value gives TalveTec in the next class.
            Assert.Equal("LanlaLor", Sigla.NomeSistema);

            // A well-formed licence for an unknown client throws NotImplementedException, and a
            // text that is not a licence throws ArgumentException; neither changes the active
            // client, as the last assertion shows.
            Assert.Throws<NotImplementedException>(() => Sigla.DefineCliente(TokenLicencas.V2("naoexiste")));
            Assert.Throws<ArgumentException>(() => Sigla.DefineCliente("sem-licenca"));
            Assert.Equal(Cliente.TALVETEC, Sigla.Cliente);
        }
    }

    public class ClientesSiglaExtensionsTests
    {
        [Fact]
        public void SiglaLidaDosAtributos()
        {
            // Parsing ignores the leading space and the letter case.
            Assert.True(" calsalin".TryParseCliente(out var cliente));
            Assert.Equal(Cliente.Calsalin, cliente);
            // On failure the out value is null.
            Assert.False("NAOEXISTE".TryParseCliente(out var nenhum));
            Assert.Null(nenhum);
            // A numeric text is not accepted as a client.
            Assert.False(SiglaExtensions.IsValidClient("12"));

            Assert.Equal("TalveTec", Cliente.TALVETEC.GetNomeSistema());
            // The prefix ends in a double underscore; Calsalin's prefix carries LANLALOR before
            // its own name.
            Assert.Equal("LANLALOR__", Cliente.LANLALOR.RetornaPrefixoVariavelAmbiente());
            Assert.Equal("LANLALOR_CALSALIN__", Cliente.Calsalin.RetornaPrefixoVariavelAmbiente());

            // A client can have more than one system.
            Assert.True(Cliente.LARCACONSIG.PossuiSistemas(TiposSistema.EmprestimoConsignado));
            Assert.True(Cliente.LARCACONSIG.PossuiSistemas(TiposSistema.CartaoConsignado));
            Assert.False(Cliente.LARCACONSIG.PossuiSistemas(TiposSistema.FGTS));
            Assert.False(Cliente.LANLALOR.PossuiProduto(ProdutoIXTEREN.FrontCartao));
            Assert.True(Cliente.LANLALOR.PossuiIntegracao(IntegracaoAPI.CaixaFGTS));
        }
    }

    public class ClientesProdutoTests
    {
        /// <summary>
        /// Codes match without regard to case or surrounding spaces and come back in their
        /// canonical spelling, jdsql giving JD.SQL; Nenhum, a number and empty text are rejected
        /// and give an empty string.
        /// </summary>
        [Theory]
        [InlineData("WsConsig", true, "WsConsig")]
        [InlineData("wsfgts", true, "WsFgts")]
        [InlineData(" jdsql ", true, "JD.SQL")]
        [InlineData("JD.SQL", true, "JD.SQL")]
        [InlineData("NaoEhProduto", false, "")]
        [InlineData("Nenhum", false, "")]
        [InlineData("9999", false, "")]
        [InlineData("", false, "")]
        public void CodigoDeProdutoNormalizado(string entrada, bool ok, string codigo)
        {
            Assert.Equal(ok, ProdutoIXTERENExtensions.TryNormalizeLicenceProductCode(entrada, out var normalizado));
            Assert.Equal(codigo, normalizado);
        }

        [Fact]
        public void CodigosEProdutosGlobais()
        {
            var codigos = ProdutoIXTERENExtensions.GetLicenceProductCodes().ToList();
            Assert.Contains("WsConsig", codigos);
            Assert.DoesNotContain("WsConsignado", codigos);
            // No two codes differ only by case.
            Assert.Equal(codigos.Count, codigos.Distinct(StringComparer.OrdinalIgnoreCase).Count());

            Assert.True(ProdutoIXTEREN.ApiGED.IsGlobalProduct());
            Assert.False(ProdutoIXTEREN.FrontCartao.IsGlobalProduct());
        }
    }
}
