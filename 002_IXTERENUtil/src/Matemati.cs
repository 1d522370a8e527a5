/*
 * Provides financial and numeric helpers: rate and factor conversion, fees on amounts, Price
 * installment factors, away-from-zero rounding, and splitting numbers into digit arrays and
 * joining them back. Several methods round through L_Round, so midpoints always go away from zero.
 */
using System;

namespace IXTEREN.Util
{
    public class Matemati
    {
        public enum TpRetFin
        { Fator, Taxa };
        /// <summary>
        /// Converts between rates (in percent) and factors over Fi_FtPer periods; C_Simples means simple
        /// interest, anything else compound. Compound: 1% over 12 periods gives factor 1.01^12 ≈
        /// 1.1268, rate ≈ 12.68.
        /// </summary>
        public static double L_Fin(double Fi_Valor, TpRetFin Fi_TpValor,
                                   TpJrSC Fi_TpSC, TpRetFin Fi_TpRet,
                                   double Fi_FtPer)
        {
            double Fi_Result;

            if (Fi_TpValor == TpRetFin.Taxa)
            {
                if (Fi_TpSC == TpJrSC.C_Simples)
                {
                    // Simple interest scales linearly: 1% over 12 periods gives rate 12 or factor
                    // 1.12.
                    Fi_Result = Fi_Valor * Fi_FtPer;
                    if (Fi_TpRet != TpRetFin.Taxa)
                        Fi_Result = (Fi_Result / 100) + 1;
                }
                else
                {
                    Fi_Result = Math.Pow(Fi_Valor / 100 + 1, Fi_FtPer);
                    if (Fi_TpRet == TpRetFin.Taxa)
                        Fi_Result = (Fi_Result - 1) * 100;
                }
            }
            else // TpValor == Percentual Financiado
            {
                if (Fi_TpSC == TpJrSC.C_Simples)
                {
                    // Here the input is a factor: 1.01 over 12 simple periods gives 0.12, returned
                    // as rate 12 or factor 1.12.
                    Fi_Result = (Fi_Valor - 1) * Fi_FtPer;
                    if (Fi_TpRet == TpRetFin.Taxa)
                        Fi_Result = Fi_Result * 100;
                    else
                        Fi_Result = Fi_Result + 1;
                }
                else
                {
                    // A compound factor input is raised directly: 1.01 over 12 periods gives about
                    // 1.1268.
                    Fi_Result = Math.Pow((Fi_Valor), Fi_FtPer);
                    if (Fi_TpRet == TpRetFin.Taxa)
                        Fi_Result = (Fi_Result - 1) * 100;
                }
            }

            return Fi_Result;
        }

        public static double L_TaxaSobreValor(double Tv_Valor, double Tv_Taxa,
                                       Financia Tv_Embut)
        {
            // Tv_Embut not Nao grosses the fee into the amount: 100 at 10% gives 11.11, not 10.
            return IXTEREN.Util.Matemati.L_Round((Tv_Embut == Financia.Nao) ? Tv_Valor * Tv_Taxa / 100 : Tv_Valor * (Tv_Taxa / (100 - Tv_Taxa)), 2);
        }

        public static int[] GetArrayValor(long pValue)
        {
            // Works on the decimal text of the number, so 305 gives [3, 0, 5].
            return GetArrayValor(pValue.ToString().ToCharArray());
        }

        public static int[] GetArrayValor(char[] arrayChar)
        {
            int[] retorno = new int[arrayChar.Length];
            for (int j = 0; j < arrayChar.Length; j++)
            {
                // Each character's code minus the code of '0' is its digit value.
                retorno[j] = ((int)arrayChar[j] - (int)'0');
            }
            return retorno;
        }

        /// <summary>
        /// Computes the Price-table payment factor (1+i)^n·i/((1+i)^n−1), advanced by whole 30-day
        /// periods after the first. 1% over 12 installments gives about 0.08885, and with 60 days
        /// it gives 0.08885 × 1.01.
        /// </summary>
        public static double L_FtrPrice(double Fp_TxClcAm, int Fp_QtddPar,
                                 int Fp_DiasCar)
        {
            double Fp_Ftr1;
            double Fp_Ftr2;
            double Fp_TxClc;

            Fp_TxClc = 1 + (Fp_TxClcAm / 100);
            Fp_Ftr1 = L_Pot(Fp_TxClc, Fp_QtddPar);
            Fp_Ftr1 = Fp_Ftr1 * (Fp_TxClc - 1) / (L_Pot(Fp_TxClc, Fp_QtddPar) - 1);
            // This is integer division: 59 days gives 0 extra periods and 60 gives 1.
            Fp_Ftr2 = (Fp_DiasCar - 30) / 30;
            return L_Pot(Fp_TxClc, Fp_Ftr2) * Fp_Ftr1;
        }
        public static double L_Pot(double Po_Base, double Po_Pot)
        {
            return Math.Pow(Po_Base, Po_Pot);
        }
     
        public static double L_Round(double Po_Base)
        {
            // Midpoints go away from zero: 2.5 gives 3 and -2.5 gives -3, unlike the default
            // rounding to even.
            return Math.Round(Po_Base, MidpointRounding.AwayFromZero);
        }
        public static double L_Round(double Po_Base, int Po_Decimal)
        {
            return Math.Round(Po_Base, Po_Decimal, MidpointRounding.AwayFromZero);
        }

        public static string ValorArrayAgrupado(char[] pValor, int pIni, int pTamanho)
        {
            string result="";
            // Stops after pTamanho characters or the array length, whichever is smaller, counted
            // from pIni: ['1','2','3'] from 1 with length 2 gives "23".
            int fim = pIni + Math.Min(pTamanho, pValor.Length);
            for (int j = pIni; j < fim; j++)
            { 
                result =result + pValor[j].ToString();
            }
            return result;
        }

       public static int ValorArrayAgrupado(int[] pValor, int pIni, int pTamanho)
       {
           double result=0;
           int fim = pIni + Math.Min(pTamanho, pValor.Length);
           for (int j = pIni; j < fim; j++)
           {
               // Place value counts from the end of the slice: [1,2,3]
               // from 0 with length 2 gives 12.
               result = result + (pValor[j] * Math.Pow(10, (fim - j - 1)));
           }
           // Convert.ToInt32 rounds the sum to the nearest int.
           return Convert.ToInt32(result);
       }
    }
}
