using System.Linq;

namespace IXTEREN.Util.Validators 
{
    /// <summary>
    /// Validador genérico para parâmetros de APIs externas
    /// </summary>
    public static class ParametroApiValidator
    {
        /// <summary>
        /// Valida se todos os campos string obrigatórios da classe estão preenchidos
        /// </summary>
        /// <typeparam name="T">Tipo da classe de parâmetros</typeparam>
        /// <param name="parameters">Instância dos parâmetros a serem validados</param>
        /// <param name="apiName">Nome da API (usado na mensagem de erro)</param>
        /// <param name="erro">Mensagem de erro retornada por referência</param>
        /// <returns>True se todos os campos obrigatórios estão preenchidos, false caso contrário</returns>
        public static bool Validate<T>(T parameters, string apiName, out string erro) where T : class
        {
            // Checks every public string property; a null, empty or whitespace value counts as
            // missing.
            erro = string.Empty;

            if (parameters == null)
            {
                erro = $"Parâmetros da {apiName} não encontrados.";
                return false;
            }

            // Encontra todas as propriedades do tipo string
            var camposNaoPreenchidos = parameters.GetType()
                .GetProperties()
                .Where(prop => prop.PropertyType == typeof(string))
                .Where(prop => string.IsNullOrWhiteSpace((string)prop.GetValue(parameters)))
                .Select(prop => prop.Name)
                .ToList();

            // Se encontrou campos vazios, monta mensagem de erro
            if (camposNaoPreenchidos.Any())
            {
                // The message names every missing property, separated by commas, in reflection
                // order.
                erro = $"Parâmetros obrigatórios da {apiName} não foram configurados: {string.Join(", ", camposNaoPreenchidos)}.";
            }

            // Success is exactly "no message was built".
            return string.IsNullOrEmpty(erro);
        }
    }
}
