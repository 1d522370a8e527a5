using System.Globalization;

namespace IXTEREN.Util.DML
{
    /// <summary>
    /// Define as configurações da Cultura Brasileira.
    /// </summary>
    public static class CulturaBR
    {
        /// <summary>
        /// Retorna um formatador de números no padrão BR.
        /// </summary>
        private static NumberFormatInfo formatoNumerico;
        /// <summary>
        /// Retorna um formatador de números no padrão BR.
        /// </summary>
        public static NumberFormatInfo FormatoNumerico
        {
            // Lazy creation is not locked, so concurrent first calls may build separate instances,
            // each set up the same way.
            get
            {
                if (formatoNumerico == null)
                {
                    formatoNumerico = new NumberFormatInfo();
                    // Only the separators are set; the other settings keep the invariant defaults,
                    // e.g. 1234.5 formats with "N2" as "1.234,50".
                    formatoNumerico.NumberGroupSeparator = ".";
                    formatoNumerico.NumberDecimalSeparator = ",";
                    formatoNumerico.CurrencyGroupSeparator = ".";
                    formatoNumerico.CurrencyDecimalSeparator = ",";
                }
                return formatoNumerico;
            }
        }

        /// <summary>
        /// Retorna um formatador de datas no padrão BR.
        /// </summary>
        private static DateTimeFormatInfo formatoData;      
        /// <summary>        
        /// Retorna um formatador de datas no padrão BR.
        /// </summary>
        public static DateTimeFormatInfo FormatoData
        {
            get
            {
                if (formatoData == null)
                {
                    formatoData = new DateTimeFormatInfo();

                    formatoData = new DateTimeFormatInfo();
                    // Only the short date pattern changes; month and day names stay invariant.
                    formatoData.ShortDatePattern = "dd/MM/yyyy";
                }
                return formatoData;
            }
        }
    }
}
