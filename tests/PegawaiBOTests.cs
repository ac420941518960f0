/*
 * Test for the employee copy tool, opened through the main window's button4. It seeds a user
 * e-mail in db_hadir, and civil-servant records, one enrolment number and one existing pegawai row
 * in db_backofficedev. It then connects with button1, runs button2 and compares every pegawai row
 * read back, ordered by Nip, with the expected mapping.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace AppFullHelp.Tests
{
    public class PegawaiBOTests : IDisposable
    {
        readonly FrmPegawaiBO form = Ui.OpenTool<FrmPegawaiBO>("button4");

        public void Dispose()
        {
            Ui.CloseAll();
        }

        [Fact]
        public void CleansingCopiesCivilServantsIntoPegawai()
        {
            // This user row shares its Nip with the existing pegawai row 40, and it is the source
            // of that row's expected Email_Kantor.
            Ui.Sql("db_hadir", "DELETE FROM m_user; INSERT INTO m_user (Nip, email) VALUES ('198502022010012002', 'siti@kantor.alrovik.go.id')");
            Ui.Sql("db_backofficedev", @"DELETE FROM siasn_pns_data_utama; DELETE FROM pegawai; DELETE FROM MasterEnroll;
                DELETE FROM agama WHERE id > 2;
                INSERT INTO MasterEnroll (nipp, enroll_no) VALUES ('199001012015011001', 77);
                INSERT INTO pegawai (id, Nip, Nama_Depan) VALUES (40, '198502022010012002', 'Lama');
                INSERT INTO siasn_pns_data_utama (id, nipBaru, nama, tglLahir, agama, statusPegawai, email, jenisKelamin, nik, tmtPensiun, tglMeninggal) VALUES
                    ('a', '199001012015011001', 'Budi Santoso Putra', '31-12-1990', 'Hindu', 'CPNS', 'budi@alrovik.go.id', 'M', '3201', '01-01-2048', NULL),
                    ('b', '198502022010012002', 'Siti Aminah', '02-02-1985', 'Islam', 'PNS', 'siti@mail.com', 'F', '3202', NULL, NULL),
                    ('c', '197003032000031003', 'Ahmad', '03-03-1970', 'Islam', 'PNS', NULL, 'M', '3203', NULL, NULL),
                    ('d', '198804042012042004', 'Dewi Lestari', '04-04-1988', 'Islam', 'PNS', 'ab@gmail.com', 'F', '3204', NULL, NULL)");

            Assert.Equal(new[] { "OK" }, Ui.Click(form, "button1"));
            Assert.Equal(new[] { "Finish" }, Ui.Click(form, "button2"));

            // p.id = 40 yields 1 only for the row that existed before, which shows it is updated
            // in place rather than inserted again; the religion is joined by id so that its name
            // is what gets compared.
            var rows = Ui.Sql("db_backofficedev", @"SELECT p.id = 40, Nip, Nama_Depan, Nama_Belakang, Tanggal_Lahir, a.nama, Status_Pegawai_Id,
                    Email_Kantor, Email_Pribadi, Jenis_Kelamin, No_Enroll, Tanggal_Berhenti, Tanggal_Wafat, Nik
                FROM pegawai p LEFT JOIN agama a ON a.id = p.Agama_Id ORDER BY Nip").Rows.Cast<DataRow>()
                .Select(r => string.Join("|", r.ItemArray));
            // The first word of each name goes to Nama_Depan and the rest to Nama_Belakang, and a
            // one-word name leaves the second empty. Dates turn from dd-MM-yyyy into yyyy-MM-dd, M
            // and F become L and P, and CPNS gives status 2 while PNS gives 1. No_Enroll comes
            // from MasterEnroll by Nip, or is 0 when no entry matches. tmtPensiun fills
            // Tanggal_Berhenti. The last record's address fills both e-mail columns, while the
            // others' addresses go only to Email_Pribadi. The updated row ends with an empty Nik.
            Assert.Equal(new[] {
                "0|197003032000031003|Ahmad||1970-03-03|Islam|1|||L|0|||3203",
                "1|198502022010012002|Siti|Aminah|1985-02-02|Islam|1|siti@kantor.alrovik.go.id|siti@mail.com|P|0|||",
                "0|198804042012042004|Dewi|Lestari|1988-04-04|Islam|1||ab@gmail.com|P|0|||3204",
                "0|199001012015011001|Budi|Santoso Putra|1990-12-31|Hindu|2|budi@alrovik.go.id|budi@alrovik.go.id|L|77|2048-01-01||3201" }, rows);
        }
    }
}
