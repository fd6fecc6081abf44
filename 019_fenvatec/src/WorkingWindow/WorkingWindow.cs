/*
 * Base user control for the main form's working windows: subclasses supply content through OnLoad,
 * OnAction and OnLoadBLEView, and this class holds the shared selection logic. Each item added to
 * or removed from the selection makes the main form add or remove one action shortcut per action
 * the logged user may run, called by method name through reflection. ExecuteAction sends a
 * shortcut to one of several handlers: the two validation keys are handled here after a
 * confirmation prompt, and other keys go to an action form, then a wizard, then OnAction.
 * LoadWorkingWindow publishes linked tasks filtered by the user's view permissions.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MibeVio.Types;
using MibeVio.UMAPI;

namespace fenvatec.WorkingWindow
{
	public class WorkingWindow : System.Windows.Forms.UserControl
	{
		private ResourceManager resourceManager;
		/// <summary>
		/// Null until the first add and after Refresh(object); every change replaces it with a new
		/// array.
		/// </summary>
		private IBLEItem[] selectedItems;
		
		public WorkingWindow()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			resourceManager = new ResourceManager();
		}

		public void LoadWorkingWindow()
		{
			BLE ble = OnLoad();
			if (ble != null)
			{
				GarteRia.LoggedUser logged = GarteRia.LoggedUser.GetInstance();
				ArrayList tasksAL = new ArrayList();
				// A shortcut is kept unless a view of that name is found whose permission check
				// fails. When several tasks have such a view, the last one found decides, because
				// break only leaves the view loop. A shortcut with no matching view is always
				// kept.
				foreach (BLEShortcut shortcut in ble.LinkedTasks)
				{
					bool add = true;
					foreach (DictionaryEntry pair in frmMain.GetInstance().MibeVio)
					{
						IBLE task = (IBLE)pair.Value;
						foreach (BLEView v in task.Views)
						{
							if (v.Name == shortcut.Key)
							{
								add = logged.IsAllowedTo(v);
								break;
							}
						}
					}
					if (add)
						tasksAL.Add(shortcut);
				}
				BLEShortcut[] tasks = new BLEShortcut[tasksAL.Count];
				tasksAL.CopyTo(tasks, 0);
				frmMain.GetInstance().LinkedTasks = tasks;
			}
		}

		/// <summary>
		/// Hides this control and clears the main form's actions before asking the main form to
		/// open the window for the shortcut.
		/// </summary>
		protected virtual void CloseWorkingWindow(BLEShortcut shortcut)
		{
			this.Hide();
			frmMain.GetInstance().ClearActions();
			frmMain.GetInstance().OpenWorkingWindow(shortcut);
		}

		/// <summary>
		/// The values in this hashtable are cast to IBLE when linked tasks are filtered.
		/// </summary>
		public Hashtable MibeVio
		{
			get
			{
				return frmMain.GetInstance().MibeVio;
			}
		}

		protected virtual void OnAction(BLEShortcut shortcut){}
		public void ExecuteAction(BLEShortcut shortcut)
		{
			ArrayList arrayList = new ArrayList();
			IBLEItem umapiProfile = null;
			string keyExt = "";
			// Needs a selection made since construction or Refresh(object); a null array throws
			// here. When several items match, the last matching item and its KeyExt win.
			foreach (IBLEItem i in selectedItems)
			{
				foreach (BLEAction action in i.Actions)
				{
					if (action.Key == shortcut.Key)
					{
						if (string.Compare(shortcut.Key, "UMAPIValidateProfile") == 0 || 
							string.Compare(shortcut.Key, "UMAPIValidateSite") == 0)
						{
							umapiProfile = i;
						}
						arrayList.Add(i);
						keyExt = action.KeyExt;
					}
				}
			}
			if (string.Compare(shortcut.Key, "UMAPIValidateProfile") == 0)
			{
				if (MessageBox.Show(null, WorkingWindowUMAPI.MsgValidateProfile, "", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					((BLEItemUMAPIProfile)umapiProfile).Validate(UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.UMAPI_STATUS_VALIDATED);
					WorkingWindowUMAPI wwu = WorkingWindowUMAPI.GetInstance();
					// Finds the validated profile's tree node by item name, turns its text black,
					// unchecks it and clears the main form's actions.
					foreach(fenvatec.xcsmcControls.BLEItemTreeNode node in wwu.GetProfileTreeView().Nodes)
					{
						if (node.Item.Name == umapiProfile.Name)
						{
							node.TextColor = System.Drawing.Color.Black;
							node.Checked = false;
							frmMain.GetInstance().ClearActions();
							break;
						}
					}
					// An audit entry is written after any confirmed validation, even if no tree
					// node matched.
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(
						WorkingWindowUMAPI.MsgValidateProfAudit);
				}
			}
			else if (string.Compare(shortcut.Key, "UMAPIValidateSite") == 0)
			{
				if (MessageBox.Show(null, WorkingWindowUMAPI.MsgValidateSite, "", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					((BLEItemUMAPIProfile)umapiProfile).ValidateSite(UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.UMAPI_STATUS_VALIDATED);
					WorkingWindowUMAPI wwu = WorkingWindowUMAPI.GetInstance();
					foreach(fenvatec.xcsmcControls.BLEItemTreeNode node in wwu.GetSiteTreeView().Nodes)
					{
						if (node.Item.Name == umapiProfile.Name)
						{
							node.TextColor = System.Drawing.Color.Black;
							node.Checked = false;
							frmMain.GetInstance().ClearActions();
							break;
						}
					}
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(
						WorkingWindowUMAPI.MsgValidateSiteAudit);
				}
			}
			else if (arrayList.Count > 0)
			{
				IBLEItem[] items = new IBLEItem[arrayList.Count];
				arrayList.CopyTo(items, 0);

				// The lookup key is the shortcut key with the action's extension added, so key "A"
				// with KeyExt "B" looks up "AB". A wizard, by contrast, is looked up with the bare
				// key.
				fenvatec.ActionWindow.frmActionWindow frmActionWindow = 
					fenvatec.ActionWindow.frmActionWindow.CreateActionForm(shortcut.Key + keyExt);

				if (frmActionWindow != null)
				{
					try
					{
						frmActionWindow.Items = items;
						frmActionWindow.ShowActionForm();
					}
					catch(Exception ex)
					{
						MessageBox.Show(null, ex.Message, ex.Source, 
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					fenvatec.Wizards.Wizard wizard = fenvatec.Wizards.Wizard.CreateWizard(shortcut.Key);

					if (wizard != null)
					{
						try
						{
							// One wizard instance is shown once for each item in turn.
							foreach(IBLEItem item in items)
							{
								wizard.Item = item;
								wizard.ShowWizard();
							}
						}
						catch(Exception ex)
						{
							MessageBox.Show(null, ex.Message, ex.Source, 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						// OnAction runs only when neither an action form nor a wizard exists for
						// the key.
						Cursor oldCursor = this.Cursor;
						this.Cursor = Cursors.WaitCursor;
						OnAction(shortcut);
						this.Cursor = oldCursor;
					}
				}
			}
		}
		
		private void ManageSelectedItem(IBLEItem item, string method)
		{
			if (item != null)
			{
				GarteRia.LoggedUser logged = GarteRia.LoggedUser.GetInstance();
				//for every action invokes the method to add/remove the item.
				foreach (BLEAction action in item.Actions)
				{
					if (logged.IsAllowedTo(action, item))
					{
						// Calls the public instance method named by method on the main form,
						// passing a new shortcut for the action's key, once for each permitted
						// action.
						frmMain.GetInstance().GetType().InvokeMember(method, 
							System.Reflection.BindingFlags.Instance | 
							System.Reflection.BindingFlags.Public | 
							System.Reflection.BindingFlags.InvokeMethod, 
							null, frmMain.GetInstance(), 
							new Object[] {new BLEShortcut(action.Key)});
					}
				}
			}
		}

		public void AddSelectedItems(IBLEItem[] items)
		{
			foreach(IBLEItem item in items)
			{
				this.AddSelectedItem(item);
			}
		}

		public void ToggleSelectedItem(IBLEItem item, bool isChecked)
		{
			if (isChecked)
				this.AddSelectedItem(item);
			else
				this.RemoveSelectedItem(item);
		}
		
		public void AddSelectedItem(IBLEItem item)
		{
			// Grows the array by one each time. Duplicates are not checked, so adding an item
			// twice stores it twice and runs AddAction again.
			int size = selectedItems == null ? 0 : selectedItems.GetLength(0);
			IBLEItem[] items = new IBLEItem[size + 1];
			if (items != null)
			{
				if (selectedItems != null)
				{
					selectedItems.CopyTo(items, 0);
				}
				items[size] = item;
				selectedItems = new IBLEItem[items.GetLength(0)];

				items.CopyTo(selectedItems, 0);
				ManageSelectedItem(item, "AddAction");
			}
		}

		public void RemoveSelectedItem(IBLEItem itemToRemove)
		{
			if (selectedItems != null)
			{
				int size = selectedItems.GetLength(0);
				if (size > 0)
				{
					size--;

					ArrayList arrayList = new ArrayList();
					if (arrayList != null)
					{
						foreach(IBLEItem i in selectedItems)
						{
							// Compares by Key, so every entry sharing that key is removed at once.
							// An empty or null selection returns without calling RemoveAction.
							if (i.Key != itemToRemove.Key)
							{
								arrayList.Add(i);
							}
						}
					
						selectedItems = new IBLEItem[arrayList.Count];
						arrayList.CopyTo(selectedItems, 0);
						ManageSelectedItem(itemToRemove, "RemoveAction");
					}
				}
			}
		}

		/// <summary>
		/// Drops the whole selection, clears the main form's actions and shows the help bar for o.
		/// </summary>
		public void Refresh(object o)
		{
			selectedItems = null;
			frmMain.GetInstance().ClearActions();
			frmMain.GetInstance().ShowHelpBar(o);
		}

		public void ShowUserAssistanceWindow(fenvatec.UserAssistanceWindows.UserAssistanceWindow uaw)
		{
			frmMain.GetInstance().ShowUserAssistanceWindow(uaw);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// WorkingWindow
			// 
			this.BackColor = System.Drawing.SystemColors.Info;
			this.Name = "WorkingWindow";
			this.Size = new System.Drawing.Size(544, 240);

		}
		#endregion

		/// <summary>
		/// Returns null by default, so LoadWorkingWindow leaves the main form's linked tasks as
		/// they are.
		/// </summary>
		protected virtual MibeVio.Types.BLE OnLoad(){return null;}

		/// <summary>
		/// Return the value for a resource defined by a key
		/// </summary>
		/// <param name="key">Key for the resource</param>
		/// <returns>Value for the resource</returns>
		public string GetString(string key)
		{
			return resourceManager.GetString(key);
		}

		/// <summary>
		/// Hook called by LoadBLEView after the repaint; empty by default.
		/// </summary>
		protected virtual void OnLoadBLEView(BLEShortcut shortcut){}
		public void LoadBLEView(BLEShortcut shortcut)
		{
			// Resolves to the parameterless Control.Refresh, which repaints the control. Unlike
			// Refresh(object), it does not clear the selection.
			Refresh();
			OnLoadBLEView(shortcut);
		}
	}
}
