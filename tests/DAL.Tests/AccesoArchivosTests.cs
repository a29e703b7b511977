/*
 * Tests for storing and reading files through AccesoArchivos. A 40000-byte random payload is saved
 * in every Carpeta value. It is then read back both as Archivo and as dynamic, comparing the id,
 * the name fields and every byte. A second test expects null for an id that does not exist, and
 * ArgumentOutOfRangeException for a Carpeta value outside the enum.
 */
using System;
using Xunit;

namespace DAL.Tests
{
    public class Archivo
    {
        public long Id { get; set; }
        public string FileName { get; set; }
        public string FileContentType { get; set; }
        public byte[] FileContent { get; set; }
        public string FileType { get; set; }
    }

    public class AccesoArchivosTests
    {
        [Fact]
        public void GuardarYConsultarArchivoEnCadaCarpeta()
        {
            var contenido = new byte[40000];
            // Seed 7 makes the payload identical on every run.
            new Random(7).NextBytes(contenido);
            var archivo = new Archivo { FileName = "datos.bin", FileContentType = "application/octet-stream", FileContent = contenido, FileType = "bin" };

            // Enum.GetValues covers every member, so any folder added to Carpeta is tested
            // automatically.
            foreach (AccesoArchivos.Carpeta carpeta in Enum.GetValues(typeof(AccesoArchivos.Carpeta)))
            {
                long id = AccesoArchivos.GuardarArchivo(carpeta, archivo).Value;

                Archivo leido = AccesoArchivos.ConsultarArchivo<Archivo>(carpeta, id);
                // Comparing tuples checks the id and three text fields in one assert.
                Assert.Equal((id, "datos.bin", "application/octet-stream", "bin"), (leido.Id, leido.FileName, leido.FileContentType, leido.FileType));
                Assert.Equal(contenido, leido.FileContent);

                var dinamico = AccesoArchivos.ConsultarArchivo<dynamic>(carpeta, id);
                Assert.Equal("datos.bin", (string)dinamico.FileName);
                Assert.Equal(contenido, (byte[])dinamico.FileContent);
            }
        }

        [Fact]
        public void ConsultarArchivoInexistenteOCarpetaFueraDelEnum()
        {
            // long.MaxValue serves as an id no insert is expected to reach.
            Assert.Null(AccesoArchivos.ConsultarArchivo<Archivo>(AccesoArchivos.Carpeta.Pruebas, long.MaxValue));
            Assert.Null(AccesoArchivos.ConsultarArchivo<dynamic>(AccesoArchivos.Carpeta.Pruebas, long.MaxValue));
            // Casting 99 yields a Carpeta with no matching member, which both saving and reading
            // are expected to reject.
            Assert.Throws<ArgumentOutOfRangeException>(() => AccesoArchivos.GuardarArchivo((AccesoArchivos.Carpeta)99, new Archivo()));
            Assert.Throws<ArgumentOutOfRangeException>(() => AccesoArchivos.ConsultarArchivo<Archivo>((AccesoArchivos.Carpeta)99, 1));
        }
    }
}
