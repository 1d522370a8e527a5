using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Modelos.Esteira;
using Newtonsoft.Json;

namespace IXTEREN.Padrao.Servicos.Esteira
{
    /// <summary>
    /// Regras puras de serialização / desserialização / validação do layout
    /// de importação / exportação da esteira.
    /// </summary>
    public static class EsteiraImportExportService
    {
        /// <summary>
        /// Identificador fixo do layout de arquivo.
        /// </summary>
        public const string LAYOUT = "IXTEREN.ESTEIRA.MODELO";

        /// <summary>
        /// Versão atual do layout suportada pelo leitor da API.
        /// </summary>
        public const int VERSAO_ATUAL = 1;

        /// <summary>
        /// Produto de origem que identifica um modelo de cartão.
        /// </summary>
        public const string PRODUTO_CARTAO = "CARTAO";

        /// <summary>
        /// Produto de origem que identifica um modelo de cadastro do produto consignado.
        /// </summary>
        public const string PRODUTO_CONSIG = "CONSIG";

        /// <summary>
        /// Separador interno usado para transportar mais de um modelo de destino
        /// em uma única atividade do arquivo.
        /// </summary>
        public const char SEPARADOR_DESTINO = ';';

        /// <summary>
        /// Valor sentinela usado quando a atividade é o fim da esteira (sem destino).
        /// </summary>
        public const string SEM_DESTINO = "0";

        /// <summary>
        /// Shared by every call to Serializar; null properties are left out of the output, so
        /// absent optional fields do not appear in the exported file at all.
        /// </summary>
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            Formatting = Formatting.Indented,
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
        };

        /// <summary>
        /// Produtos de origem suportados pelo fluxo de exportação / importação (cartão e consignado).
        /// </summary>
        public static IReadOnlyList<string> ProdutosSuportados { get; } = new List<string> { PRODUTO_CARTAO, PRODUTO_CONSIG };

        /// <summary>
        /// Retorna <c>true</c> se o produto informado é um dos produtos suportados
        /// pelo fluxo de exportação / importação de esteira.
        /// </summary>
        /// <param name="produto">Identificador do produto (ex.: <c>"CARTAO"</c> ou <c>"CONSIG"</c>).</param>
        public static bool EhProdutoSuportado(string produto)
        {
            if (produto == null)
                return false;

            var produtoNormalizado = produto.Trim();
            if (produtoNormalizado.Length == 0)
                return false;

            // Comparison ignores case and surrounding spaces, so " cartao " is accepted; the
            // stored Produto itself is not rewritten here.
            return ProdutosSuportados.Any(p => string.Equals(p, produtoNormalizado, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Serializa um <see cref="EsteiraModeloArquivo"/> em JSON.
        /// O layout marcado como formatado (indentado) para facilitar a leitura por humanos.
        /// </summary>
        public static string Serializar(EsteiraModeloArquivo arquivo)
        {
            if (arquivo == null)
                throw new ArgumentNullException(nameof(arquivo));

            var layout = arquivo.Layout ?? string.Empty;
            var produto = arquivo.Produto ?? string.Empty;

            // An empty or blank Layout is filled with the fixed identifier, so a freshly built
            // file always passes ValidarLayout on import.
            arquivo.Layout = layout.Trim().Length == 0 ? LAYOUT : layout.Trim();
            arquivo.Produto = produto.Trim();

            // Zero or negative versions are replaced by VERSAO_ATUAL; positive values above it are
            // kept and will be rejected by DesserializarValidar.
            if (arquivo.Versao <= 0)
                arquivo.Versao = VERSAO_ATUAL;

            // The input object is modified in place before serializing, so the caller sees the
            // trimmed Layout, Produto and adjusted Versao afterwards.
            return JsonConvert.SerializeObject(arquivo, _settings);
        }

        /// <summary>
        /// Desserializa o JSON recebido na rota e executa todas as validações de
        /// layout: formato, identificador, versão suportada, produto e lista de modelos.
        /// </summary>
        /// <param name="json">Conteúdo recebido no corpo da requisição (arquivo do layout).</param>
        /// <returns>O arquivo desserializado + validado pronto para uso nos conectores.</returns>
        /// <exception cref="EsteiraArquivoInvalidoException">Quando o JSON é inválido ou fora do esperado.</exception>
        /// <exception cref="EsteiraLayoutInvalidoException">Quando o campo <c>Layout</c> diverge do esperado.</exception>
        /// <exception cref="EsteiraVersaoNaoSuportadaException">Quando a <c>Versao</c> não é suportada.</exception>
        public static EsteiraModeloArquivo DesserializarValidar(string json)
        {
            // Whitespace-only content is treated as empty and reported before any parsing is
            // attempted.
            if (json == null || json.Trim().Length == 0)
                throw new EsteiraArquivoInvalidoException("O arquivo de esteira está vazio.");

            EsteiraModeloArquivo arquivo;
            try
            {
                // Uses default settings, not _settings; property matching in Newtonsoft is
                // case-insensitive, so the camelCase output of Serializar reads back.
                arquivo = JsonConvert.DeserializeObject<EsteiraModeloArquivo>(json);
            }
            catch (JsonException ex)
            {
                throw new EsteiraArquivoInvalidoException("O arquivo de esteira não é um JSON válido: {0}", ex.Message);
            }

            // The JSON literal null deserializes without error to a null object, so it needs its
            // own check.
            if (arquivo == null)
                throw new EsteiraArquivoInvalidoException("O arquivo de esteira não pôde ser interpretado.");

            // Order matters: layout first, then version, then content, so a file from another
            // layout is reported as such rather than as a content error.
            ValidarLayout(arquivo);
            ValidarVersao(arquivo);
            ValidarConteudo(arquivo);

            return arquivo;
        }

        /// <summary>
        /// Retorna <c>true</c> quando a versão informada é compatível com o leitor da API.
        /// </summary>
        public static bool VersaoSuportada(int versao)
        {
            // Accepts 1 through VERSAO_ATUAL; with VERSAO_ATUAL = 1 only version 1 passes.
            return versao >= EsteiraModeloArquivo.VERSAO_INICIAL && versao <= VERSAO_ATUAL;
        }

        /// <summary>
        /// Corta um texto da persistência se ultrapassar o tamanho máximo do campo.
        /// Útil para prevenir truncamento silencioso pelo banco no INSERT/UPDATE.
        /// </summary>
        public static string Truncar(string texto, int tamanhoMaximo)
        {
            // Zero or negative limits are rejected even when texto is null.
            if (tamanhoMaximo <= 0)
                throw new ArgumentOutOfRangeException(nameof(tamanhoMaximo), tamanhoMaximo, "O tamanho máximo deve ser maior que zero.");

            // Null becomes an empty string, never null.
            if (texto == null)
                return string.Empty;

            if (texto.Length <= tamanhoMaximo)
                return texto;

            // With 3 or fewer characters there is no room for the ellipsis, so the text is cut
            // plainly; e.g. "abcdef" with 3 gives "abc".
            if (tamanhoMaximo <= 3)
                return texto.Substring(0, tamanhoMaximo);

            // Result length equals tamanhoMaximo; e.g. "abcdefghij" with 6 gives "abc...".
            return texto.Substring(0, tamanhoMaximo - 3) + "...";
        }

        private static void ValidarLayout(EsteiraModeloArquivo arquivo)
        {
            var layout = arquivo.Layout ?? string.Empty;
            // The comparison is ordinal and case-sensitive after trimming, unlike the product
            // check.
            if (layout.Trim().Length == 0 || !string.Equals(layout.Trim(), LAYOUT, StringComparison.Ordinal))
            {
                throw new EsteiraLayoutInvalidoException(
                    "Layout inválido. Esperado '{0}', recebido '{1}'.", LAYOUT, layout);
            }
        }

        private static void ValidarVersao(EsteiraModeloArquivo arquivo)
        {
            if (!VersaoSuportada(arquivo.Versao))
            {
                throw new EsteiraVersaoNaoSuportadaException(
                    "Versão de layout não suportada. Esperado entre 1 e {0}, recebido '{1}'.", VERSAO_ATUAL, arquivo.Versao);
            }
        }

        private static void ValidarConteudo(EsteiraModeloArquivo arquivo)
        {
            // Also rejects null or blank Produto, since EhProdutoSuportado returns false for
            // those.
            if (!EhProdutoSuportado(arquivo.Produto))
            {
                throw new EsteiraArquivoInvalidoException(
                    "Produto de origem inválido '{0}'. Esperado um destes: {1}.",
                    arquivo.Produto ?? string.Empty, string.Join(", ", ProdutosSuportados));
            }

            if (arquivo.Modelo == null)
            {
                throw new EsteiraArquivoInvalidoException("O arquivo de esteira não contém o modelo.");
            }

            if (arquivo.Modelo.Nome == null || arquivo.Modelo.Nome.Trim().Length == 0)
            {
                throw new EsteiraArquivoInvalidoException("O arquivo de esteira não contém o nome do modelo.");
            }

            // At least one activity is required; the activities' own contents are not checked
            // here.
            if (arquivo.Modelo.Atividades == null || arquivo.Modelo.Atividades.Count == 0)
            {
                throw new EsteiraArquivoInvalidoException("O arquivo de esteira não contém atividades.");
            }
        }
    }
}
