using System;
using IXTEREN.Logs.Models;

namespace IXTEREN.Logs.Interfaces;

/// <summary>
/// Lado de escrita do estado das regras de Log API, usado apenas pelo provedor remoto.
/// </summary>
public interface ILogApiConfigurationSnapshotUpdater
{
    bool Apply(LogApiConfigurationSnapshot snapshot, DateTimeOffset refreshedAtUtc);

    void RegisterNotModified(DateTimeOffset refreshedAtUtc);

    void RegisterNotModified(string scope, DateTimeOffset refreshedAtUtc);

    void RegisterFailure(DateTimeOffset failedAtUtc, string error);

    void RegisterFailure(string scope, DateTimeOffset failedAtUtc, string error);
}
