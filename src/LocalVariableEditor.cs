using System.Windows.Forms;

using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Class that manages the edit operation of LocalVariableDefinition object.
    /// </summary>
    public abstract class LocalVariableEditor : SingleAutoRefHolder, IObjectGuiMediator, IItemizing, IMessaging
    {
        /// <summary>
        /// LocalVariableDefinition object subject to the edit operation.
        /// </summary>
        protected ILocalVariableDefinition target;

        /// <summary>
        /// UI object to manage the edit operation.
        /// </summary>
        protected LocalVariableEditorControl control;

        /// <summary>
        /// Service object to get the object on the same Workspace.
        /// </summary>
        protected IItemizer itemizer;

        /// <summary>
        /// Service object to get the object on the same Workspace.
        /// </summary>
        protected IMessenger messenger;

        /// <summary>
        /// UI object to manage the edit operation.
        /// </summary>
        public abstract Control Gui
        {
            get;
        }

        /// <summary>
        /// Creates an instance of LocalVariableEditor.
        /// </summary>
        /// <param name="initTarget">LocalVariableDefinition object subject to the edit operation.</param>
        public LocalVariableEditor(ILocalVariableDefinition initTarget)
            : base(initTarget)
        {
            // The base constructor also receives the definition; this field keeps it typed as
            // ILocalVariableDefinition for the accessors below.
            this.target = initTarget;
        }

        /// <summary>
        /// Occurs when the edit operation changes the LocalVariableDefinition object.
        /// </summary>
        public event System.EventHandler StatementChanged;

        /// <summary>
        /// Method to raise StatementChanged.
        /// </summary>
        protected void onStatementChanged()
        {
            // With no subscribers the delegate is null, so the check avoids a
            // NullReferenceException.
            if (this.StatementChanged != null) this.StatementChanged(this, System.EventArgs.Empty);
        }

        #region IObjectGuiMediator Implementation
        /// <summary>
        /// LocalVariableDefinition object subject to the edit operation.
        /// </summary>
        public object Target
        {
            get { return this.target; }
        }
        #endregion

        #region IItemizing Implementation
        /// <summary>
        /// Method to register ItemizerService.
        /// </summary>
        /// <param name="itemizer">ItemizerService to be registered.</param>
        public void SetItemizer(IItemizer itemizer)
        {
            // This class never assigns control, so a subclass must set it before SetItemizer is
            // called, or the forwarding line throws.
            this.itemizer = itemizer;
            this.control.SetItemizer(itemizer);
        }
        #endregion

        #region IMessaging Implementation
        /// <summary>
        /// Method to register MessengerService.
        /// </summary>
        /// <param name="messenger">MessengerService to be registered.</param>
        public void SetMessenger(IMessenger messenger)
        {
            // As with SetItemizer, control must already be assigned by the subclass.
            this.messenger = messenger;
            this.control.SetMessenger(messenger);
        }
        #endregion

        #region Proxy settings
        /// <summary>
        /// Method to set the proxy corresponding to the item that can be edited by its parent.
        /// </summary>
        protected virtual void setProxies()
        {
            // Each field is bound through get and set delegates to the live definition, so the UI
            // reads and writes the model directly rather than a copy held by the control.
            this.control.SetNameFieldProxy(
                new StringProxy( 
                    new StringProxy.SetValueMethod( this.setName ),
                    new StringProxy.GetValueMethod( this.getName ),
                    null,
                    null,
                    null));
            this.control.SetDescriptionFieldProxy(
                new StringProxy( 
                    new StringProxy.SetValueMethod( this.setDescription ),
                    new StringProxy.GetValueMethod( this.getDescription ),
                    null,
                    null,
                    null));
        }

        /// <summary>
        /// The value is written before StatementChanged is raised, so listeners reading the
        /// definition see the new name.
        /// </summary>
        private void setName(string name)
        {
            ILocalVariableDefinition definition = this.target;
            definition.Name = name;
            this.onStatementChanged();
        }

        /// <summary>
        /// Reads the definition on every call, so the field always shows the current model value.
        /// </summary>
        private string getName()
        {
            ILocalVariableDefinition definition = this.target;
            return (definition.Name);
        }

        /// <summary>
        /// Same order as setName: write first, then notify.
        /// </summary>
        private void setDescription(string description)
        {
            ILocalVariableDefinition definition = this.target;
            definition.Description = description;
            this.onStatementChanged();
        }

        private string getDescription()
        {
            ILocalVariableDefinition definition = this.target;
            return (definition.Description);
        }
        #endregion
    }
}
