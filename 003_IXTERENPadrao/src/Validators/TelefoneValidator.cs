/*
 * Validates a phone model: a null model fails once, otherwise NumeroTelefone is required. The DDD
 * rule applies only after AddValidacaoDDD is called, and each call adds it again.
 */
using IXTEREN.Padrao.Interfaces;
using FluentValidation;

namespace IXTEREN.Padrao.Validators;

public class TelefoneValidator : AbstractValidator<ITelefoneModel>
{
    public TelefoneValidator()
    {
        RuleFor(x => x)
            .MustNotBeNull("Telefone");

        When(x => x != null, () =>
        {
            RuleFor(x => x.NumeroTelefone)
                .IsRequired("Número de telefone");
        });
    }

    public void AddValidacaoDDD()
    {
        RuleFor(x => x.DDD)
            .IsRequired("DDD");
    }

}
