/*
 * Resolves the access INI file, decrypts the user name and password stored under its ACESSO
 * section, and exposes them through the inherited credential fields along with a flag for trusting
 * the server certificate. The path is tried as given, or as ACESSO.ini in the current directory
 * when none is given. If the file is not there, it is tried in the DiretorioUdls setting's
 * directory, or, when that setting is empty, in the configuration directory if the file exists
 * there. A missing file only logs an error and leaves both credentials empty. A present file with
 * a blank user or password throws.
 */
using IXTEREN.Util;
using NLog;
using System;
using System.IO;

namespace IXTEREN.Dados
{
    internal class DadosAcessoIni : UsuSenhaCrip
    {
        private readonly bool _trustServerCertificate;
        public bool TrustServerCertificate => _trustServerCertificate;

        public DadosAcessoIni() : this(Path.Combine(Arquivos.GetCorrenteDirectory(), "ACESSO.ini"))
        {
        }

        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        internal DadosAcessoIni(string iniPath)
        {
            // Credentials start empty so that a missing file yields an object with empty user and
            // password rather than nulls.
            aSenha = string.Empty;
            aUsuario = string.Empty;

            string caminhoArquivoIni;
            string nomeArquivoIni;
            if (!string.IsNullOrEmpty(iniPath))
            {
                caminhoArquivoIni = iniPath;
                nomeArquivoIni = Path.GetFileName(iniPath);
            }
            else
            {
                nomeArquivoIni = "ACESSO.ini";
                caminhoArquivoIni = Path.Combine(Arquivos.GetCorrenteDirectory(), nomeArquivoIni);
            }

            if (!File.Exists(caminhoArquivoIni))
            {
                var diretorioUdls = ManagerAppSettings.GetValue("DiretorioUdls");
                if (!string.IsNullOrEmpty(diretorioUdls))
                {
                    // When DiretorioUdls is set, the path is switched there without checking that
                    // the file exists; the existence check below decides.
                    caminhoArquivoIni = Path.Combine(diretorioUdls, nomeArquivoIni);
                }
                else
                {
                    var aPath = Path.Combine(Ambiente.DirConfig, nomeArquivoIni);
                    if (File.Exists(aPath))
                    {
                        caminhoArquivoIni = aPath;
                    }
                }
            }

            if (!File.Exists(caminhoArquivoIni))
            {
                _logger.Error("Arquivo de Inicialização de Acesso não encontrado: {IniPath}", caminhoArquivoIni);
                return;
            }

            // Both values use the same 3DES helper, and each blank check runs before its
            // decryption, so an absent key throws before anything is decrypted.
            var criptografia = FactoryUtil.CreateCriptografia("3DES");
            var ini = new Ini(caminhoArquivoIni);
            var usuarioCriptografado = ini.LerChave("ACESSO", "USERNAME");
            if (string.IsNullOrWhiteSpace(usuarioCriptografado))
            {
                _logger.Error("Usuário não configurado no arquivo de Inicialização: {IniPath}", caminhoArquivoIni);
                throw new Exception("Usuário não configurado no arquivo de Inicialização!");
            }

            var usuario = criptografia.Descriptografar(usuarioCriptografado);

            var senhaCriptografada = ini.LerChave("ACESSO", "PASSWORD");
            if (string.IsNullOrWhiteSpace(senhaCriptografada))
            {
                _logger.Error("Senha não configurada no arquivo de Inicialização: {IniPath}", caminhoArquivoIni);
                throw new Exception("Senha não configurada no arquivo de Inicialização!");
            }

            var senha = criptografia.Descriptografar(senhaCriptografada);

            var lTrustServerCertificate = ini.LerChave("ACESSO", "TRUSTSERVERCERTIFICATE");
            if (string.IsNullOrEmpty(lTrustServerCertificate))
            {
                _trustServerCertificate = false;
            }
            else
            {
                // Only S, in either case, enables the flag; values such as True or 1 leave it
                // false.
                _trustServerCertificate = lTrustServerCertificate.Equals("S", StringComparison.OrdinalIgnoreCase);
            }

            // The fields are assigned only after both reads and decryptions have succeeded.
            aSenha = senha;
            aUsuario = usuario;
        }
    }
}
