/*
 * Manages one DevExpress navigation-bar group of shortcut links, keyed by each shortcut's Key. The
 * first time a shortcut is added, this creates a NavBarItem with a looked-up caption, an icon from
 * the shared ImageDictionary and the shortcut in its Tag. It registers the item in both the
 * control and the group, then wraps it in a private use counter. Later adds and removes only move
 * that counter and the link's visibility. A click on a link raises ShortcutClicked with the
 * shortcut as sender. ImageDictionary.CreateInstance must have run before the first AddShortcut,
 * because the icon lookup goes through GetInstance.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;


using MibeVio.Types;
using DevExpress.XtraNavBar;

namespace fenvatec.xcsmcControls
{
    public class NavBarGroup
    {
        private DevExpress.XtraNavBar.NavBarControl navBarControl;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup;
        private ResourceManager rm;

        /// <summary>
        /// Maps each shortcut Key to its private NavBarItem wrapper. Entries are never removed,
        /// only hidden, so each key's DevExpress item is created at most once.
        /// </summary>
        private System.Collections.Hashtable navBarItems;

        public event EventHandler ShortcutClicked;

        public NavBarGroup(DevExpress.XtraNavBar.NavBarControl navBarControl, DevExpress.XtraNavBar.NavBarGroup navBarGroup)
        {
            this.navBarControl = navBarControl;
            this.navBarGroup = navBarGroup;
            this.rm = new ResourceManager();

            this.navBarItems = new Hashtable();

        }

        private String GetString(String key)
        {
            return rm.GetString(key);
        }

        public void AddShortcut(BLEShortcut shortcut)
        {
            this.AddLink(shortcut, this.GetString(shortcut.Key), Color.Black);
        }
        
        protected void AddLink(BLEShortcut shortcut, String linkText, Color linkColor)
        {
            // A known key is not rebuilt: its wrapper is shown and its count raised. The caption,
            // icon and Tag set on the first add are kept.
            if (!this.navBarItems.Contains(shortcut.Key))
            {
                DevExpress.XtraNavBar.NavBarItem navBarItem = new DevExpress.XtraNavBar.NavBarItem();

                navBarItem.Caption = linkText;
                navBarItem.Name = shortcut.Key;

                ImageDictionary imageDictionnary = ImageDictionary.GetInstance();
                // An unknown key gets a null image from the indexer, leaving the link without an
                // icon.
                navBarItem.SmallImage = imageDictionnary[shortcut.Key];
                navBarItem.Tag = shortcut;

                navBarItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItem_LinkClicked);

                //add the item to the control and the group
                this.navBarControl.Items.Add(navBarItem);
                this.navBarGroup.ItemLinks.Add(navBarItem);

                //add the item to the table
                this.navBarItems[shortcut.Key] = new NavBarItem(navBarItem);
            }
            else
            {
                ((NavBarItem)this.navBarItems[shortcut.Key]).Show();
            }
        }
        private void navBarItem_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            DevExpress.XtraNavBar.NavBarItem navBarItem = (DevExpress.XtraNavBar.NavBarItem)sender;
            // Only a Tag whose runtime type is exactly BLEShortcut raises the event, because a
            // derived type fails the Equals check. Subscribers receive the shortcut as the sender
            // and null event arguments.
            if (navBarItem.Tag != null && navBarItem.Tag.GetType().Equals(typeof(BLEShortcut)))
            {
                BLEShortcut shortcut = (BLEShortcut)navBarItem.Tag;
                if (ShortcutClicked!=null)
                    ShortcutClicked(shortcut, null);
            }
        }

        public void RemoveShortcut(BLEShortcut shortcut)
        {
            try
            {
                // Removing decrements the use count. The link disappears only once every add has
                // been matched by a remove.
                if (this.navBarItems.Contains(shortcut.Key))
                {
                    ((NavBarItem)this.navBarItems[shortcut.Key]).Hide();
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Hides every link and sets each count to 0 but keeps the entries. A later AddShortcut for
        /// the same key then takes the Show path and restores the link with a count of 1.
        /// </summary>
        public void Clear()
        {
            foreach (System.Collections.DictionaryEntry entry in this.navBarItems)
            {
                ((NavBarItem)entry.Value).Reset();
            }
        }

        /// <summary>
        /// Re-reads every caption, visible or not, from a new resource lookup by the shortcut's
        /// Key.
        /// </summary>
        public void Refresh()
        {
            foreach (System.Collections.DictionaryEntry entry in this.navBarItems)
            {
                ((NavBarItem)entry.Value).Refresh();
            }
        }

        #region NavBarItem Class
        /// <summary>
        /// Counts how many times a shortcut has been added without a matching remove, and ties the
        /// link's visibility to that count. For example, two adds followed by one remove leave a
        /// count of 1 and the link visible. A second remove reaches 0 and hides it.
        /// </summary>
        private class NavBarItem
        {
            private int count;
            private DevExpress.XtraNavBar.NavBarItem navBarItem;

            public NavBarItem(DevExpress.XtraNavBar.NavBarItem navBarItem)
            {
                this.navBarItem = navBarItem;
                this.count = 1;

            }
            public void Show()
            {
                this.navBarItem.Visible = true;
                this.count++;
            }
            public void Hide()
            {
                if (this.count > 0)
                {
                    this.count--;
                }
                // The link is hidden only when the count lands exactly on 0.
                if (this.count == 0)
                {
                    this.navBarItem.Visible = false;
                }
            }
            public void Reset()
            {
                this.count = 0;
                this.navBarItem.Visible = false;
            }
            public void Refresh()
            {
                BLEShortcut shortcut = (BLEShortcut)this.navBarItem.Tag;
                ResourceManager rm = new ResourceManager();

                this.navBarItem.Caption = rm.GetString(shortcut.Key);
            }
        }
        #endregion

    }
}
