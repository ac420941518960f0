/*
 * Generates a Laravel migration that creates one table from column statements gathered beforehand.
 * CreateColumn appends each statement to ColumnDetail. CreateTable then places that text in up()
 * before timestamps(), adds a matching dropIfExists in down(), writes the file under a
 * time-stamped name and resets ColumnDetail.
 */
using System;
using System.Globalization;
using System.IO;

namespace AppFullHelp.laravel
{
    public class DataMigration
    {
        /// <summary>
        /// Unlike the controller converter, this one does not trim pieces. "data_pegawai" gives
        /// "DataPegawai", which is used only in the migration class name Create…Table.
        /// </summary>
        static string ConvertToPascalCase(string input)
        {
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            string[] words = input.Split('_');

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = textInfo.ToTitleCase(words[i]);
            }

            return string.Join("", words);
        }

        /// <summary>
        /// Holds the column statements separated by semicolons and newlines. An empty string means
        /// no column has been added yet.
        /// </summary>
        public string ColumnDetail = "";
        /// <summary>
        /// The first column gets no tabs because the template already indents the first line; later
        /// ones get three tabs. CreateTable clears ColumnDetail, so the next table starts empty.
        /// </summary>
        public void CreateColumn(string column)
        {
            if (ColumnDetail == "")
            {
                ColumnDetail += column + ";" + Environment.NewLine;
            }
            else
            {
                ColumnDetail += "\t\t\t" + column + ";" + Environment.NewLine;
            }
        }

        /// <summary>
        /// The table name goes unchanged into Schema::create and dropIfExists. After
        /// CreateColumn("$table-&gt;id()"), up() holds $table-&gt;id(); and then
        /// $table-&gt;timestamps();. With no columns, it holds only timestamps.
        /// </summary>
        public string CreateTable(string TableName, string pathFile)
        {
            var val = "<?php" +
            "\r\n" +
            "\r\n" + "use Illuminate\\Database\\Migrations\\Migration;" +
            "\r\n" + "use Illuminate\\Database\\Schema\\Blueprint;" +
            "\r\n" + "use Illuminate\\Support\\Facades\\Schema;" +
            "\r\n" +
            "\r\n" + "class Create" + ConvertToPascalCase(TableName) + "Table extends Migration" +
            "\r\n" + "{" +
            "\r\n" + "    /**" +
            "\r\n" + "    * Run the migrations." +
            "\r\n" + "    *" +
            "\r\n" + "    * @return void" +
            "\r\n" + "    */" +
            "\r\n" + "    public function up()" +
            "\r\n" + "    {" +
            "\r\n" + "        Schema::create('" + TableName + "', function(Blueprint $table) {" +
            "\r\n" + "            " + ColumnDetail + "" +
            "\r\n" + "            $table->timestamps();" +
            "\r\n" + "        });" +
            "\r\n" + "    }" +
            "\r\n" +
            "\r\n" + "    /**" +
            "\r\n" + "    * Reverse the migrations." +
            "\r\n" + "    *" +
            "\r\n" + "    * @return void" +
            "\r\n" + "    */" +
            "\r\n" + "    public function down()" +
            "\r\n" + "    {" +
            "\r\n" + "        Schema::dropIfExists('" + TableName + "');" +
            "\r\n" + "    }" +
            "\r\n" + "}" +
            "\r\n";
            // Cleared after the text is built so the next migration starts with no columns.
            ColumnDetail = "";

            string filePath = pathFile + "/migrations";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // The name has the form yyyy_MM_dd_HHmmss_create_<table>_table.php. Laravel runs
            // migrations in file-name order, so the creation time sets their order. Tables written
            // within the same second share a prefix and are then ordered by table name.
            string file = DateTime.Now.ToString("yyyy_MM_dd") + "_" + DateTime.Now.ToString("HHmmss") + "_create_" + TableName + "_table.php";
            string fullPath = Path.Combine(filePath, file);

            // Overwrites a file of the same name, which happens only when the same table is
            // written again within the same second.
            using (StreamWriter sw = new StreamWriter(fullPath))
            {
                sw.Write(val);
                sw.Close();
            }
            return val;
        }


    }
}
