-- Database, user and tables that the count stores read and write (see App.config).
CREATE DATABASE IF NOT EXISTS ralrerio;
CREATE USER IF NOT EXISTS 'ralrerio'@'localhost' IDENTIFIED BY 'ralrerio';
GRANT ALL PRIVILEGES ON ralrerio.* TO 'ralrerio'@'localhost';
USE ralrerio;

CREATE TABLE IF NOT EXISTS itens (
  codigobarra VARCHAR(50) NOT NULL PRIMARY KEY,
  descricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS contagem (
  codigobarra VARCHAR(50) NOT NULL,
  codsetor INT NOT NULL,
  qtd DOUBLE NOT NULL,
  data DATE NOT NULL,
  hora TIME NOT NULL,
  nome_dispositivo VARCHAR(50) NULL
);
