/*
 * Contract for posting run logs and the outcome to a webhook.
 */
using IXTEREN.Gmud.Lib.Models;

namespace IXTEREN.Gmud.Lib.Services;

public interface IWebhookService
{
    public Task SendLogsToWebhookAsync(string logs, bool result, IGmudOptions gmudOptions);
}
