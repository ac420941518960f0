/*
 * A two-step form for tidying tarif_v4 rows through a MySQL connection held in dbCon. "Open
 * Connection" (button1) opens dbCon, and "Cleansing" (button2) then reads tarif_v3 ids in a fixed
 * range and fetches the tarif_v4 rows linked to each one with GetRow. If an id has one linked row,
 * that row's no_urut and nama are set to null. If it has several, each row's nama is split into a
 * leading token written to no_urut and the rest kept as nama. Cleansing closes dbCon at the end,
 * so each later run needs Open Connection first.
 */
using MySql.Data.MySqlClient;
using System;
using System.Windows.Forms;

namespace AppFullHelp
{
    public class FrmCleanTarifSparta : Form
    {
        /// <summary>
        /// Shared by GetRow, SqlUpdate and button2_Click, and set only by button1_Click, so it
        /// stays null until that button has been clicked.
        /// </summary>
        MySqlConnection dbCon;
        private Button button2;
        private Button button1;
        private TextBox textBox1;

        string strCon = Properties.Settings.Default.strConSparta;

        private System.ComponentModel.IContainer components = null;

        public FrmCleanTarifSparta()
        {
            InitializeComponent();
        }

        private void FrmCleanTarifSparta_Load(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                dbCon = new MySqlConnection(strCon);
                dbCon.Open();

                MessageBox.Show("OK");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Loads the id, no_urut and nama of the tarif_v4 rows whose tarif_v3_id equals id. An
        /// error is swallowed and gives an empty table, which the caller treats as zero linked
        /// rows, so that id is skipped.
        /// </summary>
        private System.Data.DataTable GetRow(string id)
        {
            System.Data.DataTable dt = new System.Data.DataTable();

            try
            {
                string qry = "SELECT id, no_urut,nama FROM tarif_v4 where tarif_v3_id=@id";

                using (MySqlCommand cmd = new MySqlCommand(qry, dbCon))
                {
                    cmd.Parameters.AddWithValue("@id", id);

                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        dt.Load(reader);
                    }
                }
            }
            catch (Exception ex)
            {

            }

            return dt;
        }

        /// <summary>
        /// Returns true only when ExecuteNonQuery completes and false on any error. The caller
        /// ignores the result, so a failed update does not stop the loop.
        /// </summary>
        private bool SqlUpdate(string query, params MySqlParameter[] parameters)
        {
            bool result = false;

            try
            {
                using (MySqlCommand cmd = new MySqlCommand(query, dbCon))
                {
                    cmd.Parameters.AddRange(parameters);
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
            try
            {
                // Both bounds are inclusive, so ids 192 through 273 are read.
                string qry = "SELECT id, no_urut,nama FROM tarif_v3 where id>=192 and id<=273";

                System.Data.DataTable dt = new System.Data.DataTable();
                using (MySqlCommand cmd = new MySqlCommand(qry, dbCon))
                {
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        // The rows are loaded into memory and the reader closed before the loop,
                        // because the loop runs more commands on the same connection and it can
                        // hold only one open reader at a time.
                        dt.Load(reader);
                        reader.Close();
                    }
                    cmd.Dispose();
                }

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    string id = dr.ItemArray[0].ToString();
                    System.Data.DataTable dtRes = GetRow(id);

                    // A single linked row is cleared by tarif_v3_id and is not split.
                    if (dtRes.Rows.Count == 1)
                    {
                        qry = "Update tarif_v4 Set no_urut=null, nama=null where tarif_v3_id=@id";

                        SqlUpdate(qry, new MySqlParameter("@id", id));
                    }
                    else if (dtRes.Rows.Count > 1)
                    {
                        foreach (System.Data.DataRow drData in dtRes.Rows)
                        {
                            string id2 = drData["id"].ToString();
                            string nama = drData["nama"].ToString();

                            // Rows with a blank nama are left unchanged.
                            if (nama.ToString().Trim() != "")
                            {
                                // For "1.2 Jasa Rawat", parts[0] is "1.2", so nu is "1.2" and
                                // Substring(3).Trim() gives "Jasa Rawat". A nama with no space
                                // gives an empty nm. A leading space gives an empty nu, and the
                                // whole trimmed nama stays in nm.
                                string[] parts = nama.Split(' ');
                                string nu = parts[0].ToString().Trim();
                                string nm = nama.Substring(nu.Length).Trim();
                                qry = "Update tarif_v4 Set no_urut=@no_urut, nama=@nama where id=@id";

                                SqlUpdate(qry, new MySqlParameter("@no_urut", nu), new MySqlParameter("@nama", nm), new MySqlParameter("@id", id2));
                            }
                        }
                    }
                }

                // The connection is closed only after every id is processed. An error before this
                // point skips the close and shows its message instead.
                dbCon.Close();

                MessageBox.Show("Finish");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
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
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(149, 54);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 48);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cleansing";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(33, 54);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 48);
            this.button1.TabIndex = 2;
            this.button1.Text = "Open Connection";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(33, 121);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(534, 253);
            this.textBox1.TabIndex = 4;
            // 
            // FrmCleanTarifSparta
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "FrmCleanTarifSparta";
            this.Text = "FrmCleanTarifSparta";
            this.Load += new System.EventHandler(this.FrmCleanTarifSparta_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
