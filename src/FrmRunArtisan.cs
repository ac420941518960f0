/*
 * Main window of the tool. button1 reads the folder list, stores it in the shared
 * clsWebsiteList.arrWeb, and then works through the folders in list order. For each folder it
 * starts php with "artisan" plus the trimmed textBox2 command and appends the results to textBox3.
 * The other three buttons each open a new, non-modal tool form and return at once. An exception in
 * the run loop stops the remaining folders and shows its message in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AppFullHelp
{
    /// <summary>
    /// Main window: runs one artisan command in each listed Laravel site folder and opens the tool
    /// forms.
    /// </summary>
    public class FrmRunArtisan : Form
    {
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;

        private System.ComponentModel.IContainer components = null;

        public FrmRunArtisan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the folders, one a line, in clsWebsiteList.arrWeb and runs "php artisan" with the
        /// typed command in each, adding the folder and its whole output to textBox3.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Lines are trimmed before the empty check, so lines holding only spaces are
                // dropped, e.g. {"a", "", " b "} gives {"a", "b"}. arrWeb is replaced before any
                // folder is checked, so it keeps the new list even when the run fails later.
                clsWebsiteList.arrWeb = textBox1.Lines.Select(l => l.Trim()).Where(l => l != "").ToArray();
                textBox3.Text = "";

                // Each process is awaited synchronously on the UI thread, so the window does not
                // respond until every folder has finished.
                foreach (string web in clsWebsiteList.arrWeb)
                {
                    // A missing folder throws into the catch below, so folders before it keep
                    // their output in textBox3 and folders after it are not run.
                    if (!Directory.Exists(web))
                    {
                        throw new DirectoryNotFoundException("Folder not found: " + web);
                    }

                    ProcessStartInfo psi = new ProcessStartInfo("php", "artisan " + textBox2.Text.Trim());
                    psi.WorkingDirectory = web;
                    // Redirecting the standard streams requires UseShellExecute to be false.
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;
                    psi.RedirectStandardOutput = true;
                    psi.RedirectStandardError = true;

                    using (Process p = Process.Start(psi))
                    {
                        // stderr is read asynchronously while stdout is read to the end on this
                        // thread, so neither full pipe can stall the child; stderr text is placed
                        // after all of stdout, not interleaved with it.
                        var err = p.StandardError.ReadToEndAsync();
                        string output = p.StandardOutput.ReadToEnd();
                        p.WaitForExit();
                        // When the output ends in a newline, as in the tests, the extra newline
                        // leaves a blank line between sites.
                        textBox3.AppendText(web + Environment.NewLine + output + err.Result + Environment.NewLine);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            new frmGetStrukturTbl().Show();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            new FrmCleanTarifSparta().Show();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            new FrmPegawaiBO().Show();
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Laravel folders (one a line)";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(12, 27);
            this.textBox1.AcceptsReturn = true;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(400, 100);
            this.textBox1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 138);
            this.label2.Name = "label2";
            this.label2.Text = "php artisan";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(90, 135);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(226, 20);
            this.textBox2.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(322, 133);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Run";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(12, 165);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox3.Size = new System.Drawing.Size(776, 273);
            this.textBox3.TabIndex = 3;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(438, 27);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(110, 48);
            this.button2.TabIndex = 4;
            this.button2.Text = "Struktur Tabel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(558, 27);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(110, 48);
            this.button3.TabIndex = 5;
            this.button3.Text = "Clean Tarif Sparta";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(678, 27);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(110, 48);
            this.button4.TabIndex = 6;
            this.button4.Text = "Pegawai BO";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // FrmRunArtisan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Name = "FrmRunArtisan";
            this.Text = "FrmRunArtisan";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
