/*
 * Shows a two-column grid in which each fixed source key can be matched to a value picked from a
 * combo box. Map fills the bound row list and the combo items, and GetMapping reads the rows back
 * from the grid view, keeping only rows that show a chosen value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Draderel.Controls
{
    public class MappingControl<F, T> : UserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colLeft;
        private DevExpress.XtraGrid.Columns.GridColumn colRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;

        private readonly List<MappingObject> list = new List<MappingObject>();

        public MappingControl()
        {
            this.InitializeComponent();
            // The grid is bound to this list once, here; Map later adds rows to the same list
            // instance.
            this.gridControl1.DataSource = this.list;
        }

        /// <summary>
        /// Adds to the existing rows and combo items without clearing them, so a second call
        /// duplicates both. The empty entry lets a user clear a choice, and GetMapping then skips
        /// that row.
        /// </summary>
        public void Map(IDictionary<F, T> items, IEnumerable<T> values)
        {
            foreach (var item in items)
            {
                this.list.Add(new MappingObject(item.Key, item.Value));
            }

            this.repositoryItemComboBox1.Items.Add(string.Empty);
            this.repositoryItemComboBox1.Items.AddRange(values.ToArray());
        }

        /// <summary>
        /// Walks the rows in visible order and keeps only those whose Mapping cell shows text.
        /// Duplicate source keys make Dictionary.Add throw, and a cell value that is not of type T
        /// makes the cast throw.
        /// </summary>
        public Dictionary<F, T> GetMapping()
        {
            var result = new Dictionary<F, T>();

            for (var i = 0; i < this.gridView1.DataRowCount; i++)
            {
                var rowHandle = this.gridView1.GetVisibleRowHandle(i);

                if (Utils.TextUtils.HasContent(this.gridView1.GetRowCellDisplayText(rowHandle, "Mapping")))
                {
                    var key   = (F) this.gridView1.GetRowCellValue(rowHandle, "Source");
                    var value = (T) this.gridView1.GetRowCellValue(rowHandle, "Mapping");

                    result.Add(key, value);
                }
            }

            return result;
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLeft = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1});
            this.gridControl1.Size = new System.Drawing.Size(340, 199);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLeft,
            this.colRight});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView1.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // colLeft
            // 
            this.colLeft.Caption = "Wawi";
            this.colLeft.FieldName = "Source";
            this.colLeft.Name = "colLeft";
            this.colLeft.OptionsColumn.AllowEdit = false;
            this.colLeft.OptionsColumn.AllowFocus = false;
            this.colLeft.OptionsColumn.AllowIncrementalSearch = false;
            this.colLeft.OptionsColumn.AllowMove = false;
            this.colLeft.OptionsColumn.AllowShowHide = false;
            this.colLeft.OptionsColumn.ShowInCustomizationForm = false;
            this.colLeft.OptionsColumn.ShowInExpressionEditor = false;
            this.colLeft.OptionsColumn.TabStop = false;
            this.colLeft.OptionsFilter.AllowAutoFilter = false;
            this.colLeft.OptionsFilter.AllowFilter = false;
            this.colLeft.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colLeft.OptionsFilter.ShowEmptyDateFilter = true;
            this.colLeft.Visible = true;
            this.colLeft.VisibleIndex = 0;
            // 
            // colRight
            // 
            this.colRight.Caption = "Marktplatz";
            this.colRight.ColumnEdit = this.repositoryItemComboBox1;
            this.colRight.FieldName = "Mapping";
            this.colRight.Name = "colRight";
            this.colRight.OptionsColumn.AllowIncrementalSearch = false;
            this.colRight.OptionsColumn.AllowMove = false;
            this.colRight.OptionsColumn.AllowShowHide = false;
            this.colRight.OptionsColumn.ShowInCustomizationForm = false;
            this.colRight.OptionsColumn.ShowInExpressionEditor = false;
            this.colRight.OptionsFilter.AllowFilter = false;
            this.colRight.Visible = true;
            this.colRight.VisibleIndex = 1;
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.Sorted = true;
            this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // MappingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Name = "MappingControl";
            this.Size = new System.Drawing.Size(340, 199);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Its property names must match the grid's FieldName strings "Source" and "Mapping", which
        /// GetMapping also uses to read the cells.
        /// </summary>
        public class MappingObject
        {
            public MappingObject(F source, T mapping)
            {
                this.Source  = source;
                this.Mapping = mapping;
            }

            public F Source { get; set; }

            public T Mapping { get; set; }
        }
    }
}
