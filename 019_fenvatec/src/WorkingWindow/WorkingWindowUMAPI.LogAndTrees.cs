/*
 * Runs the log and audit panel and the profile, site and user trees of the UMAPI working window.
 * When a row in the database-audit grid gets focus, UpdateAuditEvent rebuilds three views from
 * that audit: the server-info labels, the log list and the script text box. It then calls
 * SearchLog, which selects the next log line matching the search box and wraps around to the top.
 * Each tree tab is set up on its first selection: its columns are built, handlers are attached to
 * the matching collection, and every item is added. Events raised later (profiles added, users
 * added to or removed from a profile, nodes checked) keep the trees and the window's selected
 * items in step.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Data;
using System.Reflection.Emit;

using log4net;

using GarteRia;
using Util;
using MibeVio.Types;
using MibeVio.Log;
using MibeVio.Fentelin;
using MibeVio.UMAPI;
using UMAPILib;


namespace fenvatec.WorkingWindow
{
	public partial class WorkingWindowUMAPI : WorkingWindow, IWorkingWindow
	{
		/// <summary>
		/// Ctrl+C copies the selected rows to the clipboard as tab-separated text. Ctrl+A selects
		/// every row.
		/// </summary>
		private void listViewLog_KeyDown(object sender, KeyEventArgs e)
		{
			// Modifiers must equal Control exactly, so Ctrl+Shift+C and similar combinations do
			// nothing here.
			if ((e.KeyCode == Keys.C)&&(e.Modifiers==Keys.Control))
			{	
				StringBuilder sb = new StringBuilder();
				foreach (ListViewItem lviewitem in this.listViewLog.SelectedItems)
				{	
					foreach (ListViewItem.ListViewSubItem sub in lviewitem.SubItems)
					{
						if (sub.Text != null) 
						{
							// The first sub-item is the item's own text, and every cell is
							// followed by a tab. For example, cells "msg", "Error" and "12:00"
							// become "msg\tError\t12:00\t" and then CRLF.
							sb.Append(sub.Text + "\t");
						}
					}
					sb.Append("\r\n");
				}
				// When nothing is selected the clipboard is left untouched, so its earlier content
				// survives.
				if (sb.Length > 0) 
				{
					Clipboard.Clear();            
					Clipboard.SetText(sb.ToString(), TextDataFormat.UnicodeText);
				}
			}
			else if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.A))
			{
				foreach (ListViewItem lviewitem in this.listViewLog.Items)
				{
					lviewitem.Selected = true;
				}
			}
		}

		private void checkBoxRegEx_CheckedChanged(object sender, EventArgs e)
		{
			// Clearing the selection makes SearchLog start from the first item, so a changed
			// pattern finds its earliest match rather than the one after the current line.
			this.listViewLog.SelectedIndices.Clear();
			this.SearchLog();
		}

		private void textBoxSearch_TextChanged(object sender, EventArgs e)
		{
			// Clearing the selection here means each keystroke restarts the search from the top of
			// the list.
			this.listViewLog.SelectedIndices.Clear();
			this.SearchLog();
		}

		private void linkButtonSearch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The selection is kept here, so each click moves on to the next match after the
			// current one.
			this.SearchLog();
		}

		private void listViewLog_Resize(object sender, EventArgs e)
		{
			// Only the single-column plain-text log is stretched to the control's width, minus 20
			// pixels. The three-column custom-tool layout keeps its fixed widths.
			if (listViewLog.Columns.Count == 1)
			{
				this.listViewLog.Columns[0].Width = this.listViewLog.Width - 20;
			}
		}

		private void gridViewDatabaseAudit_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			UpdateAuditEvent();
		}
		
		/// <summary>
		/// Selects the next item whose first-column text matches the search box and returns true if
		/// one is found. The scan starts just after the first selected index and then wraps around.
		/// For example, with 10 items and index 3 selected, it checks 4..9 and then 0..3, so the
		/// current line is tested last.
		/// </summary>
		private bool SearchLog()
		{
			// An empty list returns at once, without resetting the search box colour.
			if (this.listViewLog.Items.Count == 0)
				return false;
			int startindex = 0;
			if (this.listViewLog.SelectedIndices.Count > 0)
			{
				startindex = this.listViewLog.SelectedIndices[0] + 1;
			}
			// The colour is reset before each attempt; the pink set below marks either an invalid
			// pattern or no match.
			this.textBoxSearch.BackColor = System.Drawing.SystemColors.Window;
			System.Text.RegularExpressions.Regex r = null;
			if (this.checkBoxRegEx.Checked)
			{
				try 
				{
					r = new System.Text.RegularExpressions.Regex(this.textBoxSearch.Text, RegexOptions.IgnoreCase);
				}
				catch
				{
					// An invalid regular expression turns the box pink, scrolls to the top and
					// stops, without scanning anything.
					this.textBoxSearch.BackColor = Color.FromArgb(255, 192, 192);
					if (this.listViewLog.Items.Count > 0)
						this.listViewLog.Items[0].EnsureVisible();
					return false;
				}
			}
			// First pass, from just after the selection to the end. In plain mode both strings are
			// upper-cased, making the substring test case-insensitive. An empty search text
			// matches every item, because Contains("") is true.
			for (int i = startindex; i < listViewLog.Items.Count; i++)
			{	
				if (this.checkBoxRegEx.Checked)
				{
					if (r.IsMatch(listViewLog.Items[i].Text))
					{
						listViewLog.Items[i].Selected = true;
						listViewLog.Items[i].EnsureVisible();
						return true;
					}
				}
				else if (listViewLog.Items[i].Text.ToUpper().Contains(this.textBoxSearch.Text.ToUpper()))
				{
					listViewLog.Items[i].Selected = true;
					listViewLog.Items[i].EnsureVisible();
					return true;
				}
			}
			// Wrap-around pass over the items before the start index.
			for (int j = 0; j < startindex; j++)
			{
				if (this.checkBoxRegEx.Checked)
				{
					if (r.IsMatch(listViewLog.Items[j].Text))
					{
						listViewLog.Items[j].Selected = true;
						listViewLog.Items[j].EnsureVisible();
						return true;
					}
				}
				else if (listViewLog.Items[j].Text.ToUpper().Contains(this.textBoxSearch.Text.ToUpper()))
				{
					listViewLog.Items[j].Selected = true;
					listViewLog.Items[j].EnsureVisible();
					return true;
				}
			}
			// Nothing matched in either pass.
			this.textBoxSearch.BackColor = Color.FromArgb(255, 192, 192);
			if (this.listViewLog.Items.Count > 0)
				this.listViewLog.Items[0].EnsureVisible();
			return false;
		}
		
		/// <summary>
		/// Rebuilds the audit details for the first selected grid row. It resets every view,
		/// fetches the audit by the row's ID, and fills in the labels, then the log lines, then the
		/// script. Any exception is swallowed, leaving whatever was built so far. The finally block
		/// always shows the text box again and re-runs the search from the top.
		/// </summary>
		private void UpdateAuditEvent()
		{
			try
			{
				// The script box is hidden and emptied while the views are rebuilt.
				this.shtb.Visible = false;
				this.shtb.Text = "";
				this.shtb.EnableHighlighting = false;
				this.listViewLog.Items.Clear();
				this.listViewLog.Columns.Clear();
				this.flowLayoutPanelServerInfo.Controls.Clear();
				if (this.gridViewDatabaseAudit.SelectedRowsCount > 0)
				{
					int selRow = this.gridViewDatabaseAudit.GetSelectedRows()[0];
					// The ID column's display text is parsed with int.Parse. A non-numeric value
					// throws and lands in the empty catch below.
					string auditId = this.gridViewDatabaseAudit.GetRowCellDisplayText(selRow, this.gridViewDatabaseAudit.Columns["ID"]);
					MibeVio.UMAPI.BLEItemUMAPIAudit.UMAPIAuditData audit = ((MibeVio.UMAPI.BLEItemUMAPIAudit)ble.DatabaseAudit).GetAuditData(int.Parse(auditId));
					if (audit != null)
					{
						ResourceManager rm = new ResourceManager();
						// Keys are the three fixed SCRIPT_* entries plus one entry per server-info
						// pair. Dictionary.Add throws on a duplicate key, which ends the rebuild
						// early through the outer catch.
						Dictionary<string, string> dict = new Dictionary<string, string>();
						dict.Add("SCRIPT_NAME", audit.scriptName);
						dict.Add("SCRIPT_SIZE", audit.script.Length.ToString());
                        dict.Add("SCRIPT_INTERPRETER", rm.GetString("ServerInfo." + audit.scriptInterpreter));
						// Server info is a ';'-separated list of key=value pairs. Empty segments
						// and segments without '=' are dropped.
						string[] _serverInfo = audit.serverInfo.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
						foreach (string _serverInfoItem in _serverInfo)
						{
							if (_serverInfoItem.Contains("="))
							{
								// Key and value are both upper-cased, and the value keeps
								// everything after the first '='. For example, "a=1;b=x=y" gives
								// A→"1" and B→"X=Y".
								dict.Add(_serverInfoItem.Substring(0, _serverInfoItem.IndexOf('=')).ToUpper(), _serverInfoItem.Substring(_serverInfoItem.IndexOf('=') + 1, _serverInfoItem.Length - _serverInfoItem.IndexOf('=') - 1).ToUpper());
							}
						}
						bool toggle = true;
						foreach (KeyValuePair<string, string> _serverInfoItem in dict)
						{
							// Entries with empty values get no label. SCRIPT_SIZE is always at
							// least "0", so it is always shown.
							if (_serverInfoItem.Value != null && _serverInfoItem.Value.Length > 0)
							{
								string lregvalue = rm.GetString("ServerInfo." + _serverInfoItem.Key);
								System.Windows.Forms.Label _panel = new System.Windows.Forms.Label();
								_panel.Margin = new System.Windows.Forms.Padding(2);
								_panel.AutoSize = true;
								_panel.Dock = System.Windows.Forms.DockStyle.Fill;
                                _panel.BackColor = System.Drawing.Color.White;
                                // The caption comes from the resource "ServerInfo.<KEY>"; when
                                // that lookup returns null, the raw upper-case key is used
                                // instead.
                                _panel.Text = (lregvalue == null ? _serverInfoItem.Key : lregvalue) + " : " + _serverInfoItem.Value;
								this.flowLayoutPanelServerInfo.Controls.Add(_panel);
								toggle = !toggle;
							}
						}
						Application.DoEvents();		//la liste des "pastilles" doit etre terminee avant de faire les op suivantes (lignes de log)
						// Custom-tool audits store their log as XML, which is loaded into a
						// DataTable. All other interpreters store plain text.
						if (audit.scriptInterpreter == typeof(MibeVio.Database.ScriptInterpreterCustomTool).ToString())
						{
							// With three columns, listViewLog_Resize no longer stretches the
							// message column.
							this.listViewLog.Columns.Add(rm.GetString("DatabaseAudit.listViewLog.Columns.Message"), 600);
							this.listViewLog.Columns.Add(rm.GetString("DatabaseAudit.listViewLog.Columns.Level"), 80);
							this.listViewLog.Columns.Add(rm.GetString("DatabaseAudit.listViewLog.Columns.Timestamp"), 100);
							// log as a dataTable created from the xml log in DB
							DataTable dtLog = Util.Log.GetDataTableFromXmlInMemory(audit.scriptLog);

							// add datatable rows.
							foreach (DataRow r in dtLog.Rows)
							{
								// Each column is optional. If Level is missing, Timestamp moves
								// into the second column. If Message is missing, the row's text
								// stays empty.
								ListViewItem logitem = new ListViewItem();
                                if (dtLog.Columns.Contains("Message"))
								{
									string message = r["Message"].ToString();
									// Passwords are masked before the message reaches the list.
									UMAPILib.Schema.HidePasswords(ref message);
									logitem.Text = message;
								}
                                if (dtLog.Columns.Contains("Level"))
                                {
                                    logitem.SubItems.Add(r["Level"].ToString());
                                    // Rows are coloured by level: Error is red, Warning is yellow,
                                    // and every other level, including unrecognised ones, is lime.
                                    if (UMAPIAudit.AuditState(r["Level"].ToString()) == UMAPIAudit.eAuditState.Error)
                                        logitem.BackColor = Color.Red;
                                    else if (UMAPIAudit.AuditState(r["Level"].ToString()) == UMAPIAudit.eAuditState.Warning)
                                        logitem.BackColor = Color.Yellow;
                                    else
                                        logitem.BackColor = Color.Lime;
                                }
                                if (dtLog.Columns.Contains("Timestamp"))
                                {
                                    logitem.SubItems.Add(r["Timestamp"].ToString());
                                }
								this.listViewLog.Items.Add(logitem);
							}
						}
						else
						{
							// A single column is created, so the Resize handler will keep it
							// stretched.
							this.listViewLog.Columns.Add(rm.GetString("DatabaseAudit.listViewLog.Columns.Message"), 600);
							// log
							string[] loglines = audit.scriptLog.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
							for (int i = 0; i < loglines.Length; i++)
							{
								// Each line is masked on its own, then trimmed before it is added.
								UMAPILib.Schema.HidePasswords(ref loglines[i]);
								this.listViewLog.Items.Add(loglines[i].Trim());
							}
						}
						Application.DoEvents();		//la liste des logs doit etre terminee avant de faire les op suivantes (script)
						// The highlighting syntax is chosen by comparing the interpreter string
						// with full type names. An interpreter matching no branch keeps whatever
						// syntax the box already had.
						if (audit.scriptInterpreter == typeof(MibeVio.Database.ScriptInterpreterSqlPlus).ToString())
						{
							shtb.SetSyntax(fenvatec.Controls.SyntaxHighlightingTextBox.SyntaxEnum.SQL_ORACLE);
						}
						else if (audit.scriptInterpreter == typeof(MibeVio.Database.ScriptInterpreterSqlCmd).ToString())
						{
							shtb.SetSyntax(fenvatec.Controls.SyntaxHighlightingTextBox.SyntaxEnum.TSQL_MSSQL);
						}
						else if (audit.scriptInterpreter == typeof(MibeVio.Database.ScriptInterpreterCustomTool).ToString())
						{
							shtb.SetSyntax(fenvatec.Controls.SyntaxHighlightingTextBox.SyntaxEnum.None);
						}
						else if (audit.scriptInterpreter == UMAPILib.UMAPIAudit.AUDIT_INTERPRETER_QUERY)
						{
							// For query audits the PROVIDER server-info entry decides the syntax.
							// When that key is absent, the dictionary lookup throws and T-SQL is
							// used.
							try
							{
								// Values were upper-cased when parsed, so this test catches any
								// casing of the provider name.
								if (dict["PROVIDER"].Contains("ORACLE"))
								{
									shtb.SetSyntax(fenvatec.Controls.SyntaxHighlightingTextBox.SyntaxEnum.SQL_ORACLE);
								}
								else
								{
									shtb.SetSyntax(fenvatec.Controls.SyntaxHighlightingTextBox.SyntaxEnum.TSQL_MSSQL);
								}
							}
							catch
							{
								shtb.SetSyntax(fenvatec.Controls.SyntaxHighlightingTextBox.SyntaxEnum.TSQL_MSSQL);
							}
						}
						// The script is rebuilt line by line with AppendLine, with passwords
						// masked per line. Blank lines are dropped, just as in the plain log.
						string[] arrayOfStrings = audit.script.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
						StringBuilder sb = new StringBuilder();
						for (int i = 0; i < arrayOfStrings.Length; i++)
						{
							UMAPILib.Schema.HidePasswords(ref arrayOfStrings[i]);
							sb.AppendLine(arrayOfStrings[i]);
						}
						this.shtb.Text = sb.ToString();
						// Highlight is called only when the original script is under 50000
						// characters; longer scripts are shown as plain text.
						if (audit.script.Length < 50000)
						{
							this.shtb.Highlight();
						}
					}
				}
			}
			catch{}
			finally
			{
				// This runs even after a swallowed exception, so the box never stays hidden.
				// Because the selection is cleared, the search matches from the first log line.
				shtb.Visible = true;
				listViewLog.SelectedIndices.Clear();
				this.SearchLog();
			}
		}
		/// <summary>
		/// One-time setup of the profiles tab. Profiles added later reach the tree through
		/// ProfileAdded, and their state changes through ProfileChanged.
		/// </summary>
		private void tabPageProfiles_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			ble.Profiles.ItemAdded += new ItemAddedHandler(ProfileAdded);
			ble.Profiles.StateChanged += new StateChangedHandler(ProfileChanged);

			// The third header uses cszPropertyIsNtGroup; AddProfile fills that cell with the
			// localized profile type.
			profilesTreeView.Nodes.Columns.Name = cszProfilesColumns;
			profilesTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(profilesTreeView.Nodes.Columns, cszPropertyName, this.fontName, 300));
			profilesTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(profilesTreeView.Nodes.Columns, cszPropertyDescription, this.fontAttribut, 350));
			profilesTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(profilesTreeView.Nodes.Columns, cszPropertyIsNtGroup, this.fontAttribut, 350));
			profilesTreeView.Nodes.Columns.Show();

			foreach (BLEItemUMAPIProfile profile in ble.Profiles) 
			{
				AddProfile(profile);
			}
		}

		/// <summary>
		/// Called when user selects tabPageProfiles.
		/// </summary>
		private void tabPageProfiles_Selected(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			// Makes the profiles collection and the checked profile nodes the window's selected
			// items. It then replays nodeProfile_BeforeExpand for the first expanded node only.
			Refresh(new WorkingWindowUMAPIProfiles());
			AddSelectedItem(ble.Profiles);
			AddSelectedItems(profilesTreeView.CheckedItems);

			foreach (fenvatec.xcsmcControls.BLEItemTreeNode node in profilesTreeView.Nodes)
			{
				if (node.IsExpanded)
				{
					nodeProfile_BeforeExpand(node);
					break;
				}
			}
		}

		/// <summary>
		/// Same setup as the profiles tab, using the same handlers and column constants. AddProfile
		/// sends each item to the sites tree because of its ProfileKind.
		/// </summary>
		private void tabPageSites_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			ble.Sites.ItemAdded += new ItemAddedHandler(ProfileAdded);
			ble.Sites.StateChanged += new StateChangedHandler(ProfileChanged);

			sitesTreeView.Nodes.Columns.Name = cszProfilesColumns;
			sitesTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(sitesTreeView.Nodes.Columns, cszPropertyName, this.fontName, 300));
			sitesTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(sitesTreeView.Nodes.Columns, cszPropertyDescription, this.fontAttribut, 350));
			sitesTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(sitesTreeView.Nodes.Columns, cszPropertyIsNtGroup, this.fontAttribut, 350));
			sitesTreeView.Nodes.Columns.Show();

			foreach (BLEItemUMAPIProfile profile in this.ble.Sites) 
			{
				AddProfile(profile);
			}
		}

		/// <summary>
		/// Called when user selects tabPageSites.
		/// </summary>
		private void tabPageSites_Selected(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			// Mirrors tabPageProfiles_Selected for the sites tree.
			Refresh(new WorkingWindowUMAPISites());
			AddSelectedItem(ble.Sites);
			AddSelectedItems(sitesTreeView.CheckedItems);

			foreach (fenvatec.xcsmcControls.BLEItemTreeNode node in sitesTreeView.Nodes)
			{
				if (node.IsExpanded)
				{
					nodeProfile_BeforeExpand(node);
					break;
				}
			}
		}

		/// <summary>
		/// One-time setup of the users tab: seek control, three columns, the handler for added
		/// users, then one node per existing user.
		/// </summary>
		private void tabPageUsers_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			usersTreeView.Nodes.ShowSeekControl();
			usersTreeView.Nodes.Columns.Name = cszUsersColumns;
			usersTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(usersTreeView.Nodes.Columns, cszPropertyName, this.fontName, 150));
			usersTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(usersTreeView.Nodes.Columns, cszPropertyDescription, this.fontAttribut, 150));
			usersTreeView.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(usersTreeView.Nodes.Columns, cszPropertySecurityLevel, this.fontAttribut, 200));
			usersTreeView.Nodes.Columns.Show();

			// Handler dynamically added Users
		    ble.Users.ItemAdded += new ItemAddedHandler(UsersCollection_UserAdded);

			foreach (BLEItemUMAPIUser user in this.ble.Users) 
			{
				AddUser(user);
			}
		}

		/// <summary>
		/// Makes the users collection and the checked user nodes the selection. It also resets each
		/// user's profile filter, undoing SetProfileFilter calls made by the profile and site
		/// trees.
		/// </summary>
		private void tabPageUsers_Selected(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
            this.Refresh(new fenvatec.WorkingWindow.WorkingWindowUMAPIUsers());
            AddSelectedItem(ble.Users);
			AddSelectedItems(usersTreeView.CheckedItems);

			foreach (BLEItemUMAPIUser user in ble.Users)
				user.ResetProfileFilter();
		}

		private void node_CheckedChanged(fenvatec.xcsmcControls.BLEItemTreeNode control)
		{
			// Exclusivity applies only when a node becomes checked and its item is exactly
			// BLEItemUMAPIProfile; an exact type test is used, not an is-check.
			if (control.Checked && (control.Item.GetType().Equals(typeof(BLEItemUMAPIProfile))))
			{
				// Checking a profile unchecks every other checked profile, and checking a site
				// does the same in the sites tree. So at most one of each is checked through this
				// path.
				if (((BLEItemUMAPIProfile)control.Item).ProfileKind == UMAPILib.UmapiEnums.UmapiProfileKindEnum.Profile)
				{
					foreach (fenvatec.xcsmcControls.BLEItemTreeNode node in profilesTreeView.Nodes)
					{
						if ((node.Item.Name != control.Item.Name) && node.Checked)
						{
							node.Checked = false;
							// The main window's actions are cleared once for each node that gets
							// unchecked.
							frmMain.GetInstance().ClearActions();
						}
					}
				}
				else
				{
					foreach (fenvatec.xcsmcControls.BLEItemTreeNode node in sitesTreeView.Nodes)
					{
						if ((node.Item.Name != control.Item.Name) && node.Checked)
						{
							node.Checked = false;
							frmMain.GetInstance().ClearActions();
						}
					}
				}
			}
			// Runs for every check change, including unchecks and non-profile items.
			ToggleSelectedItem(control.Item, control.Checked);
		}

		public fenvatec.xcsmcControls.BLEItemTreeView GetProfileTreeView()
		{
			return this.profilesTreeView;
		}

		public fenvatec.xcsmcControls.BLEItemTreeView GetSiteTreeView()
		{
			return this.sitesTreeView;
		}

		/// <summary>
		/// Builds a tree node with name, description and localized type cells, and hooks the
		/// profile's membership events. When a user is logged in, it colours the node by grant
		/// status. Profile-kind items go into the profiles tree and everything else into the sites
		/// tree.
		/// </summary>
		private void AddProfile(BLEItemUMAPIProfile profile)
		{
			fenvatec.xcsmcControls.BLEItemTreeNode nodeProfile = 
				new fenvatec.xcsmcControls.BLEItemTreeNode(profile);
			nodeProfile.BeforeFirstExpand += new fenvatec.xcsmcControls.BeforeFirstExpandHandler(nodeProfile_BeforeFirstExpand);
			nodeProfile.BeforeExpand += new fenvatec.xcsmcControls.BeforeExpandHandler(nodeProfile_BeforeExpand);

			// Add and remove both go to the same handler, which refreshes the affected user's node
			// in the users tree.
			profile.ItemAdded += new ItemAddedHandler(profile_ItemAddRemove);
			profile.ItemRemoved += new ItemRemovedHandler(profile_ItemAddRemove);

			fenvatec.seltatraControls.BLEItemTreeNodeProperty pname = new fenvatec.seltatraControls.BLEItemTreeNodeProperty(profile.Name);
			nodeProfile.Properties.Add(pname);

			ResourceManager rm = new ResourceManager();
			// Only Profile-kind items get the permissions menu entry; sites get an empty menu.
			if (profile.ProfileKind == UMAPILib.UmapiEnums.UmapiProfileKindEnum.Profile)
			{
				string cmdPermissions = rm.GetString("profilesLinkPermissions");
				pname.MenuItems = new System.Windows.Forms.MenuItem[]{ new fenvatec.xcsmcControls.MenuItemBLEItem(cmdPermissions, new System.EventHandler(OnUAWProfilePermissions_Clicked), profile) };
			}
			else
			{
				pname.MenuItems = new MenuItem[]{ };
			}

			nodeProfile.Properties.Add(new fenvatec.seltatraControls.BLEItemTreeNodeProperty(profile.Description));
			// The type cell is the resource looked up by the ProfileType enum name.
			nodeProfile.Properties.Add(new fenvatec.seltatraControls.BLEItemTreeNodeProperty(rm.GetString(profile.ProfileType.ToString())));
			
			// if connection established, update item
			if (!string.IsNullOrEmpty(LoggedUser.GetInstance().User.Code))
			{
				// Green keeps black text. Red and LoginNotChecked both give red, and Orange gives
				// orange. Any other status leaves the default colour.
				if (profile.GrantStatusC == UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.Green)
				{
					nodeProfile.TextColor = Color.Black;
				}
				else
				{
					if (profile.GrantStatusC == UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.Red)
					{
						nodeProfile.TextColor = Color.Red;
					}
					else if (profile.GrantStatusC == UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.LoginNotChecked)
					{
						nodeProfile.TextColor = Color.Red;
						// The item's Name is replaced by a new BLEItemPropertyString built from
						// its current string form.
						BLEItemPropertyString iname = new BLEItemPropertyString(nodeProfile.Item.Name.ToString());
						nodeProfile.Item.Name = iname;
					}
					else if (profile.GrantStatusC == UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.Orange)
					{
						nodeProfile.TextColor = Color.Orange;
						BLEItemPropertyString iname = new BLEItemPropertyString(nodeProfile.Item.Name.ToString());
						// The suffix is appended to the node's own Name, not to the item's.
						nodeProfile.Name += "(pending suppression)";
						nodeProfile.Item.Name = iname;
					}
				}
			}
			
			if (profile.ProfileKind == UMAPILib.UmapiEnums.UmapiProfileKindEnum.Profile)
				profilesTreeView.Nodes.Add(nodeProfile);
			else
				sitesTreeView.Nodes.Add(nodeProfile);
		}

		/// <summary>
		/// Runs on a profile node's first expansion. It builds the child columns, enables paging,
		/// adds one node per member user, and only then subscribes profile_ItemAdded for later
		/// additions.
		/// </summary>
		private void nodeProfile_BeforeFirstExpand(fenvatec.xcsmcControls.BLEItemTreeNode nodeProfile)
		{
			BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)nodeProfile.Item;

			nodeProfile.Nodes.ShowSeekControl();
			nodeProfile.Nodes.Columns.Name = cszProfileColumns;
			nodeProfile.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(nodeProfile.Nodes.Columns, cszPropertyName, this.fontName, 150));
			nodeProfile.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(nodeProfile.Nodes.Columns, cszPropertyDescription, this.fontAttribut, 150));
			nodeProfile.Nodes.Columns.Add(new fenvatec.xcsmcControls.BLEItemTreeNodeColumnHeader(nodeProfile.Nodes.Columns, cszPropertySecurityLevel, this.fontAttribut, 200));
			nodeProfile.Nodes.Columns.Show();

			nodeProfile.Nodes.AllowPaging();
			foreach (BLEItemUMAPIUser user in profile) 
			{
				AddProfileUser(nodeProfile, user);
			}
			
			profile.ItemAdded += new ItemAddedHandler(profile_ItemAdded);
		}

		private void AddProfileUser(fenvatec.xcsmcControls.BLEItemTreeNode nodeProfile, BLEItemUMAPIUser user)
		{
			fenvatec.xcsmcControls.BLEItemTreeNode nodeUser = 
				new fenvatec.xcsmcControls.BLEItemTreeNode(user);

			// When the session user's CountSecurityLevel is Model, members whose link to this
			// profile or site is Forbidden are shown in red.
			if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.Model == ble.User.CountSecurityLevel)
			{
                BLEItemUMAPIProfile _profile = nodeProfile.Item as BLEItemUMAPIProfile;

                if (_profile != null && user.GetProfileLinkStatus(_profile.Name, _profile.ProfileKind) == UMAPILib.UmapiEnums.UmapiUserProfileLinkStatusEnum.Forbidden)
                {
                    nodeUser.TextColor = Color.Red;
                }
			}

			nodeUser.HidePlusMinus();

			ResourceManager rm = new ResourceManager();
			fenvatec.seltatraControls.BLEItemTreeNodeProperty pname = new fenvatec.seltatraControls.BLEItemTreeNodeProperty(user.Name);
			nodeUser.Properties.Add(pname);
			nodeUser.Properties.Add(new fenvatec.seltatraControls.BLEItemTreeNodeProperty(user.Description));
			// The cell text is the security level, plus the inherited marker when the level is not
			// set on the user. When the user is virtual, ", " and the virtual marker follow.
			nodeUser.Properties.Add(new fenvatec.seltatraControls.BLEItemTreeNodeProperty(GetText(user.SecurityLevel) + (user.IsSecurityLevelDefined ? "" : this.GetString("SecurityLevel.Inherited")) + ((user.Virtual) ? ", " + rm.GetString(cszUserIsVirtual) : "")));
			// Tag points back to the parent profile node.
			nodeUser.Tag = nodeProfile;
			nodeProfile.Nodes.Add(nodeUser);

			nodeUser.ItemStateChanged += new fenvatec.xcsmcControls.ItemStateChangedHandler(nodeUser_ItemStateChanged);
		}

		/// <summary>
		/// Adds a child node for a user added to an already expanded profile or site. It searches
		/// the tree matching the owner's kind and updates only the first node with the owner's
		/// name.
		/// </summary>
		public void profile_ItemAdded(IBLEItem owner, IBLEItem item)
		{
			BLEItemUMAPIUser user = (BLEItemUMAPIUser)item;
			BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)owner;

			fenvatec.xcsmcControls.BLEItemTreeView itemsTreeView;
			if (profile.ProfileKind == UMAPILib.UmapiEnums.UmapiProfileKindEnum.Profile)
				itemsTreeView = this.profilesTreeView;
			else
				itemsTreeView = this.sitesTreeView;
			
			foreach (fenvatec.xcsmcControls.BLEItemTreeNode node in itemsTreeView.Nodes)
			{
				BLEItemUMAPIProfile nodeProfile = (BLEItemUMAPIProfile)node.Item;
				if (profile.Name == nodeProfile.Name)
				{
					AddProfileUser(node, user);
					//need to apply filters
					if (itemsTreeView.Visible)
					{
						if (node.IsExpanded)
						{
							user.SetProfileFilter(nodeProfile.Name, nodeProfile.ProfileKind);
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Called for both additions and removals. It refreshes the first users-tree node whose
		/// name matches, through nodeUser_ItemStateChanged.
		/// </summary>
		public void profile_ItemAddRemove(IBLEItem owner, IBLEItem item)
		{
			BLEItemUMAPIUser user = (BLEItemUMAPIUser)item;

			foreach (fenvatec.xcsmcControls.BLEItemTreeNode node in this.usersTreeView.Nodes)
			{
				BLEItemUMAPIUser nodeUser = (BLEItemUMAPIUser)node.Item;
				// Since nodeUser is not a loaded User, unable to Count()...
				if (user.Name == nodeUser.Name)
				{
					nodeUser_ItemStateChanged(node, nodeUser);
					break;
				}
			}
		}

		/// <summary>
		/// Builds a users-tab node with a permissions menu and the same three cells as
		/// AddProfileUser. In Model mode with a logged-in user, the node is red when the user has
		/// no Ok link to any profile or site.
		/// </summary>
		private void AddUser(BLEItemUMAPIUser user)
		{
			fenvatec.xcsmcControls.BLEItemTreeNode nodeUser = 
				new fenvatec.xcsmcControls.BLEItemTreeNode(user);

			nodeUser.HidePlusMinus();

			fenvatec.seltatraControls.BLEItemTreeNodeProperty pname = new fenvatec.seltatraControls.BLEItemTreeNodeProperty(user.Name);
			ResourceManager rm = new ResourceManager();
			string cmdPermissions = rm.GetString("usersLinkPermissions");
			pname.MenuItems = new System.Windows.Forms.MenuItem[]{ new fenvatec.xcsmcControls.MenuItemBLEItem(cmdPermissions, new System.EventHandler(OnUAWUserPermissions_Clicked), user)};

			nodeUser.Properties.Add(pname);
			nodeUser.Properties.Add(new fenvatec.seltatraControls.BLEItemTreeNodeProperty(user.Description));
			nodeUser.Properties.Add(new fenvatec.seltatraControls.BLEItemTreeNodeProperty(GetText(user.SecurityLevel) + (user.IsSecurityLevelDefined ? "" : this.GetString("SecurityLevel.Inherited")) + ((user.Virtual) ? ", " + rm.GetString(cszUserIsVirtual) : "")));
			if (BLEUMAPI.GetInstance().CountSecurityLevel == UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.Model)
			{
				if (!string.IsNullOrEmpty(LoggedUser.GetInstance().User.Code))
				{
					// The flag starts true and is cleared by the first Ok link. Sites are checked
					// only if no profile link was Ok. For example, a user linked only to one site
					// passes the profile loop, clears the flag in the site loop, and stays
					// uncoloured.
					bool undefined = true;
					foreach (IBLEItem profile in this.ble.Profiles)
					{
						if (user.GetProfileLinkStatus(profile.Name, UMAPILib.UmapiEnums.UmapiProfileKindEnum.Profile) == UMAPILib.UmapiEnums.UmapiUserProfileLinkStatusEnum.Ok)
						{
							undefined = false;
							break;
						}
					}
					if (undefined)
					{
						foreach (IBLEItem site in this.ble.Sites)
						{
							if (user.GetProfileLinkStatus(site.Name, UMAPILib.UmapiEnums.UmapiProfileKindEnum.Site) == UMAPILib.UmapiEnums.UmapiUserProfileLinkStatusEnum.Ok)
							{
								undefined = false;
								break;
							}
						}
					}
					if (undefined)
						nodeUser.TextColor = Color.Red;
				}
			}
			usersTreeView.Nodes.Add(nodeUser);

			// State changes on the user item are routed to nodeUser_ItemStateChanged, the same
			// handler profile_ItemAddRemove calls.
			nodeUser.ItemStateChanged += new fenvatec.xcsmcControls.ItemStateChangedHandler(nodeUser_ItemStateChanged);
		}

		public void SelectTabPage(string name)
		{
			tabControl.SelectTabPage(name);
		}

		/// <summary>
		/// Hooked to both the Profiles and Sites collections; AddProfile picks the tree from the
		/// item's ProfileKind.
		/// </summary>
		public void ProfileAdded(IBLEItem owner, IBLEItem item)
		{
			AddProfile((BLEItemUMAPIProfile)item);
		}

	}
}
