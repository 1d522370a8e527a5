/*
 * Shared FluentValidation rule extensions with fixed Portuguese messages. It also has helpers that
 * log validation failures through NLog at a level matching their severity, then raise
 * ValidationException.
 */
using FluentValidation;
using FluentValidation.Results;
using NLog;

namespace IXTEREN.Padrao.Validators;

public static class ValidatorHelpers
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    // Validação de campos
    public static IRuleBuilderOptions<T, TProperty> IsRequired<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder, string propertyName)
    {
        // NotEmpty rejects null, empty or whitespace strings, empty collections and default
        // values, so an int property of 0 also fails.
        return ruleBuilder.NotEmpty().WithMessage($"O campo '{propertyName}' é de preenchimento obrigatório.");
    }

    public static IRuleBuilderOptions<T, TProperty> MustNotBeNull<T, TProperty>(this IRuleBuilder<T, TProperty> ruleBuilder, string nomeObjeto)
        where TProperty : class
    {
        return ruleBuilder.Must(x => x != null).WithMessage($"{nomeObjeto} não encontrado.");
    }

    // Tratamento de validação
    public static void HandleValidationErrors(this ValidationResult result)
    {
        // Failures of every severity, warnings included, are logged and put into the exception. It
        // is thrown even when Errors is empty, so callers check IsValid first.
        foreach (var erro in result.Errors)
        {
            erro.LogValidationResult();
        }

        throw new ValidationException(result.Errors);
    }

    public static void LogValidationResult(this ValidationFailure validationFailure)
    {
        switch (validationFailure.Severity)
        {
            case Severity.Error:
                // The doubled braces leave literal {PropertyName} and {ErrorMessage} placeholders,
                // which NLog fills from the following arguments as a message template.
                _logger.Error($"Erro na validação: {{PropertyName}} - {{ErrorMessage}}", validationFailure.PropertyName, validationFailure.ErrorMessage);
                break;

            case Severity.Warning:
                _logger.Warn($"Alerta na validação: {{PropertyName}} - {{ErrorMessage}}", validationFailure.PropertyName, validationFailure.ErrorMessage);
                break;

            case Severity.Info:
                _logger.Info($"Informação na validação: {{PropertyName}} - {{ErrorMessage}}", validationFailure.PropertyName, validationFailure.ErrorMessage);
                break;

            // Reached only by a Severity value outside Error, Warning and Info, which is still
            // logged at Info.
            default:
                _logger.Info($"Debug validação: {{PropertyName}} - {{ErrorMessage}}", validationFailure.PropertyName, validationFailure.ErrorMessage);
                break;
        }
    }

    public static string ToPtBr(this Severity severity)
    {
        // Any Severity value outside the three named ones maps to "desconhecido".
        return severity switch
        {
            Severity.Error => "erro",
            Severity.Warning => "alerta",
            Severity.Info => "informação",
            _ => "desconhecido"
        };
    }
}
