using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppFullHelp.Tests
{
    /// <summary>
    /// Drives the forms as a user does: the main window opens a tool form, buttons are clicked,
    /// and each message box that a click shows is read and closed so that no test hangs.
    /// </summary>
    static class Ui
    {
        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks the button and returns the texts of the message boxes it showed.</summary>
        public static List<string> Click(Form form, string button)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            Control<Button>(form, button).PerformClick();
            timer.Dispose();
            return texts;
        }

        /// <summary>Shows the main window and opens the tool form behind one of its buttons.</summary>
        public static T OpenTool<T>(string button) where T : Form
        {
            var main = new FrmRunArtisan();
            main.Show();
            Click(main, button);
            return Application.OpenForms.OfType<T>().Last();
        }

        public static void CloseAll()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        }

        /// <summary>Runs statements on the given database as root (test set-up and read-back).</summary>
        public static System.Data.DataTable Sql(string database, string sql)
        {
            var dt = new System.Data.DataTable();
            using (var con = new MySqlConnection("server=localhost;user=root;password=;database=" + database))
            using (var cmd = new MySqlCommand(sql, con))
            {
                con.Open();
                using (var reader = cmd.ExecuteReader()) dt.Load(reader);
            }
            return dt;
        }
    }
}
