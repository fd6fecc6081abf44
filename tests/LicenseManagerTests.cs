/*
 * Checks the licence manager against an engine that refuses every licence, answering its message
 * boxes from a form timer and keeping their texts. The test first writes a FORMATS licence key and
 * then builds the manager, which lists that key and warns that it is invalid. It then adds a key
 * through the add form, which reports a refusal and clears the key box. Last, it selects the
 * listed licence and deletes it, which fails with a COM error and leaves the registry key in
 * place. The keys are removed and the timer stopped whatever the outcome.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using static Tests.WizardsTests;

namespace Tests
{
	/// <summary>
	/// xUnit runs the tests of one collection one after another, never in parallel, so the tests in
	/// "Licences" do not overlap while this one writes and deletes licence keys.
	/// </summary>
	[Collection("Licences")]
	public class LicenseManagerTests
	{
		// Answers each message box the program shows (Yes, else OK) and keeps its caption and text.
		class MessageBoxes
		{
			/// <summary>
			/// Texts are added in the order the boxes appear, so the test can check them by index:
			/// 0 is the invalid-key warning, 1 the refusal and 2 the delete confirmation.
			/// </summary>
			public List<string> Shown = new List<string>();
			/// <summary>
			/// A Windows Forms timer ticks on the message loop of the thread that made it, so it
			/// still ticks while a modal message box pumps that loop and can answer the box.
			/// </summary>
			Timer timer = new Timer();

			public MessageBoxes()
			{
				// Polls every 50 ms for a visible message box.
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
						if (form.GetType().Name == "MessageBoxForm" && form.Visible)
						{
							Shown.Add(form.Text + ": " + Field(form, "msgbox_text"));
							Button[] buttons = (Button[])Field(form, "buttons");
							// Yes is preferred so a confirmation goes ahead; with no Yes button
							// the first button present, such as OK, is pressed.
							Button answer = System.Array.Find(buttons, b => b != null && b.Text.Contains("Yes")) ?? System.Array.Find(buttons, b => b != null);
							answer.PerformClick();
							// Handles one box per tick; a box shown by that click is answered on a
							// later tick.
							return;
						}
				};
				timer.Start();
			}

			/// <summary>
			/// Must run when the test ends, as the finally block does; otherwise the timer goes on
			/// answering boxes shown by later tests.
			/// </summary>
			public void Stop()
			{
				timer.Stop();
			}
		}

		static void Call(object o, string name)
		{
			// The handler is invoked with a null sender and empty event args, as a button click
			// would call it; anything it throws comes back wrapped in a TargetInvocationException.
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, System.EventArgs.Empty });
		}

		[Fact]
		public void LicencesAreListedAndRefusedByTheEngine()
		{
			EnvironmentTests.WriteLicenceKeys("FORMATS");
			// Started before the manager is built, because the constructor itself shows the
			// invalid-key box checked below.
			MessageBoxes boxes = new MessageBoxes();
			try
			{
				// As Main does once the signature check has passed.
				LicenseManager.LicenseManager manager = new LicenseManager.LicenseManager();
				ListView list = (ListView)Field(manager, "LicenseDataStorage");
				Assert.Single(list.Items);
				Assert.Equal("Formats (XCS)", list.Items[0].Text);
				Assert.Equal("!", list.Items[0].SubItems[1].Text);
				Assert.StartsWith("Invalid license key for Formats (XCS): Licence ", Assert.Single(boxes.Shown));

				LicenseManager.AddLicenseForm add = new LicenseManager.AddLicenseForm();
				((TextBox)Field(add, "LicenseKey")).Text = "AAAA-BBBB-CCCC";
				((TextBox)Field(add, "CustomerName")).Text = "Test customer";
				Call(add, "OKButton_Click");
				Assert.StartsWith("Error: Licence key for FORMATS: refused", boxes.Shown[1]);
				Assert.Equal(2, boxes.Shown.Count);
				Assert.Equal("", ((TextBox)Field(add, "LicenseKey")).Text);

				manager.Show();
				// The delete handler acts on the selected item, so one must be selected first.
				list.Items[0].Selected = true;
				TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Call(manager, "Delete_Button_Click"));
				// The cast is unchecked because 0x8004120B is greater than int.MaxValue and
				// becomes a negative HRESULT.
				Assert.Equal(unchecked((int)0x8004120B), ((COMException)e.InnerException).ErrorCode);
				Assert.StartsWith("Confirmation: ", boxes.Shown[2]);
				// The key is still there because the engine refused the delete after the
				// confirmation was answered Yes.
				Assert.NotNull(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\LicenseInfo\FORMATS"));
				manager.Close();
			}
			finally
			{
				boxes.Stop();
				EnvironmentTests.DeleteLicenceKeys("FORMATS");
			}
		}
	}
}
