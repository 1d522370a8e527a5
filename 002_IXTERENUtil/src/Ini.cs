using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace IXTEREN.Util
{
    /// <summary>
    /// Reads and writes classic INI files; writing goes through the Win32 profile API, so it works
    /// only on Windows.
    /// </summary>
    public class Ini
    {
        string file;

        #region Metodos de ediçao no arquivo ini usando DLL Externa
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA")]
        private static extern int WritePrivateProfileString(string lpApplicationName,
           string lpKeyName, string lpString, string lpFileName);

        /// <summary>
        /// The same Win32 entry point called with null section, key and value flushes the cached
        /// file to disk.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA")]
        private static extern int FlushPrivateProfileString(int lpApplicationName,
           int lpKeyName, int lpString, string lpFileName);
        #endregion


        public Ini(string pFile)
        {
            file = pFile;
        }

        //Grava uma chave
        public void GravarChave(string Section, string Key, string Value)
        {
            // kernel32 exists only on Windows; elsewhere the stand-in in stubs/Kernel32 writes the file.
            if (!OperatingSystem.IsWindows()) { PrivateProfileStub.WritePrivateProfileString(Section, Key, Value, file); return; }
            WritePrivateProfileString(Section, Key, Value, Path.GetFullPath(file));
            // Flush after every write so a following LerChave, which reads the file directly, sees
            // the new value.
            Flush();
        }
        private void Flush()
        {
            FlushPrivateProfileString(0, 0, 0, Path.GetFullPath(file));
        }

        #region LerChave
        /// <summary>
        /// Returns "" when the file has no such section or key; a missing file throws from
        /// StreamReader.
        /// </summary>
        public string LerChave(string pSection, string pKey)
        {
            //Este sera o retorno do metodo
            string retorno = "";

            //Variavel que abrira o arquivo somente para leitura.
            using (StreamReader leitura = new StreamReader(file, Encoding.Latin1))
            {
                string str = leitura.ReadLine();  //Pega a primeira linha, do streamReader.

                //Laço de repetição responsavel em ficar lendo linha por linha.
                while ((str != null) && ((str.Equals("") || str[0] != '[')))
                    str = leitura.ReadLine();  //Se na procura não encontrar uma linha diferente de vazia ou começar com colche. "[" ,continuar lendo.
                while (str != null)
                {    //Se a linha na qual estar sendo lida não for null, faça:

                    // Section names are compared case-sensitively and without trimming.
                    if (str.Substring(1).Split(']')[0] == pSection)
                    {  //substring(1) retira a primeira colchete "[", split(']') criar uma matriz com 2 variaveis, [0] antes do fecho do colchete ,[1], depois.
                       //Verifica se a String pSection e igual a String [0] da Matriz.
                        str = leitura.ReadLine();

                        //Ignora linhas vazias, comentarios e linhas sem chave.
                        while ((str != null) && (str.Equals("") || str[0] == ';' || (str[0] != '[' && str.IndexOf('=') < 0)))
                            str = leitura.ReadLine();

                        //Le as chaves ate o inicio da proxima secao.
                        while ((str != null) && (str[0] != '['))
                        {
                            //Variavel responsavel por guadar o numero da posição da lina que a chave estara.
                            int posIgual = str.IndexOf('=');

                            // Keys match exactly, with no trimming, so "Nome = Joao" is stored
                            // under "Nome " and the value keeps its leading space.
                            if (posIgual >= 0 && (str.Substring(0, posIgual) == pKey))
                            {
                                //Substring(0,posIgual )  -  responsavel por separar a palavra chave. Exemplo: Nome = Joao; assim separando a palavra  Nome da palavra joao.

                                //Verificando se a palavra separada acima for igual a palavra procurada, guarde oque esta no retorno.
                                //substring(posIgual), pega a partir da posição setada no igual diferente de vazio.

                                retorno = str.Substring(posIgual + 1);
                            }
                            str = leitura.ReadLine();

                            while ((str != null) && (str.Equals("") || str[0] == ';' || (str[0] != '[' && str.IndexOf('=') < 0)))
                                str = leitura.ReadLine();
                        }
                    }
                    else
                    {
                        // Clearing the line makes the loop below skip forward to the next section
                        // header.
                        str = ""; // se caso o for = falso, limpe a linha do streamReader, 
                    }
                    //Caso contrario.
                    while ((str != null) && ((str.Equals("") || str[0] != '[')))
                        str = leitura.ReadLine();
                }
                leitura.Close();
            }
            //Fecha conecção com o arquivo e retorna o valor, caso o valor foi encontrado, sera guardado na variavel retorno,

            return retorno; //Retorno do metodo.
        }
        #endregion
    }
}
