/*
 * Exposes the state codes defined by TipoUF in several shapes. Each public string field holds one
 * member's ToDefaultValue. _estados maps every such code except NaoDefinido to its ToDescription.
 * The lookup and listing methods all read from that one dictionary, built once when the class is
 * first used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Util.DML;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Util
{
    public static class Estado
    {
        // Constantes para acesso ao TipoUF
        public static readonly string AC = TipoUF.AC.ToDefaultValue();
        public static readonly string AL = TipoUF.AL.ToDefaultValue();
        public static readonly string AM = TipoUF.AM.ToDefaultValue();
        public static readonly string AP = TipoUF.AP.ToDefaultValue();
        public static readonly string BA = TipoUF.BA.ToDefaultValue();
        public static readonly string CE = TipoUF.CE.ToDefaultValue();
        public static readonly string DF = TipoUF.DF.ToDefaultValue();
        public static readonly string ES = TipoUF.ES.ToDefaultValue();
        public static readonly string GO = TipoUF.GO.ToDefaultValue();
        public static readonly string MA = TipoUF.MA.ToDefaultValue();
        public static readonly string MG = TipoUF.MG.ToDefaultValue();
        public static readonly string MS = TipoUF.MS.ToDefaultValue();
        public static readonly string MT = TipoUF.MT.ToDefaultValue();
        public static readonly string PA = TipoUF.PA.ToDefaultValue();
        public static readonly string PB = TipoUF.PB.ToDefaultValue();
        public static readonly string PE = TipoUF.PE.ToDefaultValue();
        public static readonly string PI = TipoUF.PI.ToDefaultValue();
        public static readonly string PR = TipoUF.PR.ToDefaultValue();
        public static readonly string RJ = TipoUF.RJ.ToDefaultValue();
        public static readonly string RN = TipoUF.RN.ToDefaultValue();
        public static readonly string RO = TipoUF.RO.ToDefaultValue();
        public static readonly string RR = TipoUF.RR.ToDefaultValue();
        public static readonly string RS = TipoUF.RS.ToDefaultValue();
        public static readonly string SC = TipoUF.SC.ToDefaultValue();
        public static readonly string SE = TipoUF.SE.ToDefaultValue();
        public static readonly string SP = TipoUF.SP.ToDefaultValue();
        public static readonly string TO = TipoUF.TO.ToDefaultValue();



        /// <summary>
        /// Keys come from ToDefaultValue, so two TipoUF members sharing a value make ToDictionary
        /// throw, which surfaces as a TypeInitializationException on first use of Estado.
        /// </summary>
        private static readonly Dictionary<string, string> _estados = Enum.GetValues(typeof(TipoUF))
            .Cast<TipoUF>()
            .Where(x => x != TipoUF.NaoDefinido)
            .ToDictionary(x => x.ToDefaultValue(), x => x.ToDescription());
        

        public static Dictionary<string, string> ObterDicionarioDeEstados()
        {
            // Returns a copy, so callers can modify the result without changing the shared
            // dictionary.
            return new Dictionary<string, string>(_estados);
        }

        public static string ObterNomeDoEstadoPorUF(string sigla)
        {
            if (string.IsNullOrWhiteSpace(sigla))
                return string.Empty;

            // Input is trimmed and upper-cased with the invariant culture, so " sp" and "SP" look
            // up the same key; unknown codes give an empty string, as blank input does.
            return _estados.TryGetValue(sigla.Trim().ToUpperInvariant(), out string nome) ? nome : string.Empty;
        }


        /// <summary>
        /// Returns the dictionary's live key collection, not a copy.
        /// </summary>
        public static IEnumerable<string> ObterTodasUFs() => _estados.Keys;
        public static IEnumerable<(string Codigo, string Descricao)> ObterTodosOsEstados() =>
            _estados.Select(kvp => (kvp.Key, kvp.Value));

        public static DataSet ObterDataSetTodosEstados(bool descricaoComNomeCompleto = false)
        {
            var dataTable = new DataTable("Estados");
            dataTable.Columns.Add("Codigo", typeof(string));
            dataTable.Columns.Add("Descricao", typeof(string));

            foreach (var estado in _estados)
            {
                // With the default false both columns hold the code, the same shape
                // DispatcherUtil.ListaDeEstados builds; true puts the description in Descricao.
                var descricao = descricaoComNomeCompleto ? estado.Value : estado.Key;
                dataTable.Rows.Add(estado.Key, descricao);
            }

            // The DataSet is named "UFs" and its only table "Estados".
            var dataSet = new DataSet("UFs")
            {
                Tables = { dataTable }
            };

            return dataSet;
        }

    }
}
