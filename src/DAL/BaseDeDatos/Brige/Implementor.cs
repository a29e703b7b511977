/*
 * The contract a database engine fulfils for the bridge: opening and closing connections, queries
 * returning one row or a list, inserts that return a nullable key, updates that return a count,
 * and transaction control. Each data operation comes as a pair, one overload without a transaction
 * and one with it.
 */
using System.Collections.Generic;

namespace DAL.BaseDeDatos.Brige
{
    internal abstract class Implementor
    {
        public abstract dynamic AbrirConexion(string cadenaConexion);
        public abstract dynamic CerrarConexion(dynamic conexion);
        public abstract List<T> QueryList<T>(string sql, object parameters);
        public abstract List<T> QueryList<T>(string sql, object parameters, object transaction);
        public abstract T Query<T>(string sql, object parameters);
        public abstract T Query<T>(string sql, object parameters, object transaction);
        public abstract long? Insert(string sql, object parameters);
        public abstract long? Insert(string sql, object parameters, object transaction);
        public abstract int Update(string sql, object parameters);
        public abstract int Update(string sql, object parameters, object transaction);
        /// <summary>
        /// The transaction is passed around as object or dynamic, so the engine must accept back
        /// exactly what it returned here.
        /// </summary>
        public abstract dynamic GetTransaction();
        public abstract void Commit(object transaction);
        public abstract void Rollback(object transaction);
    }
}
