-- Stand-in db_backofficedev for FrmPegawaiBO: the SIASN source table, the back-office pegawai
-- table and the lookups that the form reads and writes.
DROP DATABASE IF EXISTS db_backofficedev;
CREATE DATABASE db_backofficedev;
USE db_backofficedev;

CREATE TABLE siasn_pns_data_utama (
  id varchar(64) NOT NULL PRIMARY KEY,
  nipBaru varchar(100), nipLama varchar(100), nama varchar(100), gelarDepan varchar(100),
  gelarBelakang varchar(100), tempatLahir varchar(100), tempatLahirId varchar(100),
  tglLahir varchar(100), agama varchar(100), agamaId varchar(100), email varchar(100),
  emailGov varchar(100), nik varchar(100), alamat varchar(100), noHp varchar(100),
  noTelp varchar(100), jenisPegawaiId varchar(100), mkTahun varchar(100), mkBulan varchar(100),
  jenisPegawaiNama varchar(100), kedudukanPnsId varchar(100), kedudukanPnsNama varchar(100),
  statusPegawai varchar(100), jenisKelamin varchar(100), jenisIdDokumenId varchar(100),
  jenisIdDokumenNama varchar(100), nomorIdDocument varchar(100), noSeriKarpeg varchar(100),
  tkPendidikanTerakhirId varchar(100), tkPendidikanTerakhir varchar(100),
  pendidikanTerakhirId varchar(100), pendidikanTerakhirNama varchar(100), tahunLulus varchar(100),
  tmtPns varchar(100), tmtPensiun varchar(100), bupPensiun varchar(100), tglSkPns varchar(100),
  tmtCpns varchar(100), tglSkCpns varchar(100), instansiIndukId varchar(100),
  instansiIndukNama varchar(100), satuanKerjaIndukId varchar(100),
  satuanKerjaIndukNama varchar(100), kanregId varchar(100), kanregNama varchar(100),
  instansiKerjaId varchar(100), instansiKerjaNama varchar(100),
  instansiKerjaKodeCepat varchar(100), satuanKerjaKerjaId varchar(100),
  satuanKerjaKerjaNama varchar(100), unorId varchar(100), unorNama varchar(100),
  unorIndukId varchar(100), unorIndukNama varchar(100), jenisJabatanId varchar(100),
  jenisJabatan varchar(100), jabatanNama varchar(100), jabatanStrukturalId varchar(100),
  jabatanStrukturalNama varchar(100), jabatanFungsionalId varchar(100),
  jabatanFungsionalNama varchar(100), jabatanFungsionalUmumId varchar(100),
  jabatanFungsionalUmumNama varchar(100), tmtJabatan varchar(100), lokasiKerjaId varchar(100),
  lokasiKerja varchar(100), golRuangAwalId varchar(100), golRuangAwal varchar(100),
  golRuangAkhirId varchar(100), golRuangAkhir varchar(100), tmtGolAkhir varchar(100),
  masaKerja varchar(100), eselon varchar(100), eselonId varchar(100), eselonLevel varchar(100),
  tmtEselon varchar(100), gajiPokok varchar(100), kpknId varchar(100), kpknNama varchar(100),
  ktuaId varchar(100), ktuaNama varchar(100), taspenId varchar(100), taspenNama varchar(100),
  jenisKawinId varchar(100), statusPerkawinan varchar(100), statusHidup varchar(100),
  tglSuratKeteranganDokter varchar(100), noSuratKeteranganDokter varchar(100),
  jumlahIstriSuami varchar(100), jumlahAnak varchar(100),
  noSuratKeteranganBebasNarkoba varchar(100), tglSuratKeteranganBebasNarkoba varchar(100),
  skck varchar(100), tglSkck varchar(100), akteKelahiran varchar(100), akteMeninggal varchar(100),
  tglMeninggal varchar(100), noNpwp varchar(100), tglNpwp varchar(100), noAskes varchar(100),
  bpjs varchar(100), kodePos varchar(100), noSpmt varchar(100), noTaspen varchar(100),
  bahasa varchar(100), kppnId varchar(100), kppnNama varchar(100), pangkatAkhir varchar(100),
  tglSttpl varchar(100), nomorSttpl varchar(100), nomorSkCpns varchar(100),
  nomorSkPns varchar(100), jenjang varchar(100), jabatanAsn varchar(100), kartuAsn varchar(100),
  created_at timestamp NULL,
  updated_at timestamp NULL
);

CREATE TABLE pegawai (
  id int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nik varchar(20), Nip varchar(20), Gelar_Depan varchar(50), Nama_Depan varchar(100),
  Nama_Belakang varchar(100), Gelar_Belakang varchar(50), Jenis_Kelamin varchar(1), Agama_Id int(11),
  Jenis_Kawin_Id varchar(10), Tempat_Lahir varchar(100), Tanggal_Lahir varchar(10),
  Email_Kantor varchar(100), Email_Pribadi varchar(100), No_Hp varchar(20), No_Telp varchar(20),
  Jenis_Pegawai_Id varchar(10), Status_Pegawai_Id int(11), Status_Dinas varchar(1),
  Tanggal_Berhenti varchar(10), Tanggal_Wafat varchar(10), No_Bpjs varchar(20), No_Taspen varchar(20),
  Npwp varchar(30), No_Enroll int(11)
);

CREATE TABLE agama (
  id int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
  nama varchar(50) NOT NULL
);

CREATE TABLE status_pegawai (
  id int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
  nama varchar(50) NOT NULL
);

CREATE TABLE MasterEnroll (
  nipp varchar(20) NOT NULL PRIMARY KEY,
  enroll_no int(11) NOT NULL
);

INSERT INTO agama (nama) VALUES ('Islam'), ('Kristen');
INSERT INTO status_pegawai (nama) VALUES ('PNS'), ('CPNS');
