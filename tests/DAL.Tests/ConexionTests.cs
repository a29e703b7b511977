/*
 * Checks that AccesoBaseDatos opens a connection reporting Open and closes it to Closed. It also
 * checks that MySQLConexion reports failures as plain Exception with its own text: an exact
 * message for a rejected password, and a fixed prefix when nothing answers on port 1.
 */
using DAL.BaseDeDatos.Brige.Motores;
using System;
using System.Data;
using Xunit;

namespace DAL.Tests
{
    public class ConexionTests
    {
        [Fact]
        public void AbrirYCerrarConexion()
        {
            var conexion = AccesoBaseDatos.AbrirConexion();
            Assert.Equal(ConnectionState.Open, conexion.State);
            AccesoBaseDatos.CerrarConexion(conexion);
            Assert.Equal(ConnectionState.Closed, conexion.State);
        }

        [Fact]
        public void AbrirConexionConErrorDaMensajeDelMotor()
        {
            var malPassword = Assert.Throws<Exception>(() => new MySQLConexion().AbrirConexion("Server=localhost;Database=process;Uid=dal;Pwd=otra;"));
            Assert.Equal("Invalido Usuario y Password (DataBase).", malPassword.Message);

            var sinServidor = Assert.Throws<Exception>(() => new MySQLConexion().AbrirConexion("Server=localhost;Port=1;Database=process;Uid=dal;Pwd=dal;"));
            // StartsWith checks only the fixed opening of the message.
            Assert.StartsWith("Ocurrió un error conectándose con la Base de Datos.", sinServidor.Message);
        }
    }
}
