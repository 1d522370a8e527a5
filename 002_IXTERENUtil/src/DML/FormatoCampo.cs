namespace IXTEREN.Util.DML
{
    public class FormatoCampo : FormatoCampoBase
    {
        //Exemplo de Cpf
        //-Definimos uma classe para cada tipo de campo.
        public class Cpf : FormatoCampoBase
        { }

        public class Cnpj : FormatoCampoBase
        { }

        public class Texto : FormatoCampoBase
        { }

        public class Data : FormatoCampoBase
        { }

        public class Numero : FormatoCampoBase
        { }

        public class ZeroAEsquerda : FormatoCampoBase
        { }
    }

    //Classe base de formatação para campos.
    public class FormatoCampoBase
    {
        private int maxLength;

        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }
    }
}
