/*
 * Extends the base local-variable editor panel with a value label and a value text field. When the
 * name, value or description field gains focus, it raises EditMenuChangeRequest with the
 * text-box-select state from MenuStateList; when a field loses focus, it sends the init state. In
 * both cases the focused field itself goes along as the IEditMenu. The itemizer and messenger
 * reach the base class first and then the value field's coordinator.
 */
using Agilent.BELDEREX.GuiModels;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Agilent.BELDEREX.Scripting.Operation
{
	
	
	
	
	public class StringVariableEditorControl : LocalVariableEditorControl
	{
		private IContainer components;

		#region form controls

		private Label valueLabel;
		private TextBoxStringField valueTextBoxStringField;
		#endregion

		public StringVariableEditorControl()
		{
			
			InitializeComponent();
		}

		

		
		
		/// <summary>
		/// The proxy supplies the value field's read and write callbacks.
		/// </summary>
		public void SetValueFieldProxy(StringProxy proxy)
		{
			valueTextBoxStringField.Coordinator.Proxy = proxy;
		}

		public override void SetItemizer(IItemizer itemizer)
		{
			base.SetItemizer(itemizer);
			valueTextBoxStringField.Coordinator.Itemizer = itemizer;
		}

		
		public override void SetMessenger(IMessenger messenger)
		{
			base.SetMessenger(messenger);
			valueTextBoxStringField.Coordinator.Messenger = messenger;
		}


		private event EditMenuChangeRequestEventHandler editMenuChangeRequest;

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


		protected override void OnLoad(EventArgs e)
		{
			
			base.OnLoad(e);
			FieldLabelTraits ft = new FieldLabelTraits();
			ft.ApplyTo(valueLabel);
		}
		/// <summary>
		/// Entering a field selects the text-box state, and leaving it restores the init state,
		/// with the field passed as the menu target.
		/// </summary>
		private void nameTextBoxStringField_Enter(object sender, EventArgs e)
		{
			changeMenu(stateList.MenuEditTextBoxSelectState, nameTextBoxStringField);
		}
		private void nameTextBoxStringField_Leave(object sender, EventArgs e)
		{
			
			changeMenu(stateList.MenuEditInitState, nameTextBoxStringField);
		}

		private void valueTextBoxStringField_Enter(object sender, EventArgs e)
		{
			changeMenu(stateList.MenuEditTextBoxSelectState, valueTextBoxStringField);
		}
		
		
		private void valueTextBoxStringField_Leave(object sender, EventArgs e)
		{
			changeMenu(stateList.MenuEditInitState, valueTextBoxStringField);
			
		}

		private void descriptionTextBoxStringField_Enter(object sender, EventArgs e)
		{
			changeMenu(stateList.MenuEditTextBoxSelectState, descriptionTextBoxStringField);
		}
		
		
		private void descriptionTextBoxStringField_Leave(object sender, EventArgs e)
		{
			changeMenu(stateList.MenuEditInitState, descriptionTextBoxStringField);
			
		}

		


		

		/// <summary>
		/// Sends nothing when no one has subscribed.
		/// </summary>
		private void changeMenu(int[] list, IEditMenu menu)
		{
			if (editMenuChangeRequest != null)
			{
				editMenuChangeRequest(list, menu);
			}
		}
		
		/// <summary>
		/// Source of the menu state arrays, created once for each control.
		/// </summary>
		private MenuStateList stateList = new MenuStateList();

		#region form designer stuffs
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Adds the value label at x 170 and the value field at x 235 between the name field at x
		/// 70 and the description field at x 450; the name and description fields are inherited,
		/// and here they only get a position and focus handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.valueLabel = new System.Windows.Forms.Label();
			this.valueTextBoxStringField = new Agilent.BELDEREX.GuiModels.TextBoxStringField();
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.basepanel.Controls.Add(this.valueTextBoxStringField);
			this.basepanel.Controls.Add(this.valueLabel);
			this.basepanel.Controls.SetChildIndex(this.valueLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.valueTextBoxStringField, 0);
			this.basepanel.Controls.SetChildIndex(this.nameLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.nameTextBoxStringField, 0);
			this.basepanel.Controls.SetChildIndex(this.descriptionLabel, 0);
			this.basepanel.Controls.SetChildIndex(this.descriptionTextBoxStringField, 0);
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
			this.descriptionLabel.Location = new System.Drawing.Point(337, 7);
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
			this.valueLabel.TabIndex = 5;
			this.valueLabel.Text = "Value :";
			this.valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// valueTextBoxStringField
			// 
			this.valueTextBoxStringField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.valueTextBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.valueTextBoxStringField.Location = new System.Drawing.Point(235, 8);
			this.valueTextBoxStringField.Name = "valueTextBoxStringField";
			this.valueTextBoxStringField.ReadOnly = false;
			this.valueTextBoxStringField.Size = new System.Drawing.Size(96, 22);
			this.valueTextBoxStringField.TabIndex = 2;
			this.valueTextBoxStringField.Enter += new System.EventHandler(this.valueTextBoxStringField_Enter);
			this.valueTextBoxStringField.Leave += new System.EventHandler(this.valueTextBoxStringField_Leave);
			// 
			// StringVariableEditorControl
			// 
			this.Name = "StringVariableEditorControl";
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
	}
}
