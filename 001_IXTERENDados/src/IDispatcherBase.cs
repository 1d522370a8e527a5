/*
 * Lets a dispatcher carry an IDALDados that callers can read or replace.
 */
namespace IXTEREN.Dados
{
    public interface IDispatcherBase
    {
        IDALDados DALDados
        {
            get;
            set;
        }

    }
}
