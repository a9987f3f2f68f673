/*
 * Lists the program's binaries with a content hash, two version strings and a build time, shown in
 * a read-only grid. The constructor runs the whole scan synchronously, while a FormProgress dialog
 * runs modally on its own thread. The dialog sits in a static field shared by all instances, and
 * FormProgressInvoker sends every update to that dialog's thread. Files come from a recursive
 * search under the executing assembly's folder, are sorted by path and reduced to one row per base
 * name, and the dialog is closed once the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
    public class FormComponentVersions : FormPopupTemplate
    {
        /// <summary>
        /// Static, so each new instance replaces the dialog used by any earlier one.
        /// </summary>
        private static FormProgress _formProgress;

        private System.ComponentModel.IContainer components;

        private DataGridView dgvComponents;

        private DataGridViewTextBoxColumn Komponente;

        private DataGridViewTextBoxColumn Hash;

        private DataGridViewTextBoxColumn Programmversion;

        private DataGridViewTextBoxColumn Dateiversion;

        private DataGridViewTextBoxColumn ErstelltAm;

        public FormComponentVersions()
        {
            InitializeComponent();
            dgvComponents.BackgroundColor = System.Drawing.Color.White;
            StartCheck();
        }

        /// <summary>
        /// Runs the delegate through Invoke when called from a thread other than the dialog's,
        /// otherwise runs it directly.
        /// </summary>
        private static void FormProgressInvoker(MethodInvoker code)
        {
            if (_formProgress.InvokeRequired)
            {
                _formProgress.Invoke(code);
                return;
            }
            code();
        }

        /// <summary>
        /// Any exception that escapes the per-file handlers shows the message box and closes this
        /// form.
        /// </summary>
        private void StartCheck()
        {
            try
            {
                _formProgress = new FormProgress();
                // ShowDialog blocks, so the dialog gets its own thread and the scan below can
                // continue here.
                new Thread(() =>
                {
                    _formProgress.ShowDialog();
                }).Start();
                try
                {
                    FormProgressInvoker(() =>
                    {
                        _formProgress.DetailMaximum = 100;
                        _formProgress.DetailStep = 0;
                        _formProgress.DetailText = "";
                        _formProgress.GesamtMaximum = 0;
                        _formProgress.GesamtStep = 100;
                        _formProgress.GesamtText = "Lade Komponenten ...";
                        _formProgress.MarqueeVisible = false;
                    });
                }
                catch (Exception exception)
                {
                    Log.Warning(exception);
                }

                // Two name lists and a recursive search option are passed to
                // DirectoryUtils.GetFiles, starting from the folder of the executing assembly.
                List<string> list = DirectoryUtils.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), new List<string>
                {
                    "latest_update",
                    "backup",
                    "rollup",
                    "temp",
                    "updates",
                    "release",
                    "draderel"
                }, new List<string>
                {
                    "config",
                    "wav",
                    "xml",
                    "txt",
                    "hash",
                    "pdb",
                    "zip",
                    "bak",
                    "cmd",
                    "bat",
                    "resources",
                    "vshost"
                }, null, SearchOption.AllDirectories).ToList();
                if (!list.Any())
                {
                    MessageBoxUnicornWithAlert.Show(forceModal: true, "Das unicorn 2 Verzeichnis konnte nicht ausgelesen werden.");
                    Close();
                }
                else
                {
                    // Sorting by full path decides which file wins when two files share a base
                    // name below.
                    list = list.OrderBy((string f) => f.ToString()).ToList();
                }

                int num = 0;
                int fileCount = list.Count();
                List<string> names = new List<string>();
                foreach (string file in list)
                {
                    string name = "unbekannt";
                    try
                    {
                        // Replace removes ".dll" and ".exe" anywhere in the file name, so
                        // "Foo.dll" and "Foo.exe" both become "Foo".
                        name = Path.GetFileName(file)?.Replace(".dll", "").Replace(".exe", "") ?? "unbekannt";
                    }
                    catch (Exception value)
                    {
                        Log.Verbose(value);
                    }

                    try
                    {
                        // The counter goes up before the update, so the first file shows as "1 /
                        // n".
                        int num2 = num;
                        num = num2 + 1;
                        FormProgressInvoker(() =>
                        {
                            _formProgress.GesamtMaximum = 0;
                            _formProgress.GesamtStep = 100;
                            _formProgress.GesamtText = "Lade Komponenten ...";
                            _formProgress.DetailMaximum = fileCount;
                            _formProgress.DetailStep = num;
                            _formProgress.DetailText = $"Komponente {num} / {fileCount}: {name}";
                            _formProgress.MarqueeVisible = false;
                        });
                    }
                    catch (Exception value2)
                    {
                        Log.Warning(value2);
                    }

                    // After stripping, "Foo.resources.dll" ends with ".resources" and is skipped.
                    // A name already listed is also skipped, so only the first file in path order
                    // gets a row.
                    if (!name.EndsWith(".resources") && !name.EndsWith(".vshost") && !names.Contains(name))
                    {
                        names.Add(name);
                        try
                        {
                            // The file is read as text, and that text is what gets hashed.
                            var hash = HashUtils.CalculateMd5Hash(new FileInfo(file).OpenText().ReadToEnd());
                            // GetAssemblyName throws for files that are not .NET assemblies; the
                            // catch below logs this and the file gets no row.
                            var programVersion = AssemblyName.GetAssemblyName(file).Version.ToString();
                            var fileVersion = FileVersionInfo.GetVersionInfo(file).ProductVersion;
                            var builtTime = DateTimeUtils.GetBuildTimeUtc(file).ToString("dd.MM.yyyy HH:mm:ss");
                            DataGridViewRow dataGridViewRow = new DataGridViewRow();
                            dataGridViewRow.Cells.Add(new DataGridViewTextBoxCell
                            {
                                Value = name
                            });
                            dataGridViewRow.Cells.Add(new DataGridViewTextBoxCell
                            {
                                Value = hash
                            });
                            dataGridViewRow.Cells.Add(new DataGridViewTextBoxCell
                            {
                                Value = fileVersion
                            });
                            dataGridViewRow.Cells.Add(new DataGridViewTextBoxCell
                            {
                                Value = programVersion
                            });
                            dataGridViewRow.Cells.Add(new DataGridViewTextBoxCell
                            {
                                Value = builtTime
                            });
                            dgvComponents.Rows.Add(dataGridViewRow);
                        }
                        catch (Exception obj)
                        {
                            Log.Verbose(obj);
                        }
                    }
                }

                // The progress dialog is closed on its own thread once every file has been
                // handled.
                ExceptionUtils.DoCatched(() =>
                {
                    FormProgressInvoker(() =>
                    {
                        _formProgress.Close();
                    });
                });
                // Brings this form to the front after the progress dialog disappears.
                TopMost = true;
                Focus();
            }
            catch (Exception)
            {
                MessageBoxUnicornWithAlert.Show(forceModal: true, "Das unicorn 2 Verzeichnis konnte nicht ausgelesen werden.");
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormComponentVersions));
            this.dgvComponents = new DataGridView();
            this.Komponente = new DataGridViewTextBoxColumn();
            this.Hash = new DataGridViewTextBoxColumn();
            this.Programmversion = new DataGridViewTextBoxColumn();
            this.Dateiversion = new DataGridViewTextBoxColumn();
            this.ErstelltAm = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)this.dgvComponents).BeginInit();
            this.SuspendLayout();
            // 
            // dgvComponents
            // 
            this.dgvComponents.AllowUserToAddRows = false;
            this.dgvComponents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvComponents.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvComponents.Columns.AddRange(new DataGridViewColumn[] { this.Komponente, this.Hash, this.Programmversion, this.Dateiversion, this.ErstelltAm });
            this.dgvComponents.Location = new System.Drawing.Point(0, 0);
            this.dgvComponents.Name = "dgvComponents";
            this.dgvComponents.ReadOnly = true;
            this.dgvComponents.RowHeadersVisible = false;
            this.dgvComponents.Size = new System.Drawing.Size(930, 544);
            this.dgvComponents.TabIndex = 4;
            // 
            // Komponente
            // 
            this.Komponente.HeaderText = "Komponente";
            this.Komponente.Name = "Komponente";
            this.Komponente.ReadOnly = true;
            this.Komponente.Width = 300;
            // 
            // Hash
            // 
            this.Hash.HeaderText = "Hash";
            this.Hash.Name = "Hash";
            this.Hash.ReadOnly = true;
            this.Hash.Width = 250;
            // 
            // Programmversion
            // 
            this.Programmversion.HeaderText = "Programmversion";
            this.Programmversion.Name = "Programmversion";
            this.Programmversion.ReadOnly = true;
            this.Programmversion.Width = 120;
            // 
            // Dateiversion
            // 
            this.Dateiversion.HeaderText = "Dateiversion";
            this.Dateiversion.Name = "Dateiversion";
            this.Dateiversion.ReadOnly = true;
            this.Dateiversion.Width = 120;
            // 
            // ErstelltAm
            // 
            this.ErstelltAm.HeaderText = "Erstellt am";
            this.ErstelltAm.Name = "ErstelltAm";
            this.ErstelltAm.ReadOnly = true;
            this.ErstelltAm.Width = 120;
            // 
            // FormComponentVersions
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(930, 544);
            this.Controls.Add(this.dgvComponents);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormComponentVersions";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Versionen";
            ((System.ComponentModel.ISupportInitialize)this.dgvComponents).EndInit();
            this.ResumeLayout(false);
        }
    }
}
