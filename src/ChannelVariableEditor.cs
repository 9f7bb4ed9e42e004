using System.Windows.Forms;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Class that manages the edit operation of ChannelVariableDefinition object.
    /// </summary>
    public class ChannelVariableEditor : LocalVariableEditor
    {
        #region Interface
        /// <summary>
        /// Event occurs when EditMenu is changed.
        /// </summary>
        public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
        {
            // Subscribers attach to the private event, which fires only when the control raises
            // its own EditMenuChangeRequest.
            add { this.editMenuChangeRequest += value; }
            remove { this.editMenuChangeRequest -= value; }
        }
        #endregion

        #region Private members
        /// <summary>
        /// Event occurs when EditMenu is changed.
        /// </summary>
        private event EditMenuChangeRequestEventHandler editMenuChangeRequest;
        #endregion

        #region constructor x1
        /// <summary>
        /// Creates an instance of ChannelVariableEditor.
        /// </summary>
        /// <param name="initTarget">LocalVariableDefinition object subject to the edit operation.</param>
        public ChannelVariableEditor(
            ILocalVariableDefinition initTarget)
            : base(initTarget)
        {
            // The control must be assigned before the cast and handler subscription below, and
            // before setProxies runs.
            this.control = new ChannelVariableEditorControl();
            ChannelVariableEditorControl gui = (ChannelVariableEditorControl)(this.control);
            gui.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(channelControl_EditMenuChangeRequest);

            setProxies();
        }
        #endregion

        #region LocalVariableEditor Implementation
        /// <summary>
        /// ChannelVariableEditor UI
        /// </summary>
        public override Control Gui
        {
            get
            {
                return (this.control);
            }
        }
        #endregion

        #region event handler
        /// <summary>
        /// The control's list and menu are forwarded unchanged; the null check skips raising the
        /// event when nobody has subscribed.
        /// </summary>
        private void channelControl_EditMenuChangeRequest(int[] list, IEditMenu menu)
        {
            if (this.editMenuChangeRequest != null)
            {
                this.editMenuChangeRequest(list, menu);
            }
        }
        #endregion
    }
}
