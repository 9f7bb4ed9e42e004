/*
 * Extends the local-variable editor with a count field and two ways of giving initial values, a
 * FROM/TO pair and a FROM/STEP pair, chosen by two radio buttons. The ValueType property and the
 * radio CheckedChanged handlers keep the valueType field, the checked button and the enabled pair
 * of numeric fields in step. They raise ValueTypeChanged from the handlers when the stored type
 * differs. The five numeric fields get their proxies one by one and share the itemizer and
 * messenger passed to the overrides. Entering or leaving any text field sends a menu-state array
 * and that field to EditMenuChangeRequest subscribers through changeMenu.
 */
namespace Agilent.BELDEREX.Scripting.Operation
{
    using System;
    using System.Windows.Forms;
    using Agilent.BELDEREX.GuiModels;
    using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

    /// <summary>
    /// Control class for editing VectorDataVariable class variables.
    /// </summary>
    public class VectorDataVariableEditorControl : LocalVariableEditorControl
    {
        #region Event members
        /// <summary>
        /// Backing delegate for the explicit EditMenuChangeRequest accessors. It stays null until
        /// someone subscribes, which is why changeMenu tests it before invoking.
        /// </summary>
        private EditMenuChangeRequestEventHandler editMenuChangeRequest;
        #endregion

        #region Members
        /// <summary>
        /// Starts at the enum's default value, not at whatever the checked radio button shows. The
        /// radio handlers compare against it to decide whether ValueTypeChanged is raised.
        /// </summary>
        private InitialValueType valueType;
        private System.ComponentModel.IContainer components = null;
        private Label countLabel;
        private RadioButton fromToRadioButton;
        private TextBoxNumericField fromToFromTextBoxNumericField;
        private TextBoxNumericField fromStepFromTextBoxNumericField;
        private Label fromToToLabel;
        private Label fromStepStepLabel;
        private TextBoxNumericField fromStepStepTextBoxNumericField;
        private RadioButton fromStepRadioButton;
        private TextBoxNumericField fromToToTextBoxNumericField;
        private TextBoxNumericField countTextBoxNumericField;
        private Label fromToLabel;
        private Label fromStepLabel;

        /// <summary>
        /// Supplies the int arrays passed to changeMenu: one state for text boxes, one for numeric
        /// boxes, and the init state restored on Leave.
        /// </summary>
        private MenuStateList stateList = new MenuStateList();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public VectorDataVariableEditorControl()
        {
            // Must run first, because every child field used below and in the public setters is
            // created inside it.
            this.InitializeComponent();

            //tab-stop is not allowed
            this.fromToRadioButton.TabStop = false;
            // Overrides the designer's TabStop = true so that tabbing skips both radio buttons and
            // moves only between the input fields.
            this.fromStepRadioButton.TabStop = false;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sets the count text box proxy.
        /// </summary>
        public void SetCountFieldProxy( NumericProxy proxy )
        {
            // Each Set...FieldProxy method reaches the numeric field's Coordinator. Call them
            // after construction, since the fields only exist once InitializeComponent has run.
            this.countTextBoxNumericField.Coordinator.Proxy = proxy;
        }

        /// <summary>
        /// Sets the from text box of FROM-TO proxy.
        /// </summary>
        public void SetFromToFromFieldProxy( NumericProxy proxy )
        {
            this.fromToFromTextBoxNumericField.Coordinator.Proxy = proxy;
        }

        /// <summary>
        /// Sets the to text box of FROM-TO proxy.
        /// </summary>
        public void SetFromToToFieldProxy( NumericProxy proxy )
        {
            this.fromToToTextBoxNumericField.Coordinator.Proxy = proxy;
        }

        /// <summary>
        /// Sets the from text box of FROM-STEP proxy.
        /// </summary>
        public void SetFromStepFromFieldProxy( NumericProxy proxy )
        {
            this.fromStepFromTextBoxNumericField.Coordinator.Proxy = proxy;
        }

        /// <summary>
        /// Sets the step text box of FROM-STEP proxy.
        /// </summary>
        public void SetFromStepStepFieldProxy( NumericProxy proxy )
        {
            this.fromStepStepTextBoxNumericField.Coordinator.Proxy = proxy;
        }

        /// <summary>
        /// Set the Itemizer to fields which this instance has.
        /// </summary>
        /// <param name="itemizer">the valid Itemizer which is used by this instance</param>
        public override void SetItemizer( IItemizer itemizer )
        {
            // Lets the base editor take the itemizer for its own fields before the five numeric
            // fields added here get it.
            base.SetItemizer( itemizer );

            // The chained assignment gives all five numeric field coordinators the same itemizer
            // instance.
            this.countTextBoxNumericField.Coordinator.Itemizer =
            this.fromToFromTextBoxNumericField.Coordinator.Itemizer =
            this.fromToToTextBoxNumericField.Coordinator.Itemizer =
            this.fromStepFromTextBoxNumericField.Coordinator.Itemizer =
            this.fromStepStepTextBoxNumericField.Coordinator.Itemizer = itemizer;
        }

        /// <summary>
        /// Set the Messenger to fields which this instance has.
        /// </summary>
        /// <param name="messenger">the valid Messenger which is used by this instance</param>
        public override void SetMessenger( IMessenger messenger )
        {
            base.SetMessenger( messenger );

            // As with SetItemizer, all five coordinators share the one messenger after the base
            // has stored it.
            this.countTextBoxNumericField.Coordinator.Messenger =
            this.fromToFromTextBoxNumericField.Coordinator.Messenger =
            this.fromToToTextBoxNumericField.Coordinator.Messenger =
            this.fromStepFromTextBoxNumericField.Coordinator.Messenger =
            this.fromStepStepTextBoxNumericField.Coordinator.Messenger = messenger;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets and sets the InitialValue type.
        /// </summary>
        public InitialValueType ValueType
        {
            get { return this.valueType; }
            set
            {
                // The field is stored before any button is checked, so the CheckedChanged handler
                // triggered below finds valueType already set.
                this.valueType = value;

                // reflects the variable type to this screen.
                if( this.valueType == InitialValueType.FromTo &&
                    this.fromToRadioButton.Checked == false )
                {
                    // Checking the button fires its CheckedChanged handler, which switches which
                    // field pair is enabled. The Checked test skips the assignment when the button
                    // already shows this type, and values other than FromTo and FromStep leave
                    // both buttons unchanged.
                    this.fromToRadioButton.Checked = true;
                }
                else if( this.valueType == InitialValueType.FromStep &&
                         this.fromStepRadioButton.Checked == false )
                {
                    this.fromStepRadioButton.Checked = true;
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the ImitialValueType is changed.
        /// </summary>
        public event EventHandler ValueTypeChanged;
        /// <summary>
        /// Occurs when this control wants EditMenu to be changed.
        /// </summary>
        public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
        {
            add { this.editMenuChangeRequest += value; }
            remove { this.editMenuChangeRequest -= value; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// OnLoad event handler.
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            // The base OnLoad runs first. After that, the five labels added by this control get
            // the shared field-label styling.
            base.OnLoad( e );

            FieldLabelTraits traits = new FieldLabelTraits();
            traits.ApplyTo( this.countLabel );
            traits.ApplyTo( this.fromToLabel );
            traits.ApplyTo( this.fromStepLabel );
            traits.ApplyTo( this.fromToToLabel );
            traits.ApplyTo( this.fromStepStepLabel );
        }
        #endregion

        #region Event handlers
        #region Radio button event handlers

        /// <summary>
        /// CheckedChanged event handler.
        /// </summary>
        private void fromToRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            // The handler does not read the button's Checked state, so it runs this body on every
            // CheckedChanged of this button. ValueTypeChanged is raised only when the stored type
            // was not already FromTo.
            if( this.valueType != InitialValueType.FromTo )
            {
                this.valueType = InitialValueType.FromTo;

                if( this.ValueTypeChanged != null )
                {
                    this.ValueTypeChanged( this, EventArgs.Empty );
                }
            }

            // Only the FROM/TO pair is left editable. This matches the designer defaults, where
            // this button starts checked and the FROM/STEP fields start disabled.
            this.fromToFromTextBoxNumericField.Enabled = true;
            this.fromToToTextBoxNumericField.Enabled = true;
            this.fromStepFromTextBoxNumericField.Enabled = false;
            this.fromStepStepTextBoxNumericField.Enabled = false;
        }

        /// <summary>
        /// CheckedChanged event handler.
        /// </summary>
        private void fromStepRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            // Mirror of the FROM/TO handler: it switches the stored type to FromStep and raises
            // ValueTypeChanged only if the type differed.
            if( this.valueType != InitialValueType.FromStep )
            {
                this.valueType = InitialValueType.FromStep;

                if( this.ValueTypeChanged != null )
                {
                    this.ValueTypeChanged( this, EventArgs.Empty );
                }
            }

            // Disables the FROM/TO pair and enables the FROM/STEP pair, so only the selected input
            // row can be edited.
            this.fromToFromTextBoxNumericField.Enabled = false;
            this.fromToToTextBoxNumericField.Enabled = false;
            this.fromStepFromTextBoxNumericField.Enabled = true;
            this.fromStepStepTextBoxNumericField.Enabled = true;
        }
        #endregion

        #region (Basepanel part) Controls' event handlers

        #region nameTextBoxStringField's event handlers
        /// <summary>
        /// The name field belongs to the base editor, but its Enter/Leave are hooked here in
        /// InitializeComponent. Text fields request the text-box selection state.
        /// </summary>
        private void nameTextBoxStringField_Enter( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditTextBoxSelectState, this.nameTextBoxStringField );
        }

        private void nameTextBoxStringField_Leave( object sender, EventArgs e )
        {
            // Every Leave handler restores the init menu state, so the menu does not stay in a
            // field-specific state once focus moves off a field.
            this.changeMenu( this.stateList.MenuEditInitState, this.nameTextBoxStringField );
        }
        #endregion

        #region countTextBoxNumericField's event handlers
        private void countTextBoxNumericField_Enter( object sender, EventArgs e )
        {
            // Numeric fields request the various-box state rather than the text-box state used for
            // the name and description fields.
            this.changeMenu( this.stateList.MenuEditVariousBoxSelectState, this.countTextBoxNumericField );
        }

        private void countTextBoxNumericField_Leave( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditInitState, this.countTextBoxNumericField );
        }
        #endregion

        #region descriptionTextBoxStringField's event handlers
        private void descriptionTextBoxStringField_Enter( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditTextBoxSelectState, this.descriptionTextBoxStringField );
        }

        private void descriptionTextBoxStringField_Leave( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditInitState, this.descriptionTextBoxStringField );
        }
        #endregion

        #region fromToFromTextBoxNumericField's event handlers
        private void fromToFromTextBoxNumericField_Enter( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditVariousBoxSelectState, this.fromToFromTextBoxNumericField );
        }

        private void fromToFromTextBoxNumericField_Leave( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditInitState, this.fromToFromTextBoxNumericField );
        }
        #endregion

        #region fromToToTextBoxNumericField's event handlers
        private void fromToToTextBoxNumericField_Enter( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditVariousBoxSelectState, this.fromToToTextBoxNumericField );
        }

        private void fromToToTextBoxNumericField_Leave( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditInitState, this.fromToToTextBoxNumericField );
        }
        #endregion

        #region fromStepFromTextBoxNumericField's event handlers
        private void fromStepFromTextBoxNumericField_Enter( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditVariousBoxSelectState, this.fromStepFromTextBoxNumericField );
        }

        private void fromStepFromTextBoxNumericField_Leave( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditInitState, this.fromStepFromTextBoxNumericField );
        }
        #endregion

        #region fromStepStepTextBoxNumericField's event handlers
        private void fromStepStepTextBoxNumericField_Enter( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditVariousBoxSelectState, this.fromStepStepTextBoxNumericField );
        }

        private void fromStepStepTextBoxNumericField_Leave( object sender, EventArgs e )
        {
            this.changeMenu( this.stateList.MenuEditInitState, this.fromStepStepTextBoxNumericField );
        }
        #endregion

        #endregion
        #endregion

        #region Private methods
        /// <summary>
        /// Forwards the menu-state array and the focused field, passed as IEditMenu, to
        /// subscribers. With no subscriber, the request is simply dropped.
        /// </summary>
        private void changeMenu( int[] list, IEditMenu menu )
        {
            if( this.editMenuChangeRequest != null )
            {
                this.editMenuChangeRequest( list, menu );
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Releses all resources used by this instance.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is private here and InitializeComponent never creates it, so this branch
            // is skipped and only base.Dispose runs.
            if( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Adds the new fields and labels to the base editor's basepanel and brings each to the
        /// front with SetChildIndex 0, in the order listed. It repositions the base name and
        /// description controls and hooks Enter/Leave on every text field. fromToRadioButton is
        /// checked before its CheckedChanged handler is attached, so building the form does not run
        /// the handler. Both row labels read the same text; the TO and STEP labels tell the two
        /// rows apart.
        /// </summary>
        private void InitializeComponent()
        {
            this.countLabel = new System.Windows.Forms.Label();
            this.countTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
            this.fromToRadioButton = new System.Windows.Forms.RadioButton();
            this.fromStepRadioButton = new System.Windows.Forms.RadioButton();
            this.fromToFromTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
            this.fromStepFromTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
            this.fromToToLabel = new System.Windows.Forms.Label();
            this.fromStepStepLabel = new System.Windows.Forms.Label();
            this.fromStepStepTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
            this.fromToToTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
            this.fromToLabel = new System.Windows.Forms.Label();
            this.fromStepLabel = new System.Windows.Forms.Label();
            this.basepanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // basepanel
            // 
            this.basepanel.BackColor = System.Drawing.Color.FromArgb(248, 247, 242);
            this.basepanel.Controls.Add(this.fromStepLabel);
            this.basepanel.Controls.Add(this.fromToLabel);
            this.basepanel.Controls.Add(this.fromToToTextBoxNumericField);
            this.basepanel.Controls.Add(this.fromStepStepTextBoxNumericField);
            this.basepanel.Controls.Add(this.fromStepStepLabel);
            this.basepanel.Controls.Add(this.fromToToLabel);
            this.basepanel.Controls.Add(this.fromStepFromTextBoxNumericField);
            this.basepanel.Controls.Add(this.fromToFromTextBoxNumericField);
            this.basepanel.Controls.Add(this.fromStepRadioButton);
            this.basepanel.Controls.Add(this.fromToRadioButton);
            this.basepanel.Controls.Add(this.countTextBoxNumericField);
            this.basepanel.Controls.Add(this.countLabel);
            this.basepanel.Size = new System.Drawing.Size(677, 104);
            this.basepanel.Controls.SetChildIndex(this.countLabel, 0);
            this.basepanel.Controls.SetChildIndex(this.countTextBoxNumericField, 0);
            this.basepanel.Controls.SetChildIndex(this.fromToRadioButton, 0);
            this.basepanel.Controls.SetChildIndex(this.fromStepRadioButton, 0);
            this.basepanel.Controls.SetChildIndex(this.fromToFromTextBoxNumericField, 0);
            this.basepanel.Controls.SetChildIndex(this.fromStepFromTextBoxNumericField, 0);
            this.basepanel.Controls.SetChildIndex(this.fromToToLabel, 0);
            this.basepanel.Controls.SetChildIndex(this.fromStepStepLabel, 0);
            this.basepanel.Controls.SetChildIndex(this.fromStepStepTextBoxNumericField, 0);
            this.basepanel.Controls.SetChildIndex(this.fromToToTextBoxNumericField, 0);
            this.basepanel.Controls.SetChildIndex(this.nameLabel, 0);
            this.basepanel.Controls.SetChildIndex(this.nameTextBoxStringField, 0);
            this.basepanel.Controls.SetChildIndex(this.descriptionLabel, 0);
            this.basepanel.Controls.SetChildIndex(this.descriptionTextBoxStringField, 0);
            this.basepanel.Controls.SetChildIndex(this.fromToLabel, 0);
            this.basepanel.Controls.SetChildIndex(this.fromStepLabel, 0);
            // 
            // descriptionTextBoxStringField
            // 
            this.descriptionTextBoxStringField.Location = new System.Drawing.Point( 450, 7 );
            this.descriptionTextBoxStringField.Size = new System.Drawing.Size( 217, 20 );
            this.descriptionTextBoxStringField.Enter += new System.EventHandler( this.descriptionTextBoxStringField_Enter );
            this.descriptionTextBoxStringField.Leave += new System.EventHandler( this.descriptionTextBoxStringField_Leave );
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point( 337, 7 );
            this.descriptionLabel.Size = new System.Drawing.Size( 108, 22 );
            // 
            // nameTextBoxStringField
            // 
            this.nameTextBoxStringField.Location = new System.Drawing.Point( 70, 8 );
            this.nameTextBoxStringField.Enter += new System.EventHandler( this.nameTextBoxStringField_Enter );
            this.nameTextBoxStringField.Leave += new System.EventHandler( this.nameTextBoxStringField_Leave );
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point( 2, 8 );
            this.nameLabel.Size = new System.Drawing.Size( 63, 22 );
            // 
            // countLabel
            // 
            this.countLabel.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Bold );
            this.countLabel.Location = new System.Drawing.Point( 170, 8 );
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new System.Drawing.Size( 61, 22 );
            this.countLabel.TabIndex = 5;
            this.countLabel.Text = "Count :";
            this.countLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // countTextBoxNumericField
            // 
            this.countTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.countTextBoxNumericField.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 128 ) ) );
            this.countTextBoxNumericField.Location = new System.Drawing.Point( 235, 8 );
            this.countTextBoxNumericField.Name = "countTextBoxNumericField";
            this.countTextBoxNumericField.ReadOnly = false;
            this.countTextBoxNumericField.Size = new System.Drawing.Size( 96, 22 );
            this.countTextBoxNumericField.TabIndex = 2;
            this.countTextBoxNumericField.ToggledNumericKeyPadButton = false;
            this.countTextBoxNumericField.Enter += new System.EventHandler( this.countTextBoxNumericField_Enter );
            this.countTextBoxNumericField.Leave += new System.EventHandler( this.countTextBoxNumericField_Leave );
            // 
            // fromToRadioButton
            // 
            this.fromToRadioButton.Checked = true;
            this.fromToRadioButton.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.fromToRadioButton.Location = new System.Drawing.Point( 16, 40 );
            this.fromToRadioButton.Name = "fromToRadioButton";
            this.fromToRadioButton.Size = new System.Drawing.Size( 16, 22 );
            this.fromToRadioButton.TabIndex = 4;
            this.fromToRadioButton.TabStop = true;
            this.fromToRadioButton.CheckedChanged += new System.EventHandler( this.fromToRadioButton_CheckedChanged );
            // 
            // fromStepRadioButton
            // 
            this.fromStepRadioButton.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.fromStepRadioButton.Location = new System.Drawing.Point( 16, 72 );
            this.fromStepRadioButton.Name = "fromStepRadioButton";
            this.fromStepRadioButton.Size = new System.Drawing.Size( 16, 22 );
            this.fromStepRadioButton.TabIndex = 7;
            this.fromStepRadioButton.TabStop = true;
            this.fromStepRadioButton.CheckedChanged += new System.EventHandler( this.fromStepRadioButton_CheckedChanged );
            // 
            // fromToFromTextBoxNumericField
            // 
            this.fromToFromTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fromToFromTextBoxNumericField.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 128 ) ) );
            this.fromToFromTextBoxNumericField.Location = new System.Drawing.Point( 235, 40 );
            this.fromToFromTextBoxNumericField.Name = "fromToFromTextBoxNumericField";
            this.fromToFromTextBoxNumericField.ReadOnly = false;
            this.fromToFromTextBoxNumericField.Size = new System.Drawing.Size( 160, 22 );
            this.fromToFromTextBoxNumericField.TabIndex = 5;
            this.fromToFromTextBoxNumericField.ToggledNumericKeyPadButton = false;
            this.fromToFromTextBoxNumericField.Enter += new System.EventHandler( this.fromToFromTextBoxNumericField_Enter );
            this.fromToFromTextBoxNumericField.Leave += new System.EventHandler( this.fromToFromTextBoxNumericField_Leave );
            // 
            // fromStepFromTextBoxNumericField
            // 
            this.fromStepFromTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fromStepFromTextBoxNumericField.Enabled = false;
            this.fromStepFromTextBoxNumericField.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 128 ) ) );
            this.fromStepFromTextBoxNumericField.Location = new System.Drawing.Point( 235, 72 );
            this.fromStepFromTextBoxNumericField.Name = "fromStepFromTextBoxNumericField";
            this.fromStepFromTextBoxNumericField.ReadOnly = false;
            this.fromStepFromTextBoxNumericField.Size = new System.Drawing.Size( 160, 22 );
            this.fromStepFromTextBoxNumericField.TabIndex = 8;
            this.fromStepFromTextBoxNumericField.ToggledNumericKeyPadButton = false;
            this.fromStepFromTextBoxNumericField.Enter += new System.EventHandler( this.fromStepFromTextBoxNumericField_Enter );
            this.fromStepFromTextBoxNumericField.Leave += new System.EventHandler( this.fromStepFromTextBoxNumericField_Leave );
            // 
            // fromToToLabel
            // 
            this.fromToToLabel.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Bold );
            this.fromToToLabel.Location = new System.Drawing.Point( 405, 40 );
            this.fromToToLabel.Name = "fromToToLabel";
            this.fromToToLabel.Size = new System.Drawing.Size( 40, 22 );
            this.fromToToLabel.TabIndex = 11;
            this.fromToToLabel.Text = "TO";
            this.fromToToLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fromStepStepLabel
            // 
            this.fromStepStepLabel.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Bold );
            this.fromStepStepLabel.Location = new System.Drawing.Point( 405, 72 );
            this.fromStepStepLabel.Name = "fromStepStepLabel";
            this.fromStepStepLabel.Size = new System.Drawing.Size( 48, 22 );
            this.fromStepStepLabel.TabIndex = 12;
            this.fromStepStepLabel.Text = "STEP";
            this.fromStepStepLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fromStepStepTextBoxNumericField
            // 
            this.fromStepStepTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fromStepStepTextBoxNumericField.Enabled = false;
            this.fromStepStepTextBoxNumericField.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 128 ) ) );
            this.fromStepStepTextBoxNumericField.Location = new System.Drawing.Point( 450, 72 );
            this.fromStepStepTextBoxNumericField.Name = "fromStepStepTextBoxNumericField";
            this.fromStepStepTextBoxNumericField.ReadOnly = false;
            this.fromStepStepTextBoxNumericField.Size = new System.Drawing.Size( 160, 22 );
            this.fromStepStepTextBoxNumericField.TabIndex = 9;
            this.fromStepStepTextBoxNumericField.ToggledNumericKeyPadButton = false;
            this.fromStepStepTextBoxNumericField.Enter += new System.EventHandler( this.fromStepStepTextBoxNumericField_Enter );
            this.fromStepStepTextBoxNumericField.Leave += new System.EventHandler( this.fromStepStepTextBoxNumericField_Leave );
            // 
            // fromToToTextBoxNumericField
            // 
            this.fromToToTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fromToToTextBoxNumericField.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 128 ) ) );
            this.fromToToTextBoxNumericField.Location = new System.Drawing.Point( 450, 40 );
            this.fromToToTextBoxNumericField.Name = "fromToToTextBoxNumericField";
            this.fromToToTextBoxNumericField.ReadOnly = false;
            this.fromToToTextBoxNumericField.Size = new System.Drawing.Size( 160, 22 );
            this.fromToToTextBoxNumericField.TabIndex = 6;
            this.fromToToTextBoxNumericField.ToggledNumericKeyPadButton = false;
            this.fromToToTextBoxNumericField.Enter += new System.EventHandler( this.fromToToTextBoxNumericField_Enter );
            this.fromToToTextBoxNumericField.Leave += new System.EventHandler( this.fromToToTextBoxNumericField_Leave );
            // 
            // fromToLabel
            // 
            this.fromToLabel.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Bold );
            this.fromToLabel.Location = new System.Drawing.Point( 35, 40 );
            this.fromToLabel.Name = "fromToLabel";
            this.fromToLabel.Size = new System.Drawing.Size( 200, 22 );
            this.fromToLabel.TabIndex = 14;
            this.fromToLabel.Text = "Assign Linear Values FROM";
            this.fromToLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fromStepLabel
            // 
            this.fromStepLabel.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Bold );
            this.fromStepLabel.Location = new System.Drawing.Point( 35, 72 );
            this.fromStepLabel.Name = "fromStepLabel";
            this.fromStepLabel.Size = new System.Drawing.Size( 200, 22 );
            this.fromStepLabel.TabIndex = 15;
            this.fromStepLabel.Text = "Assign Linear Values FROM";
            this.fromStepLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // VectorDataVariableEditorControl
            // 
            this.Name = "VectorDataVariableEditorControl";
            this.Size = new System.Drawing.Size( 677, 104 );
            this.basepanel.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        #endregion
        #endregion
    }
}
