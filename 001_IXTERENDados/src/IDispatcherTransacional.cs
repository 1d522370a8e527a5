/*
 * Groups IDispatcherBase objects under one IDALDados, with transaction control and a connection
 * created from an environment and an installation code.
 */
namespace IXTEREN.Dados
{
    public interface IDispatcherTransacional
    {
        IDALDados DALDados
        {
            get;
            set;
        }

        void AddDispatcher(IDispatcherBase pDispatcher);
        void BeginTrans();
        void Commit();
        void Rollback();
        void CreateConnection(string pAmbiente, string pCodigoInstalacao);
    }
}
