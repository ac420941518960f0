-- Stand-in db_hadir (attendance) for FrmPegawaiBO: the user table that gives the office e-mail
-- by NIP, and the user that its connection setting names.
DROP DATABASE IF EXISTS db_hadir;
CREATE DATABASE db_hadir;
USE db_hadir;

CREATE TABLE m_user (
  Nip varchar(20) NOT NULL PRIMARY KEY,
  email varchar(100) NULL
);

CREATE USER IF NOT EXISTS 'jane'@'localhost' IDENTIFIED BY '<password>';
GRANT ALL ON db_hadir.* TO 'jane'@'localhost';
