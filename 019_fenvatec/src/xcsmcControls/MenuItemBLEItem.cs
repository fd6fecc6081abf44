/*
 * Context-menu item that carries the business item it acts on and, when one is given, the action
 * to perform. A shared click handler can read both back from the clicked menu item. The
 * two-argument-plus-item constructor leaves Action at its default value.
 */
using System;
using System.Drawing;

using MibeVio.Types;

namespace fenvatec.xcsmcControls
{ 
	public class MenuItemBLEItem : RichMenuItem
    {

        BLEAction action;
        IBLEItem item;

        public MenuItemBLEItem(string text, EventHandler onClick, IBLEItem item)
            : base(text, onClick)
        {
            this.item = item;
        }

        public MenuItemBLEItem(string text, EventHandler onClick, IBLEItem item, BLEAction action, Image image)
            : base(text, onClick, image)
        {
            this.item = item;
            this.action = action;
        }



        public MenuItemBLEItem(string text, EventHandler onClick,IBLEItem item, BLEAction action,String key)
            :base(text,onClick)
        {
            this.item = item;
            this.action = action;       
        }

		public IBLEItem Item
		{
			get{return item;}
		}

        public BLEAction Action
        {
            get { return action; }
        }
    }
}
