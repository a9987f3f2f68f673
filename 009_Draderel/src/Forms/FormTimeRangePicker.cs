/*
 * Lets the user mark, for each day, the time ranges in which one shop's task of a given TaskType
 * runs, and stores them in the matching time span list of the shop's settings. The constructor
 * builds the controls and texts, then LoadSettings puts the stored list into the TimeFrame grid.
 * Ok calls SafeSettings, which checks each day's marked time against a minimum share before
 * writing the grid's list back and saving the shop. Export writes the grid's list as JSON to a
 * .u2lz file, and Import reads such a file back into the grid without saving it until Ok.
 */
using DevExpress.XtraEditors;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Draderel.Properties;
using Newtonsoft.Json;

namespace Draderel.Forms
{
    public partial class FormTimeRangePicker : FormPopupTemplate
    {
        /// <summary>
        /// Minimum share of a day, in percent, that every day must cover: 10 gives 144 minutes, and
        /// the Errors type lowers it to 2, which rounds to 29 minutes.
        /// </summary>
        private int MINIMUM_PERCENT_PER_DAY = 10;
        private readonly Shop _shop;
        private readonly TaskType _type;

        public FormTimeRangePicker(Shop shop, TaskType type)
        {
            _shop = shop;
            _type = type;

            if (type == TaskType.Errors)
            {
                MINIMUM_PERCENT_PER_DAY = 2;
            }

            // If building the controls or texts throws, the user is told and Close is attempted,
            // yet LoadSettings below still runs.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")), false);
                ExceptionUtils.DoCatched(Close);
            }

            LoadSettings();
        }

        /// <summary>
        /// Fills the description template with the market name, the shop name and a label for the
        /// task. The default branch covers New, Old and any other type, while Errors uses fixed
        /// text.
        /// </summary>
        private void InitializeLanguage()
        {
            lblRunTime.Text = LanguageModel.GetText("txtChooseRunTime");

            string what;
            switch (_type)
            {
                case TaskType.Orders:
                    what = LanguageModel.GetText("txtOrders2");
                    break;

                case TaskType.Stocks:
                    what = LanguageModel.GetText("txtStocks");
                    break;

                case TaskType.Errors:
                    what = "Fehlermeldungen vom Marktplatz\r\nin die Wawi";
                    break;

                default:
                    what = LanguageModel.GetText("txtArticleAndCategories");
                    break;
            }

            lblRunTimeDescription.Text = string.Format(LanguageModel.GetText("txtRunTimeDescription"), _shop.Market.Name, _shop.Name, what);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (SafeSettings())
            {
                Close();
            }
        }

        /// <summary>
        /// Maps each TaskType to its own settings list. SafeSettings repeats the same mapping, so a
        /// new type has to be added in both places, or this switch throws.
        /// </summary>
        private void LoadSettings()
        {
            switch (_type)
            {
                case TaskType.Orders:
                    timeFrame.TimeFrames = _shop.Settings.OrderTimeSpans;
                    break;

                case TaskType.Stocks:
                    timeFrame.TimeFrames = _shop.Settings.QuickTimeSpans;
                    break;

                case TaskType.New:
                    timeFrame.TimeFrames = _shop.Settings.AddOnlyTimeSpans;
                    break;

                case TaskType.Old:
                    timeFrame.TimeFrames = _shop.Settings.LazyTimeSpans;
                    break;

                case TaskType.Errors:
                    timeFrame.TimeFrames = _shop.Settings.ErrorTimeSpans;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private bool SafeSettings()
        {
            try
            {
                // 1440 minutes per day times the percentage, e.g. 1440 * 0.10 = 144.
                // Convert.ToInt32 rounds, so 2% (28.8) becomes 29.
                int minimumMinutes = Convert.ToInt32((60d * 24) * (MINIMUM_PERCENT_PER_DAY / 100d));
                // Each entry is one day, holding a list of [from, to] pairs.
                foreach (var daysForType in timeFrame.TimeFrames)
                {
                    // A day with no ranges keeps 0 minutes and so fails the minimum check.
                    int minutesForDay = 0;
                    foreach (var range in daysForType)
                    {
                        DateTime fromTime = TimeUtils.GetDateTimeFromTimeSpan(range[0]);
                        DateTime toTime = TimeUtils.GetDateTimeFromTimeSpan(range[1]);
                        TimeSpan timespan = toTime.Subtract(fromTime);

                        // Only the hours and minutes of the difference are counted, e.g. 08:00 to
                        // 10:30 adds 150.
                        minutesForDay += timespan.Hours * 60;
                        minutesForDay += timespan.Minutes;
                        // A range whose start and end give a zero difference, such as 00:00 to
                        // 00:00, counts as the whole day, but only while the running total is
                        // still zero.
                        if (minutesForDay == 0)
                        {
                            minutesForDay = 1440;   // 00:00 = 24:00
                        }
                    }

                    if (minutesForDay < minimumMinutes)
                    {
                        TimeSpan ts = TimeSpan.FromMinutes(minimumMinutes);
                        MessageBoxUnicorn.Show($"Es müssen mindestens {MINIMUM_PERCENT_PER_DAY}% ({ts.Hours:D2}h:{ts.Minutes:D2}m) jeden Tag für den Abgleich genutzt werden!");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // Reached once the check has passed. The grid's list replaces the setting for this
            // type, then the shop is saved and the user is told.
            switch (_type)
            {
                case TaskType.Orders:
                    _shop.Settings.OrderTimeSpans = timeFrame.TimeFrames;
                    break;

                case TaskType.Stocks:
                    _shop.Settings.QuickTimeSpans = timeFrame.TimeFrames;
                    break;

                case TaskType.New:
                    _shop.Settings.AddOnlyTimeSpans = timeFrame.TimeFrames;
                    break;

                case TaskType.Old:
                    _shop.Settings.LazyTimeSpans = timeFrame.TimeFrames;
                    break;

                case TaskType.Errors:
                    _shop.Settings.ErrorTimeSpans = timeFrame.TimeFrames;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            DataModel.SaveShop(_shop);
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtSettingsSuccessfullySaved"));
            return true;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string type;
            switch (_type)
            {
                case TaskType.Orders:
                    type = "Bestellungen";
                    break;

                case TaskType.Stocks:
                    type = "Bestände";
                    break;

                case TaskType.New:
                    type = "Artikel und Kategorien hinzufügen";
                    break;

                case TaskType.Old:
                    type = "Artikel und Kategorien ändern";
                    break;

                case TaskType.Errors:
                    type = "Fehlermeldungen an Wawi weiterleiten";
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The suggested file name combines the German type label with the marketplace name and
            // the shop name.
            SaveFileDialog sfd = new SaveFileDialog()
            {
                Filter = "Laufzeiten|*.u2lz",
                Title = "unicorn 2 Laufzeiten exportieren",
                FileName = $"unicorn 2 Laufzeiten für {type}, {_shop.Market.MarketplaceName} - {_shop.Name}"
            };

            if (sfd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string fileName = sfd.FileName;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            try
            {
                // The file holds the grid's day lists serialized by Json.NET. A write failure is
                // only logged.
                string json = JsonConvert.SerializeObject(timeFrame.TimeFrames);
                File.WriteAllText(fileName, json);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog sfd = new OpenFileDialog()
            {
                Filter = "Laufzeiten|*.u2lz",
                Title = "unicorn 2 Laufzeiten importieren"
            };

            if (sfd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(sfd.FileName))
            {
                return;
            }

            try
            {
                // The grid is cleared before the file is read. The parsed list replaces TimeFrames
                // and both the grid and the form are redrawn, while the shop settings change only
                // when Ok is pressed.
                timeFrame.ClearAllCells();
                string s = File.ReadAllText(sfd.FileName, Encoding.Default);
                timeFrame.TimeFrames = JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Collections.Generic.List<TimeSpan[]>>>(s);
                timeFrame.Refresh();
                Refresh();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }
    }
}
