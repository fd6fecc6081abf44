using System;
using System.Windows.Forms;

namespace fenvatec.xcsmcControls
{
	// Seek box of a tree level: the text typed is the filter of its nodes; Enter or leaving the
	// box applies it (FilterChanged).
	public class SeekControl : UserControl
	{
		private Label label;
		private TextBox textBoxSeek;
		public event EventHandler FilterChanged;

		public SeekControl()
		{
			label = new Label();
			label.Text = "?";
			label.Dock = DockStyle.Left;
			label.Width = 16;
			textBoxSeek = new TextBox();
			textBoxSeek.Dock = DockStyle.Fill;
			textBoxSeek.KeyDown += new KeyEventHandler(textBoxSeek_KeyDown);
			textBoxSeek.Leave += new EventHandler(textBoxSeek_Leave);
			Controls.Add(textBoxSeek);
			Controls.Add(label);
		}

		public string Filter
		{
			get { return textBoxSeek.Text; }
			set { textBoxSeek.Text = value; }
		}

		public string TextBoxSeekText
		{
			get { return textBoxSeek.Text; }
		}

		private void textBoxSeek_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				textBoxSeek_Leave(sender, e);
		}

		private void textBoxSeek_Leave(object sender, EventArgs e)
		{
			if (FilterChanged != null)
				FilterChanged(this, EventArgs.Empty);
		}
	}
}
