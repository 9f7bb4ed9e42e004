/*
 * Provides the shared editor frame: a caption label docked at the top and a bordered base panel
 * filling the rest, to which subclasses add their own fields. Caption reads and writes the label
 * text directly. On load, FieldSetTraits styles the panel and BannerTraits styles the caption, so
 * a subclass OnLoad that calls base first styles its own labels afterwards.
 */
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ProgramComponentEditorControlBase.
	/// </summary>
	public class ProgramComponentEditorControlBase : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		protected System.Windows.Forms.Panel basepanel;
		protected System.Windows.Forms.Label label_Caption;

		public ProgramComponentEditorControlBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// AssignLineEditorControl's designer code blanks this, and AssignLineEditor then sets the
		/// real caption through it.
		/// </summary>
		public string Caption
		{
			get { return label_Caption.Text; }
			set { label_Caption.Text = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			{
				FieldSetTraits fieldSetTraits = new FieldSetTraits();
				fieldSetTraits.ApplyTo(basepanel);
			}
			{
				BannerTraits bannerTraits = new BannerTraits();
				bannerTraits.ApplyTo(label_Caption);
			}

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
			this.basepanel = new System.Windows.Forms.Panel();
			this.label_Caption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FloralWhite;
			this.basepanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.basepanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.basepanel.Location = new System.Drawing.Point(0, 22);
			this.basepanel.Name = "basepanel";
			this.basepanel.Size = new System.Drawing.Size(677, 514);
			this.basepanel.TabIndex = 1;
			// 
			// label_Caption
			// 
			this.label_Caption.BackColor = System.Drawing.SystemColors.Control;
			this.label_Caption.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label_Caption.Dock = System.Windows.Forms.DockStyle.Top;
			this.label_Caption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label_Caption.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label_Caption.Location = new System.Drawing.Point(0, 0);
			this.label_Caption.Name = "label_Caption";
			this.label_Caption.Size = new System.Drawing.Size(677, 22);
			this.label_Caption.TabIndex = 4;
			this.label_Caption.Text = "Definition";
			this.label_Caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProgramComponentEditorControlBase
			// 
			this.Controls.Add(this.basepanel);
			this.Controls.Add(this.label_Caption);
			this.Name = "ProgramComponentEditorControlBase";
			this.Size = new System.Drawing.Size(677, 536);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
