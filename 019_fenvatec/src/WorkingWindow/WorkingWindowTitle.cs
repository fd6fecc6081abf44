/*
 * A title strip that places an image on the left and a bold title beside it, and stores a BLE
 * value it does not itself use.
 */
using System.Drawing;
using System.Windows.Forms;

namespace fenvatec.WorkingWindow
{
	// Title strip of a working window: its image and its title, and the BLE the window shows.
	public class WorkingWindowTitle : UserControl
	{
		private PictureBox pictureBox;
		private Label label;
		private MibeVio.Types.BLE ble;

		public WorkingWindowTitle()
		{
			pictureBox = new PictureBox();
			pictureBox.Dock = DockStyle.Left;
			pictureBox.Width = 36;
			pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.Font = new Font("Verdana", 12f, FontStyle.Bold);
			label.ForeColor = Color.FromArgb(81, 88, 139);
			// The label is added before the picture box because docking starts from the last child
			// added, so the picture box takes its 36-pixel left strip first and the label fills
			// the rest.
			Controls.Add(label);
			Controls.Add(pictureBox);
		}

		public Image Image
		{
			get { return pictureBox.Image; }
			set { pictureBox.Image = value; }
		}

		public string Title
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		public MibeVio.Types.BLE BLE
		{
			get { return ble; }
			set { ble = value; }
		}
	}
}
