/*
 * Describes a program editor that exposes the program sequence it edits and the Windows Forms
 * control that shows it. It takes plugin editor providers, candidate selector providers and group
 * coordinator providers, and it receives an itemizer and a messenger. Debugging is locked and
 * unlocked through paired calls. The editor reports its state through EditorState, and
 * EditorStateChanged signals changes to it. DebugModeStarting uses a CancelEventHandler, so a
 * subscriber can cancel the switch to debug mode.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for IProgramEditor.
	/// </summary>
	public interface IProgramEditor
	{
		/// <summary>
		/// Declared on the interface itself rather than through IDisposable, so any holder of an
		/// IProgramEditor can release it directly.
		/// </summary>
		void Dispose();

		IProgramSequence ProgramSequence
		{
			get;
		}

		//News+:デバッグ実行

		void LockDebugging();
		void UnlockDebugging();

		//---------------------------------------------------------------------------
		ProgramEditorState EditorState
		{
			get;
		}
		//---------------------------------------------------------------------------
		//News-:デバッグ実行

		//News+:Scriptサービスのプラグイン
		//---------------------------------------------------------------------------
		void AddPluginEditorProvider ( IObjectGuiMediatorProvider provider );
		//---------------------------------------------------------------------------
		//News-:Scriptサービスのプラグイン

		void AddCandidateSelectorProvider( CandidateSelectorProvider provider );

		/// <summary>
		/// Takes a whole array of providers in one call, unlike the single-provider Add methods
		/// above.
		/// </summary>
		void AddPluginProviderGroupCoordinatorProvider( IObjectGuiMediatorProvider[] providerList );

		void SetItemizer( IItemizer itemizer );

		void SetMessenger( IMessenger messenger );

		/// <summary>
		/// The Windows Forms control that a host places on screen to show this editor.
		/// </summary>
		Control ProgramEditorControl
		{
			get;
		}

		/// <summary>
		/// Restores the editor's window arrangement, and takes no arguments.
		/// </summary>
		void ResetWindowLayout();

		//News+:Scriptサービスのプラグイン
		//---------------------------------------------------------------------------
		event EventHandler EditorStateChanged;
		//---------------------------------------------------------------------------
		//News-:Scriptサービスのプラグイン

		//News+:ランダムスイープ
		//---------------------------------------------------------------------------
		//ウィンドウ消す場合があるので、main側から監視できちゃうと便利。
		event CancelEventHandler DebugModeStarting;
		//---------------------------------------------------------------------------
		//News-:ランダムスイープ

		//News+:Runtimeプロパティ
		//---------------------------------------------------------------------------
		event EventHandler OperationBrokerSetsChanged;
		//---------------------------------------------------------------------------
		//News-:Runtimeプロパティ
	}
}
