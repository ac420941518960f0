/*
 * Tests for the table-structure exporter, opened through the main window's button2. button1 loads
 * the table list into dataGridView1, and the wanted rows are then selected. button2 writes a
 * tab-separated column report to textBox1 and generates Laravel migration, model, controller and
 * Blade view files under a laravel folder beside the application. The second test clicks button2
 * without loading first and expects one message box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AppFullHelp.Tests
{
    public class StrukturTblTests : IDisposable
    {
        readonly frmGetStrukturTbl form = Ui.OpenTool<frmGetStrukturTbl>("button2");

        public void Dispose()
        {
            Ui.CloseAll();
        }

        /// <summary>
        /// Reads a generated file relative to the laravel folder under the application's start-up
        /// path.
        /// </summary>
        static string Read(string path)
        {
            return File.ReadAllText(Path.Combine(Application.StartupPath, "laravel", path));
        }

        [Fact]
        public void ExportsSelectedTablesToLaravelFiles()
        {
            Assert.Empty(Ui.Click(form, "button1"));
            var grid = Ui.Control<DataGridView>(form, "dataGridView1");
            // The grid's new-row placeholder is skipped; the remaining names must be exactly these
            // three tables, in this order.
            Assert.Equal(new[] { "golongan", "karyawan", "unit_kerja" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value.ToString()));
            grid.ClearSelection();
            // Only karyawan and unit_kerja are selected, so the report and the files must cover
            // these two and leave golongan out.
            grid.Rows[1].Selected = true;
            grid.Rows[2].Selected = true;

            Assert.Empty(Ui.Click(form, "button2"));

            string report = Ui.Control<TextBox>(form, "textBox1").Text;
            Assert.Contains("Nama Table : karyawan", report);
            // Each report line holds the column name, its type, four True/False flags, NULL, and
            // for a foreign key the referenced table and column, all tab-separated and ending in a
            // bare \n.
            Assert.Contains("email\tvarchar(100)\tFalse\tFalse\tFalse\tTrue\tNULL\t\t\t\n", report);
            Assert.Contains("unit_kerja_id\tbigint(20) unsigned\tFalse\tTrue\tFalse\tFalse\tNULL\t\tunit_kerja\tid\n", report);
            Assert.Contains("Nama Table : unit_kerja", report);
            Assert.DoesNotContain("golongan", report);

            // Single requires exactly one migration whose name ends in _create_karyawan_table.php;
            // whatever precedes that part is not checked.
            string migration = Directory.GetFiles(Path.Combine(Application.StartupPath, "laravel", "migrations"), "*_create_karyawan_table.php").Single();
            string text = File.ReadAllText(migration);
            Assert.Contains("$table->string('email',100)->nullable(true);", text);
            // The migration keeps varchar length, decimal precision and scale, and nullability.
            // The key column becomes an unsigned big integer with a foreign constraint that
            // cascades on update.
            Assert.Contains("$table->decimal('gaji',12,2)->nullable(false);", text);
            Assert.Contains("$table->unsignedBigInteger('unit_kerja_id');", text);
            Assert.Contains("$table->foreign('unit_kerja_id')->references('id')->on('unit_kerja')->onUpdate('cascade');", text);

            // A snake_case table name becomes a PascalCase class, e.g. unit_kerja gives UnitKerja,
            // and the foreign key becomes a belongsTo relation on that class.
            string model = Read("Models/Karyawan.php");
            Assert.Contains("'nip','nama','email','gaji','unit_kerja_id',", model);
            Assert.Contains("return $this->belongsTo(UnitKerja::class,'unit_kerja_id','id');", model);
            Assert.Contains("class UnitKerja extends Model", Read("Models/UnitKerja.php"));

            string controller = Read("Controllers/KaryawanController.php");
            // nip must be required and unique in karyawan, while email gets only a nullable rule.
            Assert.Contains("'nip' => 'required|unique:karyawan,nip',", controller);
            Assert.Contains("'email' => 'nullable',", controller);
            Assert.Contains("$karyawan->unit_kerja_id = $request->unit_kerja_id;", controller);

            string create = Read("resources/karyawan/create.blade.php");
            // In the create view the foreign key becomes a required select filled by looping over
            // $unitKerja, nip gets a maxlength of 18, and gaji gets a number input.
            Assert.Contains("<select class=\"form-control\" id=\"unit_kerja_id\" name=\"unit_kerja_id\" required>", create);
            Assert.Contains("@foreach ($unitKerja as $data)", create);
            Assert.Contains("id=\"nip\" name = \"nip\"maxlength = \"18\"", create);
            Assert.Contains(" type=\"number\" id=\"gaji\"", create);
            Assert.Contains("{{ (old('unit_kerja_id') ?? $karyawan->unit_kerja_id)  == $data->id", Read("resources/karyawan/edit.blade.php"));
            string index = Read("resources/karyawan/index.blade.php");
            Assert.Contains("<th>unit_kerja_id</th>", index);
            Assert.Contains("url: '{{ route(\"karyawan.datatable\") }}',", index);
            // Route names and view folders use the hyphenated form, e.g. unit_kerja gives
            // unit-kerja.
            Assert.Contains("route('unit-kerja.store')", Read("resources/unit-kerja/create.blade.php"));
        }

        [Fact]
        public void ExportBeforeOpenConnectionShowsTheError()
        {
            // Without the table list loaded first, button2 must show exactly one message box.
            Assert.Single(Ui.Click(form, "button2"));
        }
    }
}
