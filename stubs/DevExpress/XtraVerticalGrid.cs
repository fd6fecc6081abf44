/*
 * Stand-in for the DevExpress vertical grid (DevExpress.XtraVerticalGrid), which can't be had here:
 * a two-column Windows Forms DataGridView, captions on the left and values on the right. Category
 * rows are bold headers (a click expands or collapses them), their child rows are indented under
 * them; a row whose RowEdit is a combo-box item edits its value in a drop-down list; read-only or
 * disabled rows can't be edited. An edited value is written back to the row's Properties.Value,
 * of the type the value had. The grid is redrawn once after a series of changes to its rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
	public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView }

	public enum ScrollVisibility { Never, Always, Auto }

	public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRecord, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

	public enum TreeButtonStyle { Default, ExplorerBar, TreeView }

	public class VGridControl : Control, ISupportInitialize
	{
		private readonly DataGridView grid = new DataGridView();
		private bool pending, rebuilding;
		private int rowHeaderWidth = 100;

		public VGridControl()
		{
			grid.Dock = DockStyle.Fill;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.AllowUserToResizeRows = false;
			grid.RowHeadersVisible = false;
			grid.ColumnHeadersVisible = false;
			grid.MultiSelect = false;
			grid.BackgroundColor = SystemColors.Window;
			grid.Columns.Add("caption", "");
			grid.Columns.Add("value", "");
			grid.Columns[0].ReadOnly = true;
			grid.Columns[0].Width = rowHeaderWidth;
			grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			grid.CellValueChanged += grid_CellValueChanged;
			grid.CellClick += grid_CellClick;
			Controls.Add(grid);
			Rows = new VGridRows(this);
			RepositoryItems = new RepositoryItemCollection();
		}

		public VGridRows Rows { get; private set; }
		public RepositoryItemCollection RepositoryItems { get; private set; }
		public int BandsInterval { get; set; }
		public BorderStyles BorderStyle { get; set; }
		public string DataMember { get; set; }
		/// <summary>
		/// DataSource and DataMember are only stored in this stub: no row takes its value from
		/// them, so each value shown is Properties.Value, whereas the DevExpress grid reads bound
		/// fields by FieldName.
		/// </summary>
		public object DataSource { get; set; }
		/// <summary>
		/// ImageList, and each row's ImageIndex, are never drawn in this stub.
		/// </summary>
		public ImageList ImageList { get; set; }
		/// <summary>
		/// LayoutStyle, ScrollVisibility, ShowButtonMode and TreeButtonStyle have no effect in this
		/// stub; it always shows the rows in two DataGridView columns.
		/// </summary>
		public LayoutViewStyle LayoutStyle { get; set; }
		public int RecordWidth { get; set; }
		public int RowHeaderWidthChangeStep { get; set; }
		public ScrollVisibility ScrollVisibility { get; set; }
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		public TreeButtonStyle TreeButtonStyle { get; set; }

		public int RowHeaderWidth
		{
			get { return rowHeaderWidth; }
			set { rowHeaderWidth = value; grid.Columns[0].Width = Math.Max(value, 5); }
		}

		/// <summary>
		/// BeginInit does nothing in this stub; changes made before EndInit are still gathered into
		/// one redraw, because Changed posts only a single Rebuild at a time.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Changed();
		}

		/// <summary>Redraws the rows once the pending changes are done (at once when the handle is made).</summary>
		internal void Changed()
		{
			if (pending || !IsHandleCreated)
				return;
			pending = true;
			BeginInvoke((MethodInvoker)Rebuild);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Rebuild();
		}

		private void Rebuild()
		{
			pending = false;
			rebuilding = true;
			grid.Rows.Clear();
			foreach (BaseRow row in Rows)
				AddRow(row, 0);
			rebuilding = false;
		}

		private void AddRow(BaseRow row, int level)
		{
			if (!row.Visible)
				return;
			bool category = row is CategoryRow;
			string caption = new string(' ', level * 3) + (category ? (row.Expanded ? "- " : "+ ") : "") + row.Properties.Caption;
			DataGridViewRow gridRow = grid.Rows[grid.Rows.Add(caption, null)];
			gridRow.Tag = row;
			if (category)
			{
				gridRow.DefaultCellStyle.BackColor = SystemColors.Control;
				gridRow.DefaultCellStyle.Font = new Font(Font, FontStyle.Bold);
				gridRow.ReadOnly = true;
			}
			else
			{
				RepositoryItemComboBox combo = row.Properties.RowEdit as RepositoryItemComboBox;
				if (combo != null)
				{
					DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
					cell.Items.AddRange(combo.Items.ToArray());
					gridRow.Cells[1] = cell;
				}
				object value = row.Properties.Value;
				gridRow.Cells[1].ValueType = value == null ? typeof(string) : value.GetType();
				gridRow.Cells[1].Value = value;
				gridRow.Cells[1].ReadOnly = row.Properties.ReadOnly || !row.Enabled;
				if (!row.Enabled)
					gridRow.DefaultCellStyle.ForeColor = SystemColors.GrayText;
			}
			if (row.Expanded)
				foreach (BaseRow child in row.ChildRows)
					AddRow(child, level + 1);
		}

		private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (rebuilding || e.RowIndex < 0 || e.ColumnIndex != 1)
				return;
			BaseRow row = (BaseRow)grid.Rows[e.RowIndex].Tag;
			row.Properties.SetValue(grid.Rows[e.RowIndex].Cells[1].Value);
		}

		private void grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && grid.Rows[e.RowIndex].Tag is CategoryRow)
			{
				BaseRow row = (BaseRow)grid.Rows[e.RowIndex].Tag;
				row.Expanded = !row.Expanded;
			}
		}
	}
}

namespace DevExpress.XtraVerticalGrid.Rows
{
	public class VGridRows : NotifyingCollection<BaseRow>
	{
		internal VGridRows(object owner)
		{
			Inserted = row => row.Owner = owner;
			Changed = () => { VGridControl grid = owner as VGridControl ?? ((BaseRow)owner).Grid; if (grid != null) grid.Changed(); };
		}
	}

	public class RowProperties
	{
		private readonly BaseRow row;
		private string caption, fieldName;
		private bool readOnly;
		private object value;
		private RepositoryItem rowEdit;

		internal RowProperties(BaseRow row)
		{
			this.row = row;
		}

		public int ImageIndex { get; set; } = -1;
		public string Caption { get { return caption; } set { caption = value; row.Changed(); } }
		public string FieldName { get { return fieldName; } set { fieldName = value; row.Changed(); } }
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; row.Changed(); } }
		public object Value { get { return value; } set { this.value = value; row.Changed(); } }
		public RepositoryItem RowEdit { get { return rowEdit; } set { rowEdit = value; row.Changed(); } }

		/// <summary>The value edited in the grid, kept without redrawing it.</summary>
		internal void SetValue(object value)
		{
			this.value = value;
		}
	}

	public abstract class BaseRow
	{
		private bool expanded = true, visible = true, enabled = true;
		internal object Owner;

		protected BaseRow()
		{
			ChildRows = new VGridRows(this);
			Properties = new RowProperties(this);
		}

		public VGridRows ChildRows { get; private set; }
		public RowProperties Properties { get; private set; }
		public string Name { get; set; }
		public object Tag { get; set; }
		/// <summary>
		/// Height, MaxCaptionLineCount and TabStop are stored but never read in this stub: each row
		/// keeps the DataGridView's default height.
		/// </summary>
		public int Height { get; set; } = -1;
		public int MaxCaptionLineCount { get; set; } = 1;
		public bool TabStop { get; set; } = true;
		public bool Expanded { get { return expanded; } set { expanded = value; Changed(); } }
		public bool Visible { get { return visible; } set { visible = value; Changed(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }

		internal VGridControl Grid
		{
			get { BaseRow parent = Owner as BaseRow; return parent != null ? parent.Grid : Owner as VGridControl; }
		}

		internal void Changed()
		{
			VGridControl grid = Grid;
			if (grid != null)
				grid.Changed();
		}
	}

	public class CategoryRow : BaseRow
	{
	}

	public class EditorRow : BaseRow
	{
	}
}
