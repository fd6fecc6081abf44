/*
 * Exercises custom WinForms controls directly: the check messages of mandatory text and combo
 * boxes, the language combo's mapping between names and codes, page switching and first-selection
 * events of the tab control, and SQL colouring in the syntax text box. Controls whose visibility
 * is asserted are placed on a form that is shown and disposed by a using block.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using fenvatec.Controls;
using fenvatec.Controls.SyntaxHighlightingTextBox;
using Xunit;

namespace Tests
{
	public class ControlsTests
	{
		[Fact]
		public void MandatoryFieldsRefuseEmptyTooLongAndBadFormatAndAcceptGoodValue()
		{
			using (Form form = new Form())
			{
				TextBoxMandatory textBox = new TextBoxMandatory();
				textBox.MaxLength = 5;
				textBox.Regex = @"\d+";
				ComboBoxMandatory comboBox = new ComboBoxMandatory();
				comboBox.MaxLength = 5;
				comboBox.Regex = @"\d+";
				form.Controls.Add(textBox);
				form.Controls.Add(comboBox);
				// The form must be shown, since WinForms reports Visible as false for controls on
				// a form that is not shown.
				form.Show();

				foreach (Control control in new Control[] { textBox, comboBox })
				{
					IMandatoryControl mandatory = (IMandatoryControl)control;
					// The error label is a child control found by its name.
					Control labelCheck = control.Controls["labelCheck"];

					control.Text = "";
					Assert.False(mandatory.Check());
					Assert.True(labelCheck.Visible);
					Assert.Equal("This field is required.", labelCheck.Text);

					// Setting Text from code is not cut at MaxLength, so six characters reach the
					// check and fail the limit of 5.
					control.Text = "123456";
					Assert.False(mandatory.Check());
					Assert.Equal("At most 5 characters.", labelCheck.Text);

					// "12a4" contains digits, so the check must require the whole text to match
					// the pattern.
					control.Text = "12a4";
					Assert.False(mandatory.Check());
					Assert.Equal("The format is not valid.", labelCheck.Text);

					control.Text = "1234";
					Assert.True(mandatory.Check());
					Assert.False(labelCheck.Visible);

					// A caller's warning fails the check until the text changes.
					control.GetType().GetMethod("Warning").Invoke(control, new object[] { "taken" });
					Assert.False(mandatory.Check());
					Assert.Equal("taken", labelCheck.Text);
					// Changing the text clears the warning, and "12" passes length and format.
					control.Text = "12";
					Assert.True(mandatory.Check());
				}
			}
		}

		[Fact]
		public void LanguageComboListsLanguagesAndMapsThemToCodes()
		{
			ComboBoxLang comboBox = new ComboBoxLang();
			// The third code yields no item, so only two entries are listed, and the first one is
			// selected by default.
			comboBox.LoadLangs(new int[] { 0x09, 0x0C, 0x99 });

			Assert.Equal(new object[] { "English", "French" }, comboBox.Items.Cast<object>().ToArray());
			Assert.Equal(0x09, comboBox.Lang);
			comboBox.Lang = 0x0C;
			Assert.Equal("French", comboBox.Text);
			Assert.Equal(0x0C, comboBox.Lang);

			// The automatic entry is inserted first, and language code 0 selects it.
			comboBox.LoadVirtualLang(0x0C);
			Assert.Equal("Automatic (French)", comboBox.Items[0]);
			comboBox.Lang = 0;
			Assert.Equal("Automatic (French)", comboBox.Text);
			Assert.True(comboBox.Check());
		}

		[Fact]
		public void TabControlShowsSelectedPageAndRaisesFirstSelectionOncePerPage()
		{
			using (Form form = new Form())
			{
				// Fully qualified to avoid a clash with the WinForms TabControl.
				fenvatec.Controls.TabControl tabControl = new fenvatec.Controls.TabControl();
				TabControlPage[] pages = new TabControlPage[3];
				int[] first = new int[3];
				int[] selected = new int[3];
				for (int i = 0; i < pages.Length; i++)
				{
					// Copies the loop variable so each handler counts for its own page, because a
					// C# for loop shares one variable across all closures.
					int n = i;
					pages[i] = new TabControlPage();
					pages[i].Name = "page" + i;
					pages[i].Caption = "Page " + i;
					pages[i].BeforeFirstSelection += delegate(fenvatec.Controls.TabControl t, TabControlPage p) { first[n]++; };
					pages[i].Selected += delegate(fenvatec.Controls.TabControl t, TabControlPage p) { selected[n]++; };
				}
				tabControl.TabPages.AddRange(pages);
				tabControl.Dock = DockStyle.Fill;
				form.Controls.Add(tabControl);

				// Shown with no selection yet: the first page opens and gets its first selection.
				form.Show();
				Assert.Same(pages[0], tabControl.CurrentPage);
				Assert.Equal(new int[] { 1, 0, 0 }, first);

				// The second call raises Selected again but not the first-selection event. The
				// null and unknown names leave page2 current. Only the current page stays
				// attached, so page0 has no parent.
				tabControl.SelectTabPage("page2");
				tabControl.SelectTabPage("page2");
				tabControl.SelectTabPage(null);
				tabControl.SelectTabPage("unknown");
				Assert.Same(pages[2], tabControl.CurrentPage);
				Assert.True(pages[2].Visible);
				Assert.Null(pages[0].Parent);
				Assert.Equal(new int[] { 1, 0, 1 }, first);
				Assert.Equal(new int[] { 1, 0, 2 }, selected);

				// A failed first load is tried again at the next selection.
				pages[1].BeforeFirstSelection += delegate(fenvatec.Controls.TabControl t, TabControlPage p) { if (first[1] == 1) p.SetFirstSelectionFailed(); };
				// On the first call, the counting handler raises first[1] to 1, then this handler
				// marks the load as failed. The second call counts 2 and succeeds, and the third
				// call raises nothing, giving 1, 2, 1.
				tabControl.SelectTabPage("page1");
				tabControl.SelectTabPage("page1");
				tabControl.SelectTabPage("page1");
				Assert.Equal(new int[] { 1, 2, 1 }, first);
			}
		}

		[Fact]
		public void SyntaxTextBoxColoursSqlOnlyWhenASyntaxIsSet()
		{
			using (SyntaxHighlightingTextBox textBox = new SyntaxHighlightingTextBox())
			{
				textBox.Text = "select 'a' -- note";
				textBox.SetSyntax(SyntaxEnum.TSQL_MSSQL);
				textBox.Highlight();
				// In "select 'a' -- note", index 0 is in the keyword, 8 is the a inside the quotes
				// and 12 is the second dash of the comment.
				Assert.Equal(Color.Blue.ToArgb(), ColourAt(textBox, 0));
				Assert.Equal(Color.Red.ToArgb(), ColourAt(textBox, 8));
				Assert.Equal(Color.Green.ToArgb(), ColourAt(textBox, 12));

				textBox.SetSyntax(SyntaxEnum.None);
				textBox.Highlight();
				// With no syntax set, text keeps the box's own foreground colour.
				Assert.Equal(textBox.ForeColor.ToArgb(), ColourAt(textBox, 0));
			}
		}

		private static int ColourAt(RichTextBox textBox, int index)
		{
			// Selects one character so that SelectionColor reports that character's colour.
			textBox.Select(index, 1);
			return textBox.SelectionColor.ToArgb();
		}
	}
}
