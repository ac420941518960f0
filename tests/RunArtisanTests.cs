/*
 * Tests for the main window's artisan runner. Each test copies a stub Laravel site into new temp
 * folders, fills the folder list and command boxes, and clicks Run. It then checks the shared site
 * list, the output box or the error message. The form is created and shown for each test, and
 * every open form is disposed afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AppFullHelp.Tests
{
    public class RunArtisanTests : IDisposable
    {
        readonly FrmRunArtisan form = new FrmRunArtisan();

        public RunArtisanTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            Ui.CloseAll();
        }

        static string CopySite()
        {
            // The stub site is found four levels above the test output folder, so this path
            // depends on that build layout.
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/laravel-site");
            string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Each file keeps its path relative to the source root under the new temp folder,
                // and CreateDirectory first builds any missing subfolders.
                string copy = target + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        [Fact]
        public void RunsTheCommandInEachSite()
        {
            string siteA = CopySite(), siteB = CopySite();
            // The blank middle line checks that empty lines are left out of arrWeb and are not
            // run.
            Ui.Control<TextBox>(form, "textBox1").Lines = new[] { siteA, "", siteB };
            Ui.Control<TextBox>(form, "textBox2").Text = "env";

            // A successful run shows no message box, so the list of box texts is empty.
            Assert.Empty(Ui.Click(form, "button1"));

            Assert.Equal(new[] { siteA, siteB }, clsWebsiteList.arrWeb);
            string answer = "Current application environment: production";
            // Both copies print the same environment line, so each block is the folder, a newline,
            // the output ending in a newline, and one more newline.
            Assert.Equal(siteA + Environment.NewLine + answer + Environment.NewLine + Environment.NewLine
                + siteB + Environment.NewLine + answer + Environment.NewLine + Environment.NewLine,
                Ui.Control<TextBox>(form, "textBox3").Text);
        }

        [Fact]
        public void MissingFolderShowsItsError()
        {
            // A random name under the temp folder that is never created.
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Ui.Control<TextBox>(form, "textBox1").Text = missing;
            Ui.Control<TextBox>(form, "textBox2").Text = "env";

            Assert.Equal(new[] { "Folder not found: " + missing }, Ui.Click(form, "button1"));
        }
    }
}
