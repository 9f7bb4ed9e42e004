/*
 * Edits the condition expression of an IF subblock: a bold "IF" label sits beside a keypad-enabled
 * text field, with a caption label above it. The Set methods pass a proxy, keypad, itemizer and
 * messenger to the field's coordinator, casting it to a different interface each time. If the
 * coordinator does not implement that interface, the cast throws InvalidCastException. When the
 * field gains or loses focus, the control raises EditMenuChangeRequest with a state taken from
 * stateList, so subscribers can switch the edit menu between text-box selection and its initial
 * state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;

using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Summary description for IF Subblock Editor User Control
    /// </summary>
    public class IfSubblockEditorControl : Agilent.BELDEREX.Scripting.Operation.ProgramComponentEditorControlBase
    {
        private Container components = null;

        protected Label ifLabel;
        protected Label expressionLabel;
        private TextBoxStringFieldWithKeypad expressionTextBoxStringField;
      
        /// <summary>
        /// Holds the menu states that the focus handlers send with each edit-menu request.
        /// </summary>
        private MenuStateList stateList = new MenuStateList();
        public IfSubblockEditorControl()
        {
            InitializeComponent();

        }
   
        public void SetExpressionFieldProxy(StringProxy proxy)
        {
            ((IStringTextFieldCoordinator)this.expressionTextBoxStringField.Coordinator).Proxy = proxy;
        }

        public void SetKeypad(NumericKeyPad keypad)
        {
            ((IKeypadCoordinator)this.expressionTextBoxStringField.Coordinator).SetKeypad(keypad);
        }	//End of public void SetKeypad(NumericKeyPad Keypad)

        public void SetItemizer(IItemizer itemizer)
        {
            ((ITextFieldCoordinator)this.expressionTextBoxStringField.Coordinator).Itemizer = itemizer;
        }

        public void SetMessenger(IMessenger Messenger)
        {
            ((ITextFieldCoordinator)this.expressionTextBoxStringField.Coordinator).Messenger = Messenger;
        } //End of public void SetMessenger(IMessenger messenger)

        /// <summary>
        /// The public event only adds and removes handlers on the private editMenuChangeRequest
        /// field, which is what the focus handlers invoke.
        /// </summary>
        public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
        {
            add
            {
                editMenuChangeRequest += value;
            }
            remove
            {
                editMenuChangeRequest -= value;
            }
        }

        /// <summary>
        /// The base load runs first, and then the shared label traits are applied to both labels.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            FieldLabelTraits traits = new FieldLabelTraits();

            traits.ApplyTo(this.ifLabel);
            traits.ApplyTo(this.expressionLabel);

        }
        
        #region Other

        private event EditMenuChangeRequestEventHandler editMenuChangeRequest;


        #endregion

        #region Event Handler
        private void expressionTextBoxStringField_Enter(object sender, EventArgs e)
        {
            // With no subscribers the event field is null, and invoking it would throw
            // NullReferenceException.
            if (editMenuChangeRequest != null)
            {
                // The field itself is passed as the menu target, so the edit menu acts on this
                // text box while it has focus.
                editMenuChangeRequest(stateList.MenuEditTextBoxSelectState, expressionTextBoxStringField);
            }

        }

        private void expressionTextBoxStringField_Leave(object sender, EventArgs e)
        {
            if (editMenuChangeRequest != null)
            {
                // Leaving the field returns the edit menu to its initial state.
                editMenuChangeRequest(stateList.MenuEditInitState, expressionTextBoxStringField);
            }

        }
        #endregion
        #region Component Designer Generated Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are disposed only on an explicit Dispose, not during
            // finalization.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
      
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.expressionLabel = new System.Windows.Forms.Label();
            this.expressionTextBoxStringField = new Agilent.BELDEREX.GuiModels.TextBoxStringFieldWithKeypad();
            this.ifLabel = new System.Windows.Forms.Label();
            this.basepanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // basepanel
            // 
            this.basepanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(247)), ((System.Byte)(242)));
            this.basepanel.Controls.Add(this.ifLabel);
            this.basepanel.Controls.Add(this.expressionLabel);
            this.basepanel.Controls.Add(this.expressionTextBoxStringField);
            // 
            // label_Caption
            // 
            this.label_Caption.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(197)), ((System.Byte)(197)));
            // 
            // expressionLabel
            // 
            this.expressionLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.expressionLabel.Location = new System.Drawing.Point(48, 16);
            this.expressionLabel.Name = "expressionLabel";
            this.expressionLabel.Size = new System.Drawing.Size(192, 22);
            this.expressionLabel.TabIndex = 17;
            this.expressionLabel.Text = "Condition Expression :";
            this.expressionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // expressionTextBoxStringField
            // 
            this.expressionTextBoxStringField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.expressionTextBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.expressionTextBoxStringField.Location = new System.Drawing.Point(48, 40);
            this.expressionTextBoxStringField.Name = "expressionTextBoxStringField";
            this.expressionTextBoxStringField.ReadOnly = false;
            this.expressionTextBoxStringField.Size = new System.Drawing.Size(608, 22);
            this.expressionTextBoxStringField.TabIndex = 16;
            this.expressionTextBoxStringField.Enter += new System.EventHandler(this.expressionTextBoxStringField_Enter);
            this.expressionTextBoxStringField.Leave += new System.EventHandler(this.expressionTextBoxStringField_Leave);
            // 
            // ifLabel
            // 
            this.ifLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.ifLabel.Location = new System.Drawing.Point(16, 40);
            this.ifLabel.Name = "ifLabel";
            this.ifLabel.Size = new System.Drawing.Size(32, 22);
            this.ifLabel.TabIndex = 18;
            this.ifLabel.Text = "IF";
            this.ifLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // IfSubblockEditorControl
            // 
            this.Name = "IfSubblockEditorControl";
            this.basepanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
