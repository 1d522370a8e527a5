/*
 * Builds a log rule name from the service type's short Name, a dot and the method name, so
 * For<PedidoService>("Salvar") gives "PedidoService.Salvar". A method name that is null, blank,
 * has leading or trailing spaces, or contains any whitespace or control character is rejected with
 * an exception before the name is built.
 */
using System;
using System.Linq;

namespace IXTEREN.Logs.Helpers
{
    public static class LogApiRuleName
    {
        public static string For<TService>(string methodName)
        {
            return For(typeof(TService), methodName);
        }

        public static string For(Type serviceType, string methodName)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException(nameof(serviceType));
            }

            ValidateMethodName(methodName);

            // Name omits the namespace, and for a generic type it keeps the arity suffix, as in
            // "Repo`1.Salvar".
            return serviceType.Name + "." + methodName;
        }

        private static void ValidateMethodName(string methodName)
        {
            if (methodName == null)
            {
                throw new ArgumentNullException(nameof(methodName));
            }

            if (string.IsNullOrWhiteSpace(methodName))
            {
                throw new ArgumentException("O nome do metodo da regra de Log API deve ser informado.", nameof(methodName));
            }

            var possuiCaractereInvalido = !string.Equals(methodName, methodName.Trim(), StringComparison.Ordinal)
                || methodName.Any(character => char.IsWhiteSpace(character) || char.IsControl(character));

            if (possuiCaractereInvalido)
            {
                throw new ArgumentException(
                    $"O nome de metodo '{methodName}' contem espacos ou caracteres de controle.",
                    nameof(methodName));
            }
        }
    }
}
