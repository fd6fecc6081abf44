/*
 * Stand-in for the DevExpress editors library (DevExpress.XtraEditors), which can't be had here: the
 * repository items that describe a cell editor (a text box, or a drop-down list of items) and the
 * enums the designer code sets. The vertical grid stand-in shows a combo-box item as a
 * drop-down-list cell.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public class ComboBoxItemCollection : Collection<object>
	{
	}
}

namespace DevExpress.XtraEditors.Mask
{
	public enum AutoCompleteType { Default, None, Strong, Optimistic }

	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	public class MaskProperties
	{
		public AutoCompleteType AutoComplete { get; set; }
		public bool BeepOnError { get; set; }
		public string EditMask { get; set; } = "";
		public bool IgnoreMaskBlank { get; set; } = true;
		public MaskType MaskType { get; set; }
		public char PlaceHolder { get; set; } = '_';
		public bool SaveLiteral { get; set; } = true;
		public bool ShowPlaceHolders { get; set; } = true;
		public bool UseMaskAsDisplayFormat { get; set; }
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public string AccessibleDescription { get; set; }
		public string AccessibleName { get; set; }
		public bool AutoHeight { get; set; } = true;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		public MaskProperties Mask { get; } = new MaskProperties();
		public string NullText { get; set; } = "";
		public bool ValidateOnEnterKey { get; set; }
	}

	/// <summary>A drop-down list editor; with HideTextEditor only its items can be chosen.</summary>
	public class RepositoryItemComboBox : RepositoryItemTextEdit
	{
		public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
		public TextEditStyles TextEditStyle { get; set; }
	}

	public class RepositoryItemCollection : NotifyingCollection<RepositoryItem>
	{
		/// <summary>Creates, adds and returns the repository item of the editor named (ComboBoxEdit or TextEdit).</summary>
		public RepositoryItem Add(string editorName)
		{
			RepositoryItem item = editorName == "ComboBoxEdit" ? new RepositoryItemComboBox() : (RepositoryItem)new RepositoryItemTextEdit();
			Add(item);
			return item;
		}
	}
}
