/*
 * Models an audit entry as six private string properties, including the log's date and time, which
 * is also kept as text.
 */
namespace IXTEREN.Padrao.Modelos
{
    public class AuditLog
    {
        private string usuario { get; set; }
        private string metodo { get; set; }
        private string url { get; set; }
        private string ip { get; set; }
        private string Log { get; set; }
        private string DataHoraLog { get; set; }
    }
}
