/*
 * Exercises the IXTEREN.Util helpers with xUnit facts. Each class feeds fixed inputs to one area
 * (CPF/CNPJ checks, amounts in words, format providers, boleto lines, financial math, encryption,
 * configuration files, serialization, enums and ranges, states, coded errors, DataRow mapping, log
 * tails) and asserts the exact output. Most tests are plain calls with no shared state. The
 * configuration test changes process-wide settings and the working folder, so it runs in a
 * non-parallel collection and undoes both in Dispose. The range test switches the current culture
 * inside try/finally, and the temporary folders are deleted after their tests.
 */
using System.Collections;
using System.Data;
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using IXTEREN.Util.DML;
using IXTEREN.Util.Formatter;
using IXTEREN.Util.Helpers;
using IXTEREN.Util.Tipos;
using Xunit;

namespace IXTEREN.Tests
{
    public class UtilCpfCnpjTests
    {
        [Fact]
        public void ValidaFormataESeparaCpfECnpj()
        {
            // Each valid/invalid pair differs only in the last check digit, so these lines pin the
            // digit computation rather than the layout; punctuation in the input is accepted.
            Assert.True(CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CPF, "529.982.247-25"));
            Assert.False(CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CPF, "529.982.247-26"));
            Assert.True(CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CNPJ, "11.222.333/0001-81"));
            // Letters in the body and branch parts are expected to validate, and a string made
            // only of separators must be rejected.
            Assert.True(CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CNPJ, "12.ABC.345/01DE-35"));
            Assert.False(CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CNPJ, "11.222.333/0001-82"));
            Assert.False(CpfCNPJ.ValidaCpfCNPJ(CpfCNPJ.TipoCPFCNPJ.CNPJ, "../-"));

            // Formatting works from a number or from text with stray separators; the 10-digit text
            // is padded on the left to 11 digits, which gives the leading 0.
            Assert.Equal("529.982.247-25", CpfCNPJ.FormataCpfCNPJ(52998224725L, CpfCNPJ.TipoCPFCNPJ.CPF));
            Assert.Equal("011.222.333-44", CpfCNPJ.FormataCpfCNPJ("11222333-44", CpfCNPJ.TipoCPFCNPJ.CPF));
            Assert.Equal("11.222.333/0001-81", CpfCNPJ.FormataCpfCNPJ("11222333000181", CpfCNPJ.TipoCPFCNPJ.CNPJ));

            // For a legal entity the 14 digits split into an 8-digit body, a 4-digit branch and 2
            // check digits, with separators removed.
            CpfCNPJ.RetornaCpfCnpjCorpoFilialDigito(CpfCNPJ.TipoPessoaNum.Juridica, "11.222.333/0001-81", out var corpo, out var filial, out var digito);
            Assert.Equal(("11222333", "0001", "81"), (corpo, filial, digito));
        }
    }

    public class UtilValorExtensoTests
    {
        [Fact]
        public void EscreveValoresETaxasPorExtenso()
        {
            // Singular and plural currency words follow the value, and the reais part is left out
            // when only cents exist.
            Assert.Equal("Um Real", ValorExtenso.Converter(1));
            Assert.Equal("Duzentos e Cinquenta Reais e Trinta e Cinco Centavos", ValorExtenso.Converter(250.35));
            Assert.Equal("Trinta e Cinco Centavos", ValorExtenso.Converter(0.35));
            // The two extra flags switch to the feminine form with no currency word, so 2 reads as
            // "Duas".
            Assert.Equal("Duas", ValorExtenso.Converter(2, true, true));
            // Rates are written with four decimal places: 1.25 has fraction 0.25 = 2500/10000,
            // hence "Dois Mil e Quinhentos" ten-thousandths, and 2.0525 gives 525.
            Assert.Equal("Um Inteiros e Dois Mil e Quinhentos Décimos de Milésimos", ValorExtenso.ConverterTaxa(1.25));
            Assert.Equal("Dois Inteiros e Quinhentos e Vinte e Cinco Décimos de Milésimos", ValorExtenso.ConverterTaxa(2.0525));
        }
    }

    public class UtilFormatosTests
    {
        [Fact]
        public void AplicaMascarasEFormatosNumericos()
        {
            // The provider reads the text after the colon as a selector and its arguments: "a:"
            // applies a named mask, "f:" a numeric rule with an optional culture, and "N:strz"
            // left-pads with zeros to width N; a plain placeholder gets ordinary formatting.
            var f = new FormatoLanlaLor();
            // The same CPFCNPJ mask yields either layout, so the choice follows the digit count,
            // 11 or 14.
            Assert.Equal("529.982.247-25", string.Format(f, "{0:a:CPFCNPJ}", "52998224725"));
            Assert.Equal("11.222.333/0001-81", string.Format(f, "{0:a:CPFCNPJ}", "11222333000181"));
            Assert.Equal("(11)3333-4444", string.Format(f, "{0:a:FONE}", "11 3333-4444"));
            // 12.345 read with en-US is multiplied by 100 to 1234.5 and shown with no decimals as
            // 1235.
            Assert.Equal("1235", string.Format(f, "{0:f:mult_100_2casas:en-US}", "12.345"));
            Assert.Equal("00042", string.Format(f, "{0:5:strz}", "42"));
            Assert.Equal("42", string.Format(f, "{0}", 42));

            // The Brazilian number format uses a dot for thousands and a comma for decimals.
            Assert.Equal("1.234,50", 1234.5.ToString("N2", CulturaBR.FormatoNumerico));
            // Only the double gets two decimals; the integer 7 prints unchanged.
            Assert.Equal("3.50 / 7", string.Format(new DecimalsNumberFormatter(2), "{0} / {1}", 3.5, 7));

            // The dot is read as a thousands separator, and whitespace-only text gives null
            // instead of throwing.
            Assert.Equal(1234, Converter.ToInt32Null("1.234"));
            Assert.Null(Converter.ToInt32Null("   "));
        }
    }

    public class UtilBoletoTests
    {
        [Fact]
        public void FormataLinhaDigitavelSoCom47Digitos()
        {
            // The 47 digits come out as groups of 5.5, 5.6 and 5.6, then the single check digit,
            // then the last 14 digits.
            var linha = "23790123016000000005325000456704132190000011250";
            Assert.Equal("23790.12301 60000.000053 25000.456704 1 32190000011250", BoletoBancario.FormataLinhaDigitavel(linha));
            // Input that is already formatted comes back unchanged, and input of another length
            // passes through as given.
            Assert.Equal("23790.12301 60000.000053 25000.456704 1 32190000011250",
                BoletoBancario.FormataLinhaDigitavel("23790.12301 60000.000053 25000.456704 1 32190000011250"));
            Assert.Equal("2379012301", BoletoBancario.FormataLinhaDigitavel("2379012301"));
        }
    }

    public class UtilMatematiTests
    {
        [Fact]
        public void CalculaTaxasFatoresEArredondamentos()
        {
            // Compounding 1% over 12 periods gives 1.01^12 − 1 ≈ 0.126825, rounded to 12.68, while
            // simple interest gives 1 × 12 = 12.
            Assert.Equal(12.68, Matemati.L_Round(Matemati.L_Fin(1, Matemati.TpRetFin.Taxa, TpJrSC.C_Composto, Matemati.TpRetFin.Taxa, 12), 2));
            Assert.Equal(12, Matemati.L_Fin(1, Matemati.TpRetFin.Taxa, TpJrSC.C_Simples, Matemati.TpRetFin.Taxa, 12), 6);
            // With factors in and out, a 1.02 factor over 3 simple periods becomes 1 + 0.02 × 3 =
            // 1.06.
            Assert.Equal(1.06, Matemati.L_Fin(1.02, Matemati.TpRetFin.Fator, TpJrSC.C_Simples, Matemati.TpRetFin.Fator, 3), 6);
            // Financing raises the charge on 100 at 10 from 10 to 11.11, and the default rounding
            // takes 2.5 up to 3.
            Assert.Equal(10, Matemati.L_TaxaSobreValor(100, 10, Financia.Nao));
            Assert.Equal(11.11, Matemati.L_TaxaSobreValor(100, 10, Financia.Sim));
            Assert.Equal(3, Matemati.L_Round(2.5));
        }
    }

    public class UtilCriptografiaTests
    {
        [Fact]
        public void CriptografaEGuardaUsuarioESenha()
        {
            // Both algorithms are expected to be reversible and to produce Base64 text that
            // differs from the input.
            foreach (var tipo in new[] { "3DES", "MD5" })
            {
                var crip = FactoryUtil.CreateCriptografia(tipo);
                var cifrado = crip.Criptografar("senha@123");
                Assert.NotEqual("senha@123", cifrado);
                Assert.True(Caracter.StringEmBase64(cifrado));
                Assert.Equal("senha@123", crip.Descriptografar(cifrado));
            }

            // SHA1 is one-way, so it is checked with Validate against the stored hash instead of
            // being decrypted.
            var sha = (CripSHA1JD)FactoryUtil.CreateCriptografia("SHA1");
            var hash = sha.Criptografar("senha@123");
            Assert.True(sha.Validate("senha@123", hash));
            Assert.False(sha.Validate("senha@124", hash));

            // Building the object from plain values fills the encrypted properties; a second
            // object given only those properties must recover both plain values.
            var origem = new UsuSenhaCrip("usuario", "segredo");
            var lido = new UsuSenhaCrip { UsuarioCripyt = origem.UsuarioCripyt, SenhaCripyt = origem.SenhaCripyt };
            Assert.NotEqual("segredo", lido.SenhaCripyt);
            Assert.Equal(("usuario", "segredo"), (lido.Usuario(), lido.Senha()));
        }
    }

    // APP_CONFIG_FILE is process-wide, so this runs alone and puts the old value back.
    [CollectionDefinition("UtilAppConfig", DisableParallelization = true)]
    public class UtilAppConfigColecao { }

    /// <summary>
    /// The fields are captured when xUnit creates the instance, before the test changes anything,
    /// and Dispose restores them. The working folder is reset before the temporary folder is
    /// deleted, so that folder is no longer the current directory when it is removed.
    /// </summary>
    [Collection("UtilAppConfig")]
    public class UtilConfiguracaoTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("utilcfg").FullName;
        private readonly object configAnterior = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE");
        private readonly string pastaAnterior = Directory.GetCurrentDirectory();

        public void Dispose()
        {
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configAnterior);
            Directory.SetCurrentDirectory(pastaAnterior);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LeAppSettingsDoWebConfigEIni()
        {
            // web.config only points to appSettings.config through the file attribute, and the
            // keys live in that second file.
            File.WriteAllText(Path.Combine(dir, "web.config"), "<configuration><appSettings file=\"appSettings.config\" /></configuration>");
            File.WriteAllText(Path.Combine(dir, "appSettings.config"),
                "<appSettings><add key=\"TipoAcessoBase\" value=\"UDL\" /><!-- x --><add key=\"DiretorioUdls\" value=\"/udl\" /></appSettings>");
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(dir, "web.config"));
            // A bare file name is read from the current folder.
            Directory.SetCurrentDirectory(dir);
            // The referenced file comes back as a full path inside the temporary folder.
            Assert.Equal(Path.Combine(dir, "appSettings.config"), UtilWebConfig.RetornarDiretorioAppSettingsWebConfig("web.config"));

            // Lookup ignores key case and an unknown key gives null; GetAllKeys lists the keys in
            // file order and skips the XML comment.
            Assert.Equal("UDL", ManagerAppSettings.GetValue("tipoacessobase"));
            Assert.Equal("/udl", ManagerAppSettings.GetValue("DiretorioUdls"));
            Assert.Null(ManagerAppSettings.GetValue("NaoExiste"));
            Assert.Equal(new[] { "TipoAcessoBase", "DiretorioUdls" }, ManagerAppSettings.GetAllKeys());

            // Writing a key again replaces its value only in its own section, and a key that was
            // never written reads as an empty string.
            var ini = new Ini(Path.Combine(dir, "ACESSO.ini"));
            ini.GravarChave("ACESSO", "USERNAME", "usuario");
            ini.GravarChave("ACESSO", "PASSWORD", "segredo");
            ini.GravarChave("OUTRA", "USERNAME", "outro");
            ini.GravarChave("ACESSO", "USERNAME", "novo");
            Assert.Equal("novo", ini.LerChave("ACESSO", "USERNAME"));
            Assert.Equal("segredo", ini.LerChave("ACESSO", "PASSWORD"));
            Assert.Equal("outro", ini.LerChave("OUTRA", "USERNAME"));
            Assert.Equal("", ini.LerChave("ACESSO", "DOMINIO"));
        }
    }

    public class UtilSerializacaoTests
    {
        public class Pessoa
        {
            public string Nome { get; set; }
            public List<string> Telefones { get; set; }
        }

        [Fact]
        public void SerializaEmXmlEBinario()
        {
            var p = new Pessoa { Nome = "Ana & Filhos", Telefones = new List<string> { "1133334444", "61999998888" } };
            var xml = XmlUtil.Serializar(p);
            // Serializing escapes the ampersand as an entity.
            Assert.Contains("<Nome>Ana &amp; Filhos</Nome>", xml);
            // This hand-written input holds a bare ampersand, which is not well-formed XML, yet
            // Deserializar is expected to read it as text.
            var lida = XmlUtil.Deserializar<Pessoa>("<Pessoa><Nome>Ana & Filhos</Nome><Telefones><string>1</string><string>2</string></Telefones></Pessoa>");
            Assert.Equal("Ana & Filhos", lida.Nome);
            Assert.Equal(new[] { "1", "2" }, lida.Telefones);
            Assert.Equal("Ana & Filhos", XmlUtil.Deserializar<Pessoa>(xml).Nome);

            var agencia = new Agencia { Numero = "0001", Digito = "9" };
            agencia.Telefones.Add("6133334444");
            // Agencia round-trips through bytes along with its Telefones list, and an empty array
            // yields null rather than an exception.
            var bin = BinaryUtil.Serializar(agencia);
            var copia = BinaryUtil.Deserializar<Agencia>(bin);
            Assert.Equal(("0001", "9", "6133334444"), (copia.Numero, copia.Digito, copia.Telefones[0]));
            Assert.Null(BinaryUtil.Deserializar<Agencia>(new byte[0]));
        }
    }

    public class UtilEnumFaixaBuscaTests
    {
        [Fact]
        public void ProcuraEnumsFaixasELista()
        {
            // Each UF member carries a description and a default value. Looking up an unknown
            // default value throws a plain Exception with a message, while RetornarEnumItem
            // matches member names and returns null on a miss.
            Assert.Equal("São Paulo", TipoUF.SP.ToDescription());
            Assert.Equal("SP", TipoUF.SP.ToDefaultValue());
            Assert.Equal(TipoUF.RJ, "RJ".GetEnumValueFromDefaultValue<TipoUF>());
            var erro = Assert.Throws<Exception>(() => "XX".GetEnumValueFromDefaultValue<TipoUF>());
            Assert.False(string.IsNullOrEmpty(erro.Message));
            Assert.Equal(TipoUF.MG, EnumUtil.RetornarEnumItem("MG", typeof(TipoUF)));
            Assert.Null(EnumUtil.RetornarEnumItem("Minas", typeof(TipoUF)));

            // pt-BR makes the comma in "10,5" a decimal separator, so the culture is switched only
            // for these checks and restored in finally.
            var cultura = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            try
            {
                // The result is a code: 0 when the value lies in one of the ranges, 1 when it lies
                // outside all of them.
                Assert.Equal(0, VerificadorDeFaixas.ValorEstaNaFaixa("1-5;8;10,5-12", 10.5));
                Assert.Equal(1, VerificadorDeFaixas.ValorEstaNaFaixa("1-5;8;10,5-12", 9));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = cultura;
            }
            // An open-ended range or non-numeric bounds give 2, and a reversed range such as 5-3
            // counts no integers.
            Assert.Equal(2, VerificadorDeFaixas.ValorEstaNaFaixa("1-5;8-", 3));
            Assert.Equal(2, VerificadorDeFaixas.ValorEstaNaFaixa("1-5;a-b", 3));
            Assert.Equal(0, VerificadorDeFaixas.NumeroTotalDeNumerosInteiros("5-3"));
            // Ranges that share the endpoint 5 count as crossing, while ranges ending at 4 and
            // starting at 5 do not.
            Assert.True(VerificadorDeFaixas.FaixarCruzada("1-5;5-8"));
            Assert.False(VerificadorDeFaixas.FaixarCruzada("1-4;5-8"));

            // The list is in ascending order. An exact search for 25 fails, the next-higher match
            // is 30 at index 2, and the previous one is 20 at index 1.
            IList lista = new ArrayList { 10, 20, 30, 40 };
            Assert.True(Localiza.L_AcharReg(lista, 30, Localiza.TpAcha.Exato, out var pos));
            Assert.Equal(2, pos);
            Assert.False(Localiza.L_AcharReg(lista, 25, Localiza.TpAcha.Exato, out _));
            Assert.True(Localiza.L_AcharReg(lista, 25, Localiza.TpAcha.ExatoOuProximo, out pos));
            Assert.Equal(2, pos);
            Assert.True(Localiza.L_AcharReg(lista, 25, Localiza.TpAcha.ExatoOuAnterior, out pos));
            Assert.Equal(1, pos);
        }
    }

    public class UtilEstadosTests
    {
        [Fact]
        public void EstadosEDdds()
        {
            // UF lookup trims and ignores case and returns an empty string for unknown codes, but
            // ConverterTipoUF does not accept lowercase "sp".
            Assert.Equal("São Paulo", Estado.ObterNomeDoEstadoPorUF(" sp "));
            Assert.Equal(string.Empty, Estado.ObterNomeDoEstadoPorUF("XX"));
            Assert.Equal(27, Estado.ObterTodasUFs().Count());
            // Area codes map to their state, and NaoDefinido maps to NaoDefinido.
            Assert.Equal(TipoUF.SP, UtilModulos.ConverterDDDToUF(TipoDDD.DDD11));
            Assert.Equal(TipoUF.DF, UtilModulos.ConverterDDDToUF(TipoDDD.DDD61));
            Assert.Equal(TipoUF.NaoDefinido, UtilModulos.ConverterDDDToUF(TipoDDD.NaoDefinido));
            Assert.Equal(TipoUF.NaoDefinido, UtilModulos.ConverterTipoUF("sp"));
            // The dispatcher table has one row per state, and its seventh row holds DF in the
            // Codigo column.
            var tabela = DispatcherUtil.ListaDeEstados().Tables[0];
            Assert.Equal(27, tabela.Rows.Count);
            Assert.Equal("DF", tabela.Rows[6]["Codigo"]);
        }
    }

    public class UtilJDErroTests
    {
        [Fact]
        public void ErrosCodificadosComMensagem()
        {
            // GerarErro throws a JDErro that carries the field name and the numeric code 102 for a
            // missing required field.
            var erro = Assert.Throws<JDErro>(() => JDErro.GerarErro("CPF", JDErro.CAMPOOBRIGATORIO, "CPF"));
            Assert.Equal(("CPF", 102), (erro.Campo, erro.CodErro));
            Assert.Contains("CPF", erro.Message);
            // The looping-calculation text spans five lines, an unknown code 999 still appears in
            // its message, and the {0} placeholder is filled with the parameter name.
            Assert.Equal(5, JDErro.DesErro(JDErro.CALCULOLOOPING, "").Split(Environment.NewLine).Length);
            Assert.Contains("999", JDErro.DesErro(999, "x"));
            Assert.DoesNotContain("{0}", JDErro.DesErro(JDErro.PARAMETROINVALIDO, "pIdade"));
        }
    }

    public class UtilDataRowTests
    {
        /// <summary>
        /// Each attribute names the source column and its column type, which can differ from the
        /// property type: string flags become bool and int codes become the enum. Limite starts at
        /// -1 to show that a DBNull column leaves it untouched.
        /// </summary>
        public class Cliente : DataRowMapper
        {
            [DataRowField("NM_CLI", typeof(string))] public string Nome { get; set; }
            [DataRowField("ID_ATIVO", typeof(string))] public bool Ativo { get; set; }
            [DataRowField("TP_UF", typeof(int))] public TipoUF Uf { get; set; }
            [DataRowField("VL_LIM", typeof(double))] public double Limite { get; set; } = -1;
        }

        /// <summary>
        /// VL_LIM is typed object so one row can hold DBNull and the other a double, and QT_TXT
        /// holds parseable and unparseable text for the fallback test.
        /// </summary>
        private static DataSet Dados()
        {
            var t = new DataTable();
            t.Columns.Add("NM_CLI", typeof(string));
            t.Columns.Add("ID_ATIVO", typeof(string));
            t.Columns.Add("TP_UF", typeof(int));
            t.Columns.Add("VL_LIM", typeof(object));
            t.Columns.Add("QT_TXT", typeof(string));
            t.Rows.Add("Ana", "S", (int)TipoUF.SP, DBNull.Value, "12");
            t.Rows.Add("Bia", "n", (int)TipoUF.DF, 1500.0, "abc");
            var ds = new DataSet();
            ds.Tables.Add(t);
            return ds;
        }

        [Fact]
        public void LeCamposEMapeiaLinhas()
        {
            var ds = Dados();
            var linha = ds.Tables[0].Rows[0];
            Assert.Equal("Ana", linha.FieldToString("NM_CLI"));
            // DBNull makes FieldToDouble return the supplied default of 7.5.
            Assert.Equal(7.5, linha.FieldToDouble("VL_LIM", 7.5));
            Assert.True(linha.ExisteCampo("TP_UF"));
            Assert.False(linha.ExisteCampo("NAO_EXISTE"));

            var ana = new Cliente();
            ana.MapFromDataRow(linha);
            var bia = new Cliente();
            bia.MapFromDataRow(ds.Tables[0].Rows[1]);
            // "S" maps to true and lowercase "n" maps to false.
            Assert.Equal(("Ana", true, TipoUF.SP, -1.0), (ana.Nome, ana.Ativo, ana.Uf, ana.Limite));
            Assert.Equal(("Bia", false, TipoUF.DF, 1500.0), (bia.Nome, bia.Ativo, bia.Uf, bia.Limite));

            // indice picks the row that the GetConteudo readers use.
            var tip = new DataSetTipificadosBase(ds) { indice = 1 };
            Assert.Equal("Bia", tip.GetConteudoString("NM_CLI"));
            Assert.Equal((int)TipoUF.DF, tip.GetConteudoInt("TP_UF"));
        }

        [Fact]
        public void ConteudoInvalidoDevolveOPadraoDoChamador()
        {
            var tip = new DataSetTipificadosBase(Dados()) { indice = 1 };
            // "abc" cannot be parsed as an int, a double or a date, so each reader returns the
            // caller's default; on row 0, "12" parses normally.
            Assert.Equal(-1, tip.GetConteudoInt("QT_TXT", -1));
            Assert.Equal(2.5, tip.GetConteudoDouble("QT_TXT", 2.5));
            Assert.Equal(new DateTime(2000, 1, 1), tip.GetConteudoDateTime("QT_TXT", new DateTime(2000, 1, 1)));
            tip.indice = 0;
            Assert.Equal(12, tip.GetConteudoInt("QT_TXT", -1));
        }
    }

    public class UtilNLogHelperTests
    {
        [Theory]
        [InlineData("a\nb\nc\n")]
        [InlineData("a\r\nb\r\nc")]
        public void ReadTailDevolveAsUltimasNLinhas(string conteudo)
        {
            // Each case gets its own temporary folder, which is deleted in finally even if the
            // assertion fails.
            var dir = Directory.CreateTempSubdirectory("utillog").FullName;
            try
            {
                var arquivo = Path.Combine(dir, "app.log");
                File.WriteAllText(arquivo, conteudo);
                // The cases cover LF with a trailing newline and CRLF without one. Stripping \r
                // makes the comparison independent of line endings, and the trailing newline must
                // not count as an empty last line.
                Assert.Equal(new[] { "b", "c" }, NLogHelper.ReadTail(arquivo, 2).Split('\n').Select(l => l.TrimEnd('\r')));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
