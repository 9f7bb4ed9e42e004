/*
 * Edits the local variable definitions held by one subblock. It builds a container control and,
 * through a provider set covering numeric, vector, string and channel variables, creates one child
 * editor for each definition. Add buttons create a definition in the subblock first and then a
 * child editor; remove and move events from the container are mapped back to definitions through
 * findEditor. Itemizer and messenger are cached and reach every child editor, whether it is
 * created before or after they are set. Child changes and structural edits come out as one
 * StatementChanged event, and edit-menu requests are forwarded upward.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for LocalVariablesDefinitionSubblockEditor.
	/// </summary>
	public class LocalVariablesDefinitionSubblockEditor : ProgramComponentEditor, IItemizing, IMessaging, IStatementChangeReporter
	{
		/// <summary>
		/// The container shows one child control per definition and raises the add, remove and move
		/// events handled below.
		/// </summary>
		private LocalVariablesDefinitionEditorControl variablesEditorControl;
		private LocalVariableEditorProviderSet editorProviderSet;
		/// <summary>
		/// Holds the child LocalVariableEditor objects in the order they were added; findEditor
		/// searches it to map a control back to its editor and definition.
		/// </summary>
		private ArrayList editorList;
		/// <summary>
		/// Cached so that editors created after SetItemizer or SetMessenger still receive them;
		/// both stay null until those methods are called.
		/// </summary>
		private IItemizer itemizer;
		private IMessenger messenger;

		public LocalVariablesDefinitionSubblockEditor(IProgramComponent initTarget)
			: base(initTarget)
		{
			this.editorList = new ArrayList();

			this.variablesEditorControl = new LocalVariablesDefinitionEditorControl();
			this.variablesEditorControl.Caption = ProgramComponentEditorCaptions.LocalVariablesDefinitoinEditorCaption;
			this.variablesEditorControl.AddNumericVariable += new EventHandler(this.editor_AddNumericVariable);
			this.variablesEditorControl.AddVectorVariable +=new EventHandler(this.editor_AddVectorVariable);
			this.variablesEditorControl.AddStringVariable +=new EventHandler(this.editor_AddStringVariable);
			this.variablesEditorControl.AddChannelVariable += new EventHandler(this.editor_AddChannelVariable);
			this.variablesEditorControl.LocalVariableControlRemoved += new LocalVariablesDefinitionEditorControl.LocalVariableControlRemovedEventHandler(this.editor_VariableControlRemoved);
			this.variablesEditorControl.LocalVariableControlMoved += new LocalVariablesDefinitionEditorControl.LocalVariableControlMovedEventHandler(this.editor_VariableControlMoved);
			this.variablesEditorControl.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.variablesEditorControl_EditMenuChangeRequest);

			this.editorProviderSet = new LocalVariableEditorProviderSet();
			this.editorProviderSet.Add(new NumericVariableEditorProvider());
			this.editorProviderSet.Add(new VectorDataVariableEditorProvider());
			this.editorProviderSet.Add(new StringVariableEditorProvider());
			this.editorProviderSet.Add(new ChannelVariableEditorProvider());

			// The cast assumes the target given to the base constructor is a local variables
			// subblock; any other component throws InvalidCastException here.
			ILocalVariablesDefinitionSubblock sub = (ILocalVariablesDefinitionSubblock)this.target;
			ILocalVariableDefinition[] ldefs = sub.LocalVariableDefinitions;

			// A null definitions array gives an empty editor rather than an exception.
			for (int i = 0; ldefs != null && i < ldefs.Length; i++)
			{
				this.addVariableControl(ldefs[i]);
			}
		}

		#region ProgramComponentEditor Members

		public override Control Gui
		{
			get
			{
				return this.variablesEditorControl;
			}
		}

		#endregion

		#region IItemizing Members

		/// <summary>
		/// Stores the itemizer for editors added later and pushes it to each child editor already
		/// in editorList; SetMessenger below does the same for the messenger.
		/// </summary>
		public void SetItemizer(IItemizer itemizer)
		{
			this.itemizer = itemizer;

			for (int i = 0; i < this.editorList.Count; i++)
			{
				LocalVariableEditor editor = (LocalVariableEditor)this.editorList[i];
				editor.SetItemizer(itemizer);
			}
		}

		#endregion

		#region IMessaging Members

		public void SetMessenger(IMessenger messenger)
		{
			this.messenger = messenger;

			for (int i = 0; i < this.editorList.Count; i++)
			{
				LocalVariableEditor editor = (LocalVariableEditor)this.editorList[i];
				editor.SetMessenger(messenger);
			}
		}

		#endregion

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

		/// <summary>
		/// Forwards edit-menu requests from the container control unchanged; with no subscribers
		/// the request is dropped.
		/// </summary>
		private void variablesEditorControl_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(list, menu);
			}
		}

		#endregion

		#region IStatementChangeReporter Members

		public event EventHandler StatementChanged;

		/// <summary>
		/// Re-raises any child or structural change with this editor as sender and empty arguments,
		/// so listeners see a single source whichever child changed.
		/// </summary>
		private void editor_StatementChanged(object sender, EventArgs e)
		{
			if (this.StatementChanged != null)
			{
				this.StatementChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		/// <summary>
		/// The definition is added to the subblock before its control is built, so the model
		/// already holds it when the child editor binds to it; the other three add handlers take
		/// the same steps with a different factory method.
		/// </summary>
		private void editor_AddNumericVariable(object sender, EventArgs e)
		{
			ILocalVariablesDefinitionSubblock target = (ILocalVariablesDefinitionSubblock)this.target;

			ILocalVariableDefinition def = target.CreateNumericVariableDefinition();
			target.Add(def);

			this.addVariableControl(def);
		}

		private void editor_AddVectorVariable(object sender, EventArgs e)
		{
			ILocalVariablesDefinitionSubblock target = (ILocalVariablesDefinitionSubblock)this.target;

			ILocalVariableDefinition def = target.CreateVectorDataVariableDefinition();
			target.Add(def);

			this.addVariableControl(def);
		}

		private void editor_AddStringVariable(object sender, EventArgs e)
		{
			ILocalVariablesDefinitionSubblock target = (ILocalVariablesDefinitionSubblock)this.target;

			ILocalVariableDefinition def = target.CreateStringVariableDefinition();
			target.Add(def);

			this.addVariableControl(def);
		}

		private void editor_AddChannelVariable(object sender, EventArgs e)
		{
			ILocalVariablesDefinitionSubblock target = (ILocalVariablesDefinitionSubblock)this.target;

			ILocalVariableDefinition def = target.CreateChannelVariableDefinition();
			target.Add(def);

			this.addVariableControl(def);
		}

		/// <summary>
		/// Called from the constructor for existing definitions and from the add handlers for new
		/// ones.
		/// </summary>
		private void addVariableControl(ILocalVariableDefinition definition)
		{
			// editorに紐づくEditorControlはEditorProvider側作成
			LocalVariableEditor newEditor = (LocalVariableEditor) this.editorProviderSet.Create(definition);
			string caption = this.editorProviderSet.GetCaption(definition);

			// Unsubscribing before subscribing leaves exactly one handler on the provider set,
			// because this method runs once per variable and a plain += would stack duplicates and
			// repeat each menu request.
			this.editorProviderSet.EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler(this.editorProviderSet_EditMenuChangeRequest);
			this.editorProviderSet.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.editorProviderSet_EditMenuChangeRequest);

			// The cast requires each provider in the set to build its Gui as a
			// LocalVariableEditorControl.
			this.variablesEditorControl.AddControl((LocalVariableEditorControl)newEditor.Gui, caption);
			this.editorList.Add(newEditor);

			// These pass null if the itemizer or messenger has not been set yet; SetItemizer and
			// SetMessenger reach this editor later through editorList.
			newEditor.SetItemizer(this.itemizer);
			newEditor.SetMessenger(this.messenger);

			newEditor.StatementChanged += new EventHandler(this.editor_StatementChanged);
			this.editor_StatementChanged(this, EventArgs.Empty);	// 変数の追加（コンストラクタ中はまだ受け手がいない）
		}

		/// <summary>
		/// Removes the definition from the subblock and the editor from editorList; findEditor
		/// throws if no editor owns the removed control.
		/// </summary>
		private void editor_VariableControlRemoved(object sender, LocalVariableEditorControlRemovedEventArgs e)
		{
			ILocalVariablesDefinitionSubblock target = (ILocalVariablesDefinitionSubblock)this.target;

			LocalVariableEditor subEditor = this.findEditor(e.RemovedControl);
			ILocalVariableDefinition localDefinition = (ILocalVariableDefinition)subEditor.Target;
			target.Remove(localDefinition);

			this.editorList.Remove(subEditor);
			this.editor_StatementChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Reads the moved control's new position from the container and repeats the move in the
		/// model relative to a neighbour. For example, if the control now sits at index 2, its
		/// definition is moved after the one shown at index 1; at index 0 it is moved before the
		/// one now at index 1.
		/// </summary>
		private void editor_VariableControlMoved(object sender, LocalVariableEditorControlMovedEventArgs e)
		{
			ILocalVariablesDefinitionSubblock target = (ILocalVariablesDefinitionSubblock)this.target;

			LocalVariableEditor movedSubEditor = this.findEditor(e.MovedControl);

			for (int i = 0; i < this.variablesEditorControl.LocalVariableEditorControls.Length; i++)
			{
				if (this.variablesEditorControl.LocalVariableEditorControls[i] == e.MovedControl)
				{
					LocalVariableEditor tobeAnchorSubEditor;

					if (i > 0)
					{
						tobeAnchorSubEditor = this.findEditor(this.variablesEditorControl.LocalVariableEditorControls[i - 1]);
					}
					else
					{
						tobeAnchorSubEditor = this.findEditor(this.variablesEditorControl.LocalVariableEditorControls[1]);
					}

					ILocalVariableDefinition target1 = (ILocalVariableDefinition)movedSubEditor.Target;
					ILocalVariableDefinition target2 = (ILocalVariableDefinition)tobeAnchorSubEditor.Target;

					if (i > 0)
					{
						target.MoveAdter(target1, target2);
					}
					else
					{
						target.MoveBefore(target1, target2);
					}
				}
			}
			// Raised even when the moved control is not found in the container list.
			this.editor_StatementChanged(this, EventArgs.Empty);
		}
	
		/// <summary>
		/// Compares by reference against each editor's Gui and throws InvalidOperationException
		/// when none matches.
		/// </summary>
		private LocalVariableEditor findEditor(LocalVariableEditorControl control)
		{
			for (int i = 0; i < this.editorList.Count; i++)
			{
				LocalVariableEditor editor = (LocalVariableEditor)this.editorList[i];

				if (editor.Gui == control)
				{
					return editor;
				}
			}

			throw new InvalidOperationException("At least one editor must be included");
		}

		/// <summary>
		/// A second upward path for edit-menu requests, raised by the provider set rather than by
		/// the container.
		/// </summary>
		private void editorProviderSet_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(list, menu);
			}
		}
	}
}
