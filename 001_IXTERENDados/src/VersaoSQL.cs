namespace IXTEREN.Dados
{
    public enum VersaoSql
    {
        
        /// <summary>
        /// Versão desconhecida.
        /// </summary>
        Desconhecida = 0,

        /// <summary>
        /// Sql Server 6.0.
        /// </summary>
        Sql60 = 1,
        /// <summary>
        /// Sql Server 6.5.
        /// </summary>
        Sql65 = 2,
        /// <summary>
        /// Sql Server 7.
        /// </summary>
        Sql70 = 3,
        /// <summary>
        /// Sql Server 2000.
        /// </summary>
        Sql2000 = 4,
        /// <summary>
        /// Sql Server 2005.
        /// </summary>
        Sql2005 = 5,
        /// <summary>
        /// Sql Server 2008.
        /// </summary>
        Sql2008 = 6,
        /// <summary>
        /// Sql Server 2012.
        /// </summary>
        Sql2012 = 7,
        /// <summary>
        /// Sql Server 2016.
        /// </summary>
        Sql2016 = 8,
        /// <summary>
        /// Sql Server 2019.
        /// </summary>
        Sql2019 = 9,
        /// <summary>
        /// Values are stored as integers, so existing numbers must not change; new versions go at
        /// the end.
        /// </summary>
        Sql2022 = 10
    }
}
