/*
 * Copies employee records from siasn_pns_data_utama into the pegawai table. button1 opens two
 * MySQL connections, dbCon and dbConHadir. button2 reads every source row into memory, then fills
 * a new Pegawai object for each row from its columns and from helper lookups run on those
 * connections. CheckPegawai then decides, by NIP, whether the helper inserts the record or updates
 * an existing one. Both connections must be open before Cleansing, and they are closed when it
 * finishes.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

using AppFullHelp.pegawai;

namespace AppFullHelp
{
    public class FrmPegawaiBO : Form
    {
        MySqlConnection dbCon;
        MySqlConnection dbConHadir;

        /// <summary>
        /// Replaced with a fresh object for every source row, so no value carries over from the
        /// previous record.
        /// </summary>
        AppFullHelp.pegawai.Pegawai pegawai;

        string strCon = Properties.Settings.Default.strConBackOfficeDev;
        string strConHadir = Properties.Settings.Default.strConHadir;
        private TextBox textBox1;
        private Button button2;
        private Button button1;

        private System.ComponentModel.IContainer components = null;

        public FrmPegawaiBO()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens two connections. dbCon serves both source reads and pegawai writes, and dbConHadir
        /// is used only to look up the office e-mail. Each click first releases the connections of
        /// the click before.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                dbCon?.Dispose();
                dbConHadir?.Dispose();
                dbCon = new MySqlConnection(strCon);
                dbCon.Open();

                dbConHadir = new MySqlConnection(strConHadir);
                dbConHadir.Open();

                MessageBox.Show("OK");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns the pegawai ids matching a NIP. No match gives an empty table, which leads the
        /// caller to insert; an error is passed on, so a failed lookup inserts no duplicate.
        /// </summary>
        private System.Data.DataTable CheckPegawai(string nip)
        {
            System.Data.DataTable dt = new System.Data.DataTable();

            try
            {
                string qry = "SELECT id FROM pegawai where nip=@nip";

                using (MySqlCommand cmd = new MySqlCommand(qry, dbCon))
                {
                    cmd.Parameters.AddWithValue("@nip", nip);

                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        dt.Load(reader);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return dt;
        }

        /// <summary>
        /// Runs query text with no parameters. It returns true only when the statement completes,
        /// and any error is swallowed and gives false.
        /// </summary>
        private bool SqlUpdate(string query)
        {
            bool result = false;

            try
            {
                using (MySqlCommand cmd = new MySqlCommand(query, dbCon))
                {
                    cmd.ExecuteNonQuery();
                    result = true;
                }
            }
            catch (Exception ex)
            {

            }

            return result;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // There is no WHERE clause, so every source row is read and processed on each run.
            string qry = "SELECT id, nipBaru, nipLama, nama, gelarDepan, gelarBelakang, tempatLahir, tempatLahirId, tglLahir, agama, agamaId, email, emailGov, nik, alamat, noHp, noTelp, jenisPegawaiId, mkTahun, mkBulan, jenisPegawaiNama, kedudukanPnsId, kedudukanPnsNama, statusPegawai, jenisKelamin, jenisIdDokumenId, jenisIdDokumenNama, nomorIdDocument, noSeriKarpeg, tkPendidikanTerakhirId, tkPendidikanTerakhir, pendidikanTerakhirId, pendidikanTerakhirNama, tahunLulus, tmtPns, tmtPensiun, bupPensiun, tglSkPns, tmtCpns, tglSkCpns, instansiIndukId, instansiIndukNama, satuanKerjaIndukId, satuanKerjaIndukNama, kanregId, kanregNama, instansiKerjaId, instansiKerjaNama, instansiKerjaKodeCepat, satuanKerjaKerjaId, satuanKerjaKerjaNama, unorId, unorNama, unorIndukId, unorIndukNama, jenisJabatanId, jenisJabatan, jabatanNama, jabatanStrukturalId, jabatanStrukturalNama, jabatanFungsionalId, jabatanFungsionalNama, jabatanFungsionalUmumId, jabatanFungsionalUmumNama, tmtJabatan, lokasiKerjaId, lokasiKerja, golRuangAwalId, golRuangAwal, golRuangAkhirId, golRuangAkhir, tmtGolAkhir, masaKerja, eselon, eselonId, eselonLevel, tmtEselon, gajiPokok, kpknId, kpknNama, ktuaId, ktuaNama, taspenId, taspenNama, jenisKawinId, statusPerkawinan, statusHidup, tglSuratKeteranganDokter, noSuratKeteranganDokter, jumlahIstriSuami, jumlahAnak, noSuratKeteranganBebasNarkoba, tglSuratKeteranganBebasNarkoba, skck, tglSkck, akteKelahiran, akteMeninggal, tglMeninggal, noNpwp, tglNpwp, noAskes, bpjs, kodePos, noSpmt, noTaspen, bahasa, kppnId, kppnNama, pangkatAkhir, tglSttpl, nomorSttpl, nomorSkCpns, nomorSkPns, jenjang, jabatanAsn, kartuAsn, created_at, updated_at FROM siasn_pns_data_utama";

            System.Data.DataTable dt = new System.Data.DataTable();
            using (MySqlCommand cmd = new MySqlCommand(qry, dbCon))
            {
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    // The rows are fully loaded and the reader closed before the loop, because
                    // every lookup and write in the loop runs on this same dbCon.
                    dt.Load(reader);
                    reader.Close();
                }
                cmd.Dispose();
            }

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // This handler has no catch, so if a row throws, the last id printed here shows
                // which row was being processed, and the connections are not closed.
                System.Diagnostics.Debug.Print(dr["id"].ToString());
                pegawai = new AppFullHelp.pegawai.Pegawai();
                
                // nipBaru is the key used for the office e-mail lookup, the enroll number and the
                // existing-record check.
                pegawai.Nip = dr["nipBaru"].ToString();
                    
                string firstName = "";
                string lastName = "";
                // The name is split by the Pegawai helper into two ref outputs.
                pegawai.GetNamaPegawai(dr["nama"].ToString(), ref firstName, ref lastName);
                pegawai.NamaDepan = firstName;
                pegawai.NamaBelakang = lastName;

                // These column names differ in case from the SELECT list. DataRow lookup by name
                // falls back to a case-insensitive match, so they still resolve.
                pegawai.GelarDepan = dr["GelarDepan"].ToString();
                pegawai.GelarBelakang = dr["GelarBelakang"].ToString();
                pegawai.TempatLahir = dr["TempatLahir"].ToString();
                pegawai.TanggalLahir = pegawai.ConvertDateIDtoEN(dr["tglLahir"].ToString());
                pegawai.AgamaId = pegawai.GetAgamaID(dr["agamaId"].ToString(), dr["agama"].ToString(), dbCon);
                pegawai.EmailPribadi = dr["email"].ToString();

                // Looked up on the second connection, by NIP.
                pegawai.EmailKantor = pegawai.GetEmailPegawai(pegawai.Nip, dbConHadir);

                string emailCheck = "";
                
                if (pegawai.EmailPribadi != "")
                {
                    // Keeps the last 13 characters. Math.Max holds the start at 0, so an address
                    // of 10 characters is kept whole and cannot match the 13-character suffix
                    // below.
                    emailCheck = pegawai.EmailPribadi.Substring(Math.Max(0, pegawai.EmailPribadi.Length - 13));
                }

                // The personal address is used as the office address only when the lookup found
                // none and the address ends in that exact suffix. The comparison is
                // case-sensitive.
                if (pegawai.EmailKantor == "" && emailCheck == "alrovik.go.id")
                {
                    pegawai.EmailKantor = pegawai.EmailPribadi;
                }

                pegawai.Nik = dr["nik"].ToString();
                pegawai.NoHp = dr["noHp"].ToString();
                pegawai.NoTelp = dr["noTelp"].ToString();
                pegawai.JenisPegawaiId = dr["jenisPegawaiId"].ToString();
                pegawai.TanggalBerhenti = pegawai.ConvertDateIDtoEN(dr["tmtPensiun"].ToString());
                pegawai.TanggalWafat = pegawai.ConvertDateIDtoEN(dr["tglMeninggal"].ToString());
                pegawai.NoBpjs = dr["bpjs"].ToString();
                pegawai.Npwp = dr["noNpwp"].ToString();
                pegawai.NoTaspen = dr["noTaspen"].ToString();
                pegawai.JenisKawinId = dr["JenisKawinId"].ToString();
                // Fixed value written for every record, like StatusDinas below.
                pegawai.GolonganDarah = "O-";
                
                string jenisKelamin = dr["jenisKelamin"].ToString().ToUpper();

                // Only "M" in any case maps to "L". Every other value, including empty, maps to
                // "P".
                if(jenisKelamin == "M") { pegawai.JenisKelamin = "L"; } else { pegawai.JenisKelamin = "P"; }

                pegawai.StatusPegawaiId = pegawai.GetStatusPegawaiId(dr["statusPegawai"].ToString(), dbCon);
                pegawai.StatusDinas = "0";
                pegawai.NoEnroll = pegawai.GetEnrollNo(pegawai.Nip, dbCon);

                // Errors from this check are rethrown and stop the whole run, so a failed lookup
                // never falls through to an insert.
                System.Data.DataTable dtCheckPegawai = CheckPegawai(pegawai.Nip);

                if (dtCheckPegawai.Rows.Count == 0)
                {
                    pegawai.InsertPegawai(pegawai, dbCon);
                }
                else
                {
                    // If several pegawai rows share the NIP, only the first one returned is
                    // updated.
                    pegawai.id = dtCheckPegawai.Rows[0]["id"].ToString();
                    pegawai.UpdatePegawai(pegawai, dbCon);
                }
            }

            // The connections are released only after the loop succeeds. A new button1 click
            // disposes any connections left over.
            dbCon.Close();
            dbConHadir.Close();
            
            MessageBox.Show("Finish");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(31, 104);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(534, 253);
            this.textBox1.TabIndex = 7;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(147, 37);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 48);
            this.button2.TabIndex = 6;
            this.button2.Text = "Cleansing";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(31, 37);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 48);
            this.button1.TabIndex = 5;
            this.button1.Text = "Open Connection";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmPegawaiBO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "FrmPegawai";
            this.Text = "FrmPegawai";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
