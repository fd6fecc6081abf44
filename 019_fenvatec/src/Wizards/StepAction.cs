using System.Text;
using System.Windows.Forms;

namespace fenvatec.Wizards
{
    /// <summary>
    /// Base class for a step action.
    /// </summary>
    public abstract class StepAction
    {
        /// <summary>
        /// Base constructor.
        /// </summary>
        public StepAction()
        {
        }
        /// <summary>
        /// Called when the action is executed.
        /// </summary>
        public abstract void OnAction();
        /// <summary>
        /// Gets the action name.
        /// </summary>
        public string Name { get { return this.GetType().Name; } }
        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text
        {
            get
            {
                ResourceManager rm = new ResourceManager();
                return rm.GetString(this.Name);
            }
        }
    }
}
