using System.Collections.Generic;
using NLog.Targets;

namespace IXTEREN.Logs.Interfaces;

/// <summary>
/// Serviço da aplicação que consulta as regras de Log API e a configuração do banco de log.
/// Implementado e entregue pela aplicação que usa a biblioteca.
/// </summary>
public interface ILogApiService
{
    /// <summary>
    /// Regras de Log API cadastradas no banco de dados.
    /// </summary>
    IEnumerable<IRegraLogApi> ConsultarRegras();

    /// <summary>
    /// Retorna o target de banco do NLog (conexão e comando) para o nome informado.
    /// </summary>
    DatabaseTarget RetornaConfiguracoesDatabase(string nomeTarget);
}
