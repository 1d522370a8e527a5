/*
 * Declares prompt-based text input, with variants for plain, required, valid-path and masked
 * entry.
 */
namespace IXTEREN.Gmud.Lib.Interfaces
{
    public interface IUserInputService
    {
        string GetInput(string prompt);

        string GetValidPath(string prompt);

        string GetRequiredInput(string prompt);

        string GetMaskedInput(string prompt, bool required = true, char mask = '*');
    }
}
