/*
 * Declares a control that lets the user pick one candidate program component provider from a
 * target. It reports selection changes and the start of a drag through its two events.
 */
using System;

using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{

	/// <summary>
	/// Summary description for ICandidateSelectorControl.
	/// </summary>
	public interface ICandidateSelectorControl
	{
		//News+:ランダムスイープ対応
		//-------------------------------------------------------------------------
		CandidateSelectorTarget SelectorTarget
		{
			get;
			set;
		}
		//-------------------------------------------------------------------------
		//News-:ランダムスイープ対応

		//News+:ランダムスイープ対応
		//------------------------------------------------------------
		event EventHandler SelectedCandidateChanged;

		/*
		 * drag and dropに使われる。
		 */
		event EventHandler DragBegin;
		//------------------------------------------------------------
		//News-:ランダムスイープ対応

		IProgramComponentProvider SelectedCandidate
		{
			// Only a getter is declared, so callers read the selection and learn of changes
			// through SelectedCandidateChanged.
			get;
		}
	}
}
