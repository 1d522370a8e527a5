/*
 * Wraps the static CriarProc routines that generate, save and describe procedure scripts, and puts
 * an optional check in front of some of them. The constructor loads CriarProc's configuration from
 * the access-rule settings and base directory before any other member delegates to CriarProc. The
 * save methods turn an empty base directory into the current directory. They then call
 * ValidarDominio and, only when that returns false, ValidarContraSenha, which prompts on the
 * console and compares the typed line with a key derived by GerarSenha. When both checks fail, the
 * work is skipped and only an error is logged.
 */
using IXTEREN.Dados;
using IXTEREN.Gmud.Lib.Interfaces;
using IXTEREN.Gmud.Lib.Models;
using IXTEREN.Util;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace IXTEREN.Gmud.Lib.Managers
{
    internal class CriarProcManager
    {
        private readonly ILogger<CriarProcManager> _logger;
        /// <summary>
        /// Used only as the argument to CriarProc.CarregarConfiguracao in the constructor.
        /// </summary>
        private readonly ConfiguracaoRegrasAcesso _configuracaoRegraAcesso;

        public CriarProcManager(ILogger<CriarProcManager> logger, string pDiretorioBase, ConfiguracaoRegrasAcesso configuracaoRegrasAcesso)
        {
            _logger = logger;
            _configuracaoRegraAcesso = configuracaoRegrasAcesso;
             // CriarProc is reached through static calls, so whatever it loads is held by that
             // type and not by this manager instance.
             CriarProc.CarregarConfiguracao(_configuracaoRegraAcesso, pDiretorioBase, "", "");
        }

        public void AlimentarTodosOsScripts(string pDiretorioBase = "")
        {
            CriarProc.AlimentarTodosOsScripts(pDiretorioBase);
        }

        /// <summary>
        /// Returns the count from CriarProc.CriarProcs, or 0 when validation is requested and both
        /// checks fail. Because || short-circuits, the console password prompt appears only if
        /// ValidarDominio returns false.
        /// </summary>
        public int CriarProcs(bool pValidarContraChave = false, string pDiretorioBase = "", string pUDLs = "")
        {
          var qtdScriptsCriados = 0;
           
            if (pValidarContraChave)
            {
                if (ValidarDominio() || ValidarContraSenha())
                {
                    qtdScriptsCriados = CriarProc.CriarProcs(false, pDiretorioBase, pUDLs);
                }
            }
            else
            {
                qtdScriptsCriados = CriarProc.CriarProcs(false, pDiretorioBase, pUDLs);
            }
            return qtdScriptsCriados;
        }
        /// <summary>
        /// Delegates like CriarProcs but passes true as CriarProc's first argument and never runs
        /// the validation checks.
        /// </summary>
        public int CriarProcsNaoExistentesNaBase(string pDiretorioBase = "", string pUDLs = "")
        {
            return CriarProc.CriarProcs(true, pDiretorioBase, pUDLs);
        }

        public void CriarXmlRegraDeAcesso(string pDiretorioBase = "")
        {
            CriarProc.GerarRegraAcessoXML(pDiretorioBase);

            // Docregras is read back from CriarProc after generation; when it is still null, no
            // file is written. A null or whitespace-only directory is replaced by the current
            // directory before the file name is built.
            if (CriarProc.Docregras != null)
            {
                if (string.IsNullOrWhiteSpace(pDiretorioBase))
                {
                    pDiretorioBase = Arquivos.GetCorrenteDirectory();
                }

                string _nomeArquivo = Path.Combine(pDiretorioBase, "RegrasDeAcesso.xml");
                CriarProc.Docregras.Save(_nomeArquivo);

            }
        }

        /// <summary>
        /// Turns a string into a code. Autorizacao, or any unrecognized type, yields seven digits.
        /// Solicitacao yields two letters followed by four digits. Versions 200 and 209 add an
        /// offset before the value is scaled back into range.
        /// </summary>
        private string GerarSenha(string Pa_String, Util.Util.Tipo Pa_Tipo, Util.Util.Versao Pa_Versao)
        {
            int x_vers;
            double x_num = 0;
            string x_String;

            /*
                    00 - Duas iniciais             BU - BB,
                    01 - Iniciais                  XX - BB
                    02 - Iniciais com numero maior que 9
                    (quando for 2 digitos, substituo o menor por um numero alfavetico, Exemplo: 1-1, algoritmo B-A)
                    20 - Versão com valor inteiro para definir valor do criptografador
                    200 - Versão 2000
                    209 - Versão do perfil e lote
            */

            x_String = Pa_String.ToUpper();

            // Only versions whose enum value is 200 or 209 add an offset; vPadrao and every other
            // value use 0.
            if (Pa_Versao == Util.Util.Versao.vPadrao)
            {
                x_vers = 0;
            }
            else if ((int)Pa_Versao == 200)
            {
                x_vers = 200;
            }
            else if ((int)Pa_Versao == 209)
            {
                x_vers = 209;
            }
            else
            {
                x_vers = 0;
            }

            // This branch skips the numeric algorithm. It applies L_Algor twice to "900" to build
            // a prefix, then appends L_Algor of the prefix, the raw input and the current HHmmss
            // time, so calls made in different seconds can differ.
            if ((int)Pa_Versao == 209 && Pa_Tipo == Util.Util.Tipo.Solicitacao)
            {
                string x_String1;
                x_String1 = Util.Util.L_Algor(Util.Util.L_Algor("900", Util.Util.Tipo.Solicitacao, Pa_Versao), Util.Util.Tipo.Solicitacao, Pa_Versao);
                return x_String1 + Util.Util.L_Algor(x_String1 + Pa_String + DateTime.Now.ToString("HHmmss"),
                    Util.Util.Tipo.Solicitacao, Pa_Versao);
            }
            // Any Tipo other than the two listed here is treated as Autorizacao, so it returns the
            // seven-digit form.
            switch (Pa_Tipo)
            {
                case Util.Util.Tipo.Autorizacao:
                    break;
                case Util.Util.Tipo.Solicitacao:

                    break;
                default:
                    Pa_Tipo = Util.Util.Tipo.Autorizacao;
                    break;
            }

            int x_Cont;
            // Sums each character's code times its 1-based position plus one; for "AB" that is
            // 65*2 + 66*3 = 328. The input was upper-cased first, so letter case does not change
            // the result, and an empty string sums to 0.
            for (x_Cont = x_String.Length; x_Cont >= 1; x_Cont--)
            {
                char x_Txt_Ok = Convert.ToChar(x_String[x_Cont - 1].ToString());
                x_num += (Convert.ToInt32(x_Txt_Ok) * (x_Cont + 1));
            }

            // For the sum 328, sqrt is about 18.1108, so with offset 0 the value is about
            // 18,110,770; version 200 adds 200,000,000 before scaling.
            x_num = Math.Round(Math.Sqrt(x_num) * 1000000 + (x_vers * 1000000), 2);

            // Divides by ten until at most eight integer digits remain, e.g. 218,110,770 becomes
            // 21,811,077.
            while (x_num > 99999999)
            {
                x_num *= 0.1;
            }

            string S;

            // PadLeft guarantees at least eight characters, so the following check always keeps
            // exactly the last seven digits, e.g. 18110770 becomes 8110770 and 0 becomes 0000000.
            S = Convert.ToString(Math.Round(x_num, 0)).PadLeft(8, '0');

            if (S.Length > 7)
            {
                S = S.Substring((S.Length - 7), (S.Length - (S.Length - 7)));
            }

            if (Pa_Tipo != Util.Util.Tipo.Solicitacao)
            {
                return S;
            }
            int ix, iy;

            // ix is built from the first two digits and iy from the second and third, so they
            // share the middle digit.
            ix = Convert.ToInt32(S.Substring(0, 2));
            iy = Convert.ToInt32(S.Substring(1, 2));

            // Maps every two-digit value to an ASCII letter. Values 0–22 add 100 to give 'd'–'z',
            // and 23–47 add 42 to give 'A'–'Y'. Values 48–64 add 26 to give 'J'–'Z', and 91–96
            // subtract 10 to give 'Q'–'V'. Values 65–90 and 97–99 are already letters and stay as
            // they are.
            if (ix < 23) ix += 100;
            else if (ix > 22 && ix < 48) ix += 42;

            else if (ix > 47 && ix < 65) ix += 26;

            else if (ix > 90 && ix < 97) ix -= 10;

            if (iy < 23) iy += 100;

            else if (iy > 22 && iy < 48) iy += 42;

            else if (iy > 47 && iy < 65) iy += 26;

            else if (iy > 90 && iy < 97) iy -= 10;


            // Example: S = 8110770 gives ix 81 ('Q') and iy 11 → 111 ('o'), so the result is
            // "Qo0770".
            return Convert.ToString((char)ix)
                + Convert.ToString((char)iy) + (S.Substring(S.Length - 4, 4));

        }

        public string PegaScriptPronto(string pDiretorioBase = "")
        {
            return CriarProc.PegaScriptPronto(pDiretorioBase);
        }

        /// <summary>
        /// The resolved directory becomes pPath, but the caller's original, possibly empty,
        /// pDiretorioBase is still forwarded as the last argument.
        /// </summary>
        public void SalvarProcs(string pDiretorioBase = "")
        {
            var diretorioBase = pDiretorioBase;
            if (string.IsNullOrEmpty(diretorioBase))
            {
                diretorioBase = Arquivos.GetCorrenteDirectory();
            }

            if (ValidarDominio() || ValidarContraSenha())
            {
                SalvarProcs(diretorioBase, false, pDiretorioBase);
            }
 
        }

        /// <summary>
        /// Passes false for pArquivoUnico.
        /// </summary>
        public void SalvarProcs(string pPath, bool pSomenteDiferenca, string pDiretorioBase = "")
        {
            SalvarProcs(pPath, pSomenteDiferenca, false, pDiretorioBase);
        }

        public void SalvarProcs(string pPath, bool pSomenteDiferenca, bool pArquivoUnico, string pDiretorioBase = "")
        {
            CriarProc.SalvarProcs(pPath, pSomenteDiferenca,pArquivoUnico, pDiretorioBase);
        }

        /// <summary>
        /// Same flow as SalvarProcs(string), but passes true for pArquivoUnico.
        /// </summary>
        public void SalvarProcsArquivoUnico(string pDiretorioBase = "")
        {
            var diretorioBase = pDiretorioBase;
            if (string.IsNullOrEmpty(diretorioBase))
            {
                diretorioBase = Arquivos.GetCorrenteDirectory();
            }

            if (ValidarDominio() || ValidarContraSenha())
            {
                SalvarProcs(diretorioBase, false, true, pDiretorioBase);
            }

        }

        /// <summary>
        /// Same flow as SalvarProcs(string), but passes true for pSomenteDiferenca.
        /// </summary>
        public void SalvarProcsNaoExistentesNaBase(string pDiretorioBase = "")
        {
            var diretorioBase = pDiretorioBase;
            if (string.IsNullOrEmpty(diretorioBase))
            {
                diretorioBase = Arquivos.GetCorrenteDirectory();
            }

            if (ValidarDominio() || ValidarContraSenha())
            {
                SalvarProcs(diretorioBase, true, pDiretorioBase);
            }

        }

        /// <summary>
        /// Builds a challenge from the current time down to milliseconds, prefixed with a random
        /// number from 0 to 999. It then expects the Autorizacao code that GerarSenha computes from
        /// that challenge. Only an exact, case-sensitive match of the console line passes; a null
        /// line at end of input never matches.
        /// </summary>
        private bool ValidarContraSenha()
        {
            _logger.LogTrace("Validando contra senha");
            string letters = Util.Util.L_Algor(DateTime.Now.ToString("HHmmssfff"), Util.Util.Tipo.Solicitacao, Util.Util.Versao.v2009);
            letters = GerarSenha(RandomNumberGenerator.GetInt32(0, 1000).ToString() + letters, Util.Util.Tipo.Solicitacao, Util.Util.Versao.v2009);
            string v_chave = GerarSenha(letters, Util.Util.Tipo.Autorizacao, Util.Util.Versao.v2009) ;

            _logger.LogInformation("Informe a senha: ");
            string _Senha = Console.ReadLine();

            if (_Senha == v_chave)
            {
                return true;
            }

            _logger.LogError("Erro na validação da contra senha");
            return false;
        }

        /// <summary>
        /// Returns true as soon as a Ping object is constructed, with no request sent here; it
        /// returns false only if construction throws PingException.
        /// </summary>
        private bool ValidarDominio()
        {
            try
            {
                var ping = new Ping();
                return true;

            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}
