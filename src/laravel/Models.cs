/*
 * Generates an Eloquent model class for one table, lists the columns gathered through CreateColumn
 * as mass-assignable, and writes it to a Models folder. CreateModel resets the column list after
 * building the text.
 */
using System;
using System.Globalization;
using System.IO;

namespace AppFullHelp.laravel
{
    public class Models
    {
        public string ConvertToPascalCase(string input)
        {
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            string[] words = input.Split('_');

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = textInfo.ToTitleCase(words[i]);
            }

            return string.Join("", words);
        }

        public string ColumnDetail = "";
        public void CreateColumn(string column)
        {
            // Each column becomes a quoted entry with a trailing comma, as in 'nama','email', all
            // on one line inside $fillable.
            ColumnDetail += "'" + column + "',";
        }

        public string CreateModel(string TableName, string pathFile, string foreignkey)
        {

            var val = @"<?php

namespace App\Models;

use Illuminate\Database\Eloquent\Factories\HasFactory;
use Illuminate\Database\Eloquent\Model;

class " + ConvertToPascalCase(TableName) + @" extends Model
{
    use HasFactory;

    protected $table = '" + TableName + @"';

    /**
    * The attributes that are mass assignable.
    *
    * @var array<int, string>
    */
    protected $fillable = [
        " + ColumnDetail + @"
    ];

    //Additional
}
";
            ColumnDetail = "";
            // The foreignkey text replaces the //Additional marker verbatim, so relation methods
            // land inside the class body. An empty string just removes the marker.
            val = val.Replace("//Additional", foreignkey);

            string filePath = pathFile + "/Models";
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            string file = ConvertToPascalCase(TableName) + ".php";
            string fullPath = Path.Combine(filePath, file);

            using (StreamWriter sw = new StreamWriter(fullPath))
            {
                sw.Write(val);
                sw.Close();
            }
            return val;
        }
    }
}
