/*
 * Stand-in for the DevExpress navigation bar (DevExpress.XtraNavBar), which can't be had here: a
 * FlowLayoutPanel that shows, one under the other, each visible group as a header (a click
 * expands or collapses it) followed, while expanded, by a link for each visible item of the group,
 * with its small image. Clicking a link raises the item's LinkClicked with the item as sender.
 * Header colours and fonts come from the group's appearance, else from the bar's GroupHeader
 * appearance; the bar's background from its Background appearance. Between BeginInit and EndInit
 * the bar is not redrawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar.ViewInfo
{
	public class BaseViewInfoRegistrator
	{
	}

	public class ExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator
	{
	}

	public class UltraFlatExplorerBarViewInfoRegistrator : ExplorerBarViewInfoRegistrator
	{
	}
}

namespace DevExpress.XtraNavBar
{
	public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText }

	public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

	public class NavBarLinkEventArgs : EventArgs
	{
		public NavBarLinkEventArgs(NavBarItemLink link)
		{
			Link = link;
		}

		public NavBarItemLink Link { get; private set; }
	}

	public class NavBarAppearances
	{
		public AppearanceObject Background { get; } = new AppearanceObject();
		public AppearanceObject GroupHeader { get; } = new AppearanceObject();
	}

	public class OptionsNavPane
	{
		public int ExpandedWidth { get; set; }
	}

	public class NavBarItem
	{
		private string caption;
		private bool visible = true;
		private Image smallImage;
		internal NavBarControl NavBar;

		public string Name { get; set; }
		public object Tag { get; set; }
		public string Caption { get { return caption; } set { caption = value; Changed(); } }
		public bool Visible { get { return visible; } set { visible = value; Changed(); } }
		public Image SmallImage { get { return smallImage; } set { smallImage = value; Changed(); } }

		public event NavBarLinkEventHandler LinkClicked;

		internal void RaiseLinkClicked(NavBarItemLink link)
		{
			if (LinkClicked != null)
				LinkClicked(this, new NavBarLinkEventArgs(link));
		}

		private void Changed()
		{
			if (NavBar != null)
				NavBar.Rebuild();
		}
	}

	public class NavBarItemLink
	{
		internal NavBarItemLink(NavBarItem item)
		{
			Item = item;
		}

		public NavBarItem Item { get; private set; }
	}

	public class NavBarLinkCollection : NotifyingCollection<NavBarItemLink>
	{
		public NavBarItemLink Add(NavBarItem item)
		{
			NavBarItemLink link = new NavBarItemLink(item);
			Add(link);
			return link;
		}
	}

	public class NavBarGroup
	{
		private string caption;
		private bool expanded, visible = true;
		internal NavBarControl NavBar;

		public NavBarGroup()
		{
			ItemLinks.Inserted = link => { if (link.Item.NavBar == null) link.Item.NavBar = NavBar; };
			ItemLinks.Changed = Changed;
		}

		public string Name { get; set; }
		/// <summary>
		/// GroupStyle is never read in this stub: every link shows its small image, where
		/// DevExpress would show large icons for LargeIconsText.
		/// </summary>
		public NavBarGroupStyle GroupStyle { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public NavBarLinkCollection ItemLinks { get; } = new NavBarLinkCollection();
		public string Caption { get { return caption; } set { caption = value; Changed(); } }
		public bool Expanded { get { return expanded; } set { expanded = value; Changed(); } }
		public bool Visible { get { return visible; } set { visible = value; Changed(); } }

		private void Changed()
		{
			if (NavBar != null)
				NavBar.Rebuild();
		}
	}

	public class NavBarControl : FlowLayoutPanel, ISupportInitialize
	{
		private int initCount;
		/// <summary>The header of each group and the link label of each item link, made once and kept.</summary>
		private readonly Dictionary<object, Control> shown = new Dictionary<object, Control>();

		public NavBarControl()
		{
			FlowDirection = FlowDirection.TopDown;
			WrapContents = false;
			AutoScroll = true;
			Groups.Inserted = group => group.NavBar = this;
			Groups.Changed = Rebuild;
			Items.Inserted = item => item.NavBar = this;
		}

		public NotifyingCollection<NavBarGroup> Groups { get; } = new NotifyingCollection<NavBarGroup>();
		public NotifyingCollection<NavBarItem> Items { get; } = new NotifyingCollection<NavBarItem>();
		public NavBarGroup ActiveGroup { get; set; }
		public NavBarAppearances Appearance { get; } = new NavBarAppearances();
		/// <summary>
		/// LookAndFeel is kept but never read in this stub, so skins and styles set on it don't
		/// change what it draws; in DevExpress they change the bar's painting.
		/// </summary>
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		/// <summary>
		/// ExpandedWidth is not read in this stub; the bar keeps whatever width its layout gives
		/// it.
		/// </summary>
		public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
		/// <summary>
		/// View is only stored here: whatever registrator is set, this stub draws the same plain
		/// headers and links, where DevExpress takes the bar's paint style from it.
		/// </summary>
		public BaseViewInfoRegistrator View { get; set; }

		public void BeginInit()
		{
			initCount++;
		}

		public void EndInit()
		{
			initCount = Math.Max(0, initCount - 1);
			Rebuild();
		}

		/// <summary>Shows the visible groups and links in order; the others are hidden, those no longer in a group removed.</summary>
		internal void Rebuild()
		{
			if (initCount > 0)
				return;
			SuspendLayout();
			if (Appearance.Background.Options.UseBackColor)
				BackColor = Appearance.Background.BackColor;
			List<object> keys = new List<object>();
			int index = 0;
			foreach (NavBarGroup group in Groups)
			{
				keys.Add(group);
				keys.AddRange(group.ItemLinks);
				if (!group.Visible)
					continue;
				Label header = (Label)Show(group, index++, () =>
				{
					Label label = new Label();
					label.Height = 24;
					label.TextAlign = ContentAlignment.MiddleLeft;
					label.Click += (s, e) => group.Expanded = !group.Expanded;
					return label;
				});
				header.Text = (group.Expanded ? "- " : "+ ") + group.Caption;
				header.BackColor = Pick(group.Appearance.Options.UseBackColor, group.Appearance.BackColor, Appearance.GroupHeader.Options.UseBackColor, Appearance.GroupHeader.BackColor, SystemColors.ControlDark);
				header.ForeColor = Pick(group.Appearance.Options.UseForeColor, group.Appearance.ForeColor, Appearance.GroupHeader.Options.UseForeColor, Appearance.GroupHeader.ForeColor, SystemColors.ControlText);
				header.Font = group.Appearance.Options.UseFont ? group.Appearance.Font : Appearance.GroupHeader.Options.UseFont ? Appearance.GroupHeader.Font : new Font(Font, FontStyle.Bold);
				if (!group.Expanded)
					continue;
				foreach (NavBarItemLink link in group.ItemLinks.Where(l => l.Item.Visible))
				{
					LinkLabel linkLabel = (LinkLabel)Show(link, index++, () =>
					{
						LinkLabel label = new LinkLabel();
						label.Height = 22;
						label.TextAlign = ContentAlignment.MiddleLeft;
						label.ImageAlign = ContentAlignment.MiddleLeft;
						label.LinkClicked += (s, e) => link.Item.RaiseLinkClicked(link);
						return label;
					});
					// The text starts after the image: spaces before it, outside the link area.
					linkLabel.Text = "      " + link.Item.Caption;
					linkLabel.LinkArea = new LinkArea(6, (link.Item.Caption ?? "").Length);
					linkLabel.Image = link.Item.SmallImage;
				}
			}
			foreach (KeyValuePair<object, Control> entry in shown.ToList())
			{
				if (!keys.Contains(entry.Key))
				{
					shown.Remove(entry.Key);
					entry.Value.Dispose();
				}
				else if (Controls.GetChildIndex(entry.Value) >= index)
					entry.Value.Visible = false;
			}
			ResumeLayout();
		}

		private Control Show(object key, int index, Func<Control> create)
		{
			Control control;
			if (!shown.TryGetValue(key, out control) || control.Parent != this)
			{
				shown[key] = control = create();
				control.Width = ClientSize.Width - control.Margin.Horizontal;
				Controls.Add(control);
			}
			Controls.SetChildIndex(control, index);
			control.Visible = true;
			return control;
		}

		private static Color Pick(bool useFirst, Color first, bool useSecond, Color second, Color otherwise)
		{
			return useFirst ? first : useSecond ? second : otherwise;
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			foreach (Control control in Controls)
				control.Width = ClientSize.Width - control.Margin.Horizontal;
		}
	}
}
