using NLog;

namespace IXTEREN.Util
{
    public static class FactoryUtil
    {
        private static Logger _logger;
        private static readonly object _lock = new object();

        /// <summary>
        /// The match is exact and case-sensitive ("sha1" does not match). Any unknown or null type
        /// falls back to MD5.
        /// </summary>
        public static ICriptografia CreateCriptografia(string pTipo)
        {
            if (pTipo == "SHA1")
                return new CripSHA1JD();

            if (pTipo == "MD5")
                return new CripMD5JD();

            if (pTipo == "3DES")
                return new Crip3DESJD();

            return new CripMD5JD();
        }

        /// <summary>
        /// Obtém logger. Se nenhum logger tiver sido injetado, retorna LogManager.GetCurrentClassLogger().
        /// </summary>
        public static Logger Logger
        {
            get
            {
                // Double-checked lock: the fast path skips locking once a logger exists, and the
                // second check inside the lock stops two threads from both creating one.
                if (_logger != null) return _logger;

                // fallback seguro
                lock (_lock)
                {
                    if (_logger == null)
                    {
                        _logger = LogManager.GetCurrentClassLogger();
                    }
                }
                return _logger;
            }
            internal set
            {
                lock (_lock)
                {
                    _logger = value;
                }
            }
        }

        /// <summary>
        /// Injeta um logger de fora (preferencial no startup).
        /// Só se aplica se ainda não tiver sido definido.
        /// </summary>
        public static void SetLogger(Logger logger)
        {
            // Injection is ignored once any logger exists, including the fallback created by an
            // earlier read of Logger. It must therefore run before the first log call.
            if (_logger != null) return;
            if (logger == null) return;
            Logger = logger;
        }
    }
}
