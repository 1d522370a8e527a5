using System;
using IXTEREN.Token.Infraestrutura;

namespace IXTEREN.Padrao.Licenciamento;

/// <summary>
/// Centraliza os nomes e o prefixo das variáveis de ambiente da licença.
/// </summary>
public static class LicenceEnvironmentVariables
{
    /// <summary>
    /// Nome da variável com o cliente autorizado pela licença.
    /// </summary>
    public const string ClientVariable = "LANLALOR_CLIENTE";

    /// <summary>
    /// Nome compartilhado da chave da licença.
    /// </summary>
    public const string LicenceKey = "Licence";

    /// <summary>
    /// Resolve o prefixo da variável para o cliente informado.
    /// </summary>
    /// <param name="client">Nome do cliente autorizado pela licença.</param>
    /// <returns>Prefixo com o suporte aplicado ao cliente.</returns>
    public static string GetPrefix(string client)
        => string.IsNullOrWhiteSpace(client)
            ? throw new ArgumentException("O cliente deve ser informado.", nameof(client))
            : client.Trim().ToUpperInvariant() == "LANLALOR"
                ? "LANLALOR__"
                : $"LANLALOR_{client.Trim().ToUpperInvariant()}__";

    /// <summary>
    /// Resolve o nome da variável de licença para o cliente informado.
    /// </summary>
    /// <param name="client">Nome do cliente autorizado pela licença.</param>
    /// <returns>Nome completo da variável de licença.</returns>
    public static string GetLicenceVariable(string client)
        => GetPrefix(client) + LicenceKey;
}

/// <summary>
/// Resultado técnico da validação da licença em runtime.
/// </summary>
public sealed class LicenceRuntimeDecision
{
    /// <summary>
    /// Inicializa o resultado com o status produzido pelo serviço de token.
    /// </summary>
    /// <param name="isValid">Indica se a licença foi aceita.</param>
    /// <param name="status">Status técnico da validação.</param>
    /// <param name="expectedProduct">Produto esperado para a validação.</param>
    public LicenceRuntimeDecision(
        bool isValid,
        LicenceValidationStatus status,
        string expectedProduct)
    {
        IsValid = isValid;
        Status = status;
        // A null product is stored as an empty string, so ExpectedProduct is never null.
        ExpectedProduct = expectedProduct ?? string.Empty;
    }

    /// <summary>
    /// Indica se a licença foi aceita.
    /// </summary>
    public bool IsValid { get; }

    /// <summary>
    /// Status técnico da validação.
    /// </summary>
    public LicenceValidationStatus Status { get; }

    /// <summary>
    /// Produto esperado para a validação.
    /// </summary>
    public string ExpectedProduct { get; }
}

/// <summary>
/// Valida a licença por cliente antes da montagem da pipeline da API.
/// </summary>
public sealed class LicenceRuntimeValidator : ILicenceRuntimeValidator
{
    private readonly Func<string?> _clientProvider;
    private readonly Func<string, string?> _licenceProvider;
    private readonly Func<LicenceValidationRequest, LicenceRuntimeDecision> _validate;

    /// <summary>
    /// Inicializa o validador com a integração real de tokens.
    /// </summary>
    public LicenceRuntimeValidator()
        : this(
            ReadEnvironmentClient,
            ReadEnvironmentLicence,
            ValidateToken)
    {
    }

    /// <summary>
    /// Inicializa o validador com fonte de licença e integração real de tokens.
    /// </summary>
    /// <param name="licenceProvider">Fonte da licença criptografada.</param>
    public LicenceRuntimeValidator(Func<string?> licenceProvider)
        : this(
            null,
            _ => licenceProvider(),
            ValidateToken)
    {
        // The chained constructor only sees a lambda that wraps this provider, so a null provider
        // would fail only on first use; this check makes it fail at construction.
        if (licenceProvider == null)
        {
            throw new ArgumentNullException(nameof(licenceProvider));
        }
    }

    /// <summary>
    /// Inicializa o validador com fonte de licença e serviço de token customizados.
    /// </summary>
    /// <param name="licenceProvider">Fonte da licença criptografada.</param>
    /// <param name="validate">Validação de token utilizada pelo runtime.</param>
    public LicenceRuntimeValidator(
        Func<string?> licenceProvider,
        Func<LicenceValidationRequest, LicenceRuntimeDecision> validate)
        : this(null, _ => licenceProvider(), validate)
    {
        // The same reason as above: a null here would otherwise surface only inside Validate.
        if (licenceProvider == null)
        {
            throw new ArgumentNullException(nameof(licenceProvider));
        }
    }

    /// <summary>
    /// Inicializa o validador com fonte de licença e serviço de token customizados.
    /// </summary>
    /// <param name="licenceProvider">Fonte da licença para o cliente esperado.</param>
    /// <param name="validate">Validação de token utilizada pelo runtime.</param>
    public LicenceRuntimeValidator(
        Func<string, string?> licenceProvider,
        Func<LicenceValidationRequest, LicenceRuntimeDecision> validate)
        : this(null, licenceProvider, validate)
    {
    }

    /// <summary>
    /// Inicializa o validador com cliente, fonte de licença e serviço de token customizados.
    /// </summary>
    public LicenceRuntimeValidator(
        Func<string?>? clientProvider,
        Func<string, string?> licenceProvider,
        Func<LicenceValidationRequest, LicenceRuntimeDecision> validate)
    {
        // A null client provider turns off the client check, and only the licence is validated.
        _clientProvider = clientProvider;
        _licenceProvider = licenceProvider
            ?? throw new ArgumentNullException(nameof(licenceProvider));
        _validate = validate
            ?? throw new ArgumentNullException(nameof(validate));
    }

    /// <summary>
    /// Valida a licença informada para o produto esperado.
    /// </summary>
    /// <param name="expectedClient">Cliente esperado pelo serviço.</param>
    /// <param name="expectedProduct">Produto esperado pelo serviço.</param>
    /// <returns>Decisão técnica da validação.</returns>
    public LicenceRuntimeDecision Validate(string expectedClient, string expectedProduct)
    {
        if (_clientProvider != null)
        {
            // An unset or blank variable is reported as missing before any comparison takes place.
            string client = _clientProvider() ?? string.Empty;
            if (string.IsNullOrWhiteSpace(client))
            {
                return new LicenceRuntimeDecision(
                    false,
                    LicenceValidationStatus.EnvironmentVariableMissing,
                    expectedProduct);
            }

            // Both sides are trimmed and compared ignoring case, so " acme" matches "ACME"; a null
            // expected client never matches.
            if (!string.Equals(
                client.Trim(),
                expectedClient?.Trim(),
                StringComparison.OrdinalIgnoreCase))
            {
                return new LicenceRuntimeDecision(
                    false,
                    LicenceValidationStatus.InvalidClient,
                    expectedProduct);
            }
        }

        // The licence is looked up by the expected client, not by the value read from the client
        // variable.
        var request = new LicenceValidationRequest
        {
            Licence = _licenceProvider(expectedClient ?? string.Empty) ?? string.Empty,
            ExpectedClient = expectedClient ?? string.Empty,
            ExpectedProduct = expectedProduct ?? string.Empty,
            Encrypted = false
        };

        return _validate(request);
    }

    /// <summary>
    /// Lê o cliente autorizado pela licença.
    /// </summary>
    /// <returns>Cliente informado na variável de ambiente.</returns>
    private static string ReadEnvironmentClient()
        => Environment.GetEnvironmentVariable(LicenceEnvironmentVariables.ClientVariable)
            ?? string.Empty;

    /// <summary>
    /// Lê a licença do ambiente.
    /// </summary>
    /// <param name="expectedClient">Cliente autorizado pela aplicação.</param>
    /// <returns>Conteúdo da variável de ambiente.</returns>
    private static string ReadEnvironmentLicence(string expectedClient)
        => string.IsNullOrWhiteSpace(expectedClient)
            ? string.Empty
            : Environment.GetEnvironmentVariable(
                LicenceEnvironmentVariables.GetLicenceVariable(expectedClient))
                ?? string.Empty;

    /// <summary>
    /// Executa a validação pelo serviço de token da plataforma.
    /// </summary>
    /// <param name="request">Dados da validação.</param>
    /// <returns>Decisão técnica da validação.</returns>
    private static LicenceRuntimeDecision ValidateToken(
        LicenceValidationRequest request)
    {
        // The token service decides validity and status; only the expected product is taken from
        // the request.
        LicenceValidationResult validation = TokenService.ValidateLicence(request);

        return new LicenceRuntimeDecision(
            validation.IsValid,
            validation.Status,
            request.ExpectedProduct);
    }
}
