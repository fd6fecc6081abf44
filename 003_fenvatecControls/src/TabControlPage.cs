using System;
using System.Windows.Forms;

namespace fenvatec.Controls
{
	/// <summary>
	/// A page of a TabControl; its Link, labelled with Caption, selects it.
	/// </summary>
	public class TabControlPage : System.Windows.Forms.Panel
	{
		private System.Windows.Forms.LinkLabel link;
		private bool isFirstSelectionDone = false;
		private TabControl tabControl = null;

		public event BeforeFirstSelectionHandler BeforeFirstSelection;
		public event SelectedHandler Selected;

		public TabControlPage()
		{
			this.link = new System.Windows.Forms.LinkLabel();
			this.link.AutoSize = true;
			this.link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_LinkClicked);
		}

		public string Caption
		{
			get
			{
				return link.Text;
			}
			set
			{
				link.Text = value;
			}
		}

		public Control Link
		{
			get
			{
				return link;
			}
		}

		internal TabControl TabControl
		{
			set
			{
				tabControl = value;
			}
		}

		internal bool IsFirstSelectionDone
		{
			get
			{
				return isFirstSelectionDone;
			}
		}

		/// <summary>
		/// The next selection raises BeforeFirstSelection again, for example after the page's data
		/// was deleted.
		/// </summary>
		public void ResetFirstSelection()
		{
			isFirstSelectionDone = false;
		}

		/// <summary>
		/// Called by a BeforeFirstSelection handler that could not load the page, so that the next
		/// selection tries again.
		/// </summary>
		public void SetFirstSelectionFailed()
		{
			ResetFirstSelection();
		}

		internal void OnSelection(TabControl tabControl)
		{
			if (!isFirstSelectionDone)
			{
				isFirstSelectionDone = true;
				if (BeforeFirstSelection != null)
					BeforeFirstSelection(tabControl, this);
			}

			if (Selected != null)
				Selected(tabControl, this);
		}

		private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (tabControl != null)
				tabControl.SelectTabPage(this);
		}
	}
}
