/*
 * Opens and closes a connection built from the "process" connection string through the bridge with
 * a MySQL engine. The untyped object returned by AbrirConexion must be passed back to
 * CerrarConexion.
 */
using DAL.BaseDeDatos.Brige;
using DAL.BaseDeDatos.Brige.Motores;
using System.Configuration;

namespace DAL
{
    public class AccesoBaseDatos
    {
        private AccesoBaseDatos()
        {
        }
        public static dynamic AbrirConexion()
        {
            // If "process" is missing from the configuration, this throws NullReferenceException.
            var cadenaConexion = ConfigurationManager.ConnectionStrings["process"].ToString();
            Abstraction conn = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return conn.AbrirConexion(cadenaConexion);
        }
        public static dynamic CerrarConexion(dynamic conexion)
        {
            Abstraction conn = new RefinedAbstraction()
            {
                Implementor = new MySQLConexion()
            };
            return conn.CerrarConexion(conexion);
        }
    }

}
