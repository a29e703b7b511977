/*
 * Runs a console walkthrough of the data access layer against a live database. It first opens and
 * closes a raw connection, printing its state each time. It then creates a products table if
 * missing, inserts two rows, reads them back one at a time and as a list, and updates both. Next
 * it inserts a third row inside an explicit transaction that is committed and closed before being
 * read. Finally it stores a small text file in the Pruebas folder and reads it back by the id
 * returned. Later steps use ids returned by earlier inserts, so the order of calls matters.
 */
using DAL;
using System;
using System.Text;

namespace Ejemplo
{
    /// <summary>
    /// Carries a file into GuardarArchivo and is the type ConsultarArchivo&lt;Archivo&gt; fills
    /// when reading it back.
    /// </summary>
    public class Archivo
    {
        public long Id { get; set; }
        public string FileName { get; set; }
        public string FileContentType { get; set; }
        public byte[] FileContent { get; set; }
        public string FileType { get; set; }
    }

    public class Producto
    {
        public long Id { get; set; }
        public string Nombre { get; set; }
        public int Cantidad { get; set; }
    }

    public class Program
    {
        public static void Main()
        {
            var conexion = AccesoBaseDatos.AbrirConexion();
            Console.WriteLine("Conexion: " + conexion.State);
            AccesoBaseDatos.CerrarConexion(conexion);
            Console.WriteLine("Conexion: " + conexion.State);

            ADB.Update("CREATE TABLE IF NOT EXISTS ejemplo_productos (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Nombre VARCHAR(100), Cantidad INT)", null);
            var insertar = "INSERT INTO ejemplo_productos (Nombre, Cantidad) VALUES (@Nombre, @Cantidad)";
            var id1 = ADB.Insert(insertar, new { Nombre = "Lapiz", Cantidad = 10 });
            var id2 = ADB.Insert(insertar, new { Nombre = "Cuaderno", Cantidad = 5 });
            // new { id1 } gives the anonymous object a property named id1, matching the @id1
            // placeholder, so renaming the variable means renaming the placeholder too.
            var producto = ADB.Query<Producto>("SELECT * FROM ejemplo_productos WHERE Id = @id1", new { id1 });
            Console.WriteLine($"Insertados {id1} y {id2}; Query: {producto.Nombre} x{producto.Cantidad}");

            // filas keeps whatever Update returns so it can be printed next to each row read
            // afterwards.
            var filas = ADB.Update("UPDATE ejemplo_productos SET Cantidad = Cantidad + 1 WHERE Id IN (@id1, @id2)", new { id1, id2 });
            foreach (var p in ADB.QueryList<Producto>("SELECT * FROM ejemplo_productos WHERE Id IN (@id1, @id2)", new { id1, id2 }))
            {
                Console.WriteLine($"QueryList tras Update ({filas} filas): {p.Id} {p.Nombre} x{p.Cantidad}");
            }

            var transaccion = ADB.GetTransaction();
            // The insert runs on transaccion, and Commit comes before Close so that the later
            // query, made without the transaction, can find the Goma row.
            var id3 = ADB.Insert(insertar, new { Nombre = "Goma", Cantidad = 1 }, transaccion);
            ADB.Commit(transaccion);
            ADB.Close(transaccion);
            Console.WriteLine("Transaccion confirmada: " + ADB.Query<Producto>("SELECT * FROM ejemplo_productos WHERE Id = @id3", new { id3 }).Nombre);

            var archivo = new Archivo { FileName = "hola.txt", FileContentType = "text/plain", FileContent = Encoding.UTF8.GetBytes("Hola DAL"), FileType = "txt" };
            // The read below uses idArchivo.Value, which throws if GuardarArchivo returned no id.
            var idArchivo = AccesoArchivos.GuardarArchivo(AccesoArchivos.Carpeta.Pruebas, archivo);
            Archivo leido = AccesoArchivos.ConsultarArchivo<Archivo>(AccesoArchivos.Carpeta.Pruebas, idArchivo.Value);
            Console.WriteLine($"Archivo {idArchivo}: {leido.FileName} {leido.FileContentType} \"{Encoding.UTF8.GetString(leido.FileContent)}\"");
        }
    }
}
