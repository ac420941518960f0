-- Stand-in db_spartav2 for FrmCleanTarifSparta: the two tarif tables and the user that its
-- connection setting names.
DROP DATABASE IF EXISTS db_spartav2;
CREATE DATABASE db_spartav2;
USE db_spartav2;

CREATE TABLE tarif_v3 (
  id int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
  no_urut varchar(20) NULL,
  nama varchar(255) NULL
);

CREATE TABLE tarif_v4 (
  id int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
  tarif_v3_id int(11) NOT NULL,
  no_urut varchar(20) NULL,
  nama varchar(255) NULL
);

CREATE USER IF NOT EXISTS 'john'@'localhost' IDENTIFIED BY '<password>';
GRANT ALL ON db_spartav2.* TO 'john'@'localhost';
