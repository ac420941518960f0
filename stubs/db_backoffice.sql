-- Stand-in sample db_backoffice for frmGetStrukturTbl: tables with an id key, unique, nullable
-- and numeric columns, timestamps, and a foreign key.
DROP DATABASE IF EXISTS db_backoffice;
CREATE DATABASE db_backoffice;
USE db_backoffice;

CREATE TABLE unit_kerja (
  id bigint(20) unsigned NOT NULL AUTO_INCREMENT PRIMARY KEY,
  kode varchar(10) NOT NULL UNIQUE,
  nama varchar(100) NOT NULL,
  created_at timestamp NULL,
  updated_at timestamp NULL
);

CREATE TABLE karyawan (
  id bigint(20) unsigned NOT NULL AUTO_INCREMENT PRIMARY KEY,
  nip varchar(18) NOT NULL UNIQUE,
  nama varchar(100) NOT NULL,
  email varchar(100) NULL,
  gaji decimal(12,2) NOT NULL DEFAULT 0,
  unit_kerja_id bigint(20) unsigned NOT NULL,
  created_at timestamp NULL,
  updated_at timestamp NULL,
  FOREIGN KEY (unit_kerja_id) REFERENCES unit_kerja (id)
);

CREATE TABLE golongan (
  id int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
  nama varchar(20) NOT NULL,
  created_at timestamp NULL,
  updated_at timestamp NULL
);

INSERT INTO unit_kerja (kode, nama) VALUES ('UK01', 'Sekretariat'), ('UK02', 'Keuangan');
INSERT INTO karyawan (nip, nama, email, gaji, unit_kerja_id) VALUES ('198001012005011001', 'Budi Santoso', NULL, 4500000, 1);
INSERT INTO golongan (nama) VALUES ('III/a'), ('III/b');
