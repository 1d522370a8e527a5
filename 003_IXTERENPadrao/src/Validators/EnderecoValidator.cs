/*
 * Validates an address: a null model fails once, otherwise CEP is required and format-checked.
 * Bairro and Cidade rules exist only after their Add methods run.
 */
using IXTEREN.Padrao.Interfaces;
using FluentValidation;

namespace IXTEREN.Padrao.Validators;

public class EnderecoValidator : AbstractValidator<IEnderecoModel>
{
    public EnderecoValidator()
    {
        RuleFor(x => x)
           .MustNotBeNull("Endereço");

        When(x => x != null, () =>
        {
            RuleFor(x => x.CEP)
                .IsRequired("CEP");

            // Skipped for a blank CEP, so only the required error shows. "12345-678" and
            // "12345678" pass, while "1234-5678" gives a warning.
            RuleFor(x => x.CEP)
                .Matches(@"^\d{5}-?\d{3}$")
                .WithSeverity(Severity.Warning)
                .WithMessage("Deve estar no formato 00000-000 ou 00000000")
                .When(x => !string.IsNullOrWhiteSpace(x.CEP));
        });
    }

    public void AddValidacaoBairro()
    {
        RuleFor(x => x.Bairro)
            .IsRequired("Bairro");
    }

    public void AddValidacaoCidade()
    {
        RuleFor(x => x.Cidade)
            .IsRequired("Cidade");
    }

}
