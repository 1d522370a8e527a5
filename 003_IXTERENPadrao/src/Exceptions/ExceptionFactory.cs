/*
 * Creates and throws BaseIxterenException subtypes. Create builds T by reflection through its
 * (string, params object[]) constructor, so T must declare one or Activator throws at run time.
 * ThrowWithMessage and ThrowIfNull rely on Create, and Throw lets a fluent Add chain end in a
 * throw. ThrowIfNull throws only when obj is null.
 */
using System;

namespace IXTEREN.Padrao.Exceptions
{
	public static class ExceptionFactory
	{
		public static T Create<T>(string mensagem, params object[] args) where T : BaseIxterenException
		{
			return (T)Activator.CreateInstance(typeof(T), mensagem, args);
		}

		public static void Throw<T>(this T exception) where T : BaseIxterenException
		{
			throw exception;
		}

		public static void ThrowWithMessage<T>(string mensagem, params object[] args) where T : BaseIxterenException, new()
		{
			throw ExceptionFactory.Create<T>(mensagem, args);
		}

		public static void ThrowIfNull<T>(this object obj, string mensagem, params object[] args)
			where T : BaseIxterenException, new()
		{
			if (obj == null)
			{
				throw ExceptionFactory.Create<T>(mensagem, args);
			}
		}
	}
}
