/*
 * Lays out one row with a variable combo box, an equals label and an expression text box with a
 * keypad, and hands the proxies, keypad, itemizer and messenger an owner supplies to each field's
 * Coordinator. When either field gains or loses focus, the control raises EditMenuChangeRequest
 * with a state list from MenuStateList and that field as the menu. On load, the field labels are
 * styled after the base class has styled the panel and caption.
 */
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for AssignLineEditorControl.
	/// </summary>
	public class AssignLineEditorControl
		: ProgramComponentEditorControlBase
		, IItemizing
		, IMessaging
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Label variableLabel;
		protected System.Windows.Forms.Label equLabel;
		protected System.Windows.Forms.Label expressionLabel;
		private Agilent.BELDEREX.GuiModels.ComboBoxStringField variableComboBoxStringField;
		private Agilent.BELDEREX.GuiModels.TextBoxStringFieldWithKeypad expressionTextBoxStringField;

		public AssignLineEditorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void SetVariableFieldProxy(StringProxy proxy)
		{
			variableComboBoxStringField.Coordinator.Proxy = proxy;
		}
		public void SetExpressionFieldProxy(StringProxy proxy)
		{
			expressionTextBoxStringField.Coordinator.Proxy = proxy;
		}
		public void SetKeypad(NumericKeyPad keypad)
		{
			expressionTextBoxStringField.Coordinator.SetKeypad(keypad);
		}
		/// <summary>
		/// Both fields share the same itemizer, and SetMessenger below gives both fields the same
		/// messenger in the same way.
		/// </summary>
		public void SetItemizer(IItemizer itemizer)
		{
			variableComboBoxStringField.Coordinator.Itemizer = itemizer;
			expressionTextBoxStringField.Coordinator.Itemizer = itemizer;
		}
		public void SetMessenger(IMessenger Messenger)
		{
			variableComboBoxStringField.Coordinator.Messenger = Messenger;
			expressionTextBoxStringField.Coordinator.Messenger = Messenger;
		}

		/// <summary>
		/// Calling base OnLoad first means the panel and caption traits are applied before the
		/// three field labels get FieldLabelTraits.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			FieldLabelTraits traits = new FieldLabelTraits();
			traits.ApplyTo(variableLabel);
			traits.ApplyTo(equLabel);
			traits.ApplyTo(expressionLabel);
		}

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{ add { editMenuChangeRequest += value; } remove { editMenuChangeRequest -= value; } }
		event EditMenuChangeRequestEventHandler editMenuChangeRequest;

		/// <summary>
		/// A single MenuStateList is kept per control, and its state lists are read on every focus
		/// change.
		/// </summary>
		private MenuStateList stateList = new MenuStateList();
		/// <summary>
		/// Entering the combo box requests the combo-box select state, and leaving either field
		/// requests the initial state, so the edit menu resets between fields.
		/// </summary>
		private void variableComboBoxStringField_Enter(object sender, System.EventArgs e)
		{
			if (editMenuChangeRequest!=null) editMenuChangeRequest(stateList.MenuEditVariousBoxSelectState, variableComboBoxStringField);
		}

		private void variableComboBoxStringField_Leave(object sender, System.EventArgs e)
		{
			if (editMenuChangeRequest!=null) editMenuChangeRequest(stateList.MenuEditInitState, variableComboBoxStringField);
		}

		/// <summary>
		/// The expression field requests the text-box select state instead.
		/// </summary>
		private void expressionTextBoxStringField_Enter(object sender, System.EventArgs e)
		{
			if (editMenuChangeRequest!=null) editMenuChangeRequest(stateList.MenuEditTextBoxSelectState, expressionTextBoxStringField);
		}

		private void expressionTextBoxStringField_Leave(object sender, System.EventArgs e)
		{
			if (editMenuChangeRequest!=null) editMenuChangeRequest(stateList.MenuEditInitState, expressionTextBoxStringField);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.equLabel = new System.Windows.Forms.Label();
			this.expressionTextBoxStringField = new Agilent.BELDEREX.GuiModels.TextBoxStringFieldWithKeypad();
			this.variableLabel = new System.Windows.Forms.Label();
			this.expressionLabel = new System.Windows.Forms.Label();
			this.variableComboBoxStringField = new Agilent.BELDEREX.GuiModels.ComboBoxStringField();
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(247)), ((System.Byte)(242)));
			this.basepanel.Controls.Add(this.variableComboBoxStringField);
			this.basepanel.Controls.Add(this.expressionLabel);
			this.basepanel.Controls.Add(this.variableLabel);
			this.basepanel.Controls.Add(this.expressionTextBoxStringField);
			this.basepanel.Controls.Add(this.equLabel);
			// 
			// label_Caption
			// 
			this.label_Caption.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(197)), ((System.Byte)(197)));
			this.label_Caption.Text = "";
			// 
			// equLabel
			// 
			this.equLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.equLabel.Location = new System.Drawing.Point(136, 40);
			this.equLabel.Name = "equLabel";
			this.equLabel.Size = new System.Drawing.Size(16, 22);
			this.equLabel.TabIndex = 12;
			this.equLabel.Text = "=";
			this.equLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// expressionTextBoxStringField
			// 
			this.expressionTextBoxStringField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.expressionTextBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.expressionTextBoxStringField.Location = new System.Drawing.Point(160, 40);
			this.expressionTextBoxStringField.Name = "expressionTextBoxStringField";
			this.expressionTextBoxStringField.ReadOnly = false;
			this.expressionTextBoxStringField.Size = new System.Drawing.Size(496, 22);
			this.expressionTextBoxStringField.TabIndex = 2;
			this.expressionTextBoxStringField.Enter += new System.EventHandler(this.expressionTextBoxStringField_Enter);
			this.expressionTextBoxStringField.Leave += new System.EventHandler(this.expressionTextBoxStringField_Leave);
			// 
			// variableLabel
			// 
			this.variableLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.variableLabel.Location = new System.Drawing.Point(16, 16);
			this.variableLabel.Name = "variableLabel";
			this.variableLabel.Size = new System.Drawing.Size(88, 22);
			this.variableLabel.TabIndex = 14;
			this.variableLabel.Text = "Variable :";
			this.variableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// expressionLabel
			// 
			this.expressionLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.expressionLabel.Location = new System.Drawing.Point(160, 16);
			this.expressionLabel.Name = "expressionLabel";
			this.expressionLabel.Size = new System.Drawing.Size(104, 22);
			this.expressionLabel.TabIndex = 15;
			this.expressionLabel.Text = "Expression :";
			this.expressionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// variableComboBoxStringField
			// 
			this.variableComboBoxStringField.DrawMode = System.Windows.Forms.DrawMode.Normal;
			this.variableComboBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F);
			this.variableComboBoxStringField.Items = new object[0];
			this.variableComboBoxStringField.Location = new System.Drawing.Point(16, 40);
			this.variableComboBoxStringField.Name = "variableComboBoxStringField";
			this.variableComboBoxStringField.SelectedIndex = -1;
			this.variableComboBoxStringField.SelectionLength = 0;
			this.variableComboBoxStringField.SelectionOnly = false;
			this.variableComboBoxStringField.SelectionStart = 0;
			this.variableComboBoxStringField.Size = new System.Drawing.Size(112, 22);
			this.variableComboBoxStringField.TabIndex = 1;
			this.variableComboBoxStringField.Enter += new System.EventHandler(this.variableComboBoxStringField_Enter);
			this.variableComboBoxStringField.Leave += new System.EventHandler(this.variableComboBoxStringField_Leave);
			// 
			// AssignLineEditorControl
			// 
			this.Caption = "";
			this.Name = "AssignLineEditorControl";
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
