/*
 * Parses delivery URLs, zip file names and directory names with named-group regexes into client,
 * solution, version and branch values. Each validator first sets its out values to empty strings
 * and copies the captured groups only on a match. It then accepts the result only when the branch
 * is exactly HML or PRD and, where a client is captured, SiglaExtensions.IsValidClient accepts it.
 * The dictionary overload of ValidateDirectory wraps the out-parameter overload.
 */
using IXTEREN.Clientes;
using System.Text.RegularExpressions;


namespace IXTEREN.Gmud.Lib.Validators;

public class PathValidator
{

    private static readonly string BaseUrlPattern = @"^https:\/\/arquivos\.fornecedor\.example\/Entregas\/";
    private static readonly string ClientNamePattern = "(?<ClientName>[A-Za-z0-9_\\-]+)";
    private static readonly string SolutionNamePattern = "(?<SolutionName>[A-Za-z0-9_\\-]+)";
    /// <summary>
    /// Version must have four dot-separated numeric parts, such as 1.2.3.4.
    /// </summary>
    private static readonly string VersionPattern = @"(?<Version>[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+)";
    private static readonly string BranchPattern = @"(?<Branch>[A-Za-z0-9_\-]+)";
    private static readonly string FileExtensionPattern = @"\.zip$";

    // Regex para URLs completas
    private static readonly Regex UrlRegex = new Regex(
        $"{BaseUrlPattern}{ClientNamePattern}/{SolutionNamePattern}-{VersionPattern}-{BranchPattern}{FileExtensionPattern}",
        RegexOptions.Compiled);

    // Regex para somente o nome do arquivo
    private static readonly Regex FileNameRegex = new Regex(
        $"{SolutionNamePattern}-{VersionPattern}-{BranchPattern}{FileExtensionPattern}",
        RegexOptions.Compiled);

    // Regex para nomes de diretórios
    private static readonly Regex DirectoryRegex = new Regex(
        $"{SolutionNamePattern}-{ClientNamePattern}-v{VersionPattern}-{BranchPattern}",
        RegexOptions.Compiled);

    /// <summary>
    /// Validar URL completa. Caso seja necessário validar somente o arquivo/pasta use as regras de diretórios do PathValidator.
    /// </summary>
    public static bool ValidateUrl(string url, out string clientName, out string solutionName, out string version, out string branch)
    {
        clientName = solutionName = version = branch = string.Empty;

        // The pattern is anchored at both ends, so the whole URL must fit, including the https
        // base and the .zip suffix.
        var match = UrlRegex.Match(url);
        if (match.Success)
        {
            bool isValid = true;
            clientName = match.Groups["ClientName"].Value;
            solutionName = match.Groups["SolutionName"].Value;
            version = match.Groups["Version"].Value;
            branch = match.Groups["Branch"].Value;

            // IsValidBranchEnvironmentName returns true for anything other than HML or PRD, so
            // this rejects every branch except those two.
            if (IsValidBranchEnvironmentName(branch)) 
                isValid = false;

            if (isValid && !SiglaExtensions.IsValidClient(clientName))
                isValid = false;

            return isValid;
        }

        return false;
    }

    /// <summary>
    /// Valida nomes de diretório padrão utilizado no IXTEREN.
    /// </summary>
    public static bool ValidateDirectory(string path, out Dictionary<string, string> directoryInfoValues)
    {

        // When the path does not match, the dictionary holds empty strings, because the overload
        // below resets them before matching.
        bool isValid = ValidateDirectory(path, out string clientName, out string solutionName, out string version, out string branch);

        directoryInfoValues = new Dictionary<string, string>
        {
            { "ClientName", clientName },
            { "SolutionName", solutionName },
            { "Version", version },
            { "Branch", branch }
        };

        return isValid;
    }
    /// <summary>
    /// Valida nomes de diretório padrão utilizado no IXTEREN.
    /// </summary>
    public static bool ValidateDirectory(string path, out string clientName, out string solutionName, out string version, out string branch)
    {
        clientName = solutionName = version = branch = string.Empty;

        var match = DirectoryRegex.Match(path);
        if (match.Success)
        {
            bool isValid = true;
            clientName = match.Groups["ClientName"].Value;
            solutionName = match.Groups["SolutionName"].Value;
            version = match.Groups["Version"].Value;
            branch = match.Groups["Branch"].Value;

            // Either check can make the result false, and the captured values stay in the out
            // parameters even then.
            if (!SiglaExtensions.IsValidClient(clientName))
                isValid = false;

            if (IsValidBranchEnvironmentName(branch))
                isValid = false;
            
            return isValid;
        }

        return false;
    }

    /// <summary>
    /// Valida nomes de arquivo zip de entrega.
    /// </summary>
    public static bool ValidateFile(string path, out string solutionName, out string version, out string branch)
    {
        solutionName = version = branch = string.Empty;

        // Only the end is anchored, so a path with a directory prefix still matches, and
        // SolutionName starts at the leftmost position from which the rest fits.
        var match = FileNameRegex.Match(path);
        if (match.Success)
        {
            bool isValid = true;
            solutionName = match.Groups["SolutionName"].Value;
            version = match.Groups["Version"].Value;
            branch = match.Groups["Branch"].Value;

            if (IsValidBranchEnvironmentName(branch))
                isValid = false;

            return isValid;
        }

        return false;
    }

    public static bool IsValidBranchEnvironmentName(string name)
    {
        // Returns false only for the exact, case-sensitive values HML and PRD; any other string,
        // including an empty one, gives true.
        if (name != "HML" && name != "PRD") return true;
        else return false;
    }
}
