/*
 * Defines one operation, registering a single AuditLog entry.
 */
using IXTEREN.Padrao.Modelos;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IAuditLog : ITransient
    {
        void RegistrarAuditLog(IXTEREN.Padrao.Modelos.AuditLog AuditLog);
    }
}
