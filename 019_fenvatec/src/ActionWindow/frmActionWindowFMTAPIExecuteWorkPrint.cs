/*
 * Print window that reuses the visualization window unchanged, except that VisuOption returns "I".
 * The inherited visualization flow therefore runs with that option. Its designer code only creates
 * the components container, which Dispose releases.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using MibeVio.Types;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.FMTAPI.Stds;
using fenvatec.utils;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIExecuteWorkPrint : frmActionWindowFMTAPIExecuteWorkVisualization
	{
        private System.ComponentModel.IContainer components;


        public frmActionWindowFMTAPIExecuteWorkPrint()
		{
			InitializeComponent();
        }

        /// <summary>
        /// This override is the only difference from the inherited visualization window.
        /// </summary>
        protected override string VisuOption
        {
            get { return "I"; }
        }


        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
        }
		#endregion
	}
}
