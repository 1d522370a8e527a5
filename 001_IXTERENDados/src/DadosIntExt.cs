/*
 * Loads credentials for a named system from <name>.INI, looked up first in the current directory,
 * then under DiretorioUdls or, when that setting is empty, in the configuration directory if the
 * file is there. The user name is taken as stored under ACESSO/USERNAME, while the password comes
 * from ACESSO/PASSWORD2 and is decrypted with 3DES. If no file is found, both credentials become
 * empty strings and no error is logged.
 */
using IXTEREN.Util;
using System.IO;

namespace IXTEREN.Dados
{
    internal class DadosIntExt : UsuSenhaCrip
    {
        public DadosIntExt(string pNomeSis)
        {
            FactoryDados.Logger.Trace("Init dados sistema {NomeSis}", pNomeSis);
            string vFileConfig = Path.Combine(Arquivos.GetCorrenteDirectory(), pNomeSis + ".INI");
            FactoryDados.Logger.Trace("Init dados sistema {ArquivoIni}", vFileConfig);

            if (!File.Exists(vFileConfig))
            {
                var diretorioUdls = ManagerAppSettings.GetValue("DiretorioUdls");

                if (!string.IsNullOrEmpty(diretorioUdls))
                {
                    vFileConfig = Path.Combine(diretorioUdls, pNomeSis + ".INI");
                    FactoryDados.Logger.Trace("Diretorio UDL do arquivo appsettings {ArquivoIni}", vFileConfig);
                }
                else
                {
                    var aPath = Path.Combine(Ambiente.DirConfig, pNomeSis + ".INI");
                    if (File.Exists(aPath))
                    {
                        vFileConfig = aPath;
                    }

                    FactoryDados.Logger.Trace("Diretorio UDL do arquivo DirConfig {ArquivoIni}", vFileConfig);
                }
            }

            string vUsuario;
            string vSenha;
            // No blank check is made here, so whatever is read and decrypted is stored as is.
            if (File.Exists(vFileConfig))
            {
                var vCript = FactoryUtil.CreateCriptografia("3DES");
                var vIni = new Ini(vFileConfig);
                vUsuario = vIni.LerChave("ACESSO", "USERNAME");
                vSenha = vCript.Descriptografar(vIni.LerChave("ACESSO", "PASSWORD2"));
            }
            else
            {
                vUsuario = "";
                vSenha = "";
            }

            aSenha = vSenha;
            aUsuario = vUsuario;
        }
    }
}
