/*
 * Runs SQL against MySQL through Dapper and fills in the Implementor operations: opening and
 * closing connections, single-row and list queries, inserts that return the generated id, updates,
 * and explicit transactions. Overloads without a transaction open their own connection from the
 * configured "process" string and close it in finally. Overloads given a transaction reuse its
 * connection and leave it open. A caller doing several steps as one unit gets a transaction from
 * GetTransaction, passes it to those overloads, and ends with Commit or Rollback, which also close
 * the connection.
 */
using Dapper;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DAL.BaseDeDatos.Brige.Motores
{
    internal class MySQLConexion : Implementor
    {
        /// <summary>
        /// Read once when the instance is created and used by OpenConection; AbrirConexion takes
        /// its string from the caller instead.
        /// </summary>
        readonly string CADENA_CONEXION = System.Configuration.ConfigurationManager.ConnectionStrings["process"].ToString();

        /// <summary>
        /// Returns the opened connection as an object, so the caller owns it and must close it, for
        /// example through CerrarConexion.
        /// </summary>
        public override object AbrirConexion(string cadenaConexion)
        {
            MySqlConnection conn;
            try
            {
                conn = new MySqlConnection()
                {
                    ConnectionString = cadenaConexion
                };
                conn.Open();
            }
            catch (MySqlException ex)
            {
                // Unreachable host, None and access denied become plain Exceptions with fixed
                // messages; any other MySQL error code is rethrown unchanged with its stack trace.
                switch ((MySqlErrorCode)ex.Number)
                {
                    case MySqlErrorCode.UnableToConnectToHost:
                    case MySqlErrorCode.None:
                        throw new Exception(
                            "Ocurrió un error conectándose con la Base de Datos. Por favor, comuníquese con el administrador.");
                    case MySqlErrorCode.AccessDenied:
                        throw new Exception("Invalido Usuario y Password (DataBase).");
                    default:
                        throw;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return conn;
        }

        /// <summary>
        /// dynamic lets one method accept either a connection or a transaction, with State and
        /// Close resolved at run time.
        /// </summary>
        public override object CerrarConexion(dynamic conexion)
        {
            // If a transaction was passed, its connection is the one to close; anything else is
            // kept as given.
            conexion = (conexion as MySqlTransaction)?.Connection ?? conexion;
            if (conexion?.State == ConnectionState.Open)
                conexion.Close();
            // The result is false whether or not anything was closed.
            return false;
        }

        /// <summary>
        /// Same opening and error mapping as AbrirConexion, but always uses the configured
        /// connection string.
        /// </summary>
        private MySqlConnection OpenConection()
        {
            MySqlConnection conn;
            try
            {
                conn = new MySqlConnection()
                {
                    ConnectionString = CADENA_CONEXION
                };
                conn.Open();
            }
            catch (MySqlException ex)
            {
                switch ((MySqlErrorCode)ex.Number)
                {
                    case MySqlErrorCode.UnableToConnectToHost:
                    case MySqlErrorCode.None:
                        throw new Exception("Ocurrió un error conectándose con la Base de Datos. Por favor, comuníquese con el administrador.");
                    case MySqlErrorCode.AccessDenied:
                        throw new Exception("Invalido Usuario y Password (DataBase).");
                    default:
                        throw;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return conn;
        }

        /// <summary>
        /// Closes only an open connection, so it can be called from finally even when opening
        /// failed.
        /// </summary>
        private void CloseConection(MySqlConnection conn)
        {
            if (conn != null && conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
        }

        public override T Query<T>(string sql, object parameters)
        {
            T result;
            // Unopened placeholder; if OpenConection throws, this is what finally sees, and
            // CloseConection skips it because it isn't open.
            MySqlConnection conexion = new MySqlConnection();
            try
            {
                conexion = OpenConection();

                // With no matching row the result is default(T), such as null for a class or 0 for
                // an int.
                result = conexion.QueryFirstOrDefault<T>(sql, parameters);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CloseConection(conexion);
            }
            return result;
        }

        public override T Query<T>(string sql, object parameters, object transaction)
        {
            T result;
            MySqlConnection conexion = new MySqlConnection();
            try
            {
                // A non-null transaction supplies its own connection; with null a fresh connection
                // is opened.
                conexion = ((MySqlTransaction)transaction)?.Connection ?? OpenConection();

                result = conexion.QueryFirstOrDefault<T>(sql, parameters, (IDbTransaction)transaction);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Closes only a connection this call opened; a transaction's connection must stay
                // open for later calls and for Commit or Rollback.
                if (transaction == null)
                    CloseConection(conexion);
            }
            return result;
        }

        public override List<T> QueryList<T>(string sql, object parameters)
        {
            var result = new List<T>();
            MySqlConnection conexion = new MySqlConnection();
            try
            {
                conexion = OpenConection();

                // An empty result set gives an empty list, not null.
                result = conexion.Query<T>(sql, parameters).ToList();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CloseConection(conexion);
            }
            return result;
        }

        public override List<T> QueryList<T>(string sql, object parameters, object transaction)
        {
            var result = new List<T>();
            MySqlConnection conexion = new MySqlConnection();
            try
            {
                conexion = ((MySqlTransaction)transaction)?.Connection ?? OpenConection();

                result = conexion.Query<T>(sql, parameters, (IDbTransaction)transaction).ToList();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (transaction == null)
                    CloseConection(conexion);
            }
            return result;
        }

        /// <summary>
        /// Wraps the statement in its own transaction, so the insert and the id lookup run on one
        /// connection and commit together.
        /// </summary>
        public override long? Insert(string sql, object parameters)
        {
            long? id = null;
            MySqlConnection conexion = new MySqlConnection();
            try
            {
                using (conexion = OpenConection())
                {
                    using (MySqlTransaction transaction = conexion.BeginTransaction())
                    {
                        try
                        {
                            int rows = conexion.Execute(sql, parameters, transaction);
                            // If no row was affected, no id is read and the method returns null.
                            if (rows > 0)
                            {
                                // LAST_INSERT_ID is tracked per connection, which is why it must
                                // run on the same connection and transaction as the insert.
                                sql = "SELECT LAST_INSERT_ID()";
                                id = conexion.Query<long>(sql, parameters, transaction).Single();
                            }

                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            // Undo the insert before rethrowing; disposing the using blocks then
                            // closes the connection.
                            transaction.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // When opening succeeded, disposal has already closed the connection, so this
                // changes nothing.
                CloseConection(conexion);
            }
            return id;
        }

        /// <summary>
        /// Nothing is committed here; the new row and its id become permanent only when the caller
        /// commits the transaction.
        /// </summary>
        public override long? Insert(string sql, object parameters, object transaction)
        {
            long? id = null;
            try
            {
                var conexion = ((MySqlTransaction)transaction).Connection;

                var mySqlTransaction = (MySqlTransaction)transaction;

                // The statement runs on the transaction's connection, which stays open afterwards.
                int rows = conexion.Execute(sql, parameters, mySqlTransaction);
                if (rows > 0)
                {
                    sql = "SELECT LAST_INSERT_ID()";
                    id = conexion.Query<long>(sql, parameters, mySqlTransaction).Single();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return id;
        }

        /// <summary>
        /// No transaction is begun. The count Execute reports is returned, so any non-query
        /// statement can be sent this way.
        /// </summary>
        public override int Update(string sql, object parameters)
        {
            int rowsAffected;
            MySqlConnection conexion = new MySqlConnection();
            try
            {
                using (conexion = OpenConection())
                {
                    rowsAffected = conexion.Execute(sql, parameters);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CloseConection(conexion);
            }
            return rowsAffected;
        }

        /// <summary>
        /// Runs inside the caller's transaction and leaves its connection open for the next step.
        /// </summary>
        public override int Update(string sql, object parameters, object transaction)
        {
            int rowsAffected;
            try
            {
                var conexion = ((MySqlTransaction)transaction).Connection;

                var mySqlTransaction = (MySqlTransaction)transaction;

                rowsAffected = conexion.Execute(sql, parameters, mySqlTransaction);
            }
            catch (Exception)
            {
                throw;
            }
            return rowsAffected;
        }

        /// <summary>
        /// The opened connection belongs to the returned transaction until Commit or Rollback
        /// closes it; the transactional overloads find it through transaction.Connection.
        /// </summary>
        public override object GetTransaction()
        {
            MySqlConnection conexion;
            MySqlTransaction transaction = null;
            try
            {
                conexion = OpenConection();

                transaction = conexion.BeginTransaction();
            }
            catch (Exception)
            {
                throw;
            }
            return transaction;
        }

        public override void Commit(object transaction)
        {
            // A null transaction is ignored.
            if (transaction != null)
            {
                ((MySqlTransaction)transaction).Commit(); //Commit the data

                // Close the connection GetTransaction opened, now that the unit of work is
                // committed.
                CloseConection(((MySqlTransaction)transaction).Connection);
            }
        }

        public override void Rollback(object transaction)
        {
            // A null transaction is ignored, as in Commit.
            if (transaction != null)
            {
                ((MySqlTransaction)transaction).Rollback();

                // Close the connection once the changes are undone, as Commit does after
                // committing.
                CloseConection(((MySqlTransaction)transaction).Connection);
            }
        }
    }
}
