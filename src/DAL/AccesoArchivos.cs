/*
 * Stores and reads file records (name, content type, bytes, file type) in one table per Carpeta
 * value, using the "process_files" connection string and calling MySqlClient directly rather than
 * going through the bridge classes. SeleccionarTabla turns the enum into a fixed table name, which
 * is the only text joined into the SQL; all values are bound as parameters. Each public call opens
 * its own connection and closes it in a finally block, so no connection outlives a call.
 */
using Dapper;
using MySql.Data.MySqlClient;
using PPE.Utils;
using System;
using System.Configuration;

namespace DAL
{
    public class AccesoArchivos
    {

        /// <summary>
        /// Each member must have a case in SeleccionarTabla; a member added without one makes both
        /// public methods throw ArgumentOutOfRangeException.
        /// </summary>
        public enum Carpeta
        {
            Pruebas,
            Empresas_Logos,
            Empresas_DocumentosLegales,
            Personas_Foto,
            Bancos_Logos,
            Proveedor_DocumentosLegales,
            Empresas_clientes_contratos,
            Empleados_Documentos,
            Cliente_DocumentosLegales,
            Cliente_Contratos
        }

        /// <summary>
        /// Abrir la conexion
        /// </summary>
        private static MySqlConnection AbrirConexion()
        {
            // If no "process_files" entry exists, the indexer returns null and ToString throws
            // NullReferenceException before any connection is made.
            string acceso = ConfigurationManager.ConnectionStrings["process_files"].ToString();
            MySqlConnection conn = new MySqlConnection
            {
                ConnectionString = acceso
            };
            conn.Open();
            return conn;
        }
        /// <summary>
        /// Cerrar la conexion
        /// </summary>
        private static bool CerrarConexion(MySqlConnection conn)
        {
            // Checking the state lets the finally blocks call this on the unopened placeholder
            // connection without error; it reports true whether or not anything was closed.
            if (conn != null && conn.State == System.Data.ConnectionState.Open)
            {
                conn.Close();
            }
            return true;
        }


        private static string SeleccionarTabla(Carpeta carpeta)
        {
            string tabla;
            switch (carpeta)
            {
                case Carpeta.Empresas_Logos:
                    tabla = "ges_empresas";
                    break;
                case Carpeta.Empresas_DocumentosLegales:
                    tabla = "ges_empresas_documentos_legales";
                    break;
                case Carpeta.Personas_Foto:
                    tabla = "ges_personas";
                    break;
                case Carpeta.Bancos_Logos:
                    tabla = "ges_bancos";
                    break;
                case Carpeta.Pruebas:
                    tabla = "pruebas";
                    break;
                case Carpeta.Proveedor_DocumentosLegales:
                    tabla = "ges_proveedor_documentos_legales";
                    break;
                case Carpeta.Empresas_clientes_contratos:
                    tabla = "ges_empresas_clientes_contratos";
                    break;
                case Carpeta.Empleados_Documentos:
                    tabla = "ges_empleados_documentos";
                    break;
                case Carpeta.Cliente_DocumentosLegales:
                    tabla = "ges_clientes_documentos_legales";
                    break;
                case Carpeta.Cliente_Contratos:
                    tabla = "ges_clientes_contratos";
                    break;
                default:
                    // The switch throws for unmapped values instead of returning null, so callers
                    // never receive an empty table name from it.
                    throw new ArgumentOutOfRangeException(nameof(carpeta), carpeta, null);

            }

            return tabla;
        }

        /// <summary>
        /// Guarda un Archivo en la Carpeta de la BD seleccionada
        /// Retorna El Id del Archivo Insertado
        /// </summary>
        public static long? GuardarArchivo(Carpeta carpeta, dynamic model)
        {
            // Starting with an unopened connection keeps conn non-null, so the finally block can
            // run even when SeleccionarTabla or AbrirConexion throws.
            MySqlConnection conn = new MySqlConnection();
            long? id;
            try
            {
                var tabla = SeleccionarTabla(carpeta);

                if (string.IsNullOrEmpty(tabla))
                {
                    return null;
                }

                conn = AbrirConexion();
                // Only the table name is concatenated, and it comes from the fixed switch; the
                // four values travel as parameters.
                var query = @"INSERT INTO " + tabla + " (FileName, ContentType, Content, FileType) " +
                            " VALUES (@FileName, @ContentType, @Content, @FileType)";

                using (var comm = conn.CreateCommand())
                {
                    comm.CommandText = query;

                    // The model is dynamic, so it must expose FileName, FileContentType,
                    // FileContent and FileType at run time; a missing member throws when this
                    // binding runs. Its property names differ from the column names ContentType
                    // and Content.
                    comm.Parameters.AddWithValue("@FileName", model.FileName);
                    comm.Parameters.AddWithValue("@ContentType", model.FileContentType);
                    comm.Parameters.AddWithValue("@Content", model.FileContent);
                    comm.Parameters.AddWithValue("@FileType", model.FileType);
                    comm.Prepare();

                    comm.ExecuteNonQuery();

                    // LastInsertedId gives the auto-increment key of the row just inserted on this
                    // command's connection, read before the connection closes.
                    id = comm.LastInsertedId;
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, and the finally block still closes
                // the connection.
                throw;
            }
            finally
            {
                CerrarConexion(conn);
            }

            return id;
        }

        /// <summary>
        /// Carpeta de donde se Consultara El Archivo
        /// Id del Archivo que se consultara
        /// Forma parte del codigo generico, en el cual se consultara una tupla de la tabla
        /// Retorna Un objeto que contiene Id, FileName, FileContentType, FileContent, FileType
        /// </summary>
        public static dynamic ConsultarArchivo<T>(Carpeta carpeta, long id)
        {

            MySqlConnection conn = new MySqlConnection();
            dynamic archivo;
            try
            {

                var tabla = SeleccionarTabla(carpeta);
                if (string.IsNullOrEmpty(tabla)) return null;

                conn = AbrirConexion();
                // The aliases rename ContentType and Content to FileContentType and FileContent,
                // the same property names GuardarArchivo reads. That lets the object returned here
                // be passed back to GuardarArchivo.
                var query = @"SELECT Id, FileName, ContentType AS FileContentType, Content AS FileContent, FileType FROM " + tabla + " WHERE Id = @Id";
                using (var comm = conn.CreateCommand())
                {
                    comm.CommandText = query;
                    comm.Parameters.AddWithValue("@Id", id);
                    comm.Prepare();

                    // The reader is disposed before the finally block closes the connection, so
                    // mapping must finish inside this block.
                    using (MySqlDataReader sqlReader = comm.ExecuteReader())
                    { 
                        archivo = sqlReader.AutoMapper<T>();
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CerrarConexion(conn);
            }

            return archivo;
        }
    }
}
