/*
 * Shows the pages of a list of items as clickable links in a single LinkLabel, at most five
 * numbers at a time. A << link and a >> link step to the previous or next group of five. Setting
 * NumItems or NumItemsPerPage recomputes the page count, resets the group to the first pages and
 * redraws the label. Clicking a number raises PageChanged with that page. Clicking << or >> moves
 * the group, raises RangeChanged with true for forward or false for back, then raises PageChanged
 * for the page it lands on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace fenvatec.xcsmcControls
{
	public delegate void PageChangedHandler( int currentPage );

	public class PageControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.LinkLabel linksLabel;

		private const int numLinks = 5;
		private int numPages;
		private int numItems;
		private int numItemsPerPage;

		/// <summary>
		/// Inclusive first and last page numbers currently shown as links, at most numLinks pages
		/// wide.
		/// </summary>
		private int beginLinkInRange;
		private int endLinkInRange;
		private int currentPage = 1;

		public event RangeChangedHandler RangeChanged;
		public event PageChangedHandler PageChanged;

		private void InitializeComponent()
		{
			this.linksLabel = new System.Windows.Forms.LinkLabel();
			
			this.SuspendLayout();

			this.linksLabel.Location = new System.Drawing.Point(8, 2);
			this.linksLabel.Name = "linksLabel";
			this.linksLabel.Size = new System.Drawing.Size(280, 20);
			this.linksLabel.TabIndex = 0;
			this.linksLabel.Text = "";
			this.linksLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.PageControl_LinkClicked);
			
			this.Controls.Add(this.linksLabel);
			this.Name = "PageControl";
			this.Size = new System.Drawing.Size(296, 24);
			this.ResumeLayout(false);
		}

		public PageControl()
		{
			
			InitializeComponent();

			this.numItems = 0;
			this.numItemsPerPage = this.numItemsPerPage;
			Screen P = Screen.PrimaryScreen;
			int width = P.Bounds.Width;
			int heigth = P.Bounds.Height;

            // Starts with 20 items per page and no items, so there are no pages and the label
            // stays empty until NumItems is set.
            this.numItemsPerPage = 20;
            
			SetNumPages();
		}
		
		private void SetNumPages()
		{
			if (this.numItemsPerPage != 0)
			{
				// The page count is the ceiling of items over page size. For example, 47 items at
				// 20 per page gives 2 full pages plus a remainder of 7, so 3 pages.
				this.numPages = this.numItems / this.numItemsPerPage;
				if (this.numItems % this.numItemsPerPage > 0)
				{
					this.numPages++;
				}
				
				this.beginLinkInRange = 1;
				// The first group covers pages 1 to 5, or fewer when there are fewer pages; for
				// example, 3 pages gives 1 to 3.
				if (this.numPages > numLinks)
				{
					this.endLinkInRange = numLinks;
				}
				else
				{
					this.endLinkInRange = this.numPages;
				}
				DrawLinks();
				if (this.linksLabel.Links.Count > 0)
				{
					this.linksLabel.Links[0].Visited = true;
				}
			}
			else
			{
				this.numPages = 0;
			}
		}

		private void DrawLinks()
		{
			this.linksLabel.Text = "";
			this.linksLabel.Links.Clear();

			int begin = 0; //Contains the position of the next link to create

			// Links are drawn only when there is at least one full page. For example, 15 items at
			// 20 per page gives 0 here and leaves the label empty.
			if (this.numItems / this.numItemsPerPage > 0)
			{
				//if the range's first link is not the first link of the page
				if (1 != this.beginLinkInRange)
				{
					this.linksLabel.Text = "<<  ";
					this.linksLabel.Links.Add(0, 2, "<<");
					// Each link area is a start offset and a length within the label text, so
					// begin must advance by exactly the characters written. "<<" plus two spaces
					// is 4 characters.
					begin += 4;
				}
				//Write links
				for (int i = this.beginLinkInRange; i <= this.endLinkInRange; i++)
				{
					this.linksLabel.Text += System.Convert.ToString(i);
					this.linksLabel.Text += "  ";
					linksLabel.Links.Add(begin, i.ToString().Length, i.ToString());
					// Each number takes its digits plus two spaces. For the group 6 to 10 after
					// "<<  ", the links start at 4, 7, 10, 13 and 16, and ">>" lands at 20.
					begin += 2 + i.ToString().Length;
				}
				//if the range's last link is not the last link of the page
				if (this.endLinkInRange != this.numPages)
				{
					int length = this.linksLabel.Text.Length;
					this.linksLabel.Text += ">>";
					linksLabel.Links.Add(begin, 2, ">>");
				}
			}
		}

		private void PageControl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Link data holds the page number as text for number links, and "<<" or ">>" for the
			// arrows. Converting an arrow throws FormatException, which routes the click into the
			// catch block.
			string linkData = e.Link.LinkData as string;
             
			try
			{
				int index = System.Convert.ToInt32(linkData);
				ChangePage(index);
				this.linksLabel.Links[this.linksLabel.Links.IndexOf(e.Link)].Visited = true;
			}
			catch (System.FormatException)
			{
				if (linkData == ">>")
				{
					// The next group starts right after the current one and is capped at the last
					// page. With 12 pages, 1-5 becomes 6-10 and 6-10 becomes 11-12. The new
					// group's first page becomes current. After the redraw, Links[0] is "<<", so
					// Links[1] is that page's link.
					this.beginLinkInRange = this.endLinkInRange + 1;
					if (this.beginLinkInRange + numLinks - 1 > this.numPages)
						this.endLinkInRange = this.numPages;
					else
						this.endLinkInRange = this.beginLinkInRange + numLinks - 1;
					if (RangeChanged!=null)
						RangeChanged(true);
					ChangePage(this.beginLinkInRange);
					DrawLinks();
					this.linksLabel.Links[1].Visited = true;
				}
				else
				{
					// Any non-numeric link other than ">>" is handled as "<<". The previous group
					// ends just before the current one and reaches five pages back, so 11-12
					// becomes 6-10. The last page of that group becomes current. Its link is index
					// 4 when the group starts at page 1, because there is no "<<" link, and index
					// 5 otherwise.
					this.endLinkInRange = this.beginLinkInRange - 1;
					if (this.endLinkInRange - numLinks + 1 < 0)
						this.beginLinkInRange = 0;
					else
						this.beginLinkInRange = this.endLinkInRange - numLinks + 1;
					if (RangeChanged!=null)
						RangeChanged(false);
					ChangePage(this.endLinkInRange);
					DrawLinks();
					
					this.linksLabel.Links[(this.beginLinkInRange == 1) ? 4 : 5].Visited = true;
				}
			}
		}

		/// <summary>
		/// Setting the item count resets the link group to the first pages and marks the first link
		/// visited. It does not change currentPage or raise PageChanged.
		/// </summary>
		public int NumItems
		{
			get{return this.numItems;}
			set
			{
				this.numItems = value;
				SetNumPages();
			}
		}

		public int NumItemsPerPage
		{
			get{return this.numItemsPerPage;}
			set
			{
				this.numItemsPerPage = value;
				this.SetNumPages();
			}
		}

		/// <summary>
		/// Stores the page and notifies subscribers. This is the only method that raises
		/// PageChanged.
		/// </summary>
		private void ChangePage(int currentPage)
		{
			this.currentPage = currentPage;
			if (PageChanged!=null)
				PageChanged(currentPage);
		}

		//PUBLIC PROPERTIES
		public int CurrentPage
		{
			// Setting this only stores the value. No event is raised, and the shown link group
			// does not move.
			set{this.currentPage = value;}
			get{return this.currentPage;}
		}
    
	}

}
