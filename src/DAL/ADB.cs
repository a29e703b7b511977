/*
 * A static MySQL data-access entry point: every method builds a fresh RefinedAbstraction bound to
 * a new MySQLConexion and forwards its arguments to it, so no state is kept between calls. The
 * only thing that links calls is the transaction object. GetTransaction returns it, the caller
 * passes it to the transactional Query, QueryList, Insert and Update overloads, and then to Commit
 * or Rollback and finally to Close.
 */
using DAL.BaseDeDatos.Brige;
using DAL.BaseDeDatos.Brige.Motores;
using System.Collections.Generic;

namespace DAL
{
    public class ADB
    {
        /// <summary>
        /// The constructor is private because every member is static.
        /// </summary>
        private ADB() { }

        public static List<T> QueryList<T>(string sql, object parameters = null)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.QueryList<T>(sql, parameters);
        }

        /// <summary>
        /// The transaction defaults to null here, but the overload above is chosen whenever exactly
        /// two arguments are given, since it needs no default filled in.
        /// </summary>
        public static List<T> QueryList<T>(string sql, object parameters, object transaction = null)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.QueryList<T>(sql, parameters, transaction);
        }

        public static T Query<T>(string sql, object parameters = null)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.Query<T>(sql, parameters);
        }

        /// <summary>
        /// Unlike QueryList, this overload needs the transaction argument, so a two-argument call
        /// always goes to the overload above.
        /// </summary>
        public static T Query<T>(string sql, object parameters, object transaction)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.Query<T>(sql, parameters, transaction);
        }

        public static long? Insert(string sql, object parameters)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.Insert(sql, parameters);
        }

        public static long? Insert(string sql, object parameters, object transaction)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.Insert(sql, parameters, transaction);
        }

        public static int Update(string sql, object parameters)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.Update(sql, parameters);
        }

        public static int Update(string sql, object parameters, object transaction)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.Update(sql, parameters, transaction);
        }

        /// <summary>
        /// The returned object is untyped. Callers keep it and pass it back unchanged to the
        /// transactional overloads, then to Commit or Rollback, and then to Close.
        /// </summary>
        public static dynamic GetTransaction()
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return modeloAbstraction.GetTransaction();
        }

        public static void Commit(object transaction)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            modeloAbstraction.Commit(transaction);
        }

        public static void Rollback(object transaction)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            modeloAbstraction.Rollback(transaction);
        }

        /// <summary>
        /// Hands the transaction object to CerrarConexion, so the connection behind a transaction
        /// is released through the same path that closes plain connections.
        /// </summary>
        public static void Close(object transaction)
        {
            Abstraction modeloAbstraction = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            modeloAbstraction.CerrarConexion(transaction);
        }
    }
}
