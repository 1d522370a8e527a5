using IXTEREN.Padrao.Exceptions;
using IXTEREN.Token.Infraestrutura;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace IXTEREN.Padrao.Extensions
{
	public static class IHostApplicationBuilderExtensions
	{
		public static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Thin wrapper so Program.cs can load the settings file straight from the builder; throws
		/// when no settings file exists for the environment.
		/// </summary>
		public static IConfigurationRoot LoadConfigurationFromFile(this IHostApplicationBuilder appBuilder, out string appSettingsPath)
			=> LoadConfiguration(appBuilder.Configuration, appBuilder.Environment, out appSettingsPath);

		public static IConfiguration LoadConfigurationFromEnvironment(this IConfigurationManager configurationManager, string nomeCliente)
		{
			_logger?.Trace("Carregando configuração do ambiente {Cliente}", nomeCliente);
			// Prefix example: client "ACME" gives "LANLALOR_ACME__", while "LANLALOR" itself gives
			// "LANLALOR__". The double underscore is the configuration section separator for
			// environment variables.
			var environmentPrefix = ReturnEnvironmentPrefix(nomeCliente);
			// Adds to the builder's own configuration, so later sources override earlier ones such
			// as the JSON file.
			var configurationRoot = configurationManager
				.AddEnvironmentVariables(environmentPrefix)
				.Build();

			return configurationRoot;
		}

		/// <summary>
		///     Método de extensão criado para ser utilizado no Program.cs para realizar a leitura do appsettings.json
		/// </summary>
		/// <param name="configuration"></param>
		/// <param name="environment"></param>
		/// <param name="appSettingsPath">Caminho do arquivo appsettings.json</param>
		/// <returns></returns>
		public static IConfigurationRoot LoadConfiguration(this IConfigurationManager configuration, IHostEnvironment environment, out string appSettingsPath)
		{
			_logger?.Trace("Buscando arquivo de configuração appsettings");
			appSettingsPath = environment.GetEnvironmentAppSettingsPath(out var existeAppSettings);
			if (!existeAppSettings)
				throw new InternalServerErrorException("Arquivo de configuração appsettings não encontrado em '{0}'", appSettingsPath);

			_logger?.Trace("Definindo arquivo de configuração a utilizar");
			// Publishes the chosen file path on the AppDomain so code that reads APP_CONFIG_FILE
			// sees the same file.
			AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", appSettingsPath);
			var configurationRoot = configuration.AddJsonFile(appSettingsPath).Build();

			return configurationRoot;
		}

		public static string GetEnvironmentAppSettingsPath(this IHostEnvironment hostEnvironment, out bool exists)
		{
			var result = string.Empty;
			// Precedence is Development, then any name containing "development" (case-insensitive,
			// e.g. "Development-Local" → appsettings.Development-Local.json), then Staging.
			// Production has no branch and always uses appsettings.json.
			if (hostEnvironment.IsDevelopment())
			{
				result = Path.Combine(AppContext.BaseDirectory, "appsettings.Development.json");
			}
			else if (hostEnvironment.EnvironmentName.ToUpper().Contains(Environments.Development.ToUpper()))
			{
				result = Path.Combine(AppContext.BaseDirectory, $"appsettings.{hostEnvironment.EnvironmentName}.json");
			}
			else if (hostEnvironment.IsStaging())
			{
				result = Path.Combine(AppContext.BaseDirectory, "appsettings.Staging.json");
			}

			// Falls back to the base appsettings.json when the environment file is absent, so
			// exists reports only on that final choice.
			if (string.IsNullOrEmpty(result) || !File.Exists(result))
			{
				result = Path.Combine(AppContext.BaseDirectory, "appsettings.json");
			}

			exists = File.Exists(result);
			_logger?.Trace("Caminho de configuração encontrado para o ambiente '{Ambiente}': {Caminho}", hostEnvironment.EnvironmentName, result);
			if (!exists)
				_logger?.Warn("Arquivo não encontrado: {Caminho}", result);

			return result;
		}

		/// <summary>
		///     Método de extensão criado para ser utilizado no Program.cs para realizar a validação da licença com base na chave
		///     `Licence` do appsettings.json
		/// </summary>
		/// <param name="appBuilder"></param>
		/// <param name="configurationRoot"></param>
		/// <param name="nomeCliente"></param>
		/// <returns></returns>
		/// <exception cref="MsgErroException"></exception>
		public static IHostApplicationBuilder EnsureValidLicence(this IHostApplicationBuilder appBuilder, IConfigurationRoot configurationRoot, out string nomeCliente)
		{
			_logger?.Trace("Garantindo validade da licenca");
			nomeCliente = string.Empty;
			// A missing key and blank text are treated alike and both stop startup, even in
			// development.
			var licence = configurationRoot.GetValue<string>("Licence") ?? string.Empty;
			if (string.IsNullOrWhiteSpace(licence))
			{
				throw new MsgErroException("Licença não definida no arquivo appsettings.json. A propriedade 'Licence' precisa estar preenchida com um conteudo valido.");
			}

			var valid = false;
			var mensagemErro = string.Empty;
			try
			{
				valid = ValidarLicenca(licence, appBuilder.Environment, out nomeCliente, out mensagemErro);
			}
			catch (Exception e)
			{
				// In development a failure while validating is logged and startup continues;
				// everywhere else it propagates.
				if (!appBuilder.Environment.IsDevEnvironment())
					throw;
				_logger?.Error(e, "Erro ao validar licença, validação ignorada em ambiente de desenvolvimento");
			}
			// Only outside development does an invalid licence stop startup; there the message
			// comes from the licence check.
			if (!valid && !appBuilder.Environment.IsDevEnvironment())
				throw new MsgErroException(mensagemErro);

			return appBuilder;
		}

		/// <summary>
		///     Método auxiliar para determinar se a variável de ambiente é de Desenvolvimento
		/// </summary>
		/// <param name="env"></param>
		/// <returns></returns>
		public static bool IsDevEnvironment(this IHostEnvironment env)
		{
			// Matches "Development" exactly or any name that contains it, ignoring case, so
			// "Development-Local" counts as development.
			return env.IsDevelopment() || env.EnvironmentName.ToUpper().Contains(Environments.Development.ToUpper());
		}

		public static string ReturnEnvironmentPrefix(string nomeCliente)
		{
			return nomeCliente == "LANLALOR" ? "LANLALOR__" : $"LANLALOR_{nomeCliente}__";
		}

		/// <summary>
		///     Método para garantir que o pacote que está em execução é permitido
		/// </summary>
		/// <param name="licence"></param>
		/// <param name="runTimeEnvironment"></param>
		/// <param name="nomeCliente"></param>
		/// <param name="erro"></param>
		/// <exception cref="PackageException"></exception>
		private static bool ValidarLicenca(string licence, IHostEnvironment runTimeEnvironment, out string nomeCliente, out string erro)
		{
			var validAssemblyTitleInfo = false;
			// These defaults stay in use only when title parsing fails in development; the client
			// name falls back to "LANLALOR".
			var solutionName = Assembly.GetEntryAssembly()!.FullName;
			var branchEnvironmentName = Token.Infraestrutura.LicenceInfo.Environment.DEV.ToString();
			nomeCliente = "LANLALOR";
			try
			{
				// When parsing returns false, the out values come back as empty strings and
				// replace the defaults set above.
				validAssemblyTitleInfo = TryGetAssemblyTitleInfo(runTimeEnvironment, out solutionName, out nomeCliente, out branchEnvironmentName);
			}
			catch (Exception e)
			{
				if (!runTimeEnvironment.IsDevEnvironment())
					throw;

				_logger.Warn(e, "Erro ao tentar obter informações do assembly, mas ambiente de desenvolvimento identificado. Ignorando erro e utilizando valores padrão para validação da licença.");
			}
			if (!validAssemblyTitleInfo)
			{
				_logger.Warn("Pacote inválido: Título do assembly fora do formato esperado. Esperado: 'NomeSolucao-NomeCliente-Ambiente'. Utilizando valores padrão para validação da licença.");
				if (!runTimeEnvironment.IsDevEnvironment())
					throw new PackageException("Pacote inválido: Título do assembly fora do formato esperado.");
			}

			// A build made for one environment but run in another is only logged; it does not make
			// the licence invalid.
			var validBranch = (branchEnvironmentName == Token.Infraestrutura.LicenceInfo.Environment.DEV.ToString() && runTimeEnvironment.IsDevEnvironment())
				|| (branchEnvironmentName == Token.Infraestrutura.LicenceInfo.Environment.STAGING.ToString() && runTimeEnvironment.IsStaging())
				|| (branchEnvironmentName == Token.Infraestrutura.LicenceInfo.Environment.PROD.ToString() && runTimeEnvironment.IsProduction());

			if (!validBranch)
				_logger?.Warn($"Pacote inválido: Pacote gerado para ambiente {branchEnvironmentName} sendo utilizado em ambiente {runTimeEnvironment.EnvironmentName}");

			// The final verdict rests only on the licence matched against the solution and client
			// names.
			return Token.Infraestrutura.TokenService.IsValidLicence(licence, solutionName, nomeCliente, out erro);
		}

		/// <summary>
		///     Método auxiliar para obter o nome da solução, o nome do cliente e o ambiente a partir do título do assembly.
		///     O título do assembly deve estar no formato: "NomeSolucao-NomeCliente-Ambiente"
		///     Ex: "IXTEREN.API.CONTATOS-CLIENTE-DEV" ou "IXTEREN.API.CONTATOS-CLIENTE-STAGING" ou "IXTEREN.API.CONTATOS-CLIENTE-PROD"
		/// </summary>
		/// <param name="runTimeEnvironment"></param>
		/// <param name="solutionName"></param>
		/// <param name="clientName"></param>
		/// <param name="branchEnvironmentName"></param>
		/// <returns></returns>
		/// <exception cref="PackageException"></exception>
		private static bool TryGetAssemblyTitleInfo(IHostEnvironment runTimeEnvironment, out string solutionName, out string clientName, out string branchEnvironmentName)
		{
			solutionName = string.Empty;
			clientName = string.Empty;
			branchEnvironmentName = string.Empty;

			// Needs the entry assembly; it can be null under some hosts, such as unmanaged entry
			// points.
			var assembly = Assembly.GetEntryAssembly()
				?? throw new PackageException("Pacote inválido: Impossivel de identificar o assembly");

			// Busca o AssemblyMetadataAttribute com a chave "AssemblyTitle"
			var assemblyTitleAttribute = assembly
				.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false)
				.Cast<AssemblyMetadataAttribute>()
				.FirstOrDefault(attr => attr.Key == "AssemblyTitle");

			if (assemblyTitleAttribute == null)
			{
				_logger.Warn("Pacote inválido: Impossivel de encontrar a propriedade AssemblyTitle para assembly {assembly}.", assembly);

				// Outside development a missing title attribute is fatal; in development it yields
				// false, so the caller may go on.
				if (!runTimeEnvironment.IsDevEnvironment())
					throw new PackageException($"Pacote inválido: Impossivel de encontrar a propriedade AssemblyTitle para assembly {assembly}.");

				_logger.Warn($"Ambiente de desenvolvimento identificado, ignorando a necessidade da propriedade AssemblyTitle no assembly.");
				return false;
			}

			var title = assemblyTitleAttribute.Value;

			// An empty title throws even in development, unlike a missing attribute.
			if (string.IsNullOrEmpty(title))
			{
				throw new PackageException("Pacote inválido: Titulo do assembly vazio");
			}

			// Regex no formato: NomeProjeto-NomeCliente-Ambiente
			// Exemplo válido: "IXTEREN.API.Proposta-CLIENTE-DEV"
			// Detalhamento:
			// - ^ : início da string
			// - (?<SolutionName> ... ) Nomeado como SolutionName
			// - [^-]+ → caracteres que não são hífen (parte do nome da solução)
			// - - : separador obrigatório entre as partes
			// - (?<ClientName>[^-]+) Nomeado como ClientName
			// - [^-]+ → caracteres que não são hífen (parte do nome do cliente - em caso de DS)
			// - (?<BranchEnvironmentName>[^-]+) → caracteres que não são hífen (a parte do nomeAmbiente, por exemplo DEV, STAGING ou PROD)
			// - $ : fim da string
			var regex = "^(?<SolutionName>[^-]+)-(?<ClientName>[^-]+)-(?<BranchEnvironmentName>[^-]+)$";
			// Each part excludes '-', so a client or solution name that contains a hyphen fails
			// the match. Example: "A.B-CLI-PROD" gives solution "A.B", client "CLI", environment
			// "PROD".
			var match = Regex.Match(title, regex);
			if (!match.Success)
			{
				return false;
			}
			solutionName = match.Groups["SolutionName"].Value;
			clientName = match.Groups["ClientName"].Value;
			branchEnvironmentName = match.Groups["BranchEnvironmentName"].Value;
			return true;
		}
	}
}
