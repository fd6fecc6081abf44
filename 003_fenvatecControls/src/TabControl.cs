/*
 * Shows one page at a time under a row of links, one link per page with the page's Caption.
 * Clicking a link or calling SelectTabPage shows that page and raises its events: BeforeFirstSelection
 * the first time (again after ResetFirstSelection or SetFirstSelectionFailed), then Selected every
 * time. The first page added is shown when no CurrentPage is set; a page that is shown when the
 * control first becomes visible, before any selection, gets its events then.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace fenvatec.Controls
{
	public delegate void BeforeFirstSelectionHandler(TabControl tabControl, TabControlPage tabControlPage);
	public delegate void SelectedHandler(TabControl tabControl, TabControlPage tabControlPage);

	public class TabControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.FlowLayoutPanel panelLinks;
		private System.Windows.Forms.Panel panelPage;
		private TabControlPageCollection tabPages;
		private TabControlPage currentPage = null;

		public TabControl()
		{
			this.tabPages = new TabControlPageCollection(this);
			this.panelLinks = new System.Windows.Forms.FlowLayoutPanel();
			this.panelPage = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelLinks
			// 
			this.panelLinks.AutoSize = true;
			this.panelLinks.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelLinks.Name = "panelLinks";
			this.panelLinks.Padding = new System.Windows.Forms.Padding(4);
			// 
			// panelPage
			// 
			this.panelPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage.Name = "panelPage";
			// 
			// TabControl
			// 
			this.Controls.Add(this.panelPage);
			this.Controls.Add(this.panelLinks);
			this.Name = "TabControl";
			this.ResumeLayout(false);
		}

		public TabControlPageCollection TabPages
		{
			get
			{
				return tabPages;
			}
		}

		/// <summary>
		/// The page shown; setting it raises no event, and a page not yet added shows once it is.
		/// </summary>
		public TabControlPage CurrentPage
		{
			get
			{
				return currentPage;
			}
			set
			{
				currentPage = value;
				foreach (TabControlPage page in tabPages)
				{
					((LinkLabel)page.Link).LinkColor = (page == currentPage) ? Color.Black : Color.Blue;
					if (page != currentPage)
						panelPage.Controls.Remove(page);
				}
				if (currentPage != null && tabPages.Contains(currentPage))
				{
					// Also after the designer anchored the page, which undocks it.
					currentPage.Dock = DockStyle.Fill;
					panelPage.Controls.Add(currentPage);
				}
			}
		}

		/// <summary>
		/// A null or unknown name leaves the current page as it is.
		/// </summary>
		public void SelectTabPage(string name)
		{
			foreach (TabControlPage page in tabPages)
			{
				if (page.Name == name)
				{
					SelectTabPage(page);
					return;
				}
			}
		}

		internal void SelectTabPage(TabControlPage page)
		{
			CurrentPage = page;
			page.OnSelection(this);
		}

		internal void AddPage(TabControlPage page)
		{
			panelLinks.Controls.Add(page.Link);
			if (currentPage == null)
				currentPage = page;
			CurrentPage = currentPage;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && currentPage != null && !currentPage.IsFirstSelectionDone)
				SelectTabPage(currentPage);
		}
	}

	/// <summary>
	/// The pages of a TabControl, in the order they were added.
	/// </summary>
	public class TabControlPageCollection : IEnumerable
	{
		private TabControl owner;
		private ArrayList pages = new ArrayList();

		internal TabControlPageCollection(TabControl owner)
		{
			this.owner = owner;
		}

		public void Add(Control page)
		{
			pages.Add(page);
			((TabControlPage)page).TabControl = owner;
			owner.AddPage((TabControlPage)page);
		}

		public void AddRange(Control[] pages)
		{
			foreach (Control page in pages)
				Add(page);
		}

		public bool Contains(TabControlPage page)
		{
			return pages.Contains(page);
		}

		public IEnumerator GetEnumerator()
		{
			return pages.GetEnumerator();
		}
	}
}
