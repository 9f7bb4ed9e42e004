/*
 * Windows Forms control that adds a value field and two index fields to the base variable
 * inspector panel, each a TextBoxNumericField with a label. The inspector supplies the fields'
 * proxies through the three Set…FieldProxy methods and switches the fields on or off through the
 * …ControlEnabled properties. Itemizer, messenger, validation and restore calls go first to the
 * base class and then to each of the three fields' coordinators.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for VectorDataVariableInspectorControl.
	/// </summary>
	public class VectorDataVariableInspectorControl : VariableInspectorControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The labels are protected and reachable from subclasses. The numeric fields are private
		/// and are reached only through the members below.
		/// </summary>
		protected System.Windows.Forms.Label valueLabel;
		private Agilent.BELDEREX.GuiModels.TextBoxNumericField valueTextBoxNumericField;
		protected System.Windows.Forms.Label index1Label;
		protected System.Windows.Forms.Label index2Label;
		private Agilent.BELDEREX.GuiModels.TextBoxNumericField index1TextBoxNumericField;
		private Agilent.BELDEREX.GuiModels.TextBoxNumericField index2TextBoxNumericField;

		//News+
		//--------------------------------------------------------------
		public VectorDataVariableInspectorControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Replaces the proxy on the field's coordinator. The inspector calls this from its
		/// SetProxies.
		/// </summary>
		public void SetValueFieldProxy( NumericProxy proxy )
		{
			valueTextBoxNumericField.Coordinator.Proxy = proxy;
		}

		public void SetIndex1FieldProxy( NumericProxy proxy )
		{
			index1TextBoxNumericField.Coordinator.Proxy = proxy;
		}

		public void SetIndex2FieldProxy( NumericProxy proxy )
		{
			index2TextBoxNumericField.Coordinator.Proxy = proxy;
		}

		/// <summary>
		/// Each of these properties casts the field's coordinator to ITextFieldCoordinator to reach
		/// FieldEnabled. The inspector sets them to false for a missing variable or indexes out of
		/// range.
		/// </summary>
		public bool ValueFieldControlEnabled
		{
			get { return ( valueTextBoxNumericField.Coordinator as ITextFieldCoordinator ).FieldEnabled; }
			set { ( valueTextBoxNumericField.Coordinator as ITextFieldCoordinator ).FieldEnabled = value; }
		}

		public bool Index1FieldControlEnabled
		{
			get { return ( index1TextBoxNumericField.Coordinator as ITextFieldCoordinator ).FieldEnabled; }
			set { ( index1TextBoxNumericField.Coordinator as ITextFieldCoordinator ).FieldEnabled = value; }
		}

		public bool Index2FieldControlEnabled
		{
			get { return ( index2TextBoxNumericField.Coordinator as ITextFieldCoordinator ).FieldEnabled; }
			set { ( index2TextBoxNumericField.Coordinator as ITextFieldCoordinator ).FieldEnabled = value; }
		}

		/// <summary>
		/// The base is updated first, then the same itemizer goes to all three field coordinators.
		/// </summary>
		public override void SetItemizer( IItemizer itemizer )
		{
			base.SetItemizer( itemizer );
			( valueTextBoxNumericField.Coordinator as ITextFieldCoordinator ).Itemizer = itemizer;
			( index1TextBoxNumericField.Coordinator as ITextFieldCoordinator ).Itemizer = itemizer;
			( index2TextBoxNumericField.Coordinator as ITextFieldCoordinator ).Itemizer = itemizer;
		}

		/// <summary>
		/// As with the itemizer, the base receives the messenger before the three fields do.
		/// </summary>
		public override void SetMessenger( IMessenger messenger )
		{
			base.SetMessenger( messenger );
			( valueTextBoxNumericField.Coordinator as ITextFieldCoordinator ).Messenger = messenger;
			( index1TextBoxNumericField.Coordinator as ITextFieldCoordinator ).Messenger = messenger;
			( index2TextBoxNumericField.Coordinator as ITextFieldCoordinator ).Messenger = messenger;
		}

		/// <summary>
		/// The index fields are validated before the value field, whose element depends on both
		/// indexes.
		/// </summary>
		public override void ValidateField()
		{
			base.ValidateField();
			( index1TextBoxNumericField.Coordinator as ITextFieldCoordinator ).ValidateField();
			( index2TextBoxNumericField.Coordinator as ITextFieldCoordinator ).ValidateField();
			( valueTextBoxNumericField.Coordinator as ITextFieldCoordinator ).ValidateField();
		}

		/// <summary>
		/// Asserting a value change on each proxy makes its field read the value again. This goes
		/// through the proxies, so they must have been set beforehand.
		/// </summary>
		public override void RestoreField()
		{
			base.RestoreField();
			( index1TextBoxNumericField.Coordinator.Proxy as INumericProxyManip ).AssertValueChange();
			( index2TextBoxNumericField.Coordinator.Proxy as INumericProxyManip ).AssertValueChange();
			( valueTextBoxNumericField.Coordinator.Proxy as INumericProxyManip ).AssertValueChange();
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// One FieldLabelTraits instance styles all three labels once the control has loaded.
			FieldLabelTraits flt = new FieldLabelTraits();
			flt.ApplyTo( valueLabel );
			flt.ApplyTo( index1Label );
			flt.ApplyTo( index2Label );
		}
		//--------------------------------------------------------------
		//News-

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only when disposing is true, following the standard Windows
			// Forms pattern.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.valueLabel = new System.Windows.Forms.Label();
			this.valueTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
			this.index1Label = new System.Windows.Forms.Label();
			this.index2Label = new System.Windows.Forms.Label();
			this.index1TextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
			this.index2TextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(247)), ((System.Byte)(242)));
			this.basepanel.Controls.Add(this.index2TextBoxNumericField);
			this.basepanel.Controls.Add(this.index1TextBoxNumericField);
			this.basepanel.Controls.Add(this.index2Label);
			this.basepanel.Controls.Add(this.index1Label);
			this.basepanel.Controls.Add(this.valueTextBoxNumericField);
			this.basepanel.Controls.Add(this.valueLabel);
			this.basepanel.Size = new System.Drawing.Size(677, 72);
			this.basepanel.Controls.SetChildIndex(this.variableComboBoxStringField, 0);
			this.basepanel.Controls.SetChildIndex(this.variableLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.valueLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.valueTextBoxNumericField, 0);
			this.basepanel.Controls.SetChildIndex(this.index1Label, 0);
			this.basepanel.Controls.SetChildIndex(this.index2Label, 0);
			this.basepanel.Controls.SetChildIndex(this.index1TextBoxNumericField, 0);
			this.basepanel.Controls.SetChildIndex(this.index2TextBoxNumericField, 0);
			// 
			// variableLabel
			// 
			this.variableLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.variableLabel.Text = "Variable :";
			this.variableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// variableComboBoxStringField
			// 
			this.variableComboBoxStringField.TabIndex = 11;
			// 
			// valueLabel
			// 
			this.valueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.valueLabel.Location = new System.Drawing.Point(210, 40);
			this.valueLabel.Name = "valueLabel";
			this.valueLabel.Size = new System.Drawing.Size(62, 22);
			this.valueLabel.TabIndex = 17;
			this.valueLabel.Text = "Value :";
			this.valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTextBoxNumericField
			// 
			this.valueTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.valueTextBoxNumericField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.valueTextBoxNumericField.Location = new System.Drawing.Point(272, 40);
			this.valueTextBoxNumericField.Name = "valueTextBoxNumericField";
			this.valueTextBoxNumericField.ReadOnly = false;
			this.valueTextBoxNumericField.Size = new System.Drawing.Size(384, 22);
			this.valueTextBoxNumericField.TabIndex = 14;
			this.valueTextBoxNumericField.ToggledNumericKeyPadButton = false;
			// 
			// index1Label
			// 
			this.index1Label.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.index1Label.Location = new System.Drawing.Point(198, 8);
			this.index1Label.Name = "index1Label";
			this.index1Label.Size = new System.Drawing.Size(74, 22);
			this.index1Label.TabIndex = 19;
			this.index1Label.Text = "Index1 :";
			this.index1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// index2Label
			// 
			this.index2Label.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.index2Label.Location = new System.Drawing.Point(432, 8);
			this.index2Label.Name = "index2Label";
			this.index2Label.Size = new System.Drawing.Size(74, 22);
			this.index2Label.TabIndex = 20;
			this.index2Label.Text = "Index2 :";
			this.index2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// index1TextBoxNumericField
			// 
			this.index1TextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.index1TextBoxNumericField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.index1TextBoxNumericField.Location = new System.Drawing.Point(272, 8);
			this.index1TextBoxNumericField.Name = "index1TextBoxNumericField";
			this.index1TextBoxNumericField.ReadOnly = false;
			this.index1TextBoxNumericField.Size = new System.Drawing.Size(144, 20);
			this.index1TextBoxNumericField.TabIndex = 12;
			this.index1TextBoxNumericField.ToggledNumericKeyPadButton = false;
			// 
			// index2TextBoxNumericField
			// 
			this.index2TextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.index2TextBoxNumericField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.index2TextBoxNumericField.Location = new System.Drawing.Point(512, 8);
			this.index2TextBoxNumericField.Name = "index2TextBoxNumericField";
			this.index2TextBoxNumericField.ReadOnly = false;
			this.index2TextBoxNumericField.Size = new System.Drawing.Size(144, 20);
			this.index2TextBoxNumericField.TabIndex = 13;
			this.index2TextBoxNumericField.ToggledNumericKeyPadButton = false;
			// 
			// VectorDataVariableInspectorControl
			// 
			this.Name = "VectorDataVariableInspectorControl";
			this.Size = new System.Drawing.Size(677, 72);
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
