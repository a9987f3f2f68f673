/*
 * Manages a shop's HTML mail templates and its own placeholder variables in one popup form.
 * Templates are imported from a zip, exported back to a zip, previewed, deleted, or made the
 * active one, all through UnicornModel calls on the shop's UnicornShop. On import, linked
 * stylesheets are pulled into the HTML and inlined with PreMailer, and pictures under a gfx folder
 * are uploaded so their relative paths can be replaced by the uploaded URLs. After each change the
 * form reloads _templates or _templateVars from the store and rebuilds the matching grid, so the
 * grids always show the stored state rather than in-memory edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using PreMailer.Net;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
	using static Draderel.Data.DataModel;
	public class FormTemplate : FormPopupTemplate
	{
		private readonly Shop _shop;
		/// <summary>
		/// In-memory copy of the shop's templates. It is replaced by a fresh read after every
		/// import, activation or delete, and grid rows are matched to it by template name.
		/// </summary>
		private List<Common.Exchange.Template> _templates;
		/// <summary>
		/// Placeholder variables of the shop, matched to dataGridView2 rows by their Variable text
		/// and reloaded after each add or delete.
		/// </summary>
		private List<TemplateVar> _templateVars;
		private IContainer components;
		private DataGridView dataGridView1;
		private Label label1;
		private DataGridView dataGridView2;
		private DataGridViewTextBoxColumn Key;
		private DataGridViewTextBoxColumn Value;
		private DataGridViewButtonColumn delete;

		private TextBox textBox1;
		private TextBox textBox2;
		private DataGridViewCheckBoxColumn Aktiv;
		private DataGridViewTextBoxColumn TemplateName;
		private DataGridViewButtonColumn Vorschau;
		private DataGridViewButtonColumn Export;
		private DataGridViewButtonColumn Löschen;
		private Label label2;
		private Label label3;
		private DevExpress.XtraEditors.SimpleButton btnAddTemplateVar;
		private DevExpress.XtraEditors.SimpleButton btnOk;
		private DevExpress.XtraEditors.SimpleButton btnImport;
		private DevExpress.XtraEditors.SimpleButton btnDefaultTemplates;
		private SplashScreenManager splashScreenManager1;

		public FormTemplate(Shop shop)
		{
			_shop = shop;

			try
			{
				InitializeComponent();
				// Replaces the placeholder texts that InitializeComponent assigns, so it must run
				// after it.
				InitializeLanguage();
			}
			catch (Exception exc)
			{
				Log.Warning(exc);

				ExceptionUtils.DoCatched(delegate
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
				}, false, Log.LogLevel.Warning);

				ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Warning);
			}

			// This load runs even if initialization failed above; FillTemplateGrid returns early
			// when the list is null.
			_templates = UnicornModel.GetTemplates(shop.UnicornShop);
			FillTemplateGrid();

			_templateVars = UnicornModel.GetTemplateVars(shop.UnicornShop);
			FillTemplateVarGrid();
		}

		private void InitializeLanguage()
		{
			Aktiv.HeaderText = LanguageModel.GetText("txtAktiv");
			TemplateName.HeaderText = LanguageModel.GetText("txtTemplateName");
			Vorschau.HeaderText = LanguageModel.GetText("txtPreview");
			Export.HeaderText = LanguageModel.GetText("txtExport");
			Löschen.HeaderText = LanguageModel.GetText("txtDelete2");
			label1.Text = LanguageModel.GetText("txtEigenePlatzhalter");
			Key.HeaderText = LanguageModel.GetText("txtKey");
			Value.HeaderText = LanguageModel.GetText("txtValue2");
			delete.HeaderText = LanguageModel.GetText("txtDelete2");
			btnAddTemplateVar.Text = LanguageModel.GetText("txtAdd");
			btnOk.Text = LanguageModel.GetText("txtOk");
			btnImport.Text = LanguageModel.GetText("txtImport");
			btnDefaultTemplates.Text = LanguageModel.GetText("txtStandardTemplate");
			Text = LanguageModel.GetText("txtTemplates");
		}

		/// <summary>
		/// Returns the HTML with each stylesheet link replaced by a style block holding that
		/// sheet's CSS, then moves that CSS into inline style attributes; returns null after
		/// showing a message if a line or the merge fails, and Import treats null as abort.
		/// </summary>
		private string Inline(string html, string tempPath)
		{
			// The reader iterates the original string, so reassigning html below does not change
			// which lines are visited.
			using (var reader = new StringReader(html))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					try
					{
						// Spaces are removed only for this test, so rel = "stylesheet" also
						// matches; the href is still read from the unchanged line.
						var nCheck = line.Replace(" ", "");

						if (!nCheck.Contains("rel=\"stylesheet\"") && !nCheck.Contains("rel='stylesheet'"))
							continue;

						var stylePath = string.Empty;
						// Only a double-quoted href is captured; a link with a single-quoted href
						// yields no path and is left as it is.
						var m = System.Text.RegularExpressions.Regex.Match(line, "href=\\\"(.*?[^\"]?)\\\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
						if (m.Success)
							stylePath = m.Groups[1].Value;

						if (string.IsNullOrEmpty(stylePath))
							continue;

						var css = string.Empty;
						try
						{
							// A relative href is resolved inside the extracted template folder; a
							// path leading outside it throws, which drops into the download
							// attempt below.
							css = File.ReadAllText(GetPathInsideFolder(tempPath, stylePath));
						}
						catch
						{
							try
							{
								Uri styleUri;
								// Only absolute http or https addresses are downloaded; anything
								// else leaves css empty.
								if (Uri.TryCreate(stylePath, UriKind.Absolute, out styleUri)
									&& (styleUri.Scheme == Uri.UriSchemeHttp || styleUri.Scheme == Uri.UriSchemeHttps))
								{
									using (var client = new WebClient())
									{
										css = client.DownloadString(styleUri);
									}
								}
							}
							catch (Exception ex)
							{
								Log.Warning(ex);
							}
						}

						// Even when no CSS could be read, the link line is replaced by an empty
						// style block. Replace swaps every occurrence of this exact line text, not
						// only the current one.
						html = html.Replace(line, "<style type=\"text/css\">\r\n" + css + "\r\n</style>");
					}
					catch (Exception exc)
					{
						MessageBoxUnicorn.Show(LanguageModel.GetText("txtErrorOnCheckTemplateHTML") + ":\r\n\r\n{0}", exc.Message);
						return null;
					}
				}
			}

            // PreMailer runs only when at least one style block exists, checked with spaces
            // removed.
            if (html.Replace(" ", "").Contains("<styletype=\"text/css\">"))
            {
				try
				{
					var result = PreMailer.Net.PreMailer.MoveCssInline(html);

					// An empty or missing result keeps the HTML with its style blocks instead of
					// losing the content.
					if (!string.IsNullOrWhiteSpace(result?.Html))
						html = result.Html;
				}
				catch (Exception exc)
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtErrorOnMergeCSS") + ":\r\n\r\n{0}", exc.Message);
					return null;
				}
			}
			
			return html;
		}

		/// <summary>
		/// Resolves relativePath against baseFolder and throws if the result is not inside it.
		/// Example: base C:\t\abc with css/a.css gives C:\t\abc\css\a.css; ..\a.css gives
		/// C:\t\a.css, which fails the check. The appended separator keeps C:\t\abcd from passing
		/// as inside C:\t\abc.
		/// </summary>
		private static string GetPathInsideFolder(string baseFolder, string relativePath)
		{
			var fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			var fullPath = Path.GetFullPath(Path.Combine(fullBase, relativePath));

			if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException(relativePath);

			return fullPath;
		}

		private string GetTemporaryDirectory()
		{
			// The dot is removed from the random name, so for example abcd1234.xyz becomes the
			// folder name abcd1234xyz.
			var tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", ""));
			
			Directory.CreateDirectory(tempDirectory);

			return tempDirectory;
		}

		/// <summary>
		/// Extracts a chosen zip to a new temp folder, finds the template name and its single
		/// index.html, inlines the CSS, uploads gfx pictures, then saves the template and reloads
		/// the grid.
		/// </summary>
		private void Import()
		{
			string filePath;

			using (var f = new OpenFileDialog())
			{
				f.Filter = "Template Zip Files (*.zip)|*.zip";

				if (f.ShowDialog() != DialogResult.OK)
					return;

				filePath = f.FileName;
			}

			var tempDirectory = GetTemporaryDirectory();

			try
			{
				Zip.ExtractZipFile(filePath, null, tempDirectory);
			}
			catch (Exception exc)
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtTemplateFehlerZip") + "\r\n" + exc.Message);
				return;
			}

			var templateName = string.Empty;
			// The template name is the first top-level folder not named gfx, compared
			// case-insensitively.
			foreach (var f in Directory.GetDirectories(tempDirectory))
			{
				if (!new DirectoryInfo(f).Name.ToLower().Equals("gfx"))
				{
					templateName = new DirectoryInfo(f).Name;
					break;
				}
			}

			if (string.IsNullOrWhiteSpace(templateName))
				templateName = Path.GetFileName(filePath)?.Replace(".zip", "").Replace(".ZIP", "").Replace(".Zip", "");

			if (string.IsNullOrWhiteSpace(templateName))
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtTemplatenameNichtgefunden"));
				return;
			}

			if (templateName.ToLower().Contains("gfx"))
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtTemplatenameGfx"));
				return;
			}

			// Names are compared exactly, so a name that differs only in case is accepted.
			if (_templates.Any(t => t.Name == templateName))
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtTemplateNameVergeben"));
				return;
			}

			// The search covers all subfolders; the import requires exactly one index.html in the
			// whole archive, and its folder is the base for stylesheet paths.
			var files = Directory.GetFiles(tempDirectory, "index.html", SearchOption.AllDirectories);

			if (files.Length == 0)
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtTemplateIndexHtml"));
				return;
			}
			
			if (files.Length > 1)
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtTemplateIndexHtmlMultiple"));
				return;
			}

			var file = files[0];
			var path = Path.GetDirectoryName(file);
			
			var htmlOrg = File.ReadAllText(file);
			var html = Inline(htmlOrg, path);
			
			if (html == null)
				return;

			try
			{
				SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
				SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
				SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtTemplateImport"));
			}
			catch (Exception exc)
			{
				Log.Verbose(exc);
			}

			try
			{
				// Pictures are taken only from a gfx folder directly under the template-name
				// folder.
				if (Directory.Exists(Path.Combine(tempDirectory, templateName, "gfx")))
				{
					var pictureFiles = Directory.GetFiles(Path.Combine(tempDirectory, templateName, "gfx"), "*.*", SearchOption.AllDirectories);

					if (pictureFiles.Length > 0)
					{
						var uploadTasks = new List<MediaUploadTask>();
						var artikel = new Artikel();

						foreach (var pictureFile in pictureFiles)
						{
							var bild = new ArtikelBild();
							// The stored description is the path from the first gfx onward with
							// forward slashes, for example ...\Shop\gfx\img\a.png becomes
							// gfx/img/a.png, which is the text later replaced in the HTML.
							bild.Beschreibung = pictureFile.Substring(pictureFile.IndexOf("gfx")).Replace("\\", "/");
							bild.Image = File.ReadAllBytes(pictureFile);

							artikel.ArtikelBilder.Add(bild);
						}

						foreach (var b in artikel.ArtikelBilder)
							uploadTasks.Add(new ArtikelBildUploadTask(b, "Template", PictureFileSize.Undefined));

						// The tasks are linked into one chain and queued; the loop then spins
						// until that chain reports Finished.
						var mediaUploadTask = LinkedUploadTask.LinkNodes(uploadTasks);
						UploadManager.Addd(mediaUploadTask);

						do { } while (!((LinkedUploadTask)mediaUploadTask).Finished);

						// Each uploaded picture's relative path in the HTML is replaced by its
						// URL.
						foreach (var b in artikel.ArtikelBilder)
							html = html.Replace(b.Beschreibung, b.Url);
					}
				}
			}
			catch (Exception exc)
			{
				// Upload errors are only logged, and the template is still saved with whatever
				// paths were not replaced.
				Log.Warning(exc);
			}

			// Only the contents of the temp folder are removed; the folder itself stays.
			var directoryInfo = new DirectoryInfo(tempDirectory);

			foreach (var f in directoryInfo.GetFiles())
				f.Delete();

			foreach (var d in directoryInfo.GetDirectories())
				d.Delete(true);

			var template = new Common.Exchange.Template();
			template.Name = templateName;
			template.Code = html;
			// The imported template becomes active only when no template is active yet.
			template.Active = _templates.FindAll(t => t.Active).Count == 0;

			UnicornModel.Save(_shop.UnicornShop, template);
			
			Thread.Sleep(5000);
			
			ExceptionUtils.DoCatched(delegate
			{
				SplashScreenManager.CloseForm(false);
			}, false, Log.LogLevel.Warning);

			_templates.Clear();
			_templates = UnicornModel.GetTemplates(_shop.UnicornShop);

			FillTemplateGrid();
		}

		/// <summary>
		/// Rebuilds dataGridView1 from _templates; the cell order must match the column order,
		/// because the click handler picks the action by column index.
		/// </summary>
		private void FillTemplateGrid()
		{
			if (_templates == null)
				return;

			dataGridView1.Rows.Clear();

			foreach (var template in _templates)
				dataGridView1.Rows.Add(template.Active, template.Name, LanguageModel.GetText("txtVorschau"), LanguageModel.GetText("txtExport"), LanguageModel.GetText("txtLöschen"));

			dataGridView1.ClearSelection();
			dataGridView1.CurrentCell = null;
			dataGridView1.Refresh();
		}

		private void FillTemplateVarGrid()
		{
			if (_templateVars == null)
				return;

			dataGridView2.Rows.Clear();

			foreach (var templateVar in _templateVars)
				dataGridView2.Rows.Add(templateVar.Variable, templateVar.Wert, LanguageModel.GetText("txtLöschen"));

			dataGridView2.ClearSelection();
			dataGridView2.CurrentCell = null;
		}

		/// <summary>
		/// Saves the new active flag for a template that has HTML code, and on activation first
		/// deactivates every other active one. Article updates are then rescheduled. A template
		/// without code is not saved, and the reload at the end discards the flag flipped by the
		/// caller, so its checkbox returns to the stored state.
		/// </summary>
		private void SetActiveTemplate(Common.Exchange.Template template, bool value)
		{
			if (TextUtils.HasContent(template.Code, false))
			{
				try
				{
					SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
					SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
					SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtTemplateCheck"));
				}
				catch (Exception exc)
				{
					Log.Verbose(exc);
				}

				if (value)
				{
					// The clicked template (its flag already set) is left out: the saves run unordered on worker
					// threads, so clearing it here could land after it is saved as active just below.
					foreach (var t in _templates.FindAll(t => t.Active && t != template))
					{
						t.Active = false;
						UnicornModel.Save(_shop.UnicornShop, t);
					}
				}

				template.Active = value;
				UnicornModel.Save(_shop.UnicornShop, template);

				try
				{
					DatabaseConnector.DoWith((unicorn) =>
					{
						// Reschedules the shop's articles for update, with errors only logged.
						UArtikel.ReSchedule(unicorn, _shop.UnicornShop, ActionValue.UPDATE, "FormTemplate.SetActiveTemplate");
					}, new UnicornLogin());
				}
				catch (Exception exc)
				{
					Log.Warning(exc);
				}

				Thread.Sleep(750);

				ExceptionUtils.DoCatched(delegate
				{
					SplashScreenManager.CloseForm(false);
				}, false, Log.LogLevel.Warning);
			}
			else
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtCouldntActivateTemplateWithoutHTML"), template.Name);

			_templates = UnicornModel.GetTemplates(_shop.UnicornShop);
			FillTemplateGrid();
		}

		/// <summary>
		/// Writes the template's HTML as index.html in a folder named after the template, inside a
		/// second folder of that name, and zips the outer one. Import can then take the template
		/// name from the folder. Only the HTML is written; no pictures are included.
		/// </summary>
		private void ExportTemplate(Common.Exchange.Template template)
		{
			var tempDirectory = GetTemporaryDirectory();
			var fullTempDirectory = Path.Combine(tempDirectory, template.Name);
			var fullTempSubDirectory = Path.Combine(fullTempDirectory, template.Name);

			var fullTempSubDirectoryHtmlPath = Path.Combine(fullTempSubDirectory, "index.html");

			Directory.CreateDirectory(fullTempSubDirectory);

			File.WriteAllText(fullTempSubDirectoryHtmlPath, template.Code);

			var saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "Template Zip File (*.zip)|*.zip";
			saveFileDialog.Title = LanguageModel.GetText("txtSaveTemplate");
			saveFileDialog.FileName = template.Name;

			if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName != "")
				Zip.ZipIt(saveFileDialog.FileName, null, fullTempDirectory);

			DirectoryInfo disTempDirectoryInfo = new DirectoryInfo(tempDirectory);

			// The temp contents are cleared whether or not the user saved the zip.
			foreach (FileInfo t in disTempDirectoryInfo.GetFiles()) t.Delete();
			foreach (DirectoryInfo d in disTempDirectoryInfo.GetDirectories())
				d.Delete(true);
		}

		private void DeleteTemplate(Common.Exchange.Template template)
		{
			// Nothing happens unless the user confirms; deleting an active template only shows a
			// warning and then proceeds.
			if (MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("txtLöschen"), LanguageModel.GetText("txtAbbrechen"), LanguageModel.GetText("txtDeleteTemplate"), string.Format(LanguageModel.GetText("txtAskDeletingTemplate"), template.Name)) == DialogResult.OK)
			{
				if (template.Active)
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtAchtungTemplateLöschen"));

				try
				{
					SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
					SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
					SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtTemplateDeleting"));
				}
				catch (Exception exc)
				{
					Log.Verbose(exc);
				}

				UnicornModel.Delete(_shop.UnicornShop, template);

				Thread.Sleep(5000);

				ExceptionUtils.DoCatched(delegate
				{
					SplashScreenManager.CloseForm(false);
				}, false, Log.LogLevel.Warning);

				_templates.Clear();
				_templates = UnicornModel.GetTemplates(_shop.UnicornShop);

				FillTemplateGrid();
			}
		}

		private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// The template is found by the name in column 1; rows are compared by exact name.
			var template = _templates.Find(t => t.Name == dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString());

			if (_templates == null)
				return;

			// Columns are 0 active checkbox, 2 preview, 3 export, 4 delete; clicks on column 1 do
			// nothing.
			if (e.ColumnIndex == 0)
            {
				template.Active = !template.Active;
				SetActiveTemplate(template, template.Active);
			}

			if (e.ColumnIndex == 2)
            {
				// Variables are reread before the preview so it uses the stored placeholders.
				_templateVars = UnicornModel.GetTemplateVars(_shop.UnicornShop);

				var uniCFormTemplateVorschau = new FormTemplateVorschau(template.Code, template.Name, _templateVars);
				uniCFormTemplateVorschau.ShowDialog();
			}

			if (e.ColumnIndex == 3)
				ExportTemplate(template);

			if (e.ColumnIndex == 4)
				DeleteTemplate(template);
		}

		private void dataGridView2_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 2)
			{
				try
				{
					SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
					SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
					SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtVariableLöschen"));
				}
				catch (Exception exc)
				{
					Log.Verbose(exc);
				}

				// The variable to delete is found by the key text in column 0 of the clicked row.
				var templateVar = _templateVars.Find(t => t.Variable == dataGridView2.Rows[e.RowIndex].Cells[0].Value.ToString());
				UnicornModel.Delete(_shop.UnicornShop, templateVar);

				Thread.Sleep(1500);

				ExceptionUtils.DoCatched(delegate
				{
					SplashScreenManager.CloseForm(false);
				}, false, Log.LogLevel.Warning);

				_templateVars = UnicornModel.GetTemplateVars(_shop.UnicornShop);

				FillTemplateVarGrid();
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Removes the $# and #$ markers shown around the key box, so typing $#Name#$ stores Name.
		/// Both key and value must then be non-blank, and Create returning false is reported as an
		/// existing placeholder. The boxes are cleared only on success.
		/// </summary>
		private void btnAddTemplateVar_Click(object sender, EventArgs e)
		{
			textBox1.Text = textBox1.Text.Replace("$#", "");
			textBox1.Text = textBox1.Text.Replace("#$", "");
			textBox2.Text = textBox2.Text.Replace("$#", "");
			textBox2.Text = textBox2.Text.Replace("#$", "");

			if (string.IsNullOrWhiteSpace(textBox1.Text))
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtEnterPlatzhalter"));
				return;
			}

			if (string.IsNullOrWhiteSpace(textBox2.Text))
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtEnterPlatzhalterTest"));
				return;
			}

			if (!UnicornModel.Create(_shop.UnicornShop, textBox1.Text, textBox2.Text))
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtPlatzhalterExistiertBereits"));
				return;
			}

			textBox1.Text = "";
			textBox2.Text = "";

			_templateVars = UnicornModel.GetTemplateVars(_shop.UnicornShop);

			FillTemplateVarGrid();
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			Import();
		}

		private void btnDefaultTemplates_Click(object sender, EventArgs e)
		{
			var formTemplateStandard = new FormTemplateStandard();
			formTemplateStandard.Show();
		}

		protected override void Dispose(bool disposing)
		{
			if ((disposing) && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Header and button texts set here are placeholders that InitializeLanguage overwrites
		/// after this call.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplate));
			this.dataGridView1 = new DataGridView();
			this.Aktiv = new DataGridViewCheckBoxColumn();
			this.TemplateName = new DataGridViewTextBoxColumn();
			this.Vorschau = new DataGridViewButtonColumn();
			this.Export = new DataGridViewButtonColumn();
			this.Löschen = new DataGridViewButtonColumn();
			this.label1 = new Label();
			this.dataGridView2 = new DataGridView();
			this.Key = new DataGridViewTextBoxColumn();
			this.Value = new DataGridViewTextBoxColumn();
			this.delete = new DataGridViewButtonColumn();
			this.textBox1 = new TextBox();
			this.textBox2 = new TextBox();
			this.label2 = new Label();
			this.label3 = new Label();
			this.btnAddTemplateVar = new DevExpress.XtraEditors.SimpleButton();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.btnImport = new DevExpress.XtraEditors.SimpleButton();
			this.btnDefaultTemplates = new DevExpress.XtraEditors.SimpleButton();
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToResizeColumns = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.dataGridView1.BackgroundColor = SystemColors.Window;
			this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.ColumnHeadersVisible = false;
			this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Aktiv,
            this.TemplateName,
            this.Vorschau,
            this.Export,
            this.Löschen});
			this.dataGridView1.Location = new Point(15, 12);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.ScrollBars = ScrollBars.Vertical;
			this.dataGridView1.Size = new Size(586, 127);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			// 
			// Aktiv
			// 
			this.Aktiv.HeaderText = "!! MISSING TRANSLATION !!";
			this.Aktiv.Name = "Aktiv";
			this.Aktiv.Width = 20;
			// 
			// TemplateName
			// 
			this.TemplateName.HeaderText = "!! MISSING TRANSLATION !!";
			this.TemplateName.Name = "TemplateName";
			this.TemplateName.ReadOnly = true;
			this.TemplateName.Width = 317;
			// 
			// Vorschau
			// 
			this.Vorschau.HeaderText = "!! MISSING TRANSLATION !!";
			this.Vorschau.Name = "Vorschau";
			this.Vorschau.Width = 82;
			// 
			// Export
			// 
			this.Export.HeaderText = "!! MISSING TRANSLATION !!";
			this.Export.Name = "Export";
			this.Export.Width = 82;
			// 
			// Löschen
			// 
			this.Löschen.HeaderText = "!! MISSING TRANSLATION !!";
			this.Löschen.Name = "Löschen";
			this.Löschen.Width = 82;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 177);
			this.label1.Name = "label1";
			this.label1.Size = new Size(144, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "!! MISSING TRANSLATION !!";
			// 
			// dataGridView2
			// 
			this.dataGridView2.AllowUserToAddRows = false;
			this.dataGridView2.AllowUserToDeleteRows = false;
			this.dataGridView2.AllowUserToResizeColumns = false;
			this.dataGridView2.AllowUserToResizeRows = false;
			this.dataGridView2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.dataGridView2.BackgroundColor = SystemColors.Window;
			this.dataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView2.ColumnHeadersVisible = false;
			this.dataGridView2.Columns.AddRange(new DataGridViewColumn[] {
            this.Key,
            this.Value,
            this.delete});
			this.dataGridView2.Location = new Point(15, 219);
			this.dataGridView2.Name = "dataGridView2";
			this.dataGridView2.RowHeadersVisible = false;
			this.dataGridView2.ScrollBars = ScrollBars.Vertical;
			this.dataGridView2.Size = new Size(586, 138);
			this.dataGridView2.TabIndex = 6;
			this.dataGridView2.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView2_CellContentClick);
			// 
			// Key
			// 
			this.Key.HeaderText = "!! MISSING TRANSLATION !!";
			this.Key.Name = "Key";
			this.Key.ReadOnly = true;
			this.Key.Width = 197;
			// 
			// Value
			// 
			this.Value.HeaderText = "!! MISSING TRANSLATION !!";
			this.Value.Name = "Value";
			this.Value.ReadOnly = true;
			this.Value.Width = 270;
			// 
			// delete
			// 
			this.delete.HeaderText = "!! MISSING TRANSLATION !!";
			this.delete.Name = "delete";
			this.delete.Width = 115;
			// 
			// textBox1
			// 
			this.textBox1.Location = new Point(31, 193);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(156, 21);
			this.textBox1.TabIndex = 7;
			// 
			// textBox2
			// 
			this.textBox2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.textBox2.Location = new Point(213, 193);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new Size(307, 21);
			this.textBox2.TabIndex = 8;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 196);
			this.label2.Name = "label2";
			this.label2.Size = new Size(21, 13);
			this.label2.TabIndex = 10;
			this.label2.Text = "$#";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(190, 196);
			this.label3.Name = "label3";
			this.label3.Size = new Size(21, 13);
			this.label3.TabIndex = 11;
			this.label3.Text = "#$";
			// 
			// btnAddTemplateVar
			// 
			this.btnAddTemplateVar.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnAddTemplateVar.Location = new Point(526, 191);
			this.btnAddTemplateVar.LookAndFeel.SkinName = "Office 2013 Light Gray";
			this.btnAddTemplateVar.Name = "btnAddTemplateVar";
			this.btnAddTemplateVar.Size = new Size(75, 23);
			this.btnAddTemplateVar.TabIndex = 13;
			this.btnAddTemplateVar.Text = "!! MISSING TRANSLATION !!";
			this.btnAddTemplateVar.Click += new EventHandler(this.btnAddTemplateVar_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnOk.Location = new Point(526, 363);
			this.btnOk.LookAndFeel.SkinName = "Office 2013 Light Gray";
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 14;
			this.btnOk.Text = "!! MISSING TRANSLATION !!";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnImport
			// 
			this.btnImport.Location = new Point(15, 146);
			this.btnImport.LookAndFeel.SkinName = "Office 2013 Light Gray";
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new Size(75, 23);
			this.btnImport.TabIndex = 15;
			this.btnImport.Text = "!! MISSING TRANSLATION !!";
			this.btnImport.Click += new EventHandler(this.btnImport_Click);
			// 
			// btnDefaultTemplates
			// 
			this.btnDefaultTemplates.Location = new Point(96, 146);
			this.btnDefaultTemplates.LookAndFeel.SkinName = "Office 2013 Light Gray";
			this.btnDefaultTemplates.Name = "btnDefaultTemplates";
			this.btnDefaultTemplates.Size = new Size(111, 23);
			this.btnDefaultTemplates.TabIndex = 16;
			this.btnDefaultTemplates.Text = "!! MISSING TRANSLATION !!";
			this.btnDefaultTemplates.Click += new EventHandler(this.btnDefaultTemplates_Click);
			// 
			// FormTemplate
			// 
			this.Appearance.BackColor = SystemColors.Window;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(613, 393);
			this.Controls.Add(this.btnDefaultTemplates);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnAddTemplateVar);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.dataGridView2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dataGridView1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
			this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
			this.Name = "FormTemplate";
			this.Text = "!! MISSING TRANSLATION !!";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
