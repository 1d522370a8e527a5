/*
 * Downloads one file over HTTP to disk and logs the start and the end, using a new HttpClient that
 * each call disposes.
 */
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Managers;

public class DownloadManager
{
    private readonly ILogger<DownloadManager> _logger;

    public DownloadManager(ILogger<DownloadManager> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Baixa o arquivo para o caminho informado, substituindo o existente; status HTTP de erro lança HttpRequestException.
    /// </summary>
    public async Task DownloadFileAsync(string url, string destinationPath)
    {
        _logger.LogInformation("Inicio download do arquivo '{Url}'", url);
        using var httpClient = new HttpClient();
        // Completing on headers lets the body stream into the file instead of being buffered whole
        // in memory.
        using var response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
        response.EnsureSuccessStatusCode();
        // File.Create truncates an existing file, and because the status check runs first, a
        // failed response leaves that file untouched.
        await using (var file = File.Create(destinationPath))
        {
            await response.Content.CopyToAsync(file);
        }

        _logger.LogInformation("Fim download do arquivo '{Path}'", destinationPath);
    }
}
