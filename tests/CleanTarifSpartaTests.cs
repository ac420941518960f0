/*
 * Tests for the tarif cleansing tool, opened through the main window's button3. One test seeds
 * tarif_v3 and tarif_v4 in db_spartav2, connects with button1, cleanses with button2 and reads the
 * rows back. The other clicks button2 without connecting first. Every open form is closed when a
 * test is disposed.
 */
using System;
using System.Linq;
using Xunit;

namespace AppFullHelp.Tests
{
    public class CleanTarifSpartaTests : IDisposable
    {
        readonly FrmCleanTarifSparta form = Ui.OpenTool<FrmCleanTarifSparta>("button3");

        public void Dispose()
        {
            Ui.CloseAll();
        }

        [Fact]
        public void CleansingTidiesChildrenOfParentsInRange()
        {
            Ui.Sql("db_spartav2", @"DELETE FROM tarif_v4; DELETE FROM tarif_v3;
                INSERT INTO tarif_v3 (id, no_urut, nama) VALUES (191, '1', 'Luar'), (192, '2', 'Tunggal'), (273, '3', 'Banyak');
                INSERT INTO tarif_v4 (id, tarif_v3_id, no_urut, nama) VALUES
                    (1, 191, NULL, '5 Biaya Luar'), (2, 191, NULL, '6 Biaya Lain'),
                    (3, 192, '1', '7 Satu Satunya'),
                    (4, 273, NULL, '12 Biaya Rawat'), (5, 273, NULL, '13'), (6, 273, 'x', ' ')");

            // Each click must show exactly one message box, and its text is what is compared.
            Assert.Equal(new[] { "OK" }, Ui.Click(form, "button1"));
            Assert.Equal(new[] { "Finish" }, Ui.Click(form, "button2"));

            var rows = Ui.Sql("db_spartav2", "SELECT id, IFNULL(no_urut, 'NULL'), IFNULL(nama, 'NULL') FROM tarif_v4 ORDER BY id").Rows.Cast<System.Data.DataRow>()
                .Select(r => r[0] + "|" + r[1] + "|" + r[2]);
            // Children of 191 are left as they were, and the child of 192 has both fields set to
            // NULL. For children of 273 a leading number moves into no_urut: "12 Biaya Rawat"
            // gives 12 and "Biaya Rawat", and "13" gives 13 and an empty name. Row 6 has no
            // leading number and stays unchanged.
            Assert.Equal(new[] {
                "1|NULL|5 Biaya Luar", "2|NULL|6 Biaya Lain",
                "3|NULL|NULL",
                "4|12|Biaya Rawat", "5|13|", "6|x| " }, rows);
        }

        [Fact]
        public void CleansingBeforeOpenConnectionShowsTheError()
        {
            // Without an open connection, button2 must still show exactly one message, and it must
            // not be the success text.
            var texts = Ui.Click(form, "button2");
            Assert.Single(texts);
            Assert.NotEqual("Finish", texts[0]);
        }
    }
}
