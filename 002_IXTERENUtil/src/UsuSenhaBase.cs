/*
 * Keeps a user name and password as two VariavelCrip values sharing one ICriptografia. Plain text
 * goes in through aUsuario and aSenha and comes out through Usuario() and Senha(), while the
 * Cripyt properties get and set the encrypted forms. UsuSenhaCrip supplies the "3DES" cryptography
 * from FactoryUtil.
 */
namespace IXTEREN.Util
{
    public class UsuSenhaBase : IUsuSenha    
    {
        private VariavelCrip user;
        private VariavelCrip pass;
        private ICriptografia crip;


        /// <summary>
        /// This property is write-only; the plain password is read back through Senha().
        /// </summary>
        public string aSenha
        {
            set
            {
                pass.Valor = value;
            }
        }
        public string aUsuario
        {
            set
            {
                user.Valor = value;   
            }
        }

        public string SenhaCripyt
        {
            get { return pass.ValorCripyt; }
            set { pass.ValorCripyt = value; }
        }
        public string UsuarioCripyt
        {
            get { return user.ValorCripyt; }
            set { user.ValorCripyt = value; }
        }

        public UsuSenhaBase(ICriptografia pCrip)
        {
            this.crip = pCrip;
            user = new VariavelCrip(pCrip);
            pass = new VariavelCrip(pCrip);
           
        }

        public string Usuario()
        {
            return user.Valor;
        }
        public string Senha()
        {
            return pass.Valor;
        }




    }
    /// <summary>
    /// Both constructors pick the cryptography by the name "3DES"; the second one also sets both
    /// plain values.
    /// </summary>
    public class UsuSenhaCrip : UsuSenhaBase
    {
        public UsuSenhaCrip()
            : base(FactoryUtil.CreateCriptografia("3DES"))
        {
        }
        public UsuSenhaCrip(string pUsuario, string pSenha)
            : base(FactoryUtil.CreateCriptografia("3DES"))
        {
            this.aUsuario = pUsuario;
            this.aSenha = pSenha;
        }
    }
}
