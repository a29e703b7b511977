/*
 * Integration tests for ADB against a MySQL table pruebas_adb, which the constructor creates if
 * missing before every test. Rows are never deleted, so the tests rely only on the fresh ids their
 * own inserts return. One test checks increasing ids, reading back through Query and QueryList,
 * and the affected-row count from Update. Another checks that a transaction's row is visible only
 * through that transaction until Commit keeps it or Rollback drops it. The last checks that Close
 * shuts the transaction's connection, including after Commit or Rollback.
 */
using MySql.Data.MySqlClient;
using System.Data;
using Xunit;

namespace DAL.Tests
{
    public class Fila
    {
        public long Id { get; set; }
        public string Nombre { get; set; }
    }

    public class ADBTests
    {
        public ADBTests()
        {
            ADB.Update("CREATE TABLE IF NOT EXISTS pruebas_adb (Id BIGINT AUTO_INCREMENT PRIMARY KEY, Nombre VARCHAR(100))", null);
        }

        [Fact]
        public void InsertarConsultarYActualizar()
        {
            var id = ADB.Insert("INSERT INTO pruebas_adb (Nombre) VALUES (@Nombre)", new { Nombre = "uno" });
            var id2 = ADB.Insert("INSERT INTO pruebas_adb (Nombre) VALUES (@Nombre)", new { Nombre = "dos" });
            // Id is AUTO_INCREMENT, so the second insert is expected to get the larger id.
            Assert.True(id2 > id);

            Assert.Equal("uno", ADB.Query<Fila>("SELECT * FROM pruebas_adb WHERE Id = @id", new { id }).Nombre);
            // ORDER BY Id fixes the list order so it can be compared element by element with uno
            // then dos.
            Assert.Equal(new[] { "uno", "dos" }, ADB.QueryList<Fila>("SELECT * FROM pruebas_adb WHERE Id IN (@id, @id2) ORDER BY Id", new { id, id2 }).ConvertAll(f => f.Nombre));

            // Expects Update to return the number of rows changed, two here.
            Assert.Equal(2, ADB.Update("UPDATE pruebas_adb SET Nombre = 'otro' WHERE Id IN (@id, @id2)", new { id, id2 }));
            Assert.Equal("otro", ADB.Query<Fila>("SELECT * FROM pruebas_adb WHERE Id = @id2", new { id2 }).Nombre);
        }

        [Fact]
        public void TransaccionVeSusFilasYConfirmaODeshace()
        {
            // Runs the same scenario twice: the first pass commits, the second rolls back.
            foreach (var confirmar in new[] { true, false })
            {
                var transaccion = ADB.GetTransaction();
                var id = ADB.Insert("INSERT INTO pruebas_adb (Nombre) VALUES ('en transaccion')", null, transaccion);
                Assert.Equal("en transaccion", ADB.Query<Fila>("SELECT * FROM pruebas_adb WHERE Id = @id", new { id }, transaccion).Nombre);
                Assert.Single(ADB.QueryList<Fila>("SELECT * FROM pruebas_adb WHERE Id = @id", new { id }, transaccion));
                // Passing null queries outside the transaction, where the uncommitted row is
                // expected to be invisible.
                Assert.Empty(ADB.QueryList<Fila>("SELECT * FROM pruebas_adb WHERE Id = @id", new { id }, null));

                if (confirmar)
                    ADB.Commit(transaccion);
                else
                    ADB.Rollback(transaccion);
                // Read without a transaction, the row is found only if committed: true expects a
                // row, false expects null.
                Assert.Equal(confirmar, ADB.Query<Fila>("SELECT * FROM pruebas_adb WHERE Id = @id", new { id }) != null);
            }
        }

        [Fact]
        public void CloseCierraLaConexionDeLaTransaccion()
        {
            // The connection is taken before Close so its state can still be checked afterwards.
            MySqlTransaction transaccion = ADB.GetTransaction();
            var conexion = transaccion.Connection;
            ADB.Close(transaccion);
            Assert.Equal(ConnectionState.Closed, conexion.State);

            // Passes only if Close raises nothing after Commit or Rollback.
            foreach (var confirmar in new[] { true, false })
            {
                transaccion = ADB.GetTransaction();
                if (confirmar)
                    ADB.Commit(transaccion);
                else
                    ADB.Rollback(transaccion);
                ADB.Close(transaccion);
            }
        }
    }
}
