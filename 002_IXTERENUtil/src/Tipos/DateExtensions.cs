using System;

namespace IXTEREN.Util.Tipos
{
    public static class DateExtensions
    {
        /// <summary>
        /// Retorna verdadeiro caso a data seja a última data do mês
        /// </summary>
        /// <param name="date">Data a ser validada</param>
        /// <returns></returns>
        public static bool IsLastDayOfTheMonth(this DateTime date)
        {
            // True when the next day falls in another month; 31 Dec gives true because January
            // differs from December.
            return !(date.AddDays(1).Month == date.Month);
        }

        /// <summary>
        /// Subtrai uma quantidade de dias da data
        /// </summary>
        /// <param name="date"></param>
        /// <param name="daysToSubstract">Quantidade de dias a subtrair</param>
        /// <returns></returns>
        public static DateTime SubstractDays(this DateTime date, int daysToSubstract)
        {
            return date.AddDays(-daysToSubstract);
        }

        /// <summary>
        /// Devela true caso a data passada como paremetro se just uma sext-feira e este dia seja o ultimo 
        /// sexta-feira do mês
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static bool IsLastFridayOfMonth(this DateTime date)
        {
            if (date.DayOfWeek != DayOfWeek.Friday)
                return false;

            var lastDayOfMonth = LastDayOfThisMonth(date);

            // A Friday is the last one when a week later goes past the month end; in a 30-day
            // month, the 24th gives 31 > 30.
            return ((date.Day + 7) > lastDayOfMonth.Day);
        }

        /// <summary>
        /// Retorna o último dia do mês
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime LastDayOfThisMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        /// <summary>
        /// Retorna a diferença de meses entre duas datas
        /// </summary>
        /// <param name="dataInicio"></param>
        /// <param name="dataFim"></param>
        /// <returns></returns>
        public static int ObterDiferencaMeses(this DateTime dataInicio, DateTime dataFim)
        {
            // Whole months: 31 Jan to 28 Feb gives 1 - 1 = 0, since day 28 is before day 31.
            int diff = (dataFim.Year - dataInicio.Year) * 12 + dataFim.Month - dataInicio.Month;
            if (dataFim.Day < dataInicio.Day)
            {
                diff--;
            }
            // The sign is dropped, so the order of the two dates is irrelevant to the size, though
            // the day adjustment assumes dataFim is later.
            if (diff < 0)
            {
                diff *= -1;
            }

            return diff;
        }
    }
}
