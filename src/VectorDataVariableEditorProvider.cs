namespace Agilent.BELDEREX.Scripting.Operation
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Agilent.BELDEREX.GuiModels;
    using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

    /// <summary>
    /// Editor provider for VectorDataVariable of the scripting operation.
    /// </summary>
    public class VectorDataVariableEditorProvider : LocalVariableEditorProvider
    {
        #region Event members
        private EditMenuChangeRequestEventHandler editMenuChangeRequest;
        #endregion

        #region Public methods
        /// <summary>
        /// Tests whether the specified target object is the object can be handled by this editor provider.
        /// </summary>
        /// <returns>true if the specified object is the object can be handled by this editor provider, false if not.</returns>
        public override bool Test( object target )
        {
            return ( target is IVectorDataVariableDefinition );
        }

        /// <summary>
        /// Creates a new editor for the specified object.
        /// </summary>
        /// <returns>created editor instance.</returns>
        public override IObjectGuiMediator Create( object target )
        {
            // Test accepts only IVectorDataVariableDefinition, but the cast here uses "as" against
            // ILocalVariableDefinition, so a target that fails the cast is passed as null.
            VectorDataVariableEditor editor = new VectorDataVariableEditor( target as ILocalVariableDefinition );
            // Each created editor keeps a reference to this provider through the subscription, and
            // its menu requests are relayed through this provider.
            editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler( this.editor_EditMenuChangeRequest );
            return editor;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Gets the caption text for the specified object.
        /// </summary>
        /// <param name="target">the object bound to caption</param>
        /// <returns>the caption of the specified object</returns>
        public override string GetCaption( object target )
        {
            // The caption is the same for every target, and the argument is not used.
            return vectorVariableCaption;
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when this editor wants EditMenu to be changed.
        /// </summary>
        public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
        {
            add { this.editMenuChangeRequest += value; }
            remove { this.editMenuChangeRequest -= value; }
        }
        #endregion

        #region Private methods
        private void editor_EditMenuChangeRequest( int[] list, IEditMenu menu )
        {
            // A request from an editor is dropped when nothing is subscribed to this provider.
            if( this.editMenuChangeRequest != null )
            {
                this.editMenuChangeRequest( list, menu );
            }
        }
        #endregion
    }
}
