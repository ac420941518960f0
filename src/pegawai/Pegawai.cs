/*
 * Holds one employee record and writes it to the MySQL pegawai table with parameterized INSERT and
 * UPDATE statements, using a connection the caller supplies and has already opened. Helper methods
 * split a full name, reorder a day-first date, and look up ids in agama, status_pegawai, m_user
 * and MasterEnroll through a single @value parameter. The lookup methods go through GetData and
 * executeSQL, catch every exception and return 0 or an empty string. A failed lookup therefore
 * looks the same as a missing row.
 */
using System;
using MySql.Data.MySqlClient;

namespace AppFullHelp.pegawai
{
    /// <summary>
    /// The write methods store the record passed as an argument, not this instance, so any instance
    /// can write any record.
    /// </summary>
    public class Pegawai
    {
        /// <summary>
        /// Only UpdatePegawai reads id, as its WHERE key. The insert does not set it.
        /// </summary>
        public string id { get; set; }
        public string Nik { get; set; }
        public string Nip { get; set; }
        public string GelarDepan { get; set; }
        public string NamaDepan { get; set; }
        public string NamaBelakang { get; set; }
        public string GelarBelakang { get; set; }
        public string JenisKelamin { get; set; }
        /// <summary>
        /// Ints of the same kind that GetAgamaID and GetStatusPegawaiId return, where those methods
        /// use 0 for not found or failed.
        /// </summary>
        public int AgamaId { get; set; }
        public string GolonganDarah { get; set; }
        public string JenisKawinId { get; set; }
        public string TempatLahir { get; set; }
        /// <summary>
        /// The Tanggal properties are strings bound as text. ConvertDateIDtoEN turns a day-first
        /// date into year-first order.
        /// </summary>
        public string TanggalLahir { get; set; }
        public string EmailKantor { get; set; }
        public string EmailPribadi { get; set; }
        public string NoHp { get; set; }
        public string NoTelp { get; set; }
        public string JenisPegawaiId { get; set; }
        public int StatusPegawaiId { get; set; }
        public string StatusDinas { get; set; }
        public string TanggalBerhenti { get; set; }
        public string TanggalWafat { get; set; }
        public string NoBpjs { get; set; }
        public string NoTaspen { get; set; }
        public string Npwp { get; set; }
        /// <summary>
        /// An int, the same type GetEnrollNo returns.
        /// </summary>
        public int NoEnroll { get; set; }

        /// <summary>
        /// Inserts one row from the given record. There is no catch, so a database error, including
        /// one from a closed connection, propagates to the caller.
        /// </summary>
        public void InsertPegawai(Pegawai pegawai, MySqlConnection dbCon)
        {
            // The column names are snake_case forms of the property names. Each @name must match
            // an AddWithValue call below.
            string sqlInsert = @"
            INSERT INTO pegawai (
                Nik,
                Nip,
                Gelar_Depan,
                Nama_Depan,
                Nama_Belakang,
                Gelar_Belakang,
                Jenis_Kelamin,
                Agama_Id,                
                Jenis_Kawin_Id,
                Tempat_Lahir,
                Tanggal_Lahir,
                Email_Kantor,
                Email_Pribadi,
                No_Hp,
                No_Telp,
                Jenis_Pegawai_Id,
                Status_Pegawai_Id,
                Status_Dinas,
                Tanggal_Berhenti,
                Tanggal_Wafat,
                No_Bpjs,
                No_Taspen,
                Npwp,
                No_Enroll
            )
            VALUES (
                @Nik,
                @Nip,
                @GelarDepan,
                @NamaDepan,
                @NamaBelakang,
                @GelarBelakang,
                @JenisKelamin,
                @AgamaId,
                @JenisKawinId,
                @TempatLahir,
                @TanggalLahir,
                @EmailKantor,
                @EmailPribadi,
                @NoHp,
                @NoTelp,
                @JenisPegawaiId,
                @StatusPegawaiId,
                @StatusDinas,
                @TanggalBerhenti,
                @TanggalWafat,
                @NoBpjs,
                @NoTaspen,
                @Npwp,
                @NoEnroll
            )";

            // AddWithValue infers each parameter's type from the .NET value: text for the string
            // properties, integers for AgamaId, StatusPegawaiId and NoEnroll.
            using (MySqlCommand command = new MySqlCommand(sqlInsert, dbCon))
            {
                command.Parameters.AddWithValue("@Nik", pegawai.Nik);
                command.Parameters.AddWithValue("@Nip", pegawai.Nip);
                command.Parameters.AddWithValue("@GelarDepan", pegawai.GelarDepan);
                command.Parameters.AddWithValue("@NamaDepan", pegawai.NamaDepan);
                command.Parameters.AddWithValue("@NamaBelakang", pegawai.NamaBelakang);
                command.Parameters.AddWithValue("@GelarBelakang", pegawai.GelarBelakang);
                command.Parameters.AddWithValue("@JenisKelamin", pegawai.JenisKelamin);
                command.Parameters.AddWithValue("@AgamaId", pegawai.AgamaId);
                command.Parameters.AddWithValue("@JenisKawinId", pegawai.JenisKawinId);
                command.Parameters.AddWithValue("@TempatLahir", pegawai.TempatLahir);
                command.Parameters.AddWithValue("@TanggalLahir", pegawai.TanggalLahir);
                command.Parameters.AddWithValue("@EmailKantor", pegawai.EmailKantor);
                command.Parameters.AddWithValue("@EmailPribadi", pegawai.EmailPribadi);
                command.Parameters.AddWithValue("@NoHp", pegawai.NoHp);
                command.Parameters.AddWithValue("@NoTelp", pegawai.NoTelp);
                command.Parameters.AddWithValue("@JenisPegawaiId", pegawai.JenisPegawaiId);
                command.Parameters.AddWithValue("@StatusPegawaiId", pegawai.StatusPegawaiId);
                command.Parameters.AddWithValue("@StatusDinas", pegawai.StatusDinas);
                command.Parameters.AddWithValue("@TanggalBerhenti", pegawai.TanggalBerhenti);
                command.Parameters.AddWithValue("@TanggalWafat", pegawai.TanggalWafat);
                command.Parameters.AddWithValue("@NoBpjs", pegawai.NoBpjs);
                command.Parameters.AddWithValue("@NoTaspen", pegawai.NoTaspen);
                command.Parameters.AddWithValue("@Npwp", pegawai.Npwp);
                command.Parameters.AddWithValue("@NoEnroll", pegawai.NoEnroll);
                // The affected-row count is discarded.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Overwrites the listed columns of the row whose id equals pegawai.id. Nik is not in the
        /// SET list, so an update never changes it. If no row matches, nothing changes and no error
        /// is raised.
        /// </summary>
        public void UpdatePegawai(Pegawai pegawai, MySqlConnection dbCon)
        {
            string sqlUpdate = @"
            UPDATE pegawai
            SET
                Nip = @Nip,
                Gelar_Depan = @GelarDepan,
                Nama_Depan = @NamaDepan,
                Nama_Belakang = @NamaBelakang,
                Gelar_Belakang = @GelarBelakang,
                Jenis_Kelamin = @JenisKelamin,
                Agama_Id = @AgamaId,                
                Jenis_Kawin_Id = @JenisKawinId,
                Tempat_Lahir = @TempatLahir,
                Tanggal_Lahir = @TanggalLahir,
                Email_Kantor = @EmailKantor,
                Email_Pribadi = @EmailPribadi,
                No_Hp = @NoHp,
                No_Telp = @NoTelp,
                Jenis_Pegawai_Id = @JenisPegawaiId,
                Status_Pegawai_Id = @StatusPegawaiId,
                Status_Dinas = @StatusDinas,
                Tanggal_Berhenti = @TanggalBerhenti,
                Tanggal_Wafat = @TanggalWafat,
                No_Bpjs = @NoBpjs,
                No_Taspen = @NoTaspen,
                Npwp = @Npwp,
                No_Enroll = @NoEnroll
            WHERE id = @id";

            using (MySqlCommand command = new MySqlCommand(sqlUpdate, dbCon))
            {
                command.Parameters.AddWithValue("@Nik", pegawai.Nik);
                command.Parameters.AddWithValue("@Nip", pegawai.Nip);
                command.Parameters.AddWithValue("@GelarDepan", pegawai.GelarDepan);
                command.Parameters.AddWithValue("@NamaDepan", pegawai.NamaDepan);
                command.Parameters.AddWithValue("@NamaBelakang", pegawai.NamaBelakang);
                command.Parameters.AddWithValue("@GelarBelakang", pegawai.GelarBelakang);
                command.Parameters.AddWithValue("@JenisKelamin", pegawai.JenisKelamin);
                command.Parameters.AddWithValue("@AgamaId", pegawai.AgamaId);
                command.Parameters.AddWithValue("@JenisKawinId", pegawai.JenisKawinId);
                command.Parameters.AddWithValue("@TempatLahir", pegawai.TempatLahir);
                command.Parameters.AddWithValue("@TanggalLahir", pegawai.TanggalLahir);
                command.Parameters.AddWithValue("@EmailKantor", pegawai.EmailKantor);
                command.Parameters.AddWithValue("@EmailPribadi", pegawai.EmailPribadi);
                command.Parameters.AddWithValue("@NoHp", pegawai.NoHp);
                command.Parameters.AddWithValue("@NoTelp", pegawai.NoTelp);
                command.Parameters.AddWithValue("@JenisPegawaiId", pegawai.JenisPegawaiId);
                command.Parameters.AddWithValue("@StatusPegawaiId", pegawai.StatusPegawaiId);
                command.Parameters.AddWithValue("@StatusDinas", pegawai.StatusDinas);
                command.Parameters.AddWithValue("@TanggalBerhenti", pegawai.TanggalBerhenti);
                command.Parameters.AddWithValue("@TanggalWafat", pegawai.TanggalWafat);
                command.Parameters.AddWithValue("@NoBpjs", pegawai.NoBpjs);
                command.Parameters.AddWithValue("@NoTaspen", pegawai.NoTaspen);
                command.Parameters.AddWithValue("@Npwp", pegawai.Npwp);
                command.Parameters.AddWithValue("@NoEnroll", pegawai.NoEnroll);
                // Named parameters are matched by name, so binding @id last does not matter.
                command.Parameters.AddWithValue("@id", pegawai.id);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Splits a full name at the first space: "Budi Santoso Putra" gives namaDepan "Budi" and
        /// namaBelakang "Santoso Putra". Returns false and leaves both refs unchanged for an
        /// empty string; a null name throws on Split.
        /// </summary>
        public bool GetNamaPegawai(string nama, ref string namaDepan, ref string namaBelakang)
        {
            if (nama != "")
            {
                // Splits on single spaces, so repeated spaces make empty pieces. "Budi  Santoso"
                // gives namaBelakang " Santoso", and a leading space gives an empty namaDepan.
                string[] fname = nama.Split(' ');
                string nmDepan = "";
                string nmBlkng = "";
                if (fname.Length == 1)
                {
                    nmDepan = fname[0];
                    nmBlkng = "";
                }
                else if (fname.Length == 2)
                {
                    nmDepan = fname[0];
                    nmBlkng = fname[1];
                }
                else
                {
                    // i counts pieces from 1. Pieces after the first are joined back with single
                    // spaces, and a space is added only before the third piece onward.
                    int i = 0;
                    nmDepan = fname[0];
                    foreach (var item in fname)
                    {
                        i += 1;
                        if (i > 1)
                        {
                            nmBlkng += (i > 2 ? " " : "") + item;
                        }
                    }
                }
                namaDepan = nmDepan;
                namaBelakang = nmBlkng;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Swaps the first and third dash-separated parts, so dd-MM-yyyy becomes yyyy-MM-dd. Any
        /// other number of parts, including an input with no dash, returns "". The parts are not
        /// checked as numbers, and a null input throws.
        /// </summary>
        public string ConvertDateIDtoEN(string strDate)
        {
            string[] dates = strDate.Split('-');
            if (dates.Length == 3)
            {
                return dates[2] + "-" + dates[1] + "-" + dates[0];
            }
            else return "";
        }

        System.Data.DataTable GetData(string query, MySqlConnection dbCon, string value = "")
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                using (MySqlCommand cmd = new MySqlCommand(query, dbCon))
                {
                    cmd.Parameters.AddWithValue("@value", value ?? "");
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        // Load reads the reader to its end before the using block disposes it.
                        dt.Load(dr);
                    }
                }
            }
            catch (Exception)
            {
                // A failed lookup must not pass for "no row": the callers' catch gives their default.
                throw;
            }

            return dt;
        }

        bool executeSQL(string query, MySqlConnection dbCon, string value = "")
        {
            bool blnStatus = false;

            try
            {
                using (MySqlCommand cmd = new MySqlCommand(query, dbCon))
                {
                    cmd.Parameters.AddWithValue("@value", value ?? "");
                    cmd.ExecuteNonQuery();
                    blnStatus = true;
                }
            }
            catch (Exception)
            {
            }

            return blnStatus;
        }

        /// <summary>
        /// Returns the agama id for Nama, inserting a new agama row with that name when none exists
        /// and then reading its id back. Returns 0 when the query, the insert or the id parse
        /// fails.
        /// </summary>
        public int GetAgamaID(string agamaId, string Nama, MySqlConnection dbCon)
        {
            int intAgamaId = 0;
            try
            {
                string sql = "select id from agama where nama=@value";
                var dt = GetData(sql, dbCon, Nama);
                // No row means the name is new, so it is inserted before the id is read.
                if (dt.Rows.Count == 0)
                {
                    //add 
                    bool blnInsert = executeSQL("Insert Into agama (nama) values(@value)", dbCon, Nama);
                    if (blnInsert)
                    {
                        // Queries again by name to get the id the database assigned. If several
                        // rows share the name, the first one returned is used.
                        dt = GetData(sql, dbCon, Nama);
                    }
                }
                // If the insert failed, dt still has no rows and Rows[0] throws. The catch then
                // leaves the result at 0.
                intAgamaId = int.Parse(dt.Rows[0]["id"]?.ToString());
            }
            catch (Exception)
            {
            }
            return intAgamaId;
        }

        /// <summary>
        /// Looks up status_pegawai by name without inserting. Returns 0 when no row matches, the
        /// query fails or the id is not an int.
        /// </summary>
        public int GetStatusPegawaiId(string Nama, MySqlConnection dbCon)
        {
            int intStatusPegawaiId = 0;
            try
            {
                string sql = "select id from status_pegawai where nama=@value";
                var dt = GetData(sql, dbCon, Nama);
                if (dt.Rows.Count > 0)
                {
                    intStatusPegawaiId = int.Parse(dt.Rows[0]["id"]?.ToString());
                }
            }
            catch (Exception)
            {
            }
            return intStatusPegawaiId;
        }

        /// <summary>
        /// Returns the email of the first m_user row with this Nip, or "" when there is none or the
        /// query fails.
        /// </summary>
        public string GetEmailPegawai(string Nip, MySqlConnection dbCon)
        {
            string email = "";
            try
            {
                string sql = "select email from m_user where Nip=@value";
                var dt = GetData(sql, dbCon, Nip);
                if (dt.Rows.Count > 0)
                {
                    // The lookup by "Email" finds the selected email column because DataTable
                    // column lookup falls back to a case-insensitive match. A NULL email gives ""
                    // because DBNull converts to an empty string.
                    email = dt.Rows[0]["Email"]?.ToString();
                }
            }
            catch (Exception)
            {
            }
            return email;
        }

        /// <summary>
        /// Looks up enroll_no in MasterEnroll by nipp. Returns 0 when there is no row or the query
        /// fails.
        /// </summary>
        public int GetEnrollNo(string nip, MySqlConnection dbCon)
        {
            int EnrollNo = 0;
            try
            {
                string sql = "select enroll_no from MasterEnroll where nipp=@value";
                var dt = GetData(sql, dbCon, nip);
                if (dt.Rows.Count > 0)
                {
                    // A NULL enroll_no converts to "", which int.Parse rejects, so the catch
                    // leaves the result at 0.
                    EnrollNo = int.Parse(dt.Rows[0]["enroll_no"]?.ToString());
                }
            }
            catch (Exception)
            {
            }
            return EnrollNo;
        }
    }
}
