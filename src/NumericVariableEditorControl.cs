/*
 * Lays out a numeric local variable row inside basepanel, with name, value and description fields,
 * and turns focus changes into edit-menu state requests. Entering the name or description field
 * requests the text-box state, and entering the value field requests the various-box state.
 * Leaving any of the three requests the initial state, each request paired with that field.
 * Itemizer, messenger and the value proxy reach the value field's coordinator after the base class
 * has handled its own fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.BELDEREX.GuiModels;
using CoreLabel = Agilent.BELDEREX.GuiModels.Label;

using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for NumericVariableEditorControl.
	/// </summary>
	public class NumericVariableEditorControl : LocalVariableEditorControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label valueLabel;
		private Agilent.BELDEREX.GuiModels.TextBoxNumericField valueTextBoxNumericField;

		public NumericVariableEditorControl()
		{
			InitializeComponent();
		}

		#region IObjectMediator Members

		private event EditMenuChangeRequestEventHandler editMenuChangeRequest;

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{
			add
			{
				this.editMenuChangeRequest += value;
			}
			remove
			{
				this.editMenuChangeRequest -= value;
			}
		}

		#endregion

		/// <summary>
		/// Supplies the int[] menu states sent with each request; one instance serves every field
		/// of this control.
		/// </summary>
		private MenuStateList stateList = new MenuStateList();

		public void SetValueFieldProxy(NumericProxy proxy)
		{
			this.valueTextBoxNumericField.Coordinator.Proxy = proxy;
		}

		/// <summary>
		/// The coordinator is cast to ITextFieldCoordinator to reach its Itemizer; the messenger
		/// override below does the same for Messenger.
		/// </summary>
		public override void SetItemizer(IItemizer itemizer)
		{
			base.SetItemizer (itemizer);

			((ITextFieldCoordinator)this.valueTextBoxNumericField.Coordinator).Itemizer = itemizer;
		}

		public override void SetMessenger(IMessenger messenger)
		{
			base.SetMessenger (messenger);

			((ITextFieldCoordinator)this.valueTextBoxNumericField.Coordinator).Messenger= messenger;
		}

		/// <summary>
		/// The label traits are applied on load, after base.OnLoad, rather than in
		/// InitializeComponent.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			FieldLabelTraits fieldLabelTraits = new FieldLabelTraits();
			fieldLabelTraits.ApplyTo(this.valueLabel);
		}


		#region 名前

		private void nameTextBoxStringField_Enter(object sender, EventArgs e)
		{
			this.changeMenu(this.stateList.MenuEditTextBoxSelectState, this.nameTextBoxStringField);
		}

		private void nameTextBoxStringField_Leave(object sender, EventArgs e)
		{
			this.changeMenu(this.stateList.MenuEditInitState, this.nameTextBoxStringField);
		}

		#endregion

		#region 値表示

		private void valueTextBoxNumericField_Enter(object sender, EventArgs e)
		{
			this.changeMenu(this.stateList.MenuEditVariousBoxSelectState, this.valueTextBoxNumericField);
		}

		private void valueTextBoxNumericField_Leave(object sender, EventArgs e)
		{
			this.changeMenu(this.stateList.MenuEditInitState, this.valueTextBoxNumericField);
		}

		#endregion

		#region 説明

		private void descriptionTextBoxStringField_Enter(object sender, EventArgs e)
		{
			this.changeMenu(this.stateList.MenuEditTextBoxSelectState, this.descriptionTextBoxStringField);
		}

		private void descriptionTextBoxStringField_Leave(object sender, EventArgs e)
		{
			this.changeMenu(this.stateList.MenuEditInitState, this.descriptionTextBoxStringField);
		}

		#endregion

		/// <summary>
		/// Raises the request only when someone has subscribed; otherwise focus changes have no
		/// effect.
		/// </summary>
		private void changeMenu(int[] list, IEditMenu menu)
		{
			if (this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(list, menu);
			}
		}

		#region Windows Form Designer generated code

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

		/// <summary>
		/// Each SetChildIndex call moves a child to index 0, so the last call wins, and the final
		/// order from index 0 is nameTextBoxStringField, nameLabel, valueLabel,
		/// valueTextBoxNumericField, descriptionLabel, descriptionTextBoxStringField. All controls
		/// sit at y 8, left to right: name label at x 2, name field at 70, value label at 170,
		/// value field from 235 to 331, description label from 337 to 445 and description field
		/// from 450.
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
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
			this.basepanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.valueLabel,
																					this.valueTextBoxNumericField});
			this.basepanel.Controls.SetChildIndex(this.descriptionTextBoxStringField, 0);
			this.basepanel.Controls.SetChildIndex(this.descriptionLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.valueTextBoxNumericField, 0);
			this.basepanel.Controls.SetChildIndex(this.valueLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.nameLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.nameTextBoxStringField, 0);
			// 
			// descriptionTextBoxStringField
			// 
			this.descriptionTextBoxStringField.Location = new System.Drawing.Point(450, 8);
			this.descriptionTextBoxStringField.Size = new System.Drawing.Size(217, 22);
			this.descriptionTextBoxStringField.Enter += new System.EventHandler(this.descriptionTextBoxStringField_Enter);
			this.descriptionTextBoxStringField.Leave += new System.EventHandler(this.descriptionTextBoxStringField_Leave);
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Location = new System.Drawing.Point(337, 8);
			this.descriptionLabel.Size = new System.Drawing.Size(108, 22);
			// 
			// nameTextBoxStringField
			// 
			this.nameTextBoxStringField.Location = new System.Drawing.Point(70, 8);
			this.nameTextBoxStringField.Enter += new System.EventHandler(this.nameTextBoxStringField_Enter);
			this.nameTextBoxStringField.Leave += new System.EventHandler(this.nameTextBoxStringField_Leave);
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(2, 8);
			this.nameLabel.Size = new System.Drawing.Size(63, 22);
			// 
			// valueLabel
			// 
			this.valueLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.valueLabel.Location = new System.Drawing.Point(170, 8);
			this.valueLabel.Name = "valueLabel";
			this.valueLabel.Size = new System.Drawing.Size(61, 22);
			this.valueLabel.TabIndex = 2;
			this.valueLabel.Text = "Value :";
			this.valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTextBoxNumericField
			// 
			this.valueTextBoxNumericField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.valueTextBoxNumericField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.valueTextBoxNumericField.Location = new System.Drawing.Point(235, 8);
			this.valueTextBoxNumericField.Name = "valueTextBoxNumericField";
			this.valueTextBoxNumericField.ReadOnly = false;
			this.valueTextBoxNumericField.Size = new System.Drawing.Size(96, 22);
			this.valueTextBoxNumericField.TabIndex = 2;
			this.valueTextBoxNumericField.ToggledNumericKeyPadButton = false;
			this.valueTextBoxNumericField.Enter += new System.EventHandler(this.valueTextBoxNumericField_Enter);
			this.valueTextBoxNumericField.Leave += new System.EventHandler(this.valueTextBoxNumericField_Leave);
			// 
			// NumericVariableEditorControl
			// 
			this.Name = "NumericVariableEditorControl";
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
