// Stand-in for the Win32 WritePrivateProfileString of kernel32.dll, which Ini.GravarChave calls and
// which does not exist off Windows. Compiled into IXTEREN.Util; used only when not on Windows.
// Writes Key=Value into [Section] of the file in Latin-1, as the ANSI entry point does, adding the file, the section or the key when missing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IXTEREN.Util
{
    internal static class PrivateProfileStub
    {
        internal static int WritePrivateProfileString(string section, string key, string value, string file)
        {
            var linhas = File.Exists(file) ? File.ReadAllLines(file, System.Text.Encoding.Latin1).ToList() : new List<string>();
            int inicio = linhas.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (inicio < 0)
            {
                linhas.Add("[" + section + "]");
                inicio = linhas.Count - 1;
            }

            int fim = linhas.FindIndex(inicio + 1, l => l.TrimStart().StartsWith("["));
            if (fim < 0)
                fim = linhas.Count;
            while (fim > inicio + 1 && linhas[fim - 1].Trim() == string.Empty)
                fim--;

            int pos = linhas.FindIndex(inicio + 1, fim - inicio - 1,
                l => l.IndexOf('=') > 0 && l.Substring(0, l.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase));
            if (pos >= 0)
                linhas[pos] = key + "=" + value;
            else
                linhas.Insert(fim, key + "=" + value);

            File.WriteAllLines(file, linhas, System.Text.Encoding.Latin1);
            return 1;
        }
    }
}
