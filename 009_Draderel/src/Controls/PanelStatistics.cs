/*
 * Shows three line charts of a shop's orders over a chosen period: the total per timestamp, the
 * number of orders and the average order value. ShowStatistics takes the orders, keeps the date
 * and total of each dated one, and calls FillChart. The combo box calls FillChart again whenever
 * its selection changes. FillChart runs FilterBestellungen, which sorts the copies and keeps those
 * from the chosen start date on, then Aufbereiten, which groups them into the three point lists,
 * and finally rebuilds each chart control from scratch. The chart fields are replaced on every
 * FillChart call, so other code must read them from the fields each time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls
{
    public class PanelStatistics : UserControl
    {
        /// <summary>
        /// Copies holding only the date and total of each order from the last ShowStatistics call;
        /// each filter pass sorts them by date in place.
        /// </summary>
        private List<Bestellung> originalBestellungen;
        /// <summary>
        /// Subset of originalBestellungen whose date is at or after the start of the selected
        /// period; each FilterBestellungen call rebuilds it.
        /// </summary>
        private List<Bestellung> filteredBestellungen;
        /// <summary>
        /// Sum of totals per timestamp, feeding chartOrderPriceSum.
        /// </summary>
        private List<AufbereiteteBestellung> listDataSource;
        /// <summary>
        /// Order count per timestamp, feeding chartOrderCount.
        /// </summary>
        private List<AufbereiteteAnzahl> listDataSource2; 
        /// <summary>
        /// Average total per timestamp (sum divided by count), feeding chartOrderPriceMedian.
        /// </summary>
        private List<AufbereiteteBestellung> listDataSource3;

        private IContainer components;
        private DevExpress.XtraEditors.ComboBoxEdit cbeShopStatistics;
        private System.Windows.Forms.Label lblShowStatistics;
        /// <summary>
        /// Every FillChart call disposes these three charts and puts new instances in their place,
        /// keeping only size, location and parent.
        /// </summary>
        private DevExpress.XtraCharts.ChartControl chartOrderPriceMedian;
        private DevExpress.XtraCharts.ChartControl chartOrderPriceSum;
        private DevExpress.XtraCharts.ChartControl chartOrderCount;
        /// <summary>
        /// Each label's caption matches the chart placed below it, not its own name: lblOrderSum at
        /// y 30 sits over chartOrderCount and shows the count caption, and lblOrderCount at y 208
        /// sits over chartOrderPriceSum and shows the sum caption.
        /// </summary>
        private System.Windows.Forms.Label lblOrderSum;
        private System.Windows.Forms.Label lblOrderCount;
        private System.Windows.Forms.Label lblOrderAverage;

        public PanelStatistics()
        {
            // If designer setup or captions fail, the warning is logged, a message is shown inside
            // DoCatched and the application is asked to exit; construction still goes on to create
            // the lists below.
            try
            {
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); });
                Application.Exit();
            }
            // The lists start empty, so a selection change before any data arrives still runs
            // FillChart and draws only zero points.
            this.listDataSource = new List<AufbereiteteBestellung>();
            this.listDataSource2 = new List<AufbereiteteAnzahl>();
            this.listDataSource3 = new List<AufbereiteteBestellung>();
            this.originalBestellungen = new List<Bestellung>();
            this.filteredBestellungen = new List<Bestellung>();
        }

        /// <summary>
        /// Resets the combo to the year option and refills its three items in this order.
        /// FilterBestellungen and FillChart compare the combo text against these same texts, so
        /// they must stay identical.
        /// </summary>
        private void InitializeLanguage()
        {
            this.cbeShopStatistics.EditValue = LanguageModel.GetText("txtFromLastYear");
            this.cbeShopStatistics.Properties.Items.Clear();
            this.cbeShopStatistics.Properties.Items.AddRange(new object[]
            {
                LanguageModel.GetText("txtFromLastYear"),
                LanguageModel.GetText("txtFromLastMonth"),
                LanguageModel.GetText("txtFromLastWeek")
            });
            this.lblShowStatistics.Text = LanguageModel.GetText("txtShowOrders");
            this.lblOrderSum.Text = LanguageModel.GetText("txtStatisticOrderCount");
            this.lblOrderCount.Text = LanguageModel.GetText("txtStatisticOrderSum");
            this.lblOrderAverage.Text = LanguageModel.GetText("txtStatisticOrderAverage");
        }

        /// <summary>
        /// A null argument throws, and orders without a date are dropped. Only Bestelldatum and
        /// Gesamtkosten are copied into new Bestellung objects, so later sorting works on this list
        /// and leaves the caller's collection in its order.
        /// </summary>
        public void ShowStatistics(IEnumerable<Bestellung> bestellungen)
        {
            if (bestellungen == null)
                throw new ArgumentException();

            this.originalBestellungen = bestellungen.Where(b => b.Bestelldatum != null).Select(b => new Bestellung
            {
                Bestelldatum = b.Bestelldatum,
                Gesamtkosten = b.Gesamtkosten
            }).ToList();
            this.FillChart();
        }

        private void FilterBestellungen()
        {
            if (this.originalBestellungen == null)
                throw new ArgumentException();

            // Sorts the stored copies in place by date, so the filtered list and the grouped lists
            // built from it come out in date order.
            this.originalBestellungen.Sort((x, y) => Nullable.Compare(x.Bestelldatum, y.Bestelldatum));

            DateTime startDatum;

            // The start date keeps the current time of day: at 14:00, an order stamped 13:00
            // exactly one week ago falls outside the week range. Empty text counts as the month
            // range, and any other unknown text throws.
            if (this.cbeShopStatistics.Text == LanguageModel.GetText("txtFromLastYear"))
                startDatum = DateTime.Now.AddYears(-1);
            else if (string.IsNullOrEmpty(this.cbeShopStatistics.Text) || this.cbeShopStatistics.Text == LanguageModel.GetText("txtFromLastMonth"))
                startDatum = DateTime.Now.AddMonths(-1);
            else if (this.cbeShopStatistics.Text == LanguageModel.GetText("txtFromLastWeek"))
                startDatum = DateTime.Now.AddDays(-7);
            else
                throw new ArgumentException();

            this.filteredBestellungen = this.originalBestellungen.Where(b => (b.Bestelldatum >= startDatum)).ToList();
        }

        /// <summary>
        /// Groups filtered orders by their full DateTime, time of day included, so two orders on
        /// one day at different times give two points. Example: three orders with one exact
        /// timestamp and totals 10, 20 and 30 give sum 60, count 3 and average 20. Groups are never
        /// empty, so the division never sees a zero count.
        /// </summary>
        private void Aufbereiten()
        {
            this.listDataSource = this.filteredBestellungen.Where(b => b.Bestelldatum != null).GroupBy(b => b.Bestelldatum.Value).Select(g => new AufbereiteteBestellung(g.Key, g.Sum(x => x.Gesamtkosten))).ToList();

            this.listDataSource2 = this.filteredBestellungen.Where(b => b.Bestelldatum != null).GroupBy(b => b.Bestelldatum.Value).Select(g => new AufbereiteteAnzahl(g.Key, g.Count())).ToList();

            this.listDataSource3 = this.filteredBestellungen.Where(b => b.Bestelldatum != null).GroupBy(b => b.Bestelldatum.Value).Select(g => new AufbereiteteBestellung(g.Key, g.Sum(x => x.Gesamtkosten) / g.Count())).ToList();
        }

        /// <summary>
        /// Returns early once the current sum chart is disposed. FilterBestellungen must run before
        /// Aufbereiten, which reads filteredBestellungen. Each of the three regions repeats the
        /// same steps for one chart and one point list.
        /// </summary>
        private void FillChart()
        {
            if (this.chartOrderPriceSum.IsDisposed)
                return;

            this.FilterBestellungen();
            this.Aufbereiten();

            #region [ chartOrderPriceSum ]
            // Size, location and parent are captured before the old chart is disposed, so the
            // replacement takes its place. The new control starts with crosshair labels off and
            // turns them on after setup.
            this.chartOrderPriceSum.Series.Clear();
            var size = this.chartOrderPriceSum.Size;
            var location = this.chartOrderPriceSum.Location;
            var parent = this.chartOrderPriceSum.Parent;
            this.chartOrderPriceSum.Dispose();

            this.chartOrderPriceSum = new DevExpress.XtraCharts.ChartControl();
            this.chartOrderPriceSum.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartOrderPriceSum.CrosshairOptions.ShowCrosshairLabels = false;

            DevExpress.XtraCharts.Series chartOrderPriceSumSeries = new DevExpress.XtraCharts.Series(LanguageModel.GetText("txtStatisticOrderSum"), DevExpress.XtraCharts.ViewType.Line);
            chartOrderPriceSumSeries.View.Color = System.Drawing.Color.Orange;
            // Records which month numbers and day-of-month numbers already have points; the gap
            // filling below compares only these numbers, not full dates.
            List<int> datesMonth = new List<int>();
            List<int> datesDay = new List<int>();

            foreach (AufbereiteteBestellung data in this.listDataSource)
            {
                if (!datesMonth.Contains(data.Datum.Month))
                    datesMonth.Add(data.Datum.Month);
                if (!datesDay.Contains(data.Datum.Day))
                    datesDay.Add(data.Datum.Day);
                chartOrderPriceSumSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(data.Datum, (double)data.Wert));
            }

            // Adds a zero point at midnight for each slot of the period whose month number (year
            // range) or day number (month and week ranges) has no data. The year loop visits 13
            // dates, from 12 months ago to today, so with data in June neither of the two June
            // slots gets a zero. Day matching ignores the month: with an order on 3 May and a
            // range from 10 May to 10 June, 3 June also gets no zero point.
            if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastYear")))
            {
                for (DateTime iterator = DateTime.Now.AddMonths(-12); iterator.Date <= DateTime.Now; iterator = iterator.AddMonths(1))
                {
                    if (!datesMonth.Contains(iterator.Month))
                        chartOrderPriceSumSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }
            else if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastMonth")) || String.IsNullOrEmpty(this.cbeShopStatistics.Text))
            {
                // Empty text counts as the month range, as in FilterBestellungen. This loop covers
                // 32 dates, from 31 days ago through today, while the filter window is one
                // calendar month.
                for (DateTime iterator = DateTime.Now.AddDays(-31); iterator.Date <= DateTime.Now; iterator = iterator.AddDays(1))
                {
                    if (!datesDay.Contains(iterator.Day))
                        chartOrderPriceSumSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }
            else if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastWeek")))
            {
                // Covers 8 dates, from 7 days ago through today.
                for (DateTime iterator = DateTime.Now.AddDays(-7); iterator.Date <= DateTime.Now; iterator = iterator.AddDays(1))
                {
                    if (!datesDay.Contains(iterator.Day))
                        chartOrderPriceSumSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }

            // Setting the old parent adds the new chart to the same control collection. Any
            // exception in this block is discarded, and the next chart is still built.
            try
            {
                this.chartOrderPriceSum.Series.Add(chartOrderPriceSumSeries);
                this.chartOrderPriceSum.Parent = parent;
                this.chartOrderPriceSum.Location = new System.Drawing.Point(location.X, location.Y);
                this.chartOrderPriceSum.Size = new System.Drawing.Size(size.Width, size.Height);
                this.chartOrderPriceSum.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
                this.chartOrderPriceSum.CrosshairOptions.ShowCrosshairLabels = true;
            }
            catch { }
            #endregion

            #region [ chartOrderCount ]
            // Same steps as the sum chart, with the order counts from listDataSource2 as point
            // values.
            this.chartOrderCount.Series.Clear();
            size = this.chartOrderCount.Size;
            location = this.chartOrderCount.Location;
            parent = this.chartOrderCount.Parent;
            this.chartOrderCount.Dispose();

            this.chartOrderCount = new DevExpress.XtraCharts.ChartControl();
            this.chartOrderCount.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartOrderCount.CrosshairOptions.ShowCrosshairLabels = false;

            DevExpress.XtraCharts.Series chartOrderCountSeries = new DevExpress.XtraCharts.Series(LanguageModel.GetText("txtStatisticOrderCount"), DevExpress.XtraCharts.ViewType.Line);
            chartOrderCountSeries.View.Color = System.Drawing.Color.Orange;
            List<int> datesMonth2 = new List<int>();
            List<int> datesDay2 = new List<int>();
            foreach (AufbereiteteAnzahl data in this.listDataSource2)
            {
                if (!datesMonth2.Contains(data.Datum.Month))
                    datesMonth2.Add(data.Datum.Month);
                if (!datesDay2.Contains(data.Datum.Day))
                    datesDay2.Add(data.Datum.Day);
                chartOrderCountSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(data.Datum, data.Anzahl));
            }

            if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastYear")))
            {
                for (DateTime iterator = DateTime.Now.AddMonths(-12); iterator.Date <= DateTime.Now; iterator = iterator.AddMonths(1))
                {
                    if (!datesMonth2.Contains(iterator.Month))
                        chartOrderCountSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }
            else if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastMonth")) || String.IsNullOrEmpty(this.cbeShopStatistics.Text))
            {
                for (DateTime iterator = DateTime.Now.AddDays(-31); iterator.Date <= DateTime.Now; iterator = iterator.AddDays(1))
                {
                    if (!datesDay2.Contains(iterator.Day))
                        chartOrderCountSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }
            else if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastWeek")))
            {
                for (DateTime iterator = DateTime.Now.AddDays(-7); iterator.Date <= DateTime.Now; iterator = iterator.AddDays(1))
                {
                    if (!datesDay2.Contains(iterator.Day))
                        chartOrderCountSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }
            try
            {
                this.chartOrderCount.Series.Add(chartOrderCountSeries);
                this.chartOrderCount.Parent = parent;
                this.chartOrderCount.Location = new System.Drawing.Point(location.X, location.Y);
                this.chartOrderCount.Size = new System.Drawing.Size(size.Width, size.Height);
                this.chartOrderCount.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
                this.chartOrderCount.CrosshairOptions.ShowCrosshairLabels = true;
            }
            catch { }
            #endregion

            #region [ chartOrderPriceMedian ]
            // Same steps again, with the average per timestamp from listDataSource3.
            this.chartOrderPriceMedian.Series.Clear();
            size = this.chartOrderPriceMedian.Size;
            location = this.chartOrderPriceMedian.Location;
            parent = this.chartOrderPriceMedian.Parent;
            this.chartOrderPriceMedian.Dispose();

            this.chartOrderPriceMedian = new DevExpress.XtraCharts.ChartControl();
            this.chartOrderPriceMedian.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartOrderPriceMedian.CrosshairOptions.ShowCrosshairLabels = false;

            DevExpress.XtraCharts.Series chartOrderPriceMedianSeries = new DevExpress.XtraCharts.Series(LanguageModel.GetText("txtStatisticOrderAverage"), DevExpress.XtraCharts.ViewType.Line);
            chartOrderPriceMedianSeries.View.Color = System.Drawing.Color.Orange;
            List<int> datesMonth3 = new List<int>();
            List<int> datesDay3 = new List<int>();
            foreach (AufbereiteteBestellung data in this.listDataSource3)
            {
                if (!datesMonth3.Contains(data.Datum.Month))
                    datesMonth3.Add(data.Datum.Month);
                if (!datesDay3.Contains(data.Datum.Day))
                    datesDay3.Add(data.Datum.Day);
                chartOrderPriceMedianSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(data.Datum, (double)data.Wert));
            }

            if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastYear")))
            {
                for (DateTime iterator = DateTime.Now.AddMonths(-12); iterator.Date <= DateTime.Now; iterator = iterator.AddMonths(1))
                {
                    if (!datesMonth3.Contains(iterator.Month))
                        chartOrderPriceMedianSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }
            else if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastMonth")) || String.IsNullOrEmpty(this.cbeShopStatistics.Text))
            {
                for (DateTime iterator = DateTime.Now.AddDays(-31); iterator.Date <= DateTime.Now; iterator = iterator.AddDays(1))
                {
                    if (!datesDay3.Contains(iterator.Day))
                        chartOrderPriceMedianSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }
            else if (this.cbeShopStatistics.Text.Equals(LanguageModel.GetText("txtFromLastWeek")))
            {
                for (DateTime iterator = DateTime.Now.AddDays(-7); iterator.Date <= DateTime.Now; iterator = iterator.AddDays(1))
                {
                    if (!datesDay3.Contains(iterator.Day))
                        chartOrderPriceMedianSeries.Points.Add(new DevExpress.XtraCharts.SeriesPoint(iterator.Date, 0d));
                }
            }
            try
            {
                this.chartOrderPriceMedian.Series.Add(chartOrderPriceMedianSeries);
                this.chartOrderPriceMedian.Parent = parent;
                this.chartOrderPriceMedian.Location = new System.Drawing.Point(location.X, location.Y);
                this.chartOrderPriceMedian.Size = new System.Drawing.Size(size.Width, size.Height);
                this.chartOrderPriceMedian.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
                this.chartOrderPriceMedian.CrosshairOptions.ShowCrosshairLabels = true;
            }
            catch { }
            #endregion
        }

        /// <summary>
        /// Rebuilds all charts for the newly chosen period from the stored copies. It does not take
        /// in new orders.
        /// </summary>
        private void cbeShopStatistics_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.FillChart();
        }

        /// <summary>
        /// Disposes the component container only when disposal comes from Dispose() and the
        /// container exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the combo at the top, then the count, sum and average charts stacked
        /// at y 49, 224 and 396, each with its caption label above. Only the average chart is also
        /// anchored to the bottom, so it alone grows in height with the panel. The combo hides its
        /// text editor, so its text can only be one of the three listed options. Its selection
        /// handler calls FillChart.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbeShopStatistics = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblShowStatistics = new System.Windows.Forms.Label();
            this.chartOrderPriceMedian = new DevExpress.XtraCharts.ChartControl();
            this.chartOrderPriceSum = new DevExpress.XtraCharts.ChartControl();
            this.chartOrderCount = new DevExpress.XtraCharts.ChartControl();
            this.lblOrderSum = new System.Windows.Forms.Label();
            this.lblOrderCount = new System.Windows.Forms.Label();
            this.lblOrderAverage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cbeShopStatistics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOrderPriceMedian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOrderPriceSum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOrderCount)).BeginInit();
            this.SuspendLayout();
            // 
            // cbeShopStatistics
            // 
            this.cbeShopStatistics.EditValue = LanguageModel.GetText("txtFromLastYear");
            this.cbeShopStatistics.Location = new System.Drawing.Point(106, 7);
            this.cbeShopStatistics.Name = "cbeShopStatistics";
            this.cbeShopStatistics.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeShopStatistics.Properties.DropDownRows = 3;
            this.cbeShopStatistics.Properties.Items.AddRange(new object[] {
                LanguageModel.GetText("txtFromLastYear"),
                LanguageModel.GetText("txtFromLastMonth"),
                LanguageModel.GetText("txtFromLastWeek")});
            this.cbeShopStatistics.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbeShopStatistics.Size = new System.Drawing.Size(147, 20);
            this.cbeShopStatistics.TabIndex = 9;
            this.cbeShopStatistics.SelectedIndexChanged += new System.EventHandler(this.cbeShopStatistics_SelectedIndexChanged);
            // 
            // lblShowStatistics
            // 
            this.lblShowStatistics.AutoSize = true;
            this.lblShowStatistics.Location = new System.Drawing.Point(3, 10);
            this.lblShowStatistics.Name = "lblShowStatistics";
            this.lblShowStatistics.Size = new System.Drawing.Size(0, 13);
            this.lblShowStatistics.TabIndex = 8;
            this.lblShowStatistics.Text = LanguageModel.GetText("txtShowOrders");
            // 
            // chartOrderPriceMedian
            // 
            this.chartOrderPriceMedian.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartOrderPriceMedian.Location = new System.Drawing.Point(7, 396);
            this.chartOrderPriceMedian.Name = "chartOrderPriceMedian";
            this.chartOrderPriceMedian.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            this.chartOrderPriceMedian.Size = new System.Drawing.Size(493, 140);
            this.chartOrderPriceMedian.TabIndex = 7;
            // 
            // chartOrderPriceSum
            // 
            this.chartOrderPriceSum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartOrderPriceSum.Location = new System.Drawing.Point(7, 224);
            this.chartOrderPriceSum.Name = "chartOrderPriceSum";
            this.chartOrderPriceSum.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            this.chartOrderPriceSum.Size = new System.Drawing.Size(493, 140);
            this.chartOrderPriceSum.TabIndex = 6;
            // 
            // chartOrderCount
            // 
            this.chartOrderCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartOrderCount.Location = new System.Drawing.Point(7, 49);
            this.chartOrderCount.Name = "chartOrderCount";
            this.chartOrderCount.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            this.chartOrderCount.Size = new System.Drawing.Size(493, 140);
            this.chartOrderCount.TabIndex = 5;
            // 
            // lblOrderSum
            // 
            this.lblOrderSum.AutoSize = true;
            this.lblOrderSum.Location = new System.Drawing.Point(7, 30);
            this.lblOrderSum.Name = "lblOrderSum";
            this.lblOrderSum.Size = new System.Drawing.Size(35, 13);
            this.lblOrderSum.TabIndex = 10;
            this.lblOrderSum.Text = LanguageModel.GetText("txtStatisticOrderCount");
            // 
            // lblOrderCount
            // 
            this.lblOrderCount.AutoSize = true;
            this.lblOrderCount.Location = new System.Drawing.Point(7, 208);
            this.lblOrderCount.Name = "lblOrderCount";
            this.lblOrderCount.Size = new System.Drawing.Size(35, 13);
            this.lblOrderCount.TabIndex = 11;
            this.lblOrderCount.Text = LanguageModel.GetText("txtStatisticOrderSum");
            // 
            // lblOrderAverage
            // 
            this.lblOrderAverage.AutoSize = true;
            this.lblOrderAverage.Location = new System.Drawing.Point(7, 380);
            this.lblOrderAverage.Name = "lblOrderAverage";
            this.lblOrderAverage.Size = new System.Drawing.Size(35, 13);
            this.lblOrderAverage.TabIndex = 12;
            this.lblOrderAverage.Text = LanguageModel.GetText("txtStatisticOrderAverage");
            // 
            // PanelStatistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblOrderAverage);
            this.Controls.Add(this.lblOrderCount);
            this.Controls.Add(this.lblOrderSum);
            this.Controls.Add(this.cbeShopStatistics);
            this.Controls.Add(this.lblShowStatistics);
            this.Controls.Add(this.chartOrderPriceMedian);
            this.Controls.Add(this.chartOrderPriceSum);
            this.Controls.Add(this.chartOrderCount);
            this.Name = "PanelStatistics";
            this.Size = new System.Drawing.Size(507, 563);
            ((System.ComponentModel.ISupportInitialize)(this.cbeShopStatistics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOrderPriceMedian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOrderPriceSum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOrderCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Read-only pair of a timestamp and the number of orders that carry exactly that timestamp,
    /// used as one point of the count chart.
    /// </summary>
    public class AufbereiteteAnzahl
    {
        public AufbereiteteAnzahl(System.DateTime datum, int anzahl)
        {
            Datum = datum;
            Anzahl = anzahl;
        }
        public System.DateTime Datum { get; }
        public int Anzahl { get; }
    }
}
