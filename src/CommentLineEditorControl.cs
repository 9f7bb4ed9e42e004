/*
 * Lays out a label and one text field for a comment, and connects the field's coordinator to the
 * proxy, itemizer and messenger supplied from outside. When the field gains focus, the control
 * raises EditMenuChangeRequest with the text-box selection states and the field itself as the menu
 * target. When the field loses focus, it raises the initial states. The label styling is applied
 * on load, on top of the designer layout.
 */
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Editor control of a comment line: one field for the comment's text.
	/// </summary>
	public class CommentLineEditorControl
		: ProgramComponentEditorControlBase
		, IItemizing
		, IMessaging
	{
		protected System.Windows.Forms.Label commentLabel;
		private Agilent.BELDEREX.GuiModels.TextBoxStringField commentTextBoxStringField;

		public CommentLineEditorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void SetCommentFieldProxy(StringProxy proxy)
		{
			commentTextBoxStringField.Coordinator.Proxy = proxy;
		}
		public void SetItemizer(IItemizer itemizer)
		{
			commentTextBoxStringField.Coordinator.Itemizer = itemizer;
		}
		public void SetMessenger(IMessenger Messenger)
		{
			commentTextBoxStringField.Coordinator.Messenger = Messenger;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			FieldLabelTraits traits = new FieldLabelTraits();
			traits.ApplyTo(commentLabel);
		}

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest;

		private MenuStateList stateList = new MenuStateList();
		/// <summary>
		/// Enter and Leave bracket the field's focus, so a listener sees the field's states only
		/// while it has focus and the initial states afterwards.
		/// </summary>
		private void commentTextBoxStringField_Enter(object sender, System.EventArgs e)
		{
			if (EditMenuChangeRequest!=null) EditMenuChangeRequest(stateList.MenuEditTextBoxSelectState, commentTextBoxStringField);
		}

		private void commentTextBoxStringField_Leave(object sender, System.EventArgs e)
		{
			if (EditMenuChangeRequest!=null) EditMenuChangeRequest(stateList.MenuEditInitState, commentTextBoxStringField);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.commentLabel = new System.Windows.Forms.Label();
			this.commentTextBoxStringField = new Agilent.BELDEREX.GuiModels.TextBoxStringField();
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(247)), ((System.Byte)(242)));
			this.basepanel.Controls.Add(this.commentLabel);
			this.basepanel.Controls.Add(this.commentTextBoxStringField);
			// 
			// label_Caption
			// 
			this.label_Caption.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(197)), ((System.Byte)(197)));
			// 
			// commentLabel
			// 
			this.commentLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.commentLabel.Location = new System.Drawing.Point(16, 16);
			this.commentLabel.Name = "commentLabel";
			this.commentLabel.Size = new System.Drawing.Size(104, 22);
			this.commentLabel.TabIndex = 15;
			this.commentLabel.Text = "Comment :";
			this.commentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// commentTextBoxStringField
			// 
			this.commentTextBoxStringField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.commentTextBoxStringField.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.commentTextBoxStringField.Location = new System.Drawing.Point(16, 40);
			this.commentTextBoxStringField.Name = "commentTextBoxStringField";
			this.commentTextBoxStringField.ReadOnly = false;
			this.commentTextBoxStringField.Size = new System.Drawing.Size(640, 22);
			this.commentTextBoxStringField.TabIndex = 1;
			this.commentTextBoxStringField.Enter += new System.EventHandler(this.commentTextBoxStringField_Enter);
			this.commentTextBoxStringField.Leave += new System.EventHandler(this.commentTextBoxStringField_Leave);
			// 
			// CommentLineEditorControl
			// 
			this.Name = "CommentLineEditorControl";
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
