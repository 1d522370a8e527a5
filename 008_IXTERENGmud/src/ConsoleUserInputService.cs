/*
 * Reads answers from the console. GetRequiredInput repeats GetInput until the text is not blank,
 * and GetValidPath repeats that until the text names an existing file or directory. GetMaskedInput
 * reads key by key and echoes a mask instead of the typed characters.
 */
using System;
using System.IO;
using System.Text;
using IXTEREN.Gmud.Lib.Interfaces;

namespace IXTEREN.Gmud;

/// <summary>
/// Lê do console as entradas que os serviços pedem ao usuário.
/// </summary>
public class ConsoleUserInputService : IUserInputService
{
    public string GetInput(string prompt)
    {
        Console.Write(prompt);
        return Console.ReadLine();
    }

    public string GetValidPath(string prompt)
    {
        string path;
        do
        {
            // Blank answers and paths that exist as neither file nor directory both repeat the
            // prompt, with no retry limit.
            path = GetRequiredInput(prompt);
        } while (!Directory.Exists(path) && !File.Exists(path));

        return path;
    }

    public string GetRequiredInput(string prompt)
    {
        string value;
        do
        {
            // Sem entrada (fim do arquivo) não há como insistir.
            value = GetInput(prompt) ?? throw new InvalidOperationException("Entrada obrigatória não informada.");
        } while (string.IsNullOrWhiteSpace(value));

        return value;
    }

    public string GetMaskedInput(string prompt, bool required = true, char mask = '*')
    {
        // Entrada redirecionada não tem teclado: lê a linha inteira.
        if (Console.IsInputRedirected)
            return required ? GetRequiredInput(prompt) : GetInput(prompt);

        string value;
        do
        {
            Console.Write(prompt);
            var input = new StringBuilder();
            ConsoleKeyInfo key;
            while ((key = Console.ReadKey(true)).Key != ConsoleKey.Enter)
            {
                if (key.Key == ConsoleKey.Backspace)
                {
                    // Backspace on an empty buffer is ignored so the cursor never moves back into
                    // the prompt.
                    if (input.Length == 0) continue;
                    input.Length--;
                    // Back, space, back erases the last mask character from the screen.
                    Console.Write("\b \b");
                }
                else if (!char.IsControl(key.KeyChar))
                {
                    input.Append(key.KeyChar);
                    Console.Write(mask);
                }
            }
            Console.WriteLine();
            value = input.ToString();
        } while (required && string.IsNullOrWhiteSpace(value));

        return value;
    }
}
