/*
 * Generates Laravel Blade views (index, create, edit) for one database table and writes the
 * requested one to disk. CreateLayout is the entry point. It turns the snake_case table name into
 * several forms through the case helpers: hyphenated for routes, URLs and the folder; PascalCase
 * for breadcrumbs; camelCase for form ids and the edit model variable; spaced words for messages
 * and DataTables column names. It then splices these, the pipe-separated column list and a form
 * body into string templates. The helpers keep no state, so they can be called in any order.
 */
using System;
using System.Linq;
using System.Data;
using System.Globalization;

namespace AppFullHelp.laravel
{
    /// <summary>
    /// Holds no fields; each member works only from its arguments (plus the file system in
    /// CreateLayout), so one instance can be reused for many tables.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Splits on underscores, title-cases each trimmed piece and joins them with nothing
        /// between, e.g. "user_role" → "User" + "Role" = "UserRole". Empty pieces from doubled or
        /// edge underscores add nothing, and a null input throws at Split.
        /// </summary>
        public string ConvertToPascalCase(string input)
        {
            // A fixed en-US culture with user overrides off keeps casing the same on every
            // machine, so generated names do not change with the host's regional settings (for
            // example Turkish dotted and dotless i).
            TextInfo myTI = new CultureInfo("en-US", false).TextInfo;

            // Pisahkan string berdasarkan underscore
            string[] parts = input.Split('_');

            // Ubah huruf pertama setiap bagian menjadi huruf besar
            for (int i = 0; i < parts.Length; i++)
            {
                // ToTitleCase lowercases everything after each word's first letter unless the word
                // is wholly uppercase. So "order_ITEM" gives "OrderITEM" while "ORDER_item" gives
                // "ORDERItem". A piece containing spaces keeps them, because title-casing works
                // per word.
                parts[i] = myTI.ToTitleCase(parts[i].ToString().Trim());
            }

            // Gabungkan kembali string tanpa spasi
            return string.Join("", parts);
        }

        /// <summary>
        /// Same casing as ConvertToPascalCase but joined with single spaces, giving readable text:
        /// "user_role" → "User Role". CreateLayout uses it in the index page's delete failure
        /// messages.
        /// </summary>
        public string ConvertToLabel(string input)
        {
            TextInfo myTI = new CultureInfo("en-US", false).TextInfo;

            // Pisahkan string berdasarkan underscore
            string[] parts = input.Split('_');

            // Ubah huruf pertama setiap bagian menjadi huruf besar
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = myTI.ToTitleCase(parts[i].ToString().Trim());
            }

            // Gabungkan kembali string dengan spasi
            return string.Join(" ", parts);
        }

        /// <summary>
        /// Builds a camelCase identifier: "user_role" → "user" + "Role" = "userRole". CreateLayout
        /// uses it for the form id ("userRoleForm") and for the $userRole variable that the edit
        /// view reads its id from.
        /// </summary>
        public string ConvertToTableVar(string input)
        {
            TextInfo myTI = new CultureInfo("en-US", false).TextInfo;

            // Pisahkan string berdasarkan underscore
            string[] parts = input.Split('_');

            // Ubah setiap huruf kecil menjadi huruf besar kecuali yang pertama
            for (int i = 0; i < parts.Length; i++)
            {
                if (i == 0)
                {
                    // Only the first piece is lowered in full, so "User_Role" and "USER_ROLE" both
                    // start with "user". Later pieces still follow ToTitleCase's all-caps rule, so
                    // "USER_ROLE" gives "userROLE".
                    parts[i] = myTI.ToLower(parts[i].ToString().Trim());
                }
                else
                {
                    parts[i] = myTI.ToTitleCase(parts[i].ToString().Trim());
                }
            }

            // Gabungkan kembali string tanpa spasi
            return string.Join("", parts);
        }

        /// <summary>
        /// Produces exactly what ConvertToLabel does ("user_role" → "User Role"). CreateLayout uses
        /// it for each DataTables column's name option, while the raw column name goes into data.
        /// </summary>
        public string ConvertToUPLWCase(string input)
        {
            TextInfo myTI = new CultureInfo("en-US", false).TextInfo;

            // Pisahkan string berdasarkan underscore
            string[] parts = input.Split('_');

            // Ubah huruf pertama setiap bagian menjadi huruf besar
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = myTI.ToTitleCase(parts[i].ToString().Trim());
            }

            // Gabungkan kembali string dengan spasi
            return string.Join(" ", parts);
        }

        /// <summary>
        /// Turns hyphens and underscores into spaces, then trims, so "-user_role-" becomes " user
        /// role " and then "user role".
        /// </summary>
        static string replaceCharUs(string input)
        {
            string ret = input.Replace("-", " ").Replace("_", " ").ToString().Trim();
            return ret;
        }

        /// <summary>
        /// Makes the hyphenated slug used for route names, URLs and the output folder: "user_role"
        /// → "user-role". Spaces are replaced before Trim runs, so a leading or trailing space
        /// becomes a hyphen instead of being dropped (" user" → "-user").
        /// </summary>
        static string replaceCharStrip(string input)
        {
            string ret = input.Replace("_", "-").Replace(" ", "-").ToString().Trim();
            return ret;
        }

        /// <summary>
        /// Builds all three Blade templates, then writes only the one named by bladeName ("index",
        /// "create" or "edit") to pathFile/resources/&lt;slug&gt;/&lt;bladeName&gt;.blade.php and
        /// returns "OK". colHeader is a '|'-separated list of column names for the index table.
        /// detailForm is markup inserted verbatim inside the create and edit forms. I/O failures
        /// propagate as exceptions because nothing is caught here.
        /// </summary>
        public string CreateLayout(string TableName, string colHeader, string detailForm, string bladeName, string pathFile)
        {
            var bladeIndex = "";
            // The index table always starts with a "No." column. Its cells are filled in the
            // browser by the template's draw.dt handler, which writes info.start + i + 1, so the
            // third row on page 2 (10 rows per page) shows 10 + 2 + 1 = 13.
            var colHeaderIndexTH = @"<th>No.</th>";
            // This is the DataTables column definition matching the "No." header. Each definition
            // ends with a comma, so the later column objects and the final 'aksi' object can be
            // appended directly.
            var colHeaderIndexTD = @"{
                    data: 'no',
                    name: 'no',
                    class: 'text-center'
                },";
            string[] splitColName = colHeader.Split('|');
            foreach(string item in splitColName)
            {
                // Blank or whitespace-only entries are skipped, so trailing or doubled pipes do no
                // harm: "nama|alamat|" yields the headers No., nama, alamat.
                if (item.Trim()!="")
                {
                    colHeaderIndexTH = colHeaderIndexTH+ Environment.NewLine + "\t\t\t\t\t\t<th>"+item.Trim()+"</th>";
                    // Each column gets a data key equal to the trimmed raw name and a name from
                    // ConvertToUPLWCase, e.g. "tgl_lahir" → data 'tgl_lahir', name 'Tgl Lahir'.
                    // The header and column lists grow in the same order, which keeps each <th>
                    // aligned with its DataTables column.
                    colHeaderIndexTD = colHeaderIndexTD + Environment.NewLine + "\t\t\t\t" + @"{
                    data: '"+item.Trim()+@"',
                    name: '"+ ConvertToUPLWCase(item.Trim())+@"',
                    class: 'text-center'
                },";
                }
            }

            // Index view: a server-side DataTable posting to the <slug>.datatable route with the
            // CSRF token, header and footer rows from colHeaderIndexTH, and a trailing 'aksi'
            // column. columnDefs targets 0 and -1 make the number and action columns unsortable,
            // and the initial order is column 1, the first colHeader entry. Delete buttons
            // (button.delete with data-id) ask for confirmation, then POST to /<slug>/<id> with
            // _method=DELETE for Laravel method spoofing. They expect JSON carrying status.error
            // and status.message.
            bladeIndex = @"@extends('layout')

@push('style')
<!-- Data Tables -->
<link rel=""stylesheet"" href=""{{ asset('assets/plugins/datatable/dataTables.bootstrap4.min.css') }}"">
<link rel=""stylesheet"" href=""{{ asset('assets/plugins/datatable/fixedeader/dataTables.fixedcolumns.bootstrap4.min.css') }}"">
<link rel=""stylesheet"" href=""{{ asset('assets/plugins/datatable/fixedeader/dataTables.fixedheader.bootstrap4.min.css') }}"">
<!-- custom css datatable -->
<link rel=""stylesheet"" href=""{{ asset('assets/plugins/datatable/custom.css') }}"">
<link rel=""stylesheet"" href=""{{ asset('assets/plugins/sweetalert/sweetalert.css') }}"">
<!-- Toastr -->
<link rel=""stylesheet"" href=""{{ asset('assets/plugins/toastr/toastr.css') }}"">
@endpush

@push('breadcrumb')
        <div class=""btn-group btn-breadcrumb"">
            <a href=""/"" class=""btn btn-primary""><i class=""fa fa-home""></i></a>
            <a href=""{{ route('"+ replaceCharStrip(TableName) + @".index') }}"" class=""btn btn-info""><i class=""fa fa-list""></i> "+ ConvertToPascalCase(TableName) + @"</a>
            <a href=""/"+ replaceCharStrip(TableName) + @"/create"" class=""btn btn-success""><i class=""fa fa-plus""></i> " + ConvertToPascalCase(TableName) + @" Baru</a>
            {{-- <a href=""/"" class=""btn btn-outline-danger""><i class=""fa fa-chevron-circle-left""></i> Kembali</a> --}}   
        </div>   
@endpush

@section('content')
    <div class=""section-body"">
    <div class=""card"">        
        <div class=""card-body"">            
            <!-- /.dropdown js__dropdown -->
            <table id=""tbl-data"" class=""table table-striped table-bordered display"" style=""width:100%"">
                <thead>
                    <tr>
                        " + colHeaderIndexTH+ @"
                         <th style=""width: 40px"">aksi</th>
                    </tr>
                </thead>
                <tbody></tbody>
                <tfoot>
                    <tr>
                        " + colHeaderIndexTH+ @"
                         <th style=""width: 40px"">aksi</th>
                    </tr>
                </tfoot>
            </table>
        </div>
        <!-- /.box-content -->
    </div>
    <!-- /.col-12 -->
</div>
@endsection

@push('script')
<script src=""{{ asset('assets/plugins/sweetalert/sweetalert.min.js') }}""></script>
<script src=""{{ asset('assets/bundles/dataTables.bundle.js') }}""></script>
<script src=""{{ asset('assets/js/table/datatable.js') }}""></script>
<script src=""{{ asset('assets/plugins/toastr/toastr.min.js') }}"" type=""text/javascript""></script>

<script type=""text/javascript"">
    ""use strict""

    let table;

    $(function() {
        toastr.options = {
            ""closeButton"": false,
            ""debug"": false,
            ""newestOnTop"": false,
            ""progressBar"": true,
            ""rtl"": false,
            ""positionClass"": ""toast-top-right"",
            ""preventDuplicates"": false,
            ""onclick"": null,
            ""showDuration"": 300,
            ""hideDuration"": 1000,
            ""timeOut"": 5000,
            ""extendedTimeOut"": 1000,
            ""showEasing"": ""swing"",
            ""hideEasing"": ""linear"",
            ""showMethod"": ""fadeIn"",
            ""hideMethod"": ""fadeOut""
        };

        @if(session('success'))
            toastr['success']('{{ session(""success"") }}');
        @endif

        table = $('#tbl-data').DataTable({
            processing: true,
            serverSide: true,
            deferRender: true,
            responsive: true,
            pageLength: 10,
            paging: true,
            searching: true,
            ordering: true,
            info: true,
            autoWidth: false,
            ajax: {
                url: '{{ route(""" + replaceCharStrip(TableName) + @".datatable"") }}',
                type: 'POST',
                headers: {
                    'X-CSRF-TOKEN': '{{ csrf_token() }}'
                }
            },
            columns: [
                " + colHeaderIndexTD + @"
                {
                    data: 'aksi',
                    name: 'aksi',
                    class: 'text-center'
                },
            ],
            columnDefs: [{
                'sortable': false,
                'searchable': false,
                'targets': [0, -1]
            }],
            order: [
                [1, 'asc']
            ]
        });

        table.on('draw.dt', function() {
            var info = table.page.info();
            table.column(0, {
                search: 'applied',
                order: 'applied',
                page: 'applied'
            }).nodes().each(function(cell, i) {
                cell.innerHTML = i + 1 + info.start;
            });
        });

        $('#tbl-data').delegate('button.delete', 'click', function(e) {
            e.preventDefault();

            var that = $(this);

            swal({
                title: 'Konfirmasi!',
                text: 'Apakah anda yakin ingin menghapus data ini?',
                type: 'warning',
                showCancelButton: true,
                confirmButtonColor: '#dc3545',
                confirmButtonText: 'Ya',
                cancelButtonText: 'Tidak',
                closeOnConfirm: true,
                closeOnCancel: false
            }, function(isConfirm) {
                if (isConfirm) {
                    delete_data(that.data('id')).then(function(hasil) {
                        if (hasil.status.error == true) {
                            toastr['error']('Data " + ConvertToLabel(TableName) + @" gagal di hapus!');
                        } else {
                            table.ajax.reload();
                            toastr['success'](hasil.status.message);
                        }
                    }).catch(function(err) {
                        console.log(err);
                    })

                } else {
                    swal('Informasi', 'Hapus data dibatalkan', 'error');
                }
            })
        });
    });

    function delete_data(id) {
        return new Promise(function(resolve, reject) {
            $.ajax({
                url: ""{{ url('" + replaceCharStrip(TableName) + @"') }}/"" + id,
                method: 'POST',
                headers: {
                    'X-CSRF-TOKEN': '{{ csrf_token() }}'
                },
                dataType: 'JSON',
                data: {
                    _method: 'DELETE'
                }
            }).done(function(hasil) {
                resolve(hasil);
            }).fail(function() {
                reject('Gagal menghapus data " + ConvertToLabel(TableName) + @"!');
            })
        })
    }
</script>
@endpush

";

            // Create view: the form posts to the <slug>.store route with @csrf. Its script blocks
            // the native submit and shows Bootstrap validation styles when checkValidity fails.
            // Otherwise it asks for confirmation before calling form.submit(), which does not fire
            // the submit event again and so does not loop.
            var bladeCreate = @"@extends('layout')
@push('style')
    <link rel=""stylesheet"" href=""{{ asset('assets/plugins/sweetalert/sweetalert.css') }}"">
    <link rel=""stylesheet"" href=""{{ asset('assets/plugins/select2-4.0.13/dist/css/select2.min.css') }}"">
@endpush

@push('breadcrumb')
        <div class=""btn-group btn-breadcrumb"">
            <a href=""/"" class=""btn btn-primary""><i class=""fa fa-home""></i></a>
            <a href=""/"+ replaceCharStrip(TableName) + @""" class=""btn btn-info""><i class=""fa fa-list""></i> "+ ConvertToPascalCase(TableName) + @"</a>
            <a href=""#"" class=""btn btn-warning""><i class=""fa fa-pensil""></i> Input "+ ConvertToPascalCase(TableName) + @" Baru</a>
            {{-- <a href=""/gaji"" class=""btn btn-outline-danger""><i class=""fa fa-chevron-circle-left""></i> Kembali</a> --}}

        </div>   
@endpush

@section('content')
    <div class=""section-body"">
        <div class=""card"">
            <div class=""card-body"">
                <div class=""card-content"">                    
                    <form class=""needs-validation"" id=""" + ConvertToTableVar(TableName) + @"Form"" method=""post""  action=""{{ route('"+ replaceCharStrip(TableName) + @".store') }}""  accept-charset=""utf-8"" novalidate>
                        @csrf
                        " + detailForm + @"
                        <button type=""submit"" class=""btn btn-primary btn-sm waves-effect waves-light""><i class=""fa fa-check-square"" aria-hidden=""true""></i> Simpan</button>
                    </form>
                </div>
                <!-- /.card-content -->
            </div>
        </div>
    </div>
@endsection

@push('script')
    <script src=""{{ asset('assets/plugins/sweetalert/sweetalert.min.js') }}""></script>
    <script src=""{{ asset('assets/plugins/select2-4.0.13/dist/js/select2.min.js') }}""></script>
    <script>
        (function () {
          'use strict'
          
          var forms = document.querySelectorAll('.needs-validation')

          Array.prototype.slice.call(forms)
            .forEach(function (form) {
              form.addEventListener('submit', function (event) {
                event.preventDefault()
                if (!form.checkValidity()) {
                  event.stopPropagation()
                  form.classList.add('was-validated')
                }else
                {
                    // Konfirmasi sebelum menyimpan data
                    swal({
                        title: 'Konfirmasi!',
                        text: 'Apakah anda yakin ingin menyimpan data?',
                        type: 'warning',
                        showCancelButton: true,
                        confirmButtonColor: '#78c0ec',
                        confirmButtonText: 'Ya',
                        cancelButtonText: 'Tidak',
                        closeOnConfirm: true,
                        closeOnCancel: false
                    }, function(isConfirm) {
                        if (isConfirm) {
                            form.submit()
                        } else {
                            swal('Informasi', 'Simpan data dibatalkan', 'error');
                            event.stopPropagation()
                        }
                    });
                }
              }, false)
            });
        })();

        $(document).ready(function() {
            $('#select2').select2();
        });
    </script>

@endpush

";

            // Edit view: same form flow as create, but the action is the <slug>.update route with
            // $<camelName>->id, and @method('PUT') adds the spoofed method field. The view
            // therefore needs that camelCase model variable in scope when rendered.
            var bladeEdit = @"@extends('layout')
@push('style')
    <link rel=""stylesheet"" href=""{{ asset('assets/plugins/sweetalert/sweetalert.css') }}"">
    <link rel=""stylesheet"" href=""{{ asset('assets/plugins/select2-4.0.13/dist/css/select2.min.css') }}"">
@endpush

@push('breadcrumb')
        <div class=""btn-group btn-breadcrumb"">
            <a href=""/"" class=""btn btn-primary""><i class=""fa fa-home""></i></a>
            <a href=""/"+ replaceCharStrip(TableName) + @""" class=""btn btn-info""><i class=""fa fa-list""></i> "+ ConvertToPascalCase(TableName) + @"</a>
            <a href=""#"" class=""btn btn-warning""><i class=""fa fa-pensil""></i> Ubah Data "+ ConvertToPascalCase(TableName) + @"</a>
            {{-- <a href=""/"" class=""btn btn-outline-danger""><i class=""fa fa-chevron-circle-left""></i> Kembali</a> --}}   
        </div>   
@endpush

@section('content')
    <div class=""section-body"">
        <div class=""card"">
            <div class=""card-body"">
                <div class=""card-content"">                    
                    <form class=""needs-validation"" id=""" + ConvertToTableVar(TableName) + @"Form"" method=""post""  action=""{{ route('"+ replaceCharStrip(TableName) + @".update',$" + ConvertToTableVar(TableName) + @"->id) }}""  accept-charset=""utf-8"" novalidate>
                        @csrf
                        @method('PUT')
                        " + detailForm + @"
                        <button type=""submit"" class=""btn btn-primary btn-sm waves-effect waves-light""><i class=""fa fa-check-square"" aria-hidden=""true""></i> Simpan Perubahan</button>
                    </form>
                </div>
              
            </div>
        </div>
    </div>
@endsection
@push('script')
    <script src=""{{ asset('assets/plugins/sweetalert/sweetalert.min.js') }}""></script>
    <script src=""{{ asset('assets/plugins/select2-4.0.13/dist/js/select2.min.js') }}""></script>
    <script>
        (function () {
          'use strict'
          
          var forms = document.querySelectorAll('.needs-validation')

          Array.prototype.slice.call(forms)
            .forEach(function (form) {
              form.addEventListener('submit', function (event) {
                event.preventDefault()
                if (!form.checkValidity()) {
                  event.stopPropagation()
                  form.classList.add('was-validated')
                }else
                {
                    // Konfirmasi sebelum mengubah data
                    swal({
                        title: 'Konfirmasi!',
                        text: 'Apakah anda yakin ingin mengubah data?',
                        type: 'warning',
                        showCancelButton: true,
                        confirmButtonColor: '#78c0ec',
                        confirmButtonText: 'Ya',
                        cancelButtonText: 'Tidak',
                        closeOnConfirm: true,
                        closeOnCancel: false
                    }, function(isConfirm) {
                        if (isConfirm) {
                            form.submit()
                        } else {
                            swal('Informasi', 'Ubah data dibatalkan', 'error');
                            event.stopPropagation()
                        }
                    });
                }
              }, false)
            });
        })();

        $(document).ready(function() {
            $('#select2').select2();
        });
    </script>
@endpush
";


            // The slug from replaceCharStrip becomes the folder name, so "user_role" ends up in
            // pathFile/resources/user-role.
            var outFolder = pathFile + "/resources/" + replaceCharStrip(TableName);

            // CreateDirectory also creates any missing parent folders, including resources itself.
            if (!System.IO.Directory.Exists(outFolder)) System.IO.Directory.CreateDirectory(outFolder);

            var outFile = bladeName + ".blade.php";

            var CreateFile = System.IO.Path.Combine(outFolder, outFile);

            // A StreamWriter given only a path creates or overwrites the file and writes UTF-8
            // without a byte-order mark. It is opened before bladeName is checked, so any other
            // name leaves an empty <name>.blade.php behind.
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(CreateFile))
            {
                if (bladeName == "create")
                {
                    file.Write(bladeCreate);
                }
                else if (bladeName == "edit")
                {
                    file.Write(bladeEdit);
                }
                else if (bladeName == "index")
                {
                    file.Write(bladeIndex);
                }
                file.Close();
            }





            // The result is "OK" whatever bladeName was; failures surface only as exceptions.
            return "OK";
        }
    }
}
