using System;

namespace IXTEREN.Logs.Models;

/// <summary>
/// Expõe métricas operacionais do processador bounded in-memory de eventos da Log API.
/// </summary>
public sealed class LogApiEventQueueMetrics
{
    /// <summary>
    /// Internal constructor: metrics are only produced inside the library as a point-in-time copy,
    /// and the values are not cross-checked here.
    /// </summary>
    internal LogApiEventQueueMetrics(
        int capacity,
        int depth,
        long received,
        long enqueued,
        long dequeued,
        long dropped,
        DateTimeOffset? oldestEnqueuedAtUtc)
    {
        Capacity = capacity;
        Depth = depth;
        Received = received;
        Enqueued = enqueued;
        Dequeued = dequeued;
        Dropped = dropped;
        OldestEnqueuedAtUtc = oldestEnqueuedAtUtc;
    }

    /// <summary>
    /// Quantidade máxima de eventos aguardando despacho.
    /// </summary>
    public int Capacity { get; }

    /// <summary>
    /// Quantidade atual de eventos aguardando despacho.
    /// </summary>
    public int Depth { get; }

    /// <summary>
    /// Quantidade total de eventos recebidos pelo roteador.
    /// </summary>
    public long Received { get; }

    /// <summary>
    /// Quantidade total de eventos aceitos na fila.
    /// </summary>
    public long Enqueued { get; }

    /// <summary>
    /// Quantidade total de eventos removidos da fila para processamento.
    /// </summary>
    public long Dequeued { get; }

    /// <summary>
    /// Quantidade total de eventos descartados por saturação ou encerramento.
    /// </summary>
    public long Dropped { get; }

    /// <summary>
    /// Instante UTC mais antigo ainda mantido na fila ou na tentativa atual de processamento.
    /// </summary>
    public DateTimeOffset? OldestEnqueuedAtUtc { get; }
}
