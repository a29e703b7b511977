/*
 * The caller-facing side of a bridge between callers and database engines. It holds an Implementor
 * and forwards every operation to it unchanged, so the engine can be swapped by assigning a
 * different Implementor. Connections and transactions cross this layer as dynamic or object
 * values, and only the engine knows their real types.
 */
using System.Collections.Generic;

namespace DAL.BaseDeDatos.Brige
{
    internal class Abstraction
    {
        /// <summary>
        /// The field is protected so that RefinedAbstraction can forward through it. It is set only
        /// through the write-only property below, which must run before any call; otherwise every
        /// method throws NullReferenceException.
        /// </summary>
        protected Implementor implementor;
        public Implementor Implementor { set { implementor = value; } }

        public virtual dynamic AbrirConexion(string cadenaConexion)
        {
            return implementor.AbrirConexion(cadenaConexion);
        }

        public virtual dynamic CerrarConexion(dynamic conexion)
        {
            return implementor.CerrarConexion(conexion);
        }

        public virtual List<T> QueryList<T>(string sql, object parameters)
        {
            return implementor.QueryList<T>(sql, parameters);
        }

        /// <summary>
        /// Callers holding an Abstraction-typed variable, as ADB does, get this default of null. A
        /// two-argument call still binds to the overload above.
        /// </summary>
        public virtual List<T> QueryList<T>(string sql, object parameters, object transaction = null)
        {
            return implementor.QueryList<T>(sql, parameters, transaction);
        }

        public virtual T Query<T>(string sql, object parameters)
        {
            return implementor.Query<T>(sql, parameters);
        }

        public virtual T Query<T>(string sql, object parameters, object transaction = null)
        {
            return implementor.Query<T>(sql, parameters, transaction);
        }

        public virtual long? Insert(string sql, object parameters)
        {
            return implementor.Insert(sql, parameters);
        }

        public virtual long? Insert(string sql, object parameters, object transaction = null)
        {
            return implementor.Insert(sql, parameters, transaction);
        }

        public virtual int Update(string sql, object parameters)
        {
            return implementor.Update(sql, parameters);
        }

        /// <summary>
        /// Unlike the other transactional overloads here, Update has no default, so the transaction
        /// must be passed explicitly.
        /// </summary>
        public virtual int Update(string sql, object parameters, object transaction)
        {
            return implementor.Update(sql, parameters, transaction);
        }

        public virtual dynamic GetTransaction()
        {
            return implementor.GetTransaction();
        }

        public virtual void Commit(object transaction)
        {
            implementor.Commit(transaction);
        }

        public virtual void Rollback(object transaction)
        {
            implementor.Rollback(transaction);
        }
    }
}
