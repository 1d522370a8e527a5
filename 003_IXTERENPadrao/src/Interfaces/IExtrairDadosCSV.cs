/*
 * Builds a DataSet meant for CSV export, taking the requesting user's login.
 */
using System.Data;

namespace IXTEREN.Padrao.Interfaces
{
    public interface IExtrairDadosCSV
    {
        DataSet GetDataSetToCSV(string pLoginUsuario);
    }
}
