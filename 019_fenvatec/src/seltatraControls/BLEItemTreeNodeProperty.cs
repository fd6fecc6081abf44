/*
 * Wraps one cell of a tree node. Its text comes from a business item property or a fixed string,
 * optionally passed through a formatter, and its control is built on first use. The control is a
 * link if click handlers are registered at that moment and a plain label otherwise, and either one
 * follows later changes to the property's text.
 */
using System;
using System.Windows.Forms;
using MibeVio.Types;
using fenvatec.xcsmcControls;

namespace fenvatec.seltatraControls
{
	public class BLEItemTreeNodeProperty
	{
		#region Member Variables

		private BLEItemProperty property;
		private Control control;
		private BLEItemTreeNode nodeParent;
		private MenuItem[] menuItems;

		#endregion

		#region Formater delegate
		private BLEItemTreeNodePropertyFormater propertyFormater;
		#endregion

		#region Events

		public event BLEItemTreeNodePropertyClickedEventHandler NodePropertyClicked;

		#endregion

		#region Constructors and Destructor

		// Constructors

		public BLEItemTreeNodeProperty (BLEItemProperty property) : this (property, (BLEItemTreeNodePropertyClickedEventHandler) null)
		{
		} // constructor

		/// <summary>
		/// Chains to the property constructor, which registers no click handler, and then sets the
		/// formatter.
		/// </summary>
		public BLEItemTreeNodeProperty (BLEItemProperty property, BLEItemTreeNodePropertyFormater propertyFormater) : this (property)
		{
			this.propertyFormater = propertyFormater;
		}

		/// <summary>
		/// Serves as the cell text only when no item property is set.
		/// </summary>
		private String text = "";

		public BLEItemTreeNodeProperty (BLEItemProperty property, BLEItemTreeNodePropertyClickedEventHandler nodePropertyClicked)
		{
			this.property = property;
			if (nodePropertyClicked != null)
			{
				this.NodePropertyClicked += nodePropertyClicked;
			}
		} // constructor

		public BLEItemTreeNodeProperty (String text)
		{
			this.text = text;
		} // constructor

		public BLEItemTreeNodeProperty (String text, BLEItemTreeNodePropertyClickedEventHandler nodePropertyClicked)
		{
			this.text = text;
			this.NodePropertyClicked += nodePropertyClicked;
		} // constructor

		#endregion

		#region Properties

		public String Text
		{
			get
			{
				// The property's string wins over the stored text, so when a property is present
				// the setter below changes the control but not what this getter returns.
				String retVal = (this.property == null ? this.text : this.property.ToString ());
				if (propertyFormater != null) 
				{
					retVal = propertyFormater(retVal);
				}
				return retVal;
			} // get

			set
			{
				if (this.control != null)
				{
					this.control.Text = value;
				}
				this.text = value;
			} // set
		} // Text

		public BLEItemTreeNode Node
		{
			get
			{
				return this.nodeParent;
			} // get

			set
			{
				this.nodeParent = value;
			} // set
		} // node

		public MenuItem[] MenuItems
		{
			get
			{
				return this.menuItems;
			} // get

			set
			{
				this.menuItems = value;
			} // set
		} // MenuItems

		public virtual Control Control
		{
			get
			{
				if (this.control == null)
				{
					// The choice is made only once: handlers added after Control is first read,
					// such as by the owning collection's Add, do not turn a label into a link.
					if (this.NodePropertyClicked == null)
					{
						Label label = new Label ();
						label.Visible = true;
						if (this.property != null)
						{
							this.property.PropertyChanged += this.property_PropertyChanged;
						}

						label.Text = this.Text;
						control = label;
					}
					else
					{
						LinkLabel link = new LinkLabel ();
						link.ActiveLinkColor = System.Drawing.Color.Black;
						link.LinkColor = link.ActiveLinkColor;
						link.VisitedLinkColor = link.ActiveLinkColor;
						link.BorderStyle = System.Windows.Forms.BorderStyle.None;
						link.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
						link.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
						link.Tag = this;
						link.LinkClicked += this.LinkClicked;
						link.Visible = true;
						if (this.property != null)
						{
							// Subscribing here keeps the control's text in step with the property,
							// and the formatter applies again on each change.
							this.property.PropertyChanged += this.property_PropertyChanged;
						}

						link.Text = this.Text;
						control = link;
					}
				}
				return control;
			} // get
		} // control

		#endregion

		#region event handlers
		private void property_PropertyChanged (BLEItemProperty item_property)
		{
			control.Text = Text;
		}
		#endregion

		#region Events

		// event handler for link
		private void LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel link = (LinkLabel) sender;
			// Passes this cell to the handlers, which read its node and control from it.
			this.NodePropertyClicked (this);
		} // LinkClicked
		#endregion
	} // Class BLEItemTreeNodeProperty
} // Namespace
