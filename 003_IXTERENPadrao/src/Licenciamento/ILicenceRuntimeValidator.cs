/*
 * Checks at runtime against an expected client and product, returning a LicenceRuntimeDecision.
 */
namespace IXTEREN.Padrao.Licenciamento;

public interface ILicenceRuntimeValidator
{
    LicenceRuntimeDecision Validate(string expectedClient, string expectedProduct);
}
