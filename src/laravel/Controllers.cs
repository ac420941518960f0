/*
 * Generates the PHP source of a Laravel resource controller from a snake_case table name and
 * writes it to a Controllers folder. The public string fields collect validation-rule lines and
 * request-to-array assignment lines, and a caller passes them to CreateController as string
 * arguments. Three case converters turn the table name into a class name, a PHP variable name and
 * a readable title. A hyphen converter gives the view folder and the route-name prefix.
 * CreateController saves the text to a file and also returns the same text.
 */
using System;
using System.Globalization;
using System.IO;

namespace AppFullHelp.laravel
{
    /// <summary>
    /// The fragment fields hold instance state, and no method here resets them. Fragments added for
    /// one table are still present when the same instance later builds another controller.
    /// </summary>
    public class Controllers
    {
        /// <summary>
        /// Splits on underscores, title-cases each trimmed piece and joins the pieces with nothing,
        /// so "data_pegawai" becomes "DataPegawai". ToTitleCase lowercases the rest of each word
        /// but leaves an all-uppercase piece unchanged, so "user_ID" gives "UserID". A camelCase
        /// name loses its inner capitals: "dataPegawai" gives "Datapegawai". The result names the
        /// model class, the controller class and the output file.
        /// </summary>
        public string ConvertToPascalCase(string input)
        {
            // useUserOverride is false, so the casing rules do not depend on the machine's
            // regional settings.
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            // An empty input gives one empty piece and an empty result. Doubled underscores give
            // empty pieces that disappear in the join.
            string[] words = input.Split('_');

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = textInfo.ToTitleCase(words[i].ToString().Trim());
            }

            return string.Join("", words);
        }

        /// <summary>
        /// Uses the same split, but lowercases the first piece and title-cases the rest, so
        /// "data_pegawai" becomes "dataPegawai". The result is the name of the route-bound model
        /// variable in the generated actions and the compact() key that edit passes to its view.
        /// </summary>
        public string ConvertToTableVar(string input)
        {
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            string[] words = input.Split('_');

            for (int i = 0; i < words.Length; i++)
            {
                // Only the first piece stays lowercase. A name with no underscore is lowercased
                // whole, so "Pegawai" gives "pegawai".
                if (i == 0)
                {
                    words[i] = textInfo.ToLower(words[i].ToString().Trim());
                }
                else
                {
                    words[i] = textInfo.ToTitleCase(words[i].ToString().Trim());
                }
            }

            return string.Join("", words);
        }

        /// <summary>
        /// Joins the title-cased pieces with spaces, so "data_pegawai" becomes "Data Pegawai". This
        /// readable form appears in page titles and flash messages.
        /// </summary>
        public string ConvertToUPLWCase(string input)
        {
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            string[] words = input.Split('_');

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = textInfo.ToTitleCase(words[i].ToString().Trim());
            }

            return string.Join(" ", words);
        }

        static string replaceCharUs(string input)
        {
            string val = input.Replace("-", " ").Replace("_", " ").ToString().Trim();
            return val;
        }

        /// <summary>
        /// Turns underscores and spaces into hyphens, so "data_pegawai" becomes "data-pegawai". The
        /// result is the view folder and the route-name prefix, as in "data-pegawai.index", so the
        /// routes and views the generated controller refers to must use this form. The replacement
        /// happens before Trim, so leading or trailing spaces end up as hyphens.
        /// </summary>
        static string replaceCharStrip(string input)
        {
            string val = input.Replace("_", "-").Replace(" ", "-").ToString().Trim();
            return val;
        }

        /// <summary>
        /// Holds validation-rule lines, each ending in a newline, for the validate() arrays.
        /// </summary>
        public string StoreRequire = "";

        /// <summary>
        /// Appends the fragment exactly as given, with no quoting or comma added. Each argument
        /// must already be a complete PHP array entry, including its trailing comma.
        /// </summary>
        public void CreateStoreRequire(string strRequire)
        {
            StoreRequire += strRequire + Environment.NewLine;
        }

        public string FieldsUpdate = "";
        public string Fields = "";

        /// <summary>
        /// Appends one PHP line that copies a request field into $input. For example, "nama" gives
        /// $input['nama'] = $request-&gt;nama; followed by a newline. The name is inserted verbatim
        /// as both the array key and the property name.
        /// </summary>
        public void CreateFieldValue(string strField)
        {
            Fields += "$input['" + strField + "'] = $request->" + strField + ";" + Environment.NewLine;
        }

        /// <summary>
        /// The StoreRequire parameter hides the field of the same name, so the field's content is
        /// used only if the caller passes it in. The same rules are placed in both store and
        /// update. FieldsNew goes right after $input = [] in store, and FieldsUpdate goes just
        /// before -&gt;save() in update, both verbatim.
        /// </summary>
        public string CreateController(string TableName, string StoreRequire, string FieldsNew, string FieldsUpdate, string pathFile)
        {
            // index and create render the hyphen-name views .index and .create with a title.
            // datatable returns every row through Yajra Datatables with an empty "no" column and
            // an "aksi" column of edit and delete buttons; that column is marked raw so its HTML
            // is not escaped. store and update catch only QueryException and redirect to index
            // with a success or error flash. destroy always answers HTTP 200 JSON, and its
            // status.error flag and message tell a deletion from a failed one.
            var val = "<?php" +
            "\r\n" +
            "\r\n" + "namespace App\\Http\\Controllers;" +
            "\r\n" +
            "\r\n" + "use Illuminate\\Http\\Request;" +
            "\r\n" + "use Yajra\\Datatables\\Datatables;" +
            "\r\n" + "use Illuminate\\Database\\QueryException;" +
            "\r\n" + "use Illuminate\\Support\\Facades\\DB;" +
            "\r\n" + "use Illuminate\\Support\\Facades\\Log;" +
            "\r\n" + "use App\\Models\\" + ConvertToPascalCase(TableName) + ";" +
            "\r\n" +
            "\r\n" + "class " + ConvertToPascalCase(TableName) + "Controller extends Controller" +
            "\r\n" + "{" +
            "\r\n" + "    /**" +
            "\r\n" + "    * Display a listing of the resource." +
            "\r\n" + "    *" +
            "\r\n" + "    * @return \\Illuminate\\Http\\Response" +
            "\r\n" + "    */" +
            "\r\n" + "    public function index()" +
            "\r\n" + "    {            " +
            "\r\n" + "        $title = 'List Data " + ConvertToUPLWCase(TableName) + "';" +
            "\r\n" +
            "\r\n" + "        return view('" + replaceCharStrip(TableName) + ".index', compact('title'));" +
            "\r\n" + "    }" +
            "\r\n" + "     " +
            "\r\n" + "    public function datatable(" + ConvertToPascalCase(TableName) + " $" + ConvertToTableVar(TableName) + ")" +
            "\r\n" + "    {        " +
            "\r\n" + "        $data = " + ConvertToPascalCase(TableName) + "::all();" +
            "\r\n" +
            "\r\n" + "        return Datatables::of($data)" +
            "\r\n" + "            ->addColumn('no', '')       " +
            "\r\n" + "            ->addColumn('aksi', function ($row) {" +
            "\r\n" +
            "\r\n" + "                $editButton = '<a href=\"'.route('" + replaceCharStrip(TableName) + ".edit',  $row->id).'\" class=\"btn btn-sm btn-icon btn-warning on-default edit\" title=\"Ubah\"><i class=\"fa fa-pencil text-white\"></i></a>';" +
            "\r\n" + "                $deleteButton = '<button class=\"btn btn-sm btn-icon btn-danger on-default delete\" data-id=\"' . $row->id . '\" title=\"Hapus\"><i class=\"fa fa-trash\"></i></button>';" +
            "\r\n" +
            "\r\n" + "                return '<div style=\"display: inline-block; white-space: nowrap; margin: 0 10px;\">' . $editButton . ' ' . $deleteButton . '</div>';" +
            "\r\n" + "            })" +
            "\r\n" + "            ->rawColumns(['aksi'])" +
            "\r\n" + "            ->make(true);" +
            "\r\n" + "    }" +
            "\r\n" +
            "\r\n" +
            "\r\n" + "    /**" +
            "\r\n" + "    * Show the form for creating a new resource." +
            "\r\n" + "    *" +
            "\r\n" + "    * @return \\Illuminate\\Http\\Response" +
            "\r\n" + "    */" +
            "\r\n" + "    public function create()" +
            "\r\n" + "    {            " +
            "\r\n" + "        $title = 'Tambah Data " + ConvertToUPLWCase(TableName) + "';" +
            "\r\n" +
            "\r\n" + "        return view('" + replaceCharStrip(TableName) + ".create', compact('title'));" +
            "\r\n" + "    }" +
            "\r\n" + "        " +
            "\r\n" + "    /**" +
            "\r\n" + "    * Store a newly created resource in storage." +
            "\r\n" + "    *" +
            "\r\n" + "    * @param  \\Illuminate\\Http\\Request  $request" +
            "\r\n" + "    * @return \\Illuminate\\Http\\Response" +
            "\r\n" + "    */" +
            "\r\n" + "    public function store(Request $request)" +
            "\r\n" + "    {" +
            "\r\n" + "        try {" +
            "\r\n" + "            $this->validate($request, [" + StoreRequire +
            "\r\n" + "            ]);   " +
            "\r\n" + "            " +
            "\r\n" + "            $input = [];" + FieldsNew +
            "\r\n" + "            " + ConvertToPascalCase(TableName) + "::create($input);" +
            "\r\n" +
            "\r\n" + "            return redirect()->route('" + replaceCharStrip(TableName) + ".index')" +
            "\r\n" + "            ->with('success', 'Data " + ConvertToUPLWCase(TableName) + " berhasil disimpan');            " +
            "\r\n" + "        }catch (QueryException $e) {" +
            "\r\n" + "            $msg = $e->getMessage();          " +
            "\r\n" + "            return redirect()->route('" + replaceCharStrip(TableName) + ".index')" +
            "\r\n" + "            ->with('error', 'Simpan data " + ConvertToUPLWCase(TableName) + " gagal, Err: ' . $msg);" +
            "\r\n" + "        }" +
            "\r\n" +
            "\r\n" + "    }" +
            "\r\n" +
            "\r\n" + "    /**" +
            "\r\n" + "    * Display the specified resource." +
            "\r\n" + "    *" +
            "\r\n" + "    * @param  " +
            "\r\n" + "    * @return \\Illuminate\\Http\\Response" +
            "\r\n" + "    */" +
            "\r\n" + "    public function show(" + ConvertToPascalCase(TableName) + " $" + ConvertToTableVar(TableName) + ")" +
            "\r\n" + "    {" +
            "\r\n" + "        //" +
            "\r\n" + "    }" +
            "\r\n" +
            "\r\n" + "    /**" +
            "\r\n" + "    * Show the form for editing the specified resource." +
            "\r\n" + "    *" +
            "\r\n" + "    * @param  " +
            "\r\n" + "    * @return \\Illuminate\\Http\\Response" +
            "\r\n" + "    */" +
            "\r\n" + "    public function edit(" + ConvertToPascalCase(TableName) + " $" + ConvertToTableVar(TableName) + ")" +
            "\r\n" + "    {               " +
            "\r\n" + "        $title = 'Ubah Data " + ConvertToUPLWCase(TableName) + "';" +
            "\r\n" +
            "\r\n" + "        return view('" + replaceCharStrip(TableName) + ".edit', compact('title','" + ConvertToTableVar(TableName) + "'));" +
            "\r\n" + "    }" +
            "\r\n" +
            "\r\n" + "    /**" +
            "\r\n" + "    * Update the specified resource in storage." +
            "\r\n" + "    *" +
            "\r\n" + "    * @param  \\Illuminate\\Http\\Request  $request" +
            "\r\n" + "    * @param  " +
            "\r\n" + "    * @return \\Illuminate\\Http\\Response" +
            "\r\n" + "    */" +
            "\r\n" + "    public function update(Request $request," + ConvertToPascalCase(TableName) + " $" + ConvertToTableVar(TableName) + ")" +
            "\r\n" + "    {  " +
            "\r\n" + "        try {" +
            "\r\n" + "            $this->validate($request, [" + StoreRequire +
            "\r\n" + "            ]);" +
            "\r\n" + "    " + FieldsUpdate +
            "\r\n" + "            $" + ConvertToTableVar(TableName) + "->save();" +
            "\r\n" +
            "\r\n" + "            return redirect()->route('" + replaceCharStrip(TableName) + ".index')" +
            "\r\n" + "            ->with('success', 'Data " + ConvertToUPLWCase(TableName) + " berhasil diupdate');                " +
            "\r\n" + "        } catch (QueryException $e) {" +
            "\r\n" + "            $msg = $e->getMessage();          " +
            "\r\n" + "            return redirect()->route('" + replaceCharStrip(TableName) + ".index')" +
            "\r\n" + "            ->with('error', 'Ubah data " + ConvertToUPLWCase(TableName) + " gagal, Err: ' . $msg);" +
            "\r\n" + "        }        " +
            "\r\n" + "    }" +
            "\r\n" +
            "\r\n" + "    /**" +
            "\r\n" + "    * Remove the specified resource from storage." +
            "\r\n" + "    *" +
            "\r\n" + "    * @param " +
            "\r\n" + "    * @return \\Illuminate\\Http\\Response" +
            "\r\n" + "    */        " +
            "\r\n" + "    public function destroy(" + ConvertToPascalCase(TableName) + " $" + ConvertToTableVar(TableName) + ")" +
            "\r\n" + "    {         " +
            "\r\n" + "        $blnValue = false;" +
            "\r\n" + "        $msg = \"\";" +
            "\r\n" + "        try {" +
            "\r\n" + "            $" + ConvertToTableVar(TableName) + "->delete();" +
            "\r\n" + "            $msg = \"Data berhasil dihapus\";" +
            "\r\n" + "        } catch (QueryException $e) {" +
            "\r\n" + "            $blnValue = true;" +
            "\r\n" + "            $msg = $e->getMessage();" +
            "\r\n" + "        }" +
            "\r\n" +
            "\r\n" + "        $data = [" +
            "\r\n" + "            'status' => [" +
            "\r\n" + "                'error' => $blnValue ," +
            "\r\n" + "                'message' => $msg, // You can also include an error message" +
            "\r\n" + "            ]," +
            "\r\n" + "        ];" +
            "\r\n" +
            "\r\n" + "        return response()->json($data, 200);" +
            "\r\n" + "    }" +
            "\r\n" + "}" +
            "\r\n";

            // The folder is appended with a forward slash. CreateDirectory also creates any
            // missing parent folders.
            string filePath = pathFile + "/Controllers";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // The file name matches the class name, as in DataPegawaiController.php.
            string file = ConvertToPascalCase(TableName) + "Controller.php";
            string fullPath = Path.Combine(filePath, file);

            // A StreamWriter opened on a path overwrites any existing file, so regenerating
            // replaces an earlier controller along with any edits made to it.
            using (StreamWriter sw = new StreamWriter(fullPath))
            {
                sw.Write(val);
                sw.Close();
            }
            // Returns exactly the text that was written.
            return val;
        }


    }
}
