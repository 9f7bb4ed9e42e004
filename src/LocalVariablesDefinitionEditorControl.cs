/*
 * Editor panel for a local-variables definition: four add buttons in a strip at the top and a
 * stacked collection of LocalVariableEditorControl below. The buttons create nothing themselves; a
 * click raises the matching Add event, and the owner is expected to place the resulting editor
 * with AddControl. Removals and reorderings inside the stacked collection are raised again as
 * LocalVariableControlRemoved and LocalVariableControlMoved with typed arguments. When focus
 * enters or leaves a button, EditMenuChangeRequest passes a state from MenuStateList with this
 * control as the IEditMenu target, and IEditMenu.Select then raises the Add event of whichever
 * button has focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class LocalVariablesDefinitionEditorControl : ProgramComponentEditorControlBase, IEditMenu
	{
		/// <summary>
		/// The four Add events are raised with this control as sender and EventArgs.Empty, both
		/// from button clicks and from IEditMenu.Select.
		/// </summary>
		public event EventHandler AddNumericVariable
		{
			add
			{
				this.addNumericVariable = (EventHandler)System.Delegate.Combine(this.addNumericVariable, value);
			}
			remove
			{
				this.addNumericVariable = (EventHandler)System.Delegate.Remove(this.addNumericVariable, value);
			}
		}
		private event EventHandler addNumericVariable;

		public event EventHandler AddVectorVariable
		{
			add
			{
				this.addVectorVariable = (EventHandler)System.Delegate.Combine(this.addVectorVariable, value);
			}
			remove
			{
				this.addVectorVariable = (EventHandler)System.Delegate.Remove(this.addVectorVariable, value);
			}
		}
		private event EventHandler addVectorVariable;

		public event EventHandler AddStringVariable
		{
			add
			{
				this.addStringVariable = (EventHandler)System.Delegate.Combine(this.addStringVariable, value);
			}
			remove
			{
				this.addStringVariable = (EventHandler)System.Delegate.Remove(this.addStringVariable, value);
			}
		}
		private event EventHandler addStringVariable;

		public event EventHandler AddChannelVariable
		{
			add
			{
				this.addChannelVariable = (EventHandler)System.Delegate.Combine(this.addChannelVariable, value);
			}
			remove
			{
				this.addChannelVariable = (EventHandler)System.Delegate.Remove(this.addChannelVariable, value);
			}
		}
		private event EventHandler addChannelVariable;


		public delegate void LocalVariableControlRemovedEventHandler(object sender, LocalVariableEditorControlRemovedEventArgs e);
		public event LocalVariableControlRemovedEventHandler LocalVariableControlRemoved
		{
			add
			{
				this.controlRemoved = (LocalVariableControlRemovedEventHandler)System.Delegate.Combine(this.controlRemoved, value);
			}
			remove
			{
				this.controlRemoved = (LocalVariableControlRemovedEventHandler)System.Delegate.Remove(this.controlRemoved, value);
			}
		}
		private event LocalVariableControlRemovedEventHandler controlRemoved;

		public delegate void LocalVariableControlMovedEventHandler(object sender, LocalVariableEditorControlMovedEventArgs e);
		public event LocalVariableControlMovedEventHandler LocalVariableControlMoved
		{
			add
			{
				this.controlMoved = (LocalVariableControlMovedEventHandler)System.Delegate.Combine(this.controlMoved, value);
			}
			remove
			{
				this.controlMoved = (LocalVariableControlMovedEventHandler)System.Delegate.Remove(this.controlMoved, value);
			}
		}
		private event LocalVariableControlMovedEventHandler controlMoved;

		/// <summary>
		/// The control is widened to the collection's current client width while keeping its own
		/// height, then added, and its caption is set after it has joined the collection.
		/// </summary>
		public void AddControl(LocalVariableEditorControl control, string caption)
		{
			control.Size = new Size(piledControlCollectionControl.ClientSize.Width, control.Size.Height);
			this.piledControlCollectionControl.PiledControls.Add(control);
			this.piledControlCollectionControl.SetCaption(caption, control);
		}

		public Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl[] LocalVariableEditorControls
		{
			get
			{
				// Builds a new typed array on every read, in the collection's current order.
				return (Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl[])this.piledControlCollectionControl.PiledControls.ToArray(typeof(Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl));
			}
		}

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{	// セットメニュー要求イベント
			add
			{
				this.editMenuChangeRequest = (EditMenuChangeRequestEventHandler)System.Delegate.Combine(this.editMenuChangeRequest, value);
			}
			remove
			{
				this.editMenuChangeRequest = (EditMenuChangeRequestEventHandler)System.Delegate.Remove(this.editMenuChangeRequest, value);
			}
		}
		private event EditMenuChangeRequestEventHandler editMenuChangeRequest;
		/// <summary>
		/// Supplies the int arrays of menu states that are sent with EditMenuChangeRequest.
		/// </summary>
		private MenuStateList stateList = new MenuStateList();

		private System.ComponentModel.IContainer components = null;
		private PiledControlCollectionControl piledControlCollectionControl;
		private System.Windows.Forms.Button addNumericVariableButton;
		private System.Windows.Forms.Button addVectorVariableButton;
		private System.Windows.Forms.Button addStringVariableButton;
		private System.Windows.Forms.Button addChannelVariableButton;
		private System.Windows.Forms.Panel subpanel;

		public LocalVariablesDefinitionEditorControl()
		{
			InitializeComponent();	//InitializeComponent() を呼び出してください。

			// These subscriptions must follow InitializeComponent, because
			// piledControlCollectionControl is created there and is null before it.
			this.piledControlCollectionControl.PiledControls.ControlRemoved  += new PiledControlCollection.PiledControlCollectionEventHandler(this.PiledControls_ControlRemoved);
			this.piledControlCollectionControl.PiledControls.ControlOrderChanged  += new PiledControlCollection.PiledControlCollectionEventHandler(this.PiledControls_ControlOrderChanged);
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs at load time, after InitializeComponent has set the designer properties of the
            // buttons, so whatever ApplyTo sets on them is applied last.
            ButtonTraits bt = new ButtonTraits();
            bt.ApplyTo(this.addNumericVariableButton);
            bt.ApplyTo(this.addVectorVariableButton);
            bt.ApplyTo(this.addStringVariableButton);
            bt.ApplyTo(this.addChannelVariableButton);
        }

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so here only the base disposal does
			// work.
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designerで指定されたコードです

		/// <summary>
		/// The buttons dock Left and are added to subpanel in reverse (channel first, numeric
		/// last); docking lays out the last-added control first, so left to right they read
		/// Numeric, Vector, String, then the Add Module button that raises AddChannelVariable. In
		/// the same way piledControlCollectionControl, added before subpanel, fills what remains
		/// below the Top-docked strip.
		/// </summary>
		private void InitializeComponent()
		{
			this.addNumericVariableButton = new System.Windows.Forms.Button();
			this.addVectorVariableButton = new System.Windows.Forms.Button();
			this.addStringVariableButton = new System.Windows.Forms.Button();
			this.addChannelVariableButton = new System.Windows.Forms.Button();
			this.subpanel = new System.Windows.Forms.Panel();
			this.piledControlCollectionControl = new PiledControlCollectionControl();
			this.basepanel.SuspendLayout();
			this.subpanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basepanel
			// 
			this.basepanel.BackColor = System.Drawing.Color.FromArgb(248, 247, 242);
			this.basepanel.Controls.Add(this.piledControlCollectionControl);
			this.basepanel.Controls.Add(this.subpanel);
			// 
			// label_Caption
			// 
			this.label_Caption.BackColor = System.Drawing.Color.FromArgb(195, 194, 185);
			this.label_Caption.Text = "Local Variables Definition statement";
			// 
			// addNumericVariableButton
			// 
			this.addNumericVariableButton.BackColor = System.Drawing.SystemColors.Control;
			this.addNumericVariableButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.addNumericVariableButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.addNumericVariableButton.Location = new System.Drawing.Point(0, 0);
			this.addNumericVariableButton.Name = "addNumericVariableButton";
			this.addNumericVariableButton.Size = new System.Drawing.Size(129, 32);
			this.addNumericVariableButton.TabIndex = 1;
			this.addNumericVariableButton.Text = "Add Numeric";
			this.addNumericVariableButton.UseVisualStyleBackColor = false;
			this.addNumericVariableButton.Click += new System.EventHandler(this.addNumericVariableButton_Click);
			this.addNumericVariableButton.Enter += new System.EventHandler(this.addNumericVariableButton_Enter);
			this.addNumericVariableButton.Leave += new System.EventHandler(this.button_Leave);
			// 
			// addVectorVariableButton
			// 
			this.addVectorVariableButton.BackColor = System.Drawing.SystemColors.Control;
			this.addVectorVariableButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.addVectorVariableButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.addVectorVariableButton.Location = new System.Drawing.Point(129, 0);
			this.addVectorVariableButton.Name = "addVectorVariableButton";
			this.addVectorVariableButton.Size = new System.Drawing.Size(129, 32);
			this.addVectorVariableButton.TabIndex = 2;
			this.addVectorVariableButton.Text = "Add Vector";
			this.addVectorVariableButton.UseVisualStyleBackColor = false;
			this.addVectorVariableButton.Click += new System.EventHandler(this.addVectorVariableButton_Click);
			this.addVectorVariableButton.Enter += new System.EventHandler(this.button_Enter);
			this.addVectorVariableButton.Leave += new System.EventHandler(this.button_Leave);
			// 
			// addStringVariableButton
			// 
			this.addStringVariableButton.BackColor = System.Drawing.SystemColors.Control;
			this.addStringVariableButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.addStringVariableButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.addStringVariableButton.Location = new System.Drawing.Point(258, 0);
			this.addStringVariableButton.Name = "addStringVariableButton";
			this.addStringVariableButton.Size = new System.Drawing.Size(129, 32);
			this.addStringVariableButton.TabIndex = 3;
			this.addStringVariableButton.Text = "Add String";
			this.addStringVariableButton.UseVisualStyleBackColor = false;
			this.addStringVariableButton.Click += new System.EventHandler(this.addStringVariableButton_Click);
			this.addStringVariableButton.Enter += new System.EventHandler(this.button_Enter);
			this.addStringVariableButton.Leave += new System.EventHandler(this.button_Leave);
			// 
			// addChannelVariableButton
			// 
			this.addChannelVariableButton.BackColor = System.Drawing.SystemColors.Control;
			this.addChannelVariableButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.addChannelVariableButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.addChannelVariableButton.Location = new System.Drawing.Point(387, 0);
			this.addChannelVariableButton.Name = "addChannelVariableButton";
			this.addChannelVariableButton.Size = new System.Drawing.Size(129, 32);
			this.addChannelVariableButton.TabIndex = 4;
			this.addChannelVariableButton.Text = "Add Module";
			this.addChannelVariableButton.UseVisualStyleBackColor = false;
			this.addChannelVariableButton.Click += new System.EventHandler(this.addChannelVariableButton_Click);
			this.addChannelVariableButton.Enter += new System.EventHandler(this.addChannelVariableButton_Enter);
			this.addChannelVariableButton.Leave += new System.EventHandler(this.button_Leave);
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
			this.subpanel.Size = new System.Drawing.Size(673, 32);
			this.subpanel.TabIndex = 4;
			// 
			// piledControlCollectionControl
			// 
			this.piledControlCollectionControl.BackColor = System.Drawing.SystemColors.Control;
			this.piledControlCollectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.piledControlCollectionControl.Location = new System.Drawing.Point(0, 32);
			this.piledControlCollectionControl.Name = "piledControlCollectionControl";
			this.piledControlCollectionControl.Size = new System.Drawing.Size(673, 478);
			this.piledControlCollectionControl.TabIndex = 5;
			// 
			// LocalVariablesDefinitionEditorControl
			// 
			this.Caption = "Local Variables Definition statement";
			this.Name = "LocalVariablesDefinitionEditorControl";
			this.basepanel.ResumeLayout(false);
			this.subpanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// With no subscriber a click does nothing; the other three click handlers follow the same
		/// rule.
		/// </summary>
		private void addNumericVariableButton_Click(object sender, System.EventArgs e)
		{
			if(this.addNumericVariable != null)
			{
				this.addNumericVariable(this, EventArgs.Empty);
			}
		}

		private void addVectorVariableButton_Click(object sender, System.EventArgs e)
		{
			if(this.addVectorVariable != null)
			{
				this.addVectorVariable(this, EventArgs.Empty);
			}
		}

		private void addStringVariableButton_Click(object sender, System.EventArgs e)
		{
			if(this.addStringVariable != null)
			{
				this.addStringVariable(this, EventArgs.Empty);
			}
		}

		private void addChannelVariableButton_Click(object sender, System.EventArgs e)
		{
			if(this.addChannelVariable != null)
			{
				this.addChannelVariable(this, EventArgs.Empty);
			}
		}

		private void PiledControls_ControlRemoved(object sender, PiledControlCollection.PiledControlCollectionEventArgs e)
		{
			if(this.controlRemoved != null)
			{
				// The cast expects every stacked control to be a LocalVariableEditorControl, which
				// is the type AddControl inserts.
				this.controlRemoved(this, new LocalVariableEditorControlRemovedEventArgs((Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl)e.Control));
			}
		}

		private void PiledControls_ControlOrderChanged(object sender, PiledControlCollection.PiledControlCollectionEventArgs e)
		{
			if(this.controlMoved != null)
			{
				Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl control = (Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl)e.Control;
				// The index is read after the reorder, so it is the control's new position; moving
				// the third editor to the top reports 0.
				int newIndex = this.piledControlCollectionControl.PiledControls.IndexOf(control);
				this.controlMoved(this, new LocalVariableEditorControlMovedEventArgs(control, newIndex));
			}
		}

        /// <summary>
        /// The Numeric and Channel buttons also call Focus before the request, while the Vector and
        /// String buttons use button_Enter, which sends the same state without it.
        /// </summary>
        private void addNumericVariableButton_Enter(object sender, System.EventArgs e)
        {
        	if(this.editMenuChangeRequest != null)
			{
				this.addNumericVariableButton.Focus();
				this.editMenuChangeRequest(stateList.MenuEditButtonSelectState, this);
			}
        }

        private void addChannelVariableButton_Enter(object sender, System.EventArgs e)
        {
			if(this.editMenuChangeRequest != null)
			{
				this.addChannelVariableButton.Focus();
				this.editMenuChangeRequest(stateList.MenuEditButtonSelectState, this);
			}
        }

        private void button_Enter(object sender, EventArgs e)
        {
			if(this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(stateList.MenuEditButtonSelectState, this);
			}
        }

		/// <summary>
		/// Leaving any of the four buttons sends the initial menu state back.
		/// </summary>
		private void button_Leave(object sender, EventArgs e)
		{
			if(this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(stateList.MenuEditInitState, this);
			}
		}



		#endregion

		#region IEditMenu メンバ

		/// <summary>
		/// Cut through DeleteAll have empty bodies, so these edit commands have no effect while
		/// this control is the menu target.
		/// </summary>
		public void Cut()
		{

		}

		public void Copy()
		{

		}

		public void Paste()
		{

		}

		public void Rename()
		{

		}

		public void Delete()
		{

		}

        public void DeleteAll()
        {

        }
		#endregion

		#region IEditMenu メンバ

		/// <summary>
		/// Focus is tested in a fixed order and only one button can hold it, so at most one Add
		/// event fires; when no button has focus or its event has no subscriber, nothing happens.
		/// </summary>
		void IEditMenu.Select()
		{
			if(this.addNumericVariableButton.Focused && this.addNumericVariable != null)
			{
				this.addNumericVariable(this, EventArgs.Empty);
			}
			else if(this.addVectorVariableButton.Focused && this.addVectorVariable != null)
			{
				this.addVectorVariable(this, EventArgs.Empty);
			}
			else if(this.addStringVariableButton.Focused && this.addStringVariable != null)
			{
				this.addStringVariable(this, EventArgs.Empty);
			}
			else if(this.addChannelVariableButton.Focused && this.addChannelVariable != null)
			{
				this.addChannelVariable(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// SelectAll, UnSelectAll, Extended and RemarkFlag also have empty bodies.
		/// </summary>
		public void SelectAll()
		{
		}

		public void UnSelectAll()
		{
		}

        public void Extended()
        {

        }

        public void RemarkFlag()
        {
        }
		#endregion
	}
	/// <summary>
	/// Carries the editor that PiledControls reported as removed.
	/// </summary>
	public class LocalVariableEditorControlRemovedEventArgs : System.EventArgs
	{
		public LocalVariableEditorControlRemovedEventArgs(Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl control)
		{
			this.removedControl = control;
		}

		public Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl RemovedControl
		{
			get
			{
				return this.removedControl;
			}
		}
		private Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl removedControl;
	}

	/// <summary>
	/// Carries the moved editor and the index it now holds in PiledControls.
	/// </summary>
	public class LocalVariableEditorControlMovedEventArgs : System.EventArgs
	{
		public LocalVariableEditorControlMovedEventArgs(Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl control, int index)
		{
			this.movedControl = control;
			this.newIndex = index;
		}

		public Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl MovedControl
		{
			get
			{
				return this.movedControl;
			}
		}

		private Agilent.BELDEREX.Scripting.Operation.LocalVariableEditorControl movedControl;
		private int newIndex;
	}
}
