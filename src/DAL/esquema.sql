-- Bases de datos y usuario de DAL: process (tablas del llamador) y process_files (AccesoArchivos)
CREATE DATABASE IF NOT EXISTS process;
CREATE DATABASE IF NOT EXISTS process_files;
CREATE USER IF NOT EXISTS 'dal'@'localhost' IDENTIFIED BY 'dal';
GRANT ALL PRIVILEGES ON process.* TO 'dal'@'localhost';
GRANT ALL PRIVILEGES ON process_files.* TO 'dal'@'localhost';

USE process_files;
CREATE TABLE IF NOT EXISTS pruebas (Id BIGINT AUTO_INCREMENT PRIMARY KEY, FileName VARCHAR(255), ContentType VARCHAR(255), Content LONGBLOB, FileType VARCHAR(50));
CREATE TABLE IF NOT EXISTS ges_empresas LIKE pruebas;
CREATE TABLE IF NOT EXISTS ges_empresas_documentos_legales LIKE pruebas;
CREATE TABLE IF NOT EXISTS ges_personas LIKE pruebas;
CREATE TABLE IF NOT EXISTS ges_bancos LIKE pruebas;
CREATE TABLE IF NOT EXISTS ges_proveedor_documentos_legales LIKE pruebas;
CREATE TABLE IF NOT EXISTS ges_empresas_clientes_contratos LIKE pruebas;
CREATE TABLE IF NOT EXISTS ges_empleados_documentos LIKE pruebas;
CREATE TABLE IF NOT EXISTS ges_clientes_documentos_legales LIKE pruebas;
CREATE TABLE IF NOT EXISTS ges_clientes_contratos LIKE pruebas;
