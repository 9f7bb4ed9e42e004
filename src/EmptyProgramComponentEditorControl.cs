namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Editor control of a statement that has nothing to edit: it shows the caption only.
	/// </summary>
	public class EmptyProgramComponentEditorControl : ProgramComponentEditorControlBase
	{
		public EmptyProgramComponentEditorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.basepanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(247)), ((System.Byte)(242)));
			// 
			// label_Caption
			// 
			this.label_Caption.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(197)), ((System.Byte)(197)));
			// 
			// EmptyProgramComponentEditorControl
			// 
			this.Name = "EmptyProgramComponentEditorControl";
			this.basepanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
