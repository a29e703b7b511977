using Dapper;
using System.Data;
using System.Linq;

namespace PPE.Utils
{
    public static class Extensiones
    {
        /// <summary>
        /// Mapea la primera fila del lector sobre un T por nombre de columna
        /// Retorna default(T) cuando no hay filas
        /// </summary>
        public static T AutoMapper<T>(this IDataReader reader)
        {
            // Parse maps columns to T's members by name. For a dynamic T, each row becomes a
            // name-keyed object.
            return reader.Parse<T>().FirstOrDefault();
        }
    }
}
