/*
 * Help window derived from UserAssistanceWindow: the parameterless constructor passes a null help
 * identifier to the other constructor, and Dispose releases the designer container before the base
 * class.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace fenvatec.UserAssistanceWindows {
    public class frmUserAssistanceWindowHelp : UserAssistanceWindow {
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components;

		public frmUserAssistanceWindowHelp() : this(null) { }

		public frmUserAssistanceWindowHelp(string helpId) {

		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
        protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#region Code généré par le Concepteur Windows Form
		private void InitializeComponent() {
		}
		#endregion
	}
}
