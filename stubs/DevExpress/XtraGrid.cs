/*
 * Stand-in for the DevExpress grid library (DevExpress.XtraGrid), which can't be had here. A
 * GridControl hosts a Windows Forms DataGridView; its GridView lays out the columns (caption, field,
 * order, width, alignment, display format, frozen, read-only), binds the data source through a
 * DataView sorted by the columns' sort settings and filtered by their filters (shown in a filter
 * bar that can be turned off) and by an auto-filter row of text boxes (values starting with the
 * text typed), colours rows that meet its style format conditions, and raises DoubleClick with
 * DXMouseEventArgs and FocusedRowChanged. Row handles are the DataGridView's row indexes.
 * The embedded navigator moves the focused row and shows "Record n of m".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
	public enum ColumnSortMode { Default, Value, DisplayText }

	public enum FormatConditionEnum { None, Equal }

	/// <summary>Gives the row (ApplyToRow) or the cell of Column its appearance when the column's value equals Value1.</summary>
	public class StyleFormatCondition
	{
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public bool ApplyToRow { get; set; }
		public GridColumn Column { get; set; }
		public FormatConditionEnum Condition { get; set; }
		public object Value1 { get; set; }
		public object Value2 { get; set; }

		internal bool Matches(object value)
		{
			return Condition == FormatConditionEnum.Equal
				&& Convert.ToString(value, CultureInfo.InvariantCulture) == Convert.ToString(Value1, CultureInfo.InvariantCulture);
		}
	}

	public class GridControl : Control, ISupportInitialize
	{
		internal readonly DataGridView Grid = new DataGridView();
		internal readonly Panel AutoFilterRow = new Panel();
		internal readonly CheckBox FilterBar = new CheckBox();
		private readonly ControlNavigator navigator;
		private object dataSource;
		private string dataMember = "";
		private BaseView mainView;
		private bool useEmbeddedNavigator;
		internal int InitCount;

		public GridControl()
		{
			Grid.AutoGenerateColumns = false;
			Grid.AllowUserToAddRows = false;
			Grid.AllowUserToDeleteRows = false;
			Grid.RowHeadersVisible = false;
			Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			Grid.MultiSelect = false;
			Grid.BackgroundColor = SystemColors.Window;
			// Its own binding context lets the grid fill its rows before it is put on a form.
			Grid.BindingContext = new BindingContext();
			FilterBar.Checked = true;
			FilterBar.Visible = AutoFilterRow.Visible = false;
			navigator = new ControlNavigator(Grid);
			navigator.Visible = false;
			Controls.AddRange(new Control[] { Grid, AutoFilterRow, FilterBar, navigator });
			ViewCollection = new NotifyingCollection<BaseView>();
		}

		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; Bind(); }
		}

		public string DataMember
		{
			get { return dataMember; }
			set { dataMember = value ?? ""; Bind(); }
		}

		public BaseView MainView
		{
			get { return mainView; }
			set { mainView = value; if (value != null) value.GridControl = this; Bind(); }
		}

		public NotifyingCollection<BaseView> ViewCollection { get; private set; }
		public bool ShowOnlyPredefinedDetails { get; set; }
		public ControlNavigator EmbeddedNavigator { get { return navigator; } }
		public ToolTipController ToolTipController { get; set; }

		public bool UseEmbeddedNavigator
		{
			get { return useEmbeddedNavigator; }
			set { useEmbeddedNavigator = navigator.Visible = value; PerformLayout(); }
		}

		public void BeginInit()
		{
			InitCount++;
		}

		public void EndInit()
		{
			InitCount = Math.Max(0, InitCount - 1);
			Bind();
		}

		private void Bind()
		{
			if (mainView != null)
				mainView.Bind();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int width = ClientSize.Width, top = AutoFilterRow.Controls.Count > 0 ? 22 : 0, bottom = ClientSize.Height;
			if (useEmbeddedNavigator)
			{
				bottom -= 24;
				navigator.SetBounds(0, bottom, width, 24);
			}
			if (FilterBar.Text.Length > 0)
			{
				bottom -= 20;
				FilterBar.SetBounds(0, bottom, width, 20);
			}
			AutoFilterRow.SetBounds(0, 0, width, top);
			Grid.SetBounds(0, top, width, Math.Max(0, bottom - top));
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public enum ColumnFilterType { None, Value, Custom }

	public enum FixedStyle { None, Left, Right }

	/// <summary>A column filter in DataView.RowFilter syntax, for example "[level] &lt;&gt; 'DEBUG'".</summary>
	public class ColumnFilterInfo
	{
		public ColumnFilterInfo(ColumnFilterType type, object value, string filterString, string displayText)
		{
			Type = type;
			Value = value;
			FilterString = filterString;
			DisplayText = displayText;
		}

		public ColumnFilterType Type { get; private set; }
		public object Value { get; private set; }
		public string FilterString { get; private set; }
		public string DisplayText { get; private set; }
	}

	public class OptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public DefaultBoolean AllowGroup { get; set; }
	}

	public class OptionsColumnFilter
	{
		public bool AllowAutoFilter { get; set; } = true;
		public bool AllowFilter { get; set; } = true;
	}

	public class GridColumn
	{
		private ColumnFilterInfo filterInfo;
		internal GridView View;

		public string Name { get; set; }
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public string ToolTip { get; set; }
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public int Width { get; set; } = 75;
		public FixedStyle Fixed { get; set; }
		public StringAlignment ImageAlignment { get; set; }
		public int ImageIndex { get; set; } = -1;
		public int SortIndex { get; set; } = -1;
		public ColumnSortMode SortMode { get; set; }
		public ColumnSortOrder SortOrder { get; set; }
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

		public ColumnFilterInfo FilterInfo
		{
			get { return filterInfo; }
			set { filterInfo = value; if (View != null) View.Bind(); }
		}
	}

	public class GridColumnCollection : NotifyingCollection<GridColumn>
	{
		/// <summary>The column bound to the field, or null.</summary>
		public GridColumn this[string fieldName]
		{
			get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			PrevFocusedRowHandle = prevFocusedRowHandle;
			FocusedRowHandle = focusedRowHandle;
		}

		public int PrevFocusedRowHandle { get; private set; }
		public int FocusedRowHandle { get; private set; }
	}

	public abstract class BaseView : Component, ISupportInitialize
	{
		private GridControl gridControl;
		internal int InitCount;

		public string Name { get; set; }
		public string ViewCaption { get; set; }
		public BorderStyles BorderStyle { get; set; }

		public event EventHandler DoubleClick;

		public GridControl GridControl
		{
			get { return gridControl; }
			set
			{
				if (gridControl == value)
					return;
				gridControl = value;
				if (value != null)
					Attach(value.Grid);
			}
		}

		internal abstract void Attach(DataGridView grid);
		internal abstract void Bind();

		protected void RaiseDoubleClick(EventArgs e)
		{
			if (DoubleClick != null)
				DoubleClick(this, e);
		}

		public void BeginInit()
		{
			InitCount++;
		}

		public void EndInit()
		{
			InitCount = Math.Max(0, InitCount - 1);
			Bind();
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public class GridHitInfo
	{
		public GridColumn Column { get; internal set; }
		/// <summary>The row under the point, or -1.</summary>
		public int RowHandle { get; internal set; }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsView
	{
		public bool RowAutoHeight { get; set; }
		public bool ShowAutoFilterRow { get; set; }
	}

	public class GridOptionsFilter
	{
		public bool ShowAllTableValuesInFilterPopup { get; set; }
	}

	public class GridView : BaseView
	{
		private DataGridView grid;
		private int focusedRow = -1;

		public GridView()
		{
			// Adding or removing columns after binding does not rebuild the grid here, and only a
			// later Bind (a new data source, data member or main view, a filter, or EndInit) shows
			// the change, whereas the grid library refreshes at once.
			Columns.Inserted = c => c.View = this;
		}

		public GridColumnCollection Columns { get; } = new GridColumnCollection();
		public NotifyingCollection<StyleFormatCondition> FormatConditions { get; } = new NotifyingCollection<StyleFormatCondition>();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
		/// <summary>
		/// These settings are stored but never read, so no detail levels, group rows, new-item row,
		/// preview text or scroll tips are drawn, as the grid library would draw them.
		/// </summary>
		public string ChildGridLevelName { get; set; }
		public string GroupFormat { get; set; }
		public string GroupPanelText { get; set; }
		public string NewItemRowText { get; set; }
		public string PreviewFieldName { get; set; }
		public string VertScrollTipFieldName { get; set; }

		public event FocusedRowChangedEventHandler FocusedRowChanged;

		public int SelectedRowsCount
		{
			get { return grid == null ? 0 : grid.SelectedRows.Count; }
		}

		public int[] GetSelectedRows()
		{
			return grid == null ? new int[0] : grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
		}

		public GridHitInfo CalcHitInfo(Point pt)
		{
			DataGridView.HitTestInfo hit = grid.HitTest(pt.X, pt.Y);
			GridColumn column = hit.ColumnIndex < 0 ? null : grid.Columns[hit.ColumnIndex].Tag as GridColumn;
			// Off the cells, over headers included, the row handle is -1 here, whereas the grid
			// library gives GridControl.InvalidRowHandle there and uses -1 and lower for group
			// rows.
			return new GridHitInfo { Column = column, RowHandle = hit.Type == DataGridViewHitTestType.Cell ? hit.RowIndex : -1 };
		}

		public string GetRowCellDisplayText(int rowHandle, GridColumn column)
		{
			return column == null ? "" : column.DisplayFormat.GetDisplayText(GetRowCellValue(rowHandle, column));
		}

		internal object GetRowCellValue(int rowHandle, GridColumn column)
		{
			if (grid == null || column == null || rowHandle < 0 || rowHandle >= grid.Rows.Count)
				return null;
			object item = grid.Rows[rowHandle].DataBoundItem;
			PropertyDescriptor property = item == null ? null : TypeDescriptor.GetProperties(item).Find(column.FieldName, true);
			return property == null ? null : property.GetValue(item);
		}

		internal override void Attach(DataGridView grid)
		{
			this.grid = grid;
			grid.CellFormatting += grid_CellFormatting;
			grid.MouseDoubleClick += (s, e) => RaiseDoubleClick(new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
			grid.CurrentCellChanged += grid_CurrentCellChanged;
			grid.ColumnWidthChanged += (s, e) => PlaceFilterBoxes();
			grid.Scroll += (s, e) => PlaceFilterBoxes();
			grid.SizeChanged += (s, e) => PlaceFilterBoxes();
			GridControl.FilterBar.CheckedChanged += (s, e) => ApplyFilter();
		}

		/// <summary>Lays the columns out and binds the data source of the grid control.</summary>
		internal override void Bind()
		{
			GridControl control = GridControl;
			if (control == null || control.InitCount > 0 || InitCount > 0 || control.MainView != this)
				return;
			grid.DataSource = null;
			grid.Columns.Clear();
			control.AutoFilterRow.Controls.Clear();
			foreach (GridColumn column in Columns.OrderBy(c => c.VisibleIndex))
			{
				DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
				col.Name = column.Name;
				col.DataPropertyName = column.FieldName;
				col.HeaderText = column.Caption;
				col.ToolTipText = column.ToolTip;
				col.Width = Math.Max(column.Width, 5);
				col.ReadOnly = !column.OptionsColumn.AllowEdit;
				col.Visible = column.Visible && column.VisibleIndex >= 0;
				col.Tag = column;
				// Of AppearanceCell only the horizontal alignment is carried over to the column;
				// its colours and font are not, unlike in the grid library.
				if (column.AppearanceCell.Options.UseTextOptions && column.AppearanceCell.TextOptions.HAlignment != HorzAlignment.Default)
					col.DefaultCellStyle.Alignment = column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Near ? DataGridViewContentAlignment.MiddleLeft
						: column.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleRight;
				grid.Columns.Add(col);
				// Only Left is honoured, so a column fixed to the Right scrolls with the others
				// here, whereas the grid library pins it at the right edge.
				if (column.Fixed == FixedStyle.Left)
					col.Frozen = true;
				if (OptionsView.ShowAutoFilterRow && col.Visible && column.OptionsFilter.AllowAutoFilter)
				{
					TextBox box = new TextBox();
					box.Tag = col;
					box.TextChanged += (s, e) => ApplyFilter();
					control.AutoFilterRow.Controls.Add(box);
				}
			}
			control.AutoFilterRow.Visible = control.AutoFilterRow.Controls.Count > 0;
			grid.DefaultCellStyle.WrapMode = OptionsView.RowAutoHeight ? DataGridViewTriState.True : DataGridViewTriState.NotSet;
			grid.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;

			object list = control.DataSource == null ? null : ListBindingHelper.GetList(control.DataSource, control.DataMember);
			// Sorting, column filters and the auto-filter row act only when the bound list is a
			// DataView, as a DataTable or DataSet source gives; any other list is shown unsorted
			// and unfiltered, whereas the grid library sorts and filters any list.
			DataView view = list as DataView;
			if (view != null)
			{
				view = new DataView(view.Table);
				try
				{
					// SortMode is not read, so rows are always ordered by the field values, never
					// by display text as ColumnSortMode.DisplayText asks of the grid library.
					view.Sort = string.Join(", ", Columns.Where(c => c.SortIndex >= 0 && c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex)
						.Select(c => "[" + c.FieldName + "]" + (c.SortOrder == ColumnSortOrder.Descending ? " DESC" : "")));
				}
				catch (IndexOutOfRangeException)
				{
					// A sort on a field the data lacks is left out.
				}
				list = view;
			}
			control.FilterBar.Text = string.Join(" AND ", Columns.Where(c => c.FilterInfo != null && !string.IsNullOrEmpty(c.FilterInfo.FilterString)).Select(c => c.FilterInfo.DisplayText));
			control.FilterBar.Visible = control.FilterBar.Text.Length > 0;
			grid.DataSource = list;
			ApplyFilter();
			control.PerformLayout();
			PlaceFilterBoxes();
		}

		/// <summary>Filters the rows by the column filters (while the filter bar is checked) and the auto-filter row.</summary>
		private void ApplyFilter()
		{
			DataView view = grid.DataSource as DataView;
			if (view == null)
				return;
			List<string> parts = new List<string>();
			if (GridControl.FilterBar.Checked)
				parts.AddRange(Columns.Where(c => c.FilterInfo != null && !string.IsNullOrEmpty(c.FilterInfo.FilterString)).Select(c => "(" + c.FilterInfo.FilterString + ")"));
			foreach (TextBox box in GridControl.AutoFilterRow.Controls)
			{
				if (box.Text.Length == 0)
					continue;
				StringBuilder pattern = new StringBuilder();
				foreach (char c in box.Text)
					pattern.Append(c == '\'' ? "''" : "*%[]".IndexOf(c) >= 0 ? "[" + c + "]" : c.ToString());
				parts.Add("Convert([" + ((DataGridViewColumn)box.Tag).DataPropertyName + "], 'System.String') LIKE '" + pattern + "*'");
			}
			try
			{
				view.RowFilter = string.Join(" AND ", parts);
			}
			catch (DataException)
			{
				// A filter on a field the data lacks leaves the rows as they were.
			}
		}

		private void PlaceFilterBoxes()
		{
			if (GridControl == null)
				return;
			foreach (TextBox box in GridControl.AutoFilterRow.Controls)
			{
				Rectangle cell = grid.GetColumnDisplayRectangle(((DataGridViewColumn)box.Tag).Index, false);
				box.Visible = cell.Width > 0;
				box.SetBounds(grid.Left + cell.Left, 0, cell.Width, 22);
			}
		}

		private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
				return;
			GridColumn column = grid.Columns[e.ColumnIndex].Tag as GridColumn;
			if (column != null && column.DisplayFormat.FormatType != FormatType.None)
			{
				e.Value = column.DisplayFormat.GetDisplayText(e.Value);
				e.FormattingApplied = true;
			}
			foreach (StyleFormatCondition condition in FormatConditions)
			{
				// Only the back colour of a matching condition is used; its fore colour and font
				// are dropped, whereas the grid library applies the whole appearance.
				if ((condition.ApplyToRow || condition.Column == column) && condition.Appearance.Options.UseBackColor
					&& condition.Matches(GetRowCellValue(e.RowIndex, condition.Column)))
					e.CellStyle.BackColor = condition.Appearance.BackColor;
			}
		}

		private void grid_CurrentCellChanged(object sender, EventArgs e)
		{
			int row = grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex;
			if (row == focusedRow)
				return;
			int previous = focusedRow;
			focusedRow = row;
			if (FocusedRowChanged != null)
				FocusedRowChanged(this, new FocusedRowChangedEventArgs(previous, row));
		}
	}
}

namespace DevExpress.XtraEditors
{
	/// <summary>The grid's record navigator: first, previous, next and last record, and "Record n of m".</summary>
	public class ControlNavigator : Panel
	{
		private readonly DataGridView grid;
		private readonly Label label = new Label();

		public string ToolTip { get; set; }
		public ToolTipIconType ToolTipIconType { get; set; }

		internal ControlNavigator(DataGridView grid)
		{
			this.grid = grid;
			// There are four buttons only, whereas the grid library's navigator also offers page
			// moves, append, remove, edit and cancel buttons.
			string[] captions = { "|<", "<", ">", ">|" };
			for (int i = 0; i < captions.Length; i++)
			{
				int step = i;
				Button button = new Button();
				button.Text = captions[i];
				button.SetBounds(i * 30, 1, 30, 22);
				button.Click += (s, e) => MoveTo(step);
				Controls.Add(button);
			}
			label.SetBounds(126, 5, 200, 18);
			Controls.Add(label);
			grid.CurrentCellChanged += (s, e) => ShowPosition();
			grid.DataBindingComplete += (s, e) => ShowPosition();
		}

		private void MoveTo(int step)
		{
			int count = grid.Rows.Count;
			DataGridViewColumn column = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
			if (count == 0 || column == null)
				return;
			int row = grid.CurrentCell == null ? 0 : grid.CurrentCell.RowIndex;
			row = step == 0 ? 0 : step == 1 ? row - 1 : step == 2 ? row + 1 : count - 1;
			grid.CurrentCell = grid.Rows[Math.Max(0, Math.Min(count - 1, row))].Cells[column.Index];
		}

		private void ShowPosition()
		{
			label.Text = string.Format("Record {0} of {1}", grid.CurrentCell == null ? 0 : grid.CurrentCell.RowIndex + 1, grid.Rows.Count);
		}
	}
}
