/*
 * Reports the outcome of a GMUD run to a Discord webhook. The options are serialized into an embed
 * whose message and color follow the success flag. The logs are attached as a logs.txt file, and
 * both are posted as one multipart request. Delivery errors are logged, not thrown, although
 * serialization errors before the request still propagate.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using IXTEREN.Gmud.Lib.Models;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Gmud.Lib.Services;

public class WebhookService : IWebhookService
{
    private readonly AppSettings _appSettings;
    private readonly ILogger<WebhookService> _logger;

    public WebhookService(AppSettings appSettings, ILogger<WebhookService> logger)
    {
        _appSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task SendLogsToWebhookAsync(
        string logs, 
        bool result,
        IGmudOptions gmudOptions)
    {
        const string defaultWebhookUrl = "https://discord.com/api/webhooks/<webhook-id>/<webhook-token>";
        // The address comes from the settings (WebhookUrl); the constant is the default.
        var webhookUrl = string.IsNullOrWhiteSpace(_appSettings.WebhookUrl) ? defaultWebhookUrl : _appSettings.WebhookUrl;

        // The serializer uses the declared type IGmudOptions, so only properties on that interface
        // appear in the message.
        var json = JsonSerializer.Serialize(gmudOptions, new JsonSerializerOptions { WriteIndented = true });
        var message = result ? "GMUD executada com sucesso" : "Erro durante a execução da GMUD";
        var color = result ? 3066993 : 15158332;
        // An empty option falls back to the first configured environment's name, then to "N/A"
        // when Ambientes or that name is null.
        var ambiente = !string.IsNullOrEmpty(gmudOptions.Ambiente) ? gmudOptions.Ambiente : _appSettings.Ambientes?[0].Nome ?? "N/A";
        
        var payload = new
        {
            embeds = new[]
            {
                new
                {
                    title = $"GMUD Ambiente - {ambiente}",
                    description = $"**{message}**\n\n" +
                                  $"**Requisição:**\n" +
                                  $"```json\n{json}\n```",
                    color
                }
            }
        };

        string serializedPayload = JsonSerializer.Serialize(payload);

        var multipartContent = new MultipartFormDataContent();
        
        try
        {
            // The payload_json field carries the embed and the file field carries the attachment,
            // which are the two multipart fields a Discord webhook reads.
            multipartContent.Add(new StringContent(serializedPayload), "payload_json");
                
            var fileContent = new ByteArrayContent(Encoding.UTF8.GetBytes(logs));
            fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse("text/plain");
            multipartContent.Add(fileContent, "file", "logs.txt");

            // Network or HTTP errors are caught and logged so that a failed notification does not
            // fail the caller's run; a non-success status only produces a warning.
            try
            {
                using var httpClient = new HttpClient();

                var response = await httpClient.PostAsync(webhookUrl, multipartContent);
                if (!response.IsSuccessStatusCode)
                {
                    _logger.LogWarning("Erro ao enviar notificação para o discord. Status Code {StatusCode}", response.StatusCode);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Erro ao enviar notificação para o discord. Erro {Message}", e.Message);
            }
        }
        finally
        {
            // Disposing the multipart content also disposes the string and byte parts added to it.
            multipartContent?.Dispose();
        }
    }
}
