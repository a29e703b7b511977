/*
 * Overrides every virtual member of Abstraction with the same forwarding to the protected
 * implementor, so its behaviour is that of the base class. ADB and AccesoBaseDatos create this
 * type but store it in Abstraction-typed variables, so calls are dispatched here through virtual
 * overrides. The defaults on optional parameters, however, come from Abstraction's declarations.
 */
using System.Collections.Generic;

namespace DAL.BaseDeDatos.Brige
{
    internal class RefinedAbstraction : Abstraction
    {
        public override dynamic AbrirConexion(string cadenaConexion)
        {
            return implementor.AbrirConexion(cadenaConexion);
        }

        public override dynamic CerrarConexion(dynamic conexion)
        {
            return implementor.CerrarConexion(conexion);
        }

        public override List<T> QueryList<T>(string sql, object parameters)
        {
            return implementor.QueryList<T>(sql, parameters);
        }

        /// <summary>
        /// This override declares no default for the transaction. A call through a
        /// RefinedAbstraction-typed variable must pass all three arguments, while the Abstraction
        /// default still applies to calls through the base type.
        /// </summary>
        public override List<T> QueryList<T>(string sql, object parameters, object transaction)
        {
            return implementor.QueryList<T>(sql, parameters, transaction);
        }

        public override T Query<T>(string sql, object parameters)
        {
            return implementor.Query<T>(sql, parameters);
        }

        public override T Query<T>(string sql, object parameters, object transaction)
        {
            return implementor.Query<T>(sql, parameters, transaction);
        }

        public override long? Insert(string sql, object parameters)
        {
            return implementor.Insert(sql, parameters);
        }

        public override long? Insert(string sql, object parameters, object transaction)
        {
            return implementor.Insert(sql, parameters, transaction);
        }

        public override int Update(string sql, object parameters)
        {
            return implementor.Update(sql, parameters);
        }

        public override int Update(string sql, object parameters, object transaction)
        {
            return implementor.Update(sql, parameters, transaction);
        }

        /// <summary>
        /// Returns the engine's transaction object without inspecting it.
        /// </summary>
        public override dynamic GetTransaction()
        {
            return implementor.GetTransaction();
        }

        public override void Commit(object transaction)
        {
            implementor.Commit(transaction);
        }

        /// <summary>
        /// Like Commit, this depends on the transaction object from GetTransaction of a compatible
        /// engine.
        /// </summary>
        public override void Rollback(object transaction)
        {
            implementor.Rollback(transaction);
        }
    }
}
