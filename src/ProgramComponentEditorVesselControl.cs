/*
 * A user control that hosts one editor for the current program component. Setting EditorTarget or
 * EditorProviderSet rebuilds the editor once both are non-null. It raises TargetChange, asks the
 * provider set for a new editor, disposes the old one, and hands the itemizer, the messenger and
 * statement-change forwarding to the new editor. It then swaps its child control for the editor's
 * Gui, sizes itself to fit, and raises TargetChanged. A ManualResetEvent is reset during each
 * rebuild and set again in a finally block, so WaitForTargetChangeCompletion waits only while a
 * rebuild is running.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for ProgramComponentEditorVesselControl.
	/// </summary>
	public class ProgramComponentEditorVesselControl : System.Windows.Forms.UserControl, IItemizing, IMessaging
	{
		private ProgramComponentEditor	        editor;
		private IProgramComponent				editorTarget;
		private ProgramComponentEditorProviderSet	editorProviderSet;

		/// <summary>
		/// Each private delegate starts with a no-op handler, so it can be invoked with no null
		/// check, and subscribers are added on top of it.
		/// </summary>
		private EventHandler onStatementChanged;
		private EventHandler onTargetChange;
		private EventHandler onTargetChanged;
		
		public ProgramComponentEditorVesselControl()
		{
			editor = null;
			editorTarget = null;
			editorProviderSet = null;

			onStatementChanged = new EventHandler( Fallback );
			onTargetChange =     new EventHandler( Fallback );
			onTargetChanged =    new EventHandler( Fallback );

			// Created signaled, so a wait before any rebuild returns at once.
			targetChangeCompletion = new ManualResetEvent( true );
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				// After this, WaitForTargetChangeCompletion would throw ObjectDisposedException,
				// since the handle is closed.
				targetChangeCompletion.Close();

				if( editorProviderSet != null ) {
					editorProviderSet.EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler(editorProviderSet_EditMenuChangeRequest);
				}

				if( editor != null ) {
					editor.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public IProgramComponent
		EditorTarget
		{
			get { return this.editorTarget; }
			set
			{
				// Every assignment, even of the same target, rebuilds the editor; assigning null
				// leaves the old editor in place, because RecreateControl then does nothing.
				this.editorTarget = value;
				RecreateControl();
			}
		}
		
		public ProgramComponentEditorProviderSet
		EditorProviderSet
		{
			get { return this.editorProviderSet; }
			set
			{
				// Only the old set is unsubscribed here; the new set is subscribed in
				// UpdateTargetEditor.
				if( this.editorProviderSet != null )
					this.editorProviderSet.EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler(editorProviderSet_EditMenuChangeRequest);
				this.editorProviderSet = value;
				RecreateControl();
			}
		}

		public event EventHandler StatementChanged
		{
			add    { onStatementChanged += value; }
			remove { onStatementChanged -= value; }
		}
		
		public event EventHandler TargetChange
		{
			add    { onTargetChange += value; }
			remove { onTargetChange -= value; }
		}
		
		public event EventHandler TargetChanged
		{
			add    { onTargetChanged += value; }
			remove { onTargetChanged -= value; }
		}

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest;
		public event EventHandler EditorComponentChange;

		IItemizer itemizer;
		public void SetItemizer(IItemizer itemizer) {
			this.itemizer = itemizer;
			// With no editor yet, the itemizer is only stored and is handed to the next editor
			// that UpdateTargetEditor creates; SetMessenger works the same way.
			if(editor != null && editor is IItemizing)
				((IItemizing)editor).SetItemizer(itemizer);
		}

		IMessenger messenger;
		public void SetMessenger( IMessenger messenger ) {
			this.messenger = messenger;
			if(editor != null && editor is IMessaging)
				((IMessaging)editor).SetMessenger(messenger);
		}

		private bool enabled = true;
		public bool ComponentEditorEnabled {
			// Enabled only when the flag is set and both the target and the provider set exist;
			// for example, a true flag with a null target gives false.
			get { return (enabled && editorTarget != null && editorProviderSet != null); }
			set {
				enabled = value;
				if(editor != null)
					this.editor.Gui.Enabled = ComponentEditorEnabled;
			}
		}

		private ManualResetEvent targetChangeCompletion;
		/// <summary>
		/// Returns at once unless a rebuild is between its Reset and Set calls.
		/// </summary>
		public bool WaitForTargetChangeCompletion() {
			return targetChangeCompletion.WaitOne();
		}

		private void RecreateControl()
		{
			if( editorTarget != null && editorProviderSet != null )
			{
				// Listeners get TargetChange before the editor is replaced and TargetChanged after
				// it.
				onTargetChange( this, EventArgs.Empty );
		
				UpdateTargetEditor();
		
				onTargetChanged( this, EventArgs.Empty );
			}
		}

		private void UpdateTargetEditor()
		{
			// The finally block sets the event again even when Create or a handler throws, so
			// waiters are never left blocked.
			targetChangeCompletion.Reset();

			try
			{
				// The old editor is disposed only after the new one exists; if Create throws, the
				// assignment never happens and the old editor stays current and undisposed.
				ProgramComponentEditor	lastProgramComponentEditor = editor;

				// The cast lets null through when no provider accepts the target; the checks below
				// then skip the wiring and the Gui swap.
				editor = (ProgramComponentEditor) editorProviderSet.Create( editorTarget );
				// Remove then add keeps one subscription on the set however many rebuilds happen.
				editorProviderSet.EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler(editorProviderSet_EditMenuChangeRequest);
				editorProviderSet.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editorProviderSet_EditMenuChangeRequest);
		
				if( lastProgramComponentEditor != null )
				{
					lastProgramComponentEditor.Dispose();
				}
			
				if( editor is IStatementChangeReporter )
				{
					IStatementChangeReporter reporter = (IStatementChangeReporter) editor;
					reporter.StatementChanged += new EventHandler(reporter_StatementChanged);
				}

				if( editor is IItemizing )
					((IItemizing)editor).SetItemizer(itemizer);
				if( editor is IMessaging )
					((IMessaging)editor).SetMessenger(messenger);
					
				if( editor != null && editor.Gui != null )
				{
					// The new Gui is added first, and then children are removed from index 0 until
					// one is left; for example, [oldGui] becomes [oldGui, newGui] and then
					// [newGui], with oldGui disposed.
					this.Controls.Add( editor.Gui );
		
					while( this.Controls.Count > 1 )
					{
						Control control = this.Controls[ 0 ];
		
						this.Controls.Remove( control );
		
						control.Dispose();
					}
		
					// Right and Bottom are in each control's own parent coordinates, so nested
					// offsets are not added: a button with Right 120 inside a panel at Left 50
					// counts as 120. A Gui with no children gives a size of 0 by 0.
					int  maxRight  = 0;
					int  maxBottom = 0;
		
					Control[]  controls = GetAllControls( this.Controls[ 0 ] );
		
					foreach( Control control in controls )
					{
						if( control.Right > maxRight )
						{
							maxRight = control.Right;
						}
						
						if( control.Bottom > maxBottom )
						{
							maxBottom = control.Bottom;
						}
					}

					this.ClientSize = new Size( maxRight, maxBottom );
					
					// OnResize is raised by hand after the size is set; the override only calls
					// the base.
					this.OnResize( EventArgs.Empty );
		
					// The Enabled state is applied again, because the new Gui did not exist when
					// the flag was last set.
					this.editor.Gui.Enabled = ComponentEditorEnabled;
					this.Update();
		
					// Raised only when a new Gui was placed, not when no provider matched.
					if( EditorComponentChange != null ) {
						EditorComponentChange.Invoke( this, EventArgs.Empty );
					}
				}
			} finally {
				targetChangeCompletion.Set();
			}
		}

		void editorProviderSet_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if(EditMenuChangeRequest != null)
				EditMenuChangeRequest(list, menu);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。 
		/// </summary> 
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// ProgramComponentEditorVesselControl
			// 
			this.Name = "ProgramComponentEditorVesselControl";
			this.ResumeLayout(false);
		}
		#endregion

		private void reporter_StatementChanged(object sender, EventArgs e)
		{
			onStatementChanged( this, EventArgs.Empty );
		}
		
		/// <summary>
		/// Depth-first and pre-order, with top itself left out; a top holding a panel that holds a
		/// button gives [panel, button].
		/// </summary>
		public Control[] GetAllControls( System.Windows.Forms.Control top ) {

			System.Collections.ArrayList list = new System.Collections.ArrayList();
	
			foreach( Control control in top.Controls ) {
				list.Add ( control );
				list.AddRange( GetAllControls( control  ) );
			}
	
			return ( Control[] )list.ToArray( typeof( Control ) );
		}

		/// <summary>
		/// No-op handler that lets the private delegates be invoked without a null check.
		/// </summary>
		private static void Fallback( object sender, EventArgs e ) {
		}
	}
}
