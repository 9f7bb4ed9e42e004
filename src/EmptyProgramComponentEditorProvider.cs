/*
 * Supplies editors for statements that have nothing to edit: each editor shows only a caption in
 * an EmptyProgramComponentEditorControl. The abstract provider matches targets against an
 * interface Type given at construction and passes its fixed caption to every editor it creates.
 * Each of the nine subclasses only pairs one statement interface with its caption from
 * ProgramComponentEditorCaptions.
 */
using System;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Editor of a statement that has nothing to edit: the empty control with the statement's caption.
	/// </summary>
	public class EmptyProgramComponentEditor : ProgramComponentEditor
	{
		/// <summary>
		/// Created once in the constructor; Gui returns this same instance on every call.
		/// </summary>
		EmptyProgramComponentEditorControl editor;

		public EmptyProgramComponentEditor(IProgramComponent initTarget, string caption)
			: base(initTarget)
		{
			this.editor = new EmptyProgramComponentEditorControl();
			this.editor.Caption = caption;
		}

		#region ProgramComponentEditor Members

		public override Control Gui
		{
			get
			{
				return this.editor;
			}
		}

		#endregion
	}

	/// <summary>
	/// Provides an EmptyProgramComponentEditor for the statements of one interface.
	/// </summary>
	public abstract class EmptyProgramComponentEditorProvider : ProgramComponentEditorProvider
	{
		/// <summary>
		/// Set once by the subclass constructor and fixed for the provider's life.
		/// </summary>
		Type statementType;
		string caption;

		protected EmptyProgramComponentEditorProvider(Type statementType, string caption)
		{
			this.statementType = statementType;
			this.caption = caption;
		}

		#region IEditorProvider Members

		public override bool Test(object target)
		{
			// IsInstanceOfType matches any object that implements the interface, including through
			// a derived interface; a null target never matches.
			return this.statementType.IsInstanceOfType(target);
		}

		public override IObjectGuiMediator Create(object target)
		{
			// Create does not call Test itself, so a target that is not an IProgramComponent fails
			// the cast with InvalidCastException.
			return new EmptyProgramComponentEditor((IProgramComponent)target, this.caption);
		}

		#endregion
	}

	/// <summary>
	/// Each subclass below only fixes the interface and caption; matching and editor creation come
	/// from the base class.
	/// </summary>
	public class FinallySubblockEditorProvider : EmptyProgramComponentEditorProvider
	{
		public FinallySubblockEditorProvider()
			: base(typeof(IFinallySubblock), ProgramComponentEditorCaptions.FinallySubblockEditorCaption)
		{
		}
	}

	public class EndTrySubblockEditorProvider : EmptyProgramComponentEditorProvider
	{
		public EndTrySubblockEditorProvider()
			: base(typeof(IEndTrySubblock), ProgramComponentEditorCaptions.EndTrySubblockEditorCaption)
		{
		}
	}

	public class ElseSubblockEditorProvider : EmptyProgramComponentEditorProvider
	{
		public ElseSubblockEditorProvider()
			: base(typeof(IElseSubblock), ProgramComponentEditorCaptions.ElseSubblockEditorCaption)
		{
		}
	}

	public class EndIfSubblockEditorProvider : EmptyProgramComponentEditorProvider
	{
		public EndIfSubblockEditorProvider()
			: base(typeof(IEndIfSubblock), ProgramComponentEditorCaptions.EndIfSubblockEditorCaption)
		{
		}
	}

	public class EndLoopSubblockEditorProvider : EmptyProgramComponentEditorProvider
	{
		public EndLoopSubblockEditorProvider()
			: base(typeof(IEndLoopSubblock), ProgramComponentEditorCaptions.EndLoopSubblockEditorCaption)
		{
		}
	}

	public class ExitLoopLineEditorProvider : EmptyProgramComponentEditorProvider
	{
		public ExitLoopLineEditorProvider()
			: base(typeof(IExitLoopLine), ProgramComponentEditorCaptions.ExitLoopLineEditorCaption)
		{
		}
	}

	public class ExitForLineEditorProvider : EmptyProgramComponentEditorProvider
	{
		public ExitForLineEditorProvider()
			: base(typeof(IExitForLine), ProgramComponentEditorCaptions.ExitForLineEditorCaption)
		{
		}
	}

	public class ErrorLineEditorProvider : EmptyProgramComponentEditorProvider
	{
		public ErrorLineEditorProvider()
			: base(typeof(IErrorLine), ProgramComponentEditorCaptions.ErrorLineEditorCaption)
		{
		}
	}

	public class EndLineEditorProvider : EmptyProgramComponentEditorProvider
	{
		public EndLineEditorProvider()
			: base(typeof(IEndLine), ProgramComponentEditorCaptions.EndLineEditorCaption)
		{
		}
	}
}
