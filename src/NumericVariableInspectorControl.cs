/*
 * This Windows Forms control adds a labelled numeric text field beside the base class's variable
 * selector. The owning inspector supplies the field's proxy through SetValueFieldProxy. Itemizer,
 * messenger, validation and restore calls go to the base class first and then to the field's
 * coordinator. ValueFieldControlEnabled reads and writes the coordinator's FieldEnabled flag,
 * which the inspector switches to allow or block entry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class NumericVariableInspectorControl : VariableInspectorControl
	{
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Label valueLabel;
		private Agilent.BELDEREX.GuiModels.TextBoxNumericField valueTextBoxNumericField;

		public NumericVariableInspectorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void SetValueFieldProxy(NumericProxy proxy)
		{
			// This must be called before RestoreField, which casts the proxy stored here to
			// INumericProxyManip and calls it without a null check.
			valueTextBoxNumericField.Coordinator.Proxy = proxy;
		}

		public bool ValueFieldControlEnabled
		{
			get { return valueTextBoxNumericField.Coordinator.FieldEnabled; }
			set { valueTextBoxNumericField.Coordinator.FieldEnabled = value; }
		}
		
		public override void SetItemizer(IItemizer itemizer)
		{
			base.SetItemizer(itemizer);
			valueTextBoxNumericField.Coordinator.Itemizer = itemizer;			
		}

		public override void SetMessenger(IMessenger messenger)
		{
			base.SetMessenger(messenger);
			valueTextBoxNumericField.Coordinator.Messenger = messenger;			
		}

		public override void ValidateField()
		{
			base.ValidateField();
			valueTextBoxNumericField.Coordinator.ValidateField();			
		}

		public override void RestoreField()
		{
			base.RestoreField();
			INumericProxyManip manip = valueTextBoxNumericField.Coordinator.Proxy as INumericProxyManip;
			// After the base restore, the proxy is told to assert its current value so the field
			// reflects it again.
			manip.AssertValueChange();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The label traits are applied on load, after InitializeComponent has already set the
			// label's font and text.
			FieldLabelTraits traits = new FieldLabelTraits();
			traits.ApplyTo(valueLabel);
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit Dispose, not when the method is
			// reached from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region C# Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.valueLabel = new System.Windows.Forms.Label();
			this.valueTextBoxNumericField = new Agilent.BELDEREX.GuiModels.TextBoxNumericField();
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(248, 247, 242);
			this.basepanel.Controls.Add(this.valueTextBoxNumericField);
			this.basepanel.Controls.Add(this.valueLabel);
			this.basepanel.Controls.SetChildIndex(this.variableComboBoxStringField, 0);
			this.basepanel.Controls.SetChildIndex(this.variableLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.valueLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.valueTextBoxNumericField, 0);
			// 
			// variableLabel
			// 
			this.variableLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.variableLabel.Text = "Variable :";
			this.variableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// variableComboBoxStringField
			// 
			this.variableComboBoxStringField.Location = new System.Drawing.Point(86, 8);
			// 
			// valueLabel
			// 
			this.valueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.valueLabel.Location = new System.Drawing.Point(216, 8);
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
			this.valueTextBoxNumericField.Location = new System.Drawing.Point(284, 8);
			this.valueTextBoxNumericField.Name = "valueTextBoxNumericField";
			this.valueTextBoxNumericField.ReadOnly = false;
			this.valueTextBoxNumericField.Size = new System.Drawing.Size(368, 22);
			this.valueTextBoxNumericField.TabIndex = 18;
			this.valueTextBoxNumericField.ToggledNumericKeyPadButton = false;
			// 
			// NumericVariableInspectorControl
			// 
			this.Name = "NumericVariableInspectorControl";
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
