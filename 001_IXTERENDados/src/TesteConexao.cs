/*
 * Probes a SQL Server using a given server, database, login and password. It checks whether a
 * database user exists, whether a linked server is registered, and whether a connection plus a
 * trivial query succeeds. Each check rebuilds the connection string from the four stored values,
 * opens its own connection and disposes it in finally. Any exception, including a failed login, is
 * caught and reported as false, so callers cannot tell an absent object from an unreachable
 * server.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace IXTEREN.Dados
{
    public class TesteConexao
    {

        /// <summary>
        /// These fields are shared by the two existence checks and overwritten on each call.
        /// TestarAlias uses local variables instead.
        /// </summary>
        private SqlConnection connection;
        private SqlDataReader dr;
        private SqlCommand sqlCommand;
        private String servidor = String.Empty;
        private String bancoDados = String.Empty;
        private String usuarioBD = String.Empty;
        private String senha = String.Empty;
        private String comando = String.Empty;
        private String connectionString = String.Empty;

        /// <summary>
        /// The parameterless constructor is private, so every instance must be created with the
        /// four connection values.
        /// </summary>
        private TesteConexao()
        { }

        public TesteConexao(String pServidor, String pBancoDados, String pUsuarioBD, String pSenha)
        {
            this.servidor = pServidor;
            this.bancoDados = pBancoDados;
            this.usuarioBD = pUsuarioBD;
            this.senha = pSenha;
        }

        private String MontarConnectionString()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            // Null fields are passed as empty strings so that the builder always receives a value.
            builder.DataSource = this.servidor ?? String.Empty;
            builder.InitialCatalog = this.bancoDados ?? String.Empty;
            builder.UserID = this.usuarioBD ?? String.Empty;
            builder.Password = this.senha ?? String.Empty;
            return builder.ConnectionString;
        }


        public Boolean VerificarExistenciaOwnerDB(String pOwner)
        {
            Boolean existe = false;

            this.comando = "SELECT NAME FROM SYSUSERS WHERE NAME = @owner";
            // The builder quotes each value, so a ";" inside a value stays part of that value.
            this.connectionString = MontarConnectionString();

            try
            {
                connection = new SqlConnection(this.connectionString);
                sqlCommand = new SqlCommand(this.comando, connection);
                sqlCommand.CommandType = CommandType.Text;
                // The owner is sent as a parameter rather than concatenated into the SQL, and a
                // null owner is sent as DBNull.
                sqlCommand.Parameters.AddWithValue("@owner", (object)pOwner ?? DBNull.Value);

                connection.Open();
                dr = sqlCommand.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Each returned name is checked again ignoring case. Once any row matches,
                        // existe stays true for the rest of the loop.
                        if ((dr["NAME"] != System.DBNull.Value) && (Convert.ToString(dr["NAME"]).Equals(pOwner, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            existe = true;
                        }
                    }
                }
            }
            catch
            {
                existe = false;
            }
            finally
            {
                if (connection != null)
                    connection.Dispose();
            }

            return existe;
        }

        public Boolean VerificarExistenciaLinkedServer(String pLinkedServer)
        {
            Boolean existe = false;

            // SP_LINKEDSERVERS lists every linked server, so the match is done row by row on the
            // client.
            this.comando = "EXEC SP_LINKEDSERVERS";
            this.connectionString = MontarConnectionString();

            try
            {
                connection = new SqlConnection(this.connectionString);
                SqlCommand sqlCommand = new SqlCommand(this.comando, connection);
                sqlCommand.CommandType = CommandType.Text;

                connection.Open();
                dr = sqlCommand.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // This comparison is case-sensitive, unlike the owner check, so "Srv1"
                        // does not match "SRV1".
                        if ((dr["SRV_NAME"] != System.DBNull.Value) && (Convert.ToString(dr["SRV_NAME"]).Equals(pLinkedServer)))
                        {
                            existe = true;
                        }
                    }
                }
            }
            catch
            {
                existe = false;
            }
            finally
            {
                if (connection != null)
                    connection.Dispose();
            }

            return existe;
        }

        public Boolean TestarAlias()
        {
            Boolean conf = true;

            // Local variables shadow the fields, so this check leaves the instance's connection
            // fields untouched.
            SqlConnection connection = null;
            String comando = "SELECT 1";

            this.connectionString = MontarConnectionString();

            try
            {
                connection = new SqlConnection(this.connectionString);
                DbCommand sqlCommand = new SqlCommand(comando, connection);
                sqlCommand.CommandType = CommandType.Text;

                connection.Open();
                // Opening the connection already proves that login and database access work.
                // Running the query also confirms that a command can execute.
                sqlCommand.ExecuteNonQuery();
            }
            catch
            {
                // Any failure, from a bad server name to rejected credentials, yields false.
                conf = false;
            }
            finally
            {
                if (connection != null)
                    connection.Dispose();
            }

            return conf;
        }
    }
}
