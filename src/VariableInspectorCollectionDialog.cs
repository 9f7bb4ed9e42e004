/*
 * Hosts a stack of variable inspector controls under a row of four add buttons, and turns button
 * clicks and removals from the stack into its own events. Callers subscribe to the add events,
 * create the matching inspector themselves and pass it back through AddControl, which fits it to
 * the stack's width and captions it. A control removed from the stack is reported through
 * VariableInspectorControlRemoved. Closing the window only hides it, so one instance and its
 * inspectors persist between showings.
 */
namespace Agilent.BELDEREX.Scripting.Operation
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Agilent.BELDEREX.GuiModels;

	public class VariableInspectorCollectionDialog : AutoForm
	{
		/// <summary>
		/// Designer component container, released by Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel subpanel;
		private System.Windows.Forms.Button addChannelVariableButton;
		private System.Windows.Forms.Button addStringVariableButton;
		private System.Windows.Forms.Button addVectorVariableButton;
		private System.Windows.Forms.Button addNumericVariableButton;
		private PiledControlCollectionControl piledControlCollectionControl;

		public VariableInspectorCollectionDialog()
		{
			//
			// Windows フォーム デザイナー サポートに必要です。
			//
			InitializeComponent();
			// Subscribed after InitializeComponent because the stack control is created there;
			// removals from its PiledControls collection are re-raised by
			// PiledControls_ControlRemoved.
			piledControlCollectionControl.PiledControls.ControlRemoved += new PiledControlCollection.PiledControlCollectionEventHandler( PiledControls_ControlRemoved );
		}

		/// <summary>
		/// These accessors store handlers in the private addNumericVariable event, which the
		/// matching button click raises with this dialog as sender; the other three add events
		/// follow the same pattern.
		/// </summary>
		public event EventHandler AddNumericVariable
		{
			add
			{
				addNumericVariable += value;
			}
			remove
			{
				addNumericVariable -= value;
			}
		}

		public event EventHandler AddVectorVariable
		{
			add
			{
				addVectorVariable += value;
			}
			remove
			{
				addVectorVariable -= value;
			}
		}

		public event EventHandler AddStringVariable
		{
			add
			{
				addStringVariable += value;
			}
			remove
			{
				addStringVariable -= value;
			}
		}

		public event EventHandler AddChannelVariable
		{
			add
			{
				addChannelVariable += value;
			}
			remove
			{
				addChannelVariable -= value;
			}
		}

		public delegate void VariableInspectorControlRemovedEventHandler( object sender, VariableInspectorControlRemovedEventArgs e );
		public event VariableInspectorControlRemovedEventHandler VariableInspectorControlRemoved
		{
			add
			{
				controlRemoved += value;
			}
			remove
			{
				controlRemoved -= value;
			}
		}

		private event VariableInspectorControlRemovedEventHandler controlRemoved = null;
		
		private event EventHandler addNumericVariable = null;
		private event EventHandler addVectorVariable = null;
		private event EventHandler addStringVariable = null;
		private event EventHandler addChannelVariable = null;

		/// <summary>
		/// Stretches the control to the stack's current client width while keeping its own height,
		/// adds it, then sets the caption for that now-added control.
		/// </summary>
		public void AddControl( VariableInspectorControl control, string caption )
		{
			control.Size = new Size( piledControlCollectionControl.ClientSize.Width, control.Size.Height );
			piledControlCollectionControl.PiledControls.Add( control );
			piledControlCollectionControl.SetCaption( caption, control );
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			ButtonTraits bt = new ButtonTraits();
			bt.ApplyTo( this.addChannelVariableButton );
			bt.ApplyTo( this.addStringVariableButton );
			bt.ApplyTo( this.addVectorVariableButton );
			bt.ApplyTo( this.addNumericVariableButton );
			// Copies the owner's icon, so an Owner must be assigned before the dialog loads.
			Icon = Owner.Icon;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			// Cancelling and hiding keeps the form and its stacked inspectors alive, so the same
			// instance can be shown again.
			e.Cancel = true;
			Hide();
		}
		

		private void addNumericVariableButton_Click(object sender, System.EventArgs e)
		{
			if ( addNumericVariable != null )
				addNumericVariable( this, EventArgs.Empty );
		}

		private void addVectorVariableButton_Click(object sender, EventArgs e)
		{
			if ( addVectorVariable != null )
				addVectorVariable( this, EventArgs.Empty );
		}

		private void addStringVariableButton_Click(object sender, EventArgs e)
		{
			if ( addStringVariable != null )
				addStringVariable( this, EventArgs.Empty );
		}

		private void addChannelVariableButton_Click(object sender, EventArgs e)
		{
			if ( addChannelVariable != null )
				addChannelVariable( this, EventArgs.Empty );
		}

		private void PiledControls_ControlRemoved(object sender, PiledControlCollection.PiledControlCollectionEventArgs e)
		{
			// The cast assumes every stacked control is a VariableInspectorControl, which
			// AddControl's parameter type ensures for controls added through it.
			if ( controlRemoved != null )
				controlRemoved( this, new VariableInspectorControlRemovedEventArgs( (VariableInspectorControl)e.Control ) );
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer 生成コード
		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.subpanel = new System.Windows.Forms.Panel();
			this.addChannelVariableButton = new System.Windows.Forms.Button();
			this.addStringVariableButton = new System.Windows.Forms.Button();
			this.addVectorVariableButton = new System.Windows.Forms.Button();
			this.addNumericVariableButton = new System.Windows.Forms.Button();
			this.piledControlCollectionControl = new Agilent.BELDEREX.Scripting.Operation.PiledControlCollectionControl();
			this.subpanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// subpanel
			// 
			this.subpanel.BackColor = System.Drawing.SystemColors.Control;
			this.subpanel.Controls.Add(this.addChannelVariableButton);
			this.subpanel.Controls.Add(this.addStringVariableButton);
			this.subpanel.Controls.Add(this.addVectorVariableButton);
			this.subpanel.Controls.Add(this.addNumericVariableButton);
			this.subpanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.subpanel.Location = new System.Drawing.Point(0, 0);
			this.subpanel.Name = "subpanel";
			this.subpanel.Size = new System.Drawing.Size(661, 40);
			this.subpanel.TabIndex = 5;
			// 
			// addChannelVariableButton
			// 
			this.addChannelVariableButton.BackColor = System.Drawing.SystemColors.Control;
			this.addChannelVariableButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.addChannelVariableButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.addChannelVariableButton.Location = new System.Drawing.Point(387, 0);
			this.addChannelVariableButton.Name = "addChannelVariableButton";
			this.addChannelVariableButton.Size = new System.Drawing.Size(129, 40);
			this.addChannelVariableButton.TabIndex = 3;
			this.addChannelVariableButton.Text = "Add Module";
			this.addChannelVariableButton.UseVisualStyleBackColor = false;
			this.addChannelVariableButton.Click += new System.EventHandler(this.addChannelVariableButton_Click);
			// 
			// addStringVariableButton
			// 
			this.addStringVariableButton.BackColor = System.Drawing.SystemColors.Control;
			this.addStringVariableButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.addStringVariableButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.addStringVariableButton.Location = new System.Drawing.Point(258, 0);
			this.addStringVariableButton.Name = "addStringVariableButton";
			this.addStringVariableButton.Size = new System.Drawing.Size(129, 40);
			this.addStringVariableButton.TabIndex = 2;
			this.addStringVariableButton.Text = "Add String";
			this.addStringVariableButton.UseVisualStyleBackColor = false;
			this.addStringVariableButton.Click += new System.EventHandler(this.addStringVariableButton_Click);
			// 
			// addVectorVariableButton
			// 
			this.addVectorVariableButton.BackColor = System.Drawing.SystemColors.Control;
			this.addVectorVariableButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.addVectorVariableButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.addVectorVariableButton.Location = new System.Drawing.Point(129, 0);
			this.addVectorVariableButton.Name = "addVectorVariableButton";
			this.addVectorVariableButton.Size = new System.Drawing.Size(129, 40);
			this.addVectorVariableButton.TabIndex = 1;
			this.addVectorVariableButton.Text = "Add Vector ";
			this.addVectorVariableButton.UseVisualStyleBackColor = false;
			this.addVectorVariableButton.Click += new System.EventHandler(this.addVectorVariableButton_Click);
			// 
			// addNumericVariableButton
			// 
			this.addNumericVariableButton.BackColor = System.Drawing.SystemColors.Control;
			this.addNumericVariableButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.addNumericVariableButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.addNumericVariableButton.Location = new System.Drawing.Point(0, 0);
			this.addNumericVariableButton.Name = "addNumericVariableButton";
			this.addNumericVariableButton.Size = new System.Drawing.Size(129, 40);
			this.addNumericVariableButton.TabIndex = 0;
			this.addNumericVariableButton.Text = "Add Numeric";
			this.addNumericVariableButton.UseVisualStyleBackColor = false;
			this.addNumericVariableButton.Click += new System.EventHandler(this.addNumericVariableButton_Click);
			// 
			// piledControlCollectionControl
			// 
			this.piledControlCollectionControl.BackColor = System.Drawing.SystemColors.Control;
			this.piledControlCollectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.piledControlCollectionControl.Location = new System.Drawing.Point(0, 40);
			this.piledControlCollectionControl.Name = "piledControlCollectionControl";
			this.piledControlCollectionControl.Size = new System.Drawing.Size(661, 458);
			this.piledControlCollectionControl.TabIndex = 6;
			// 
			// VariableInspectorCollectionDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(661, 498);
			this.Controls.Add(this.piledControlCollectionControl);
			this.Controls.Add(this.subpanel);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(677, 536);
			this.MinimumSize = new System.Drawing.Size(677, 74);
			this.Name = "VariableInspectorCollectionDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Variable Inspector";
			this.subpanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
