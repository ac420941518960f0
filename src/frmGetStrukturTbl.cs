/*
 * Reads the column layout of chosen MySQL tables and writes Laravel scaffolding for each:
 * migration columns, a model with belongsTo relations, a controller with validation rules and
 * assignments, and index, create and edit views. Open Connection opens the shared dbCon and lists
 * the tables in the grid; Start Export then takes the selected grid rows as table names and
 * queries INFORMATION_SCHEMA for each. For every column it builds PHP and Blade text and passes it
 * to the DataMigration, Models, Controllers and Resources builders, which write the files under a
 * laravel folder beside the executable. A tab-separated column report for all exported tables is
 * shown in the text box at the end.
 */
using AppFullHelp.laravel;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using MySql.Data.MySqlClient;

namespace AppFullHelp
{
    public partial class frmGetStrukturTbl : Form
    {
        /// <summary>
        /// Shared by both buttons: Open Connection creates and opens it, and Start Export runs all
        /// its queries on it without opening it, so Open Connection must be clicked first.
        /// </summary>
        MySqlConnection dbCon;
        string dbName = "db_backoffice";
        string strCon = "";
        /// <summary>
        /// Holds the validation words for the current column; it is reset to empty at the start of
        /// each column and is later copied into that column's rule line.
        /// </summary>
        string strColumnDesc = "";
        /// <summary>
        /// Keys are bare MySQL type names as they appear before "(" or a space in COLUMN_TYPE. A
        /// type not listed here, such as decimal, text or date, is used unchanged as the method
        /// name.
        /// </summary>
        readonly System.Collections.Generic.Dictionary<string, string> laravelTypes = new System.Collections.Generic.Dictionary<string, string>
        {
            { "varchar", "string" }, { "tinyint", "tinyInteger" }, { "smallint", "smallInteger" },
            { "mediumint", "mediumInteger" }, { "int", "integer" }, { "bigint", "bigInteger" }
        };

        /// <summary>
        /// Releases the designer's component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public frmGetStrukturTbl()
        {
            InitializeComponent();
            // Builds the connection string from the strConStruktur setting plus the fixed
            // database, e.g. "...;database=db_backoffice".
            strCon = Properties.Settings.Default.strConStruktur + ";database=" + dbName;

        }

        /// <summary>
        /// Returns only the piece to append, and the caller concatenates it: an empty strdata gives
        /// "", an empty strmain gives strdata alone, otherwise the separator comes first. Example:
        /// strmain "" and "required" give "required"; strmain "nullable" and "min:3" give "|min:3".
        /// </summary>
        private string SetColumnDes(string strmain, string strdata, string separator)
        {
            string r = "";

            if (strdata != "")
            {

                if (strmain == "")
                {
                    r = strdata;
                }
                else
                {
                    r = separator + strdata;
                }
            }

            return r;

        }

        private void button2_Click(object sender, EventArgs e)
        {

            try
            {
                DataMigration dataMigration = new DataMigration();
                Models ModelBuilder = new Models();
                Controllers controllerBuilder = new Controllers();
                AppFullHelp.laravel.Resources resourcesBuilder = new AppFullHelp.laravel.Resources();

                // Each export removes the whole output folder first, so files from earlier
                // exports, including tables not selected this time, are gone afterwards.
                if (Directory.Exists(Application.StartupPath + "/laravel"))
                {
                    Directory.Delete(Application.StartupPath + "/laravel", true);
                }                

                string sql = "SHOW TABLES";
                MySqlCommand cmd = new MySqlCommand(sql, dbCon);
                MySqlDataReader reader = cmd.ExecuteReader();


                string strStruct = "";
                string Relations = "";
                string strRule = "";
                string strInput = "";
                string strUdpate = "";
                string indexlayout = "";
                string editlayout = "";
                string createlayout = "";
                
                ArrayList arrTables = new ArrayList();

                reader.Close();
                cmd.Dispose();

                var selectedRows = dataGridView1.SelectedRows;
                // Cell 0 holds the table name, because the grid is bound to the single-column
                // result of SHOW TABLES in button1_Click.
                foreach (DataGridViewRow row in selectedRows)
                {
                    arrTables.Add(row.Cells[0].Value.ToString().Trim());
                }


                foreach (string tbl in arrTables)
                {

                    if (tbl != "")
                    {

                        // Fresh builders and empty accumulators for each table, so no columns,
                        // relations or layout text from the previous table reach this table's
                        // files; only strStruct keeps growing across tables.
                        dataMigration = new DataMigration();
                        ModelBuilder = new Models();
                        resourcesBuilder = new AppFullHelp.laravel.Resources();
                        controllerBuilder = new Controllers();
                        Relations = "";
                        strRule = "";
                        strInput = "";
                        strUdpate = "";
                        indexlayout = "";
                        editlayout = "";
                        createlayout = "";

                        strStruct = strStruct + "Nama Table : " + tbl + Environment.NewLine;
                        strStruct = strStruct + "COLUMN_NAME\tCOLUMN_TYPE\tPRIMARY_KEY\tFOREIGN_KEY\tAUTO INCREMENT\tIS_NULLABLE\tDEFAULT VALUE\tKeterangan\tREFERENCED_TABLE_NAME\tREFERENCED_COLUMN_NAME" + Environment.NewLine;

                        string sql1 = "SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = @schema AND TABLE_NAME = @table";

                        // Parameterized query, so the table name taken from the grid is sent as a
                        // value and not spliced into the SQL.
                        MySqlCommand command1 = new MySqlCommand(sql1, dbCon);
                        command1.Parameters.AddWithValue("@schema", dbName);
                        command1.Parameters.AddWithValue("@table", tbl);
                        DataTable dataTable = new DataTable();
                        using (MySqlDataAdapter adapter = new MySqlDataAdapter(command1))
                        {
                            adapter.Fill(dataTable);
                        }


                        // One row per column in the order INFORMATION_SCHEMA returns it; every
                        // column adds one migration line at the end of this loop, and foreign keys
                        // add one more.
                        foreach (DataRow row1 in dataTable.Rows)
                        {
                            string tableColumn = "";
                            strColumnDesc = "";

                            string columnName = row1["COLUMN_NAME"].ToString();
                            string columnType = row1["COLUMN_TYPE"].ToString();
                            // For numeric and date types this is a database null, whose ToString()
                            // is "", so only character types reach the maxlength and length
                            // branches.
                            string columnLength = row1["CHARACTER_MAXIMUM_LENGTH"].ToString();
                            bool isUnique = false;
                            string createColumnLayout = "";
                            string editColumnLayout = "";
                            string maxLengthAttribute = "";
                            string typeAttribute = "";

                            // Check if the column type is one of the specified types
                            string[] typesToCheck = { "tinyint", "smallint", "mediumint", "int", "bigint", "float", "double", "decimal" };
                            // The type name before "(" or " unsigned" must be one of them, so
                            // e.g. "point" gets no number input.
                            if (typesToCheck.Contains(columnType.Split('(', ' ')[0]))
                            {
                                typeAttribute = " type=\"number\" ";
                            }

                            // Parsed as long because a text column's maximum length can exceed
                            // int. Example: varchar(50) gives maxlength = "50".
                            if (columnLength != "" && long.Parse(columnLength) > 0)
                            {
                                maxLengthAttribute = "maxlength = \"" + columnLength + "\"";
                            }
                                  

                            // The id column becomes " $table->id()" and gets no model column,
                            // rule, input or report line; created_at and updated_at are skipped by
                            // both branches and leave tableColumn empty.
                            if (columnName == "id")
                            {
                                tableColumn = " $table->id()";
                            }
                            else if (columnName != "created_at" && columnName != "updated_at")
                            {
                                ModelBuilder.CreateColumn(columnName);

                                // Blueprint has no varchar or int methods; these are its names
                                // for those types. A decimal keeps its precision and scale.
                                string columnMethod = columnType.Split('(', ' ')[0];
                                if (laravelTypes.ContainsKey(columnMethod))
                                {
                                    columnMethod = laravelTypes[columnMethod];
                                }

                                if (columnLength == "")
                                {
                                    // No character length here, so only a decimal carries
                                    // arguments, taken from the text between the parentheses.
                                    // Example: "decimal(10,2)" named price gives "
                                    // $table->decimal('price',10,2)"; "int(11) unsigned" named qty
                                    // gives " $table->integer('qty')".
                                    tableColumn = " $table->" + columnMethod + "('" + columnName + "'" + (columnMethod == "decimal" ? "," + columnType.Split('(', ')')[1] : "") + ")";
                                }
                                else
                                {
                                    // Character columns pass their length. Example: varchar(100)
                                    // named nama gives " $table->string('nama',100)".
                                    tableColumn = " $table->" + columnMethod + "('" + columnName + "'," + columnLength + ")";
                                }

                                // The key flag is read by position, so this depends on the column
                                // order that SELECT * from INFORMATION_SCHEMA.COLUMNS returns; the
                                // value "UNI" is what MySQL reports for a column with a unique
                                // index.
                                isUnique = row1[16].ToString() == "UNI";
                                bool isPrimaryKey = row1["COLUMN_KEY"].ToString() == "PRI";
                                // "MUL" marks a column that leads a non-unique index, which is
                                // only a candidate foreign key; the KEY_COLUMN_USAGE query below
                                // decides whether it really references another table.
                                bool isForeignKey = row1["COLUMN_KEY"].ToString() == "MUL";
                                bool isAutoIncrement = row1["EXTRA"].ToString().Contains("auto_increment");
                                string defaultValue = "";

                                // Only for the text report: both an empty and a null default are
                                // shown as "NULL".
                                if (row1["COLUMN_DEFAULT"].ToString() != "")
                                {
                                    defaultValue = row1["COLUMN_DEFAULT"].ToString();
                                }
                                else
                                {
                                    defaultValue = "NULL";
                                }

                                bool isNullable = false;
                                // The nullable flag and the validation word come from one test:
                                // IS_NULLABLE "YES" gives "nullable", "NO" gives "required".
                                if (row1["IS_NULLABLE"].ToString() == "YES")
                                {
                                    isNullable = true;
                                    strColumnDesc = strColumnDesc + SetColumnDes(strColumnDesc, "nullable", "|");
                                }
                                else
                                {
                                    strColumnDesc = strColumnDesc + SetColumnDes(strColumnDesc, "required", "|");
                                }

                                // Every generated column states its nullability explicitly, e.g.
                                // "->nullable(false)" for a NOT NULL column.
                                tableColumn = tableColumn + ("->nullable(" + isNullable.ToString().ToLower() + ")");

                                if (isUnique)
                                {
                                    tableColumn = tableColumn + ("->unique()");
                                }

                                string columnComment = row1["COLUMN_COMMENT"].ToString();

                                //Get Referenced Tables
                                string refTable = "";
                                string refColumn = "";
                                if (isForeignKey)
                                {
                                    // The semicolon is added here for any MUL column, whether or
                                    // not a referenced table is found below.
                                    tableColumn = tableColumn + (";");

                                    string sql2 = "Select KCU.REFERENCED_TABLE_NAME, KCU.REFERENCED_COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS AS C LEFT JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KCU ON C.TABLE_SCHEMA = KCU.TABLE_SCHEMA AND C.TABLE_NAME = KCU.TABLE_NAME AND C.COLUMN_NAME = KCU.COLUMN_NAME WHERE C.TABLE_SCHEMA = @schema and C.TABLE_NAME = @table and C.COLUMN_NAME = @column;";

                                    MySqlCommand command2 = new MySqlCommand(sql2, dbCon);
                                    command2.Parameters.AddWithValue("@schema", dbName);
                                    command2.Parameters.AddWithValue("@table", tbl);
                                    command2.Parameters.AddWithValue("@column", columnName);
                                    DataTable dataTable1 = new DataTable();
                                    // The LEFT JOIN can give several rows for one column, one for
                                    // each key it belongs to; rows whose key is not a reference
                                    // carry null referenced names.
                                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(command2))
                                    {
                                        adapter.Fill(dataTable1);
                                    }
                                    if (dataTable1.Rows.Count > 0)
                                    {
                                        foreach (DataRow refrow in dataTable1.Rows)
                                        {
                                            // A database null arrives as DBNull, not null, so this
                                            // test always passes; the empty-string checks below
                                            // are what skip rows without a reference, and the last
                                            // non-empty values found are kept.
                                            if (refrow["REFERENCED_TABLE_NAME"] != null)
                                            {
                                                if (refrow["REFERENCED_TABLE_NAME"].ToString() != "")
                                                {
                                                    refTable = refrow["REFERENCED_TABLE_NAME"].ToString();
                                                }
                                                if (refrow["REFERENCED_COLUMN_NAME"].ToString() != "")
                                                {
                                                    refColumn = refrow["REFERENCED_COLUMN_NAME"].ToString();

                                                }
                                            }

                                        }

                                        if (refTable != "" && refColumn != "")
                                        {

                                            // For int and bigint the definition is replaced by an
                                            // unsigned one without the nullable and unique calls;
                                            // any other type keeps the definition built above,
                                            // ending in ";".
                                            if (columnType.Split('(')[0] == "int")
                                            {
                                                tableColumn = " $table->unsignedInteger('" + columnName + "')";
                                            }
                                            if (columnType.Split('(')[0] == "bigint")
                                            {
                                                tableColumn = " $table->unsignedBigInteger('" + columnName + "')";
                                            }

                                            // A resolved foreign key adds two migration lines: the
                                            // column definition here and the constraint at the end
                                            // of the loop. Example: user_id bigint(20) unsigned
                                            // referencing users.id gives "
                                            // $table->unsignedBigInteger('user_id')" and then "
                                            // $table->foreign('user_id')->references('id')->on('users')->onUpdate('cascade')".
                                            dataMigration.CreateColumn(tableColumn);
                                            tableColumn = " $table->foreign('" + columnName + "')->references('" + refColumn + "')->on('" + refTable + "')->onUpdate('cascade')";

                                            // Adds a model method named exactly like the
                                            // referenced table, returning belongsTo with this
                                            // column as the local key and the referenced column as
                                            // the owner key.
                                            Relations = Relations + @"
        public function " + refTable + @"()
        {
            return $this->belongsTo(" + ModelBuilder.ConvertToPascalCase(refTable) + "::class,'" + columnName + @"','" + refColumn + @"');
        }
";

                                            // A foreign key gets a required select instead of a
                                            // text input; its options loop over a view variable
                                            // named by ConvertToTableVar of the referenced table,
                                            // showing each row's id as value and its nama field as
                                            // text, and old input re-selects the choice after a
                                            // failed submit.
                                            createColumnLayout = @"
                        <div class=""row clearfix"">
                            <div class=""col-12 col-lg-12 col-md-12"">
                                <div class=""form-group @error('" + columnName + @"') has-error @enderror"">
                                    <label>" + ModelBuilder.ConvertToPascalCase(refTable) + @" :<span class=""text-danger""><sup>*</sup></span></label>
                                    <select class=""form-control"" id=""" + columnName + @""" name=""" + columnName + @""" required>
                                        <option value="""" selected disabled>Pilih " + ModelBuilder.ConvertToPascalCase(refTable) + @"</option>
                                        @foreach ($" + controllerBuilder.ConvertToTableVar(refTable) + @" as $data)
                                            <option value=""{{ $data->id }}"" {{ old('" + columnName + @"') == $data->id ? 'selected' : '' }}>{{ $data->nama }}</option>
                                        @endforeach
                                    </select>
                                    <div class=""invalid-feedback"">
                                        Silakan pilih " + ModelBuilder.ConvertToPascalCase(refTable) + @".
                                    </div>
                                    @error('" + columnName + @"')
                                        <small class=""text-danger"">{{ $message }}</small>                                    
                                    @enderror
                                </div>
                            </div>
                        </div>";

                                            // Same select as the create form, but the preselected
                                            // option is the old input if present, otherwise the
                                            // current value of this column on the record variable
                                            // named by ConvertToTableVar of the table being
                                            // exported.
                                            editColumnLayout = @"
                        <div class=""row clearfix"">
                            <div class=""col-12 col-lg-12 col-md-12"">
                                <div class=""form-group @error('" + columnName + @"') has-error @enderror"">
                                    <label>" + ModelBuilder.ConvertToPascalCase(refTable) + @" :<span class=""text-danger""><sup>*</sup></span></label>
                                    <select class=""form-control"" id=""" + columnName + @""" name=""" + columnName + @""" required>
                                        <option value="""" selected disabled>Pilih " + ModelBuilder.ConvertToPascalCase(refTable) + @"</option>
                                        @foreach ($" + controllerBuilder.ConvertToTableVar(refTable) + @" as $data)
                                            <option value=""{{ $data->id }}"" {{ (old('" + columnName + "') ?? $" + controllerBuilder.ConvertToTableVar(tbl) + "->" + columnName + @")  == $data->id ? 'selected' : '' }}>{{ $data->nama }}</option>
                                        @endforeach
                                    </select>
                                    <div class=""invalid-feedback"">
                                        Silakan pilih " + ModelBuilder.ConvertToPascalCase(refTable) + @".
                                    </div>
                                    @error('" + columnName + @"')
                                        <small class=""text-danger"">{{ $message }}</small>                                    
                                    @enderror
                                </div>
                            </div>
                        </div>
";

                                        }
                                    }
                                }

                                // One report line per column with the same ten tab-separated
                                // fields as the header, so id, created_at and updated_at never
                                // appear in the report.
                                strStruct = strStruct + columnName + "\t" + columnType + "\t" + isPrimaryKey.ToString() + "\t" + isForeignKey.ToString() + "\t" + isAutoIncrement.ToString() + "\t" + isNullable.ToString() + "\t" + defaultValue + "\t" + columnComment + "\t" + refTable + "\t" + refColumn + Environment.NewLine;


                            }

                            // Controller and view text is built only for ordinary columns,
                            // matching the columns given to ModelBuilder above.
                            if (columnName != "id" && columnName != "created_at" && columnName != "updated_at")
                            {

                                if (isUnique)
                                {
                                    // Example: a unique NOT NULL email column of table users gives
                                    // "'email' => 'required|unique:users,email',".
                                    strRule = strRule + Environment.NewLine + "\t\t\t\t'" + columnName + "' => '" + strColumnDesc + "|unique:" + tbl + "," + columnName + "',";
                                }
                                else
                                {
                                    strRule = strRule + Environment.NewLine + "\t\t\t\t'" + columnName + "' => '" + strColumnDesc + "',";
                                }

                                // Every ordinary column is copied from the request under its own
                                // name, both into the create input array and onto the record being
                                // updated.
                                strInput = strInput + Environment.NewLine + "\t\t\t$input['" + columnName + "'] = $request->" + columnName + ";";

                                strUdpate = strUdpate + Environment.NewLine + "\t\t\t$" + controllerBuilder.ConvertToTableVar(tbl) + "->" + columnName + " = $request->" + columnName + ";";

                                // Column names separated and ended by "|", e.g. "nama|email|",
                                // handed to the index layout.
                                indexlayout = indexlayout + columnName + "|";

                                // createColumnLayout is filled only for a resolved foreign key, so
                                // all other columns get a text input, a number input when
                                // typeAttribute was set, with maxlength for character columns.
                                if (createColumnLayout != "")
                                {
                                    createlayout = createlayout + createColumnLayout;
                                }
                                else
                                {
                                    createlayout = createlayout + @"
                        <div class=""row clearfix"">
                            <div class=""col-12 col-lg-12 col-md-12"">
                                <div class=""form-group @error('" + columnName + @"') has-error @enderror"">
                                    <label>" + resourcesBuilder.ConvertToLabel(columnName) + @"<span class=""text-danger""><sup>*</sup></span></label>
                                    <input class=""form-control""" + typeAttribute + @"id=""" + columnName + @""" name = """ + columnName + @"""" + maxLengthAttribute + @" value=""{{ old('" + columnName + @"') }}"" placeholder=""" + controllerBuilder.ConvertToUPLWCase(columnName) + @""" autocomplete=""off""/>                                            
                                    @error('" + columnName + @"')
                                        <small class=""text-danger"">{{ $message }}</small>                                    
                                    @enderror
                                </div>
                            </div>
                        </div>
                            ";
                                }

                                if (editColumnLayout != "")
                                {
                                    editlayout = editlayout + editColumnLayout;
                                }
                                else
                                {
                                    // Edit inputs show the old input first and fall back to the
                                    // record's current value, as the select does for foreign keys.
                                    editlayout = editlayout + @"
                        <div class=""row clearfix"">
                            <div class=""col-12 col-lg-12 col-md-12"">
                                <div class=""form-group  @error('" + columnName + @"') has-error @enderror"">
                                    <label>" + resourcesBuilder.ConvertToLabel(columnName) + @"<span class=""text-danger""><sup>*</sup></span></label>
                                    <input class=""form-control""" + typeAttribute + @"id=""" + columnName + @""" name = """ + columnName + @""" value = ""{{ old('" + columnName + @"') ?? $" + controllerBuilder.ConvertToTableVar(tbl) + "->" + columnName + @" }}""" + maxLengthAttribute + @" placeholder=""" + controllerBuilder.ConvertToUPLWCase(columnName) + @""" autocomplete=""off""/>
                                    @error('" + columnName + @"')
                                        <small class=""text-danger"">{{ $message }}</small>                                    
                                    @enderror
                                </div>
                            </div>
                        </div>
                            ";
                                }
                            }
                            
                            // Runs for every column: an empty string for created_at and
                            // updated_at, and for a resolved foreign key the constraint line
                            // rather than the column definition.
                            dataMigration.CreateColumn(tableColumn);
                        }

                        // Two blank lines separate each table's block in the report.
                        strStruct = strStruct + Environment.NewLine + Environment.NewLine;

                        // The five builders write their output for this table under the same
                        // laravel folder that was cleared at the start.
                        dataMigration.CreateTable(tbl, Application.StartupPath + "/laravel");

                        ModelBuilder.CreateModel(tbl, Application.StartupPath + "/laravel", Relations);

                        controllerBuilder.CreateController(tbl, strRule, strInput, strUdpate, Application.StartupPath + "/laravel");

                        // The index view receives both the column list and the create form text;
                        // the create and edit views get an empty column list and their own form
                        // text.
                        resourcesBuilder.CreateLayout(tbl, indexlayout, createlayout, "index", Application.StartupPath + "/laravel");
                        resourcesBuilder.CreateLayout(tbl, "", createlayout, "create", Application.StartupPath + "/laravel");
                        resourcesBuilder.CreateLayout(tbl, "", editlayout, "edit", Application.StartupPath + "/laravel");

                        command1.Dispose();

                    }
                }

                // The connection is closed when the export ends, so a second export needs Open
                // Connection first; after a failure it stays open until the next Open Connection.
                dbCon.Close();
                // The report appears only after all selected tables are written; on a failure the
                // catch below shows the message instead and files already written stay in the
                // folder.
                textBox1.Text = strStruct;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the connection kept in dbCon and binds the table list to the grid so rows can be
        /// selected. Each click first releases the connection of the click before.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Disposing the previous connection first means repeated clicks do not leave
                // connections open; on the first click dbCon is null and the ?. skips the call.
                dbCon?.Dispose();
                dbCon = new MySqlConnection(strCon);
                dbCon.Open();

                //Get All Tables
                string sql = "SHOW TABLES";
                MySqlCommand cmd = new MySqlCommand(sql, dbCon);
                MySqlDataReader reader = cmd.ExecuteReader();

                //Populate DataGridView
                DataTable dataTable = new DataTable();
                // The result of SHOW TABLES has one column of table names, so after binding, Start
                // Export reads each selected row's first cell as a table name.
                dataTable.Load(reader);
                dataGridView1.DataSource = dataTable;
            }
            catch (Exception ex)
            {
                // A failed open or query only shows the message; dbCon then holds the connection
                // that failed, so Start Export will also fail until a later Open Connection
                // succeeds.
                MessageBox.Show(ex.Message);
            }

        }

        private void frmGetStrukturTbl_Load(object sender, EventArgs e)
        { }
    }
}
