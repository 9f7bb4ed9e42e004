// Stand-in for the maker's GUI kit, Agilent.BELDEREX.GuiModels: its interfaces and delegates,
// with only the members that the editor's files call.
using System;
using System.Windows.Forms;
using Agilent.BELDEREX.Nls;

namespace Agilent.BELDEREX.GuiModels
{
	public interface IObjectGuiMediator
	{
		object Target { get; }
		Control Gui { get; }
	}

	public interface IObjectGuiMediatorProvider
	{
		bool Test(object target);
		IObjectGuiMediator Create(object target);
	}

	public interface IObjectGuiMediatorProviderSet
	{
		bool Test(object target);
		IObjectGuiMediatorProvider Find(object target);
		IObjectGuiMediator Create(object target);
	}

	/// <summary>A token the host hands in; the editor only stores and passes it on.</summary>
	public interface IItemizer
	{
	}

	public interface IMessenger
	{
		void Notify(Exception e);
		void Notify(NlsException e);
	}

	public interface IItemizing
	{
		void SetItemizer(IItemizer itemizer);
	}

	public interface IMessaging
	{
		void SetMessenger(IMessenger messenger);
	}

	/// <summary>The host's Edit menu acting on a focused field.</summary>
	public interface IEditMenu
	{
		void Select();
		void Cut();
		void Copy();
		void Paste();
		void Delete();
	}

	/// <summary>The host's Edit menu acting on the program.</summary>
	public interface IEditMenuDefinition
	{
		void Cut();
		void Copy();
		void Paste();
		void Delete();
		void Select();
		void SelectAll();
		void Insert();
		void Line();
		void Block();
	}

	/// <summary>The host's Debug menu.</summary>
	public interface IDebugMenuCallbacks
	{
		void Run();
		void Pause();
		void Abort();
		void Step();
		void Break();
		void Inspect();
	}

	public delegate void EditMenuChangeRequestEventHandler(int[] list, IEditMenu menu);
	public delegate void EditMenuDefinitionChangeRequestEventHandler(int[] list, IEditMenuDefinition menu);
	public delegate void EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler(string lineOrBlock, bool enable, IEditMenuDefinition menu);
	public delegate void EditMenuDefinitionInsertChangeRequestEventHandler(bool enable, IEditMenuDefinition menu);
	public delegate void EditMenuDefinitionDeleteChangeRequestEventHandler(bool enable, IEditMenuDefinition menu);
	public delegate void EditMenuDefinitionCopyChangeRequestEventHandler(bool enable, IEditMenuDefinition menu);
	public delegate void EditMenuDefinitionCutChangeRequestEventHandler(bool enable, IEditMenuDefinition menu);
	public delegate void EditMenuDefinitionPasteChangeRequestEventHandler(bool enable, IEditMenuDefinition menu);
	public delegate void DebugMenuDefinitionChangeRequestEventHandler(int[] list, IDebugMenuCallbacks menu);
	public delegate void DebugMenuDefinitionRunChangeRequestEventHandler(bool enable, IDebugMenuCallbacks menu);
	public delegate void DebugMenuDefinitionPauseChangeRequestEventHandler(bool enable, IDebugMenuCallbacks menu);
	public delegate void DebugMenuDefinitionAbortChangeRequestEventHandler(bool enable, IDebugMenuCallbacks menu);
	public delegate void DebugMenuDefinitionStepChangeRequestEventHandler(bool enable, IDebugMenuCallbacks menu);
	public delegate void DebugMenuDefinitionBreakChangeRequestEventHandler(bool enable, IDebugMenuCallbacks menu);
	public delegate void DebugMenuDefinitionInspectChangeRequestEventHandler(bool enable, IDebugMenuCallbacks menu);

	public interface INumericProxyManip
	{
		void AssertValueChange();
	}

	public interface IStringProxyManip
	{
		void AssertValueChange();
		void AssertCandidatesChange();
	}

	public interface IDescriptorProxyManip
	{
		void AssertValueChange();
		void AssertCandidatesChange();
	}

	public interface ITextFieldCoordinator
	{
		bool FieldEnabled { get; set; }
		IItemizer Itemizer { set; }
		IMessenger Messenger { set; }
		void ValidateField();
	}

	public interface IStringTextFieldCoordinator : ITextFieldCoordinator
	{
		StringProxy Proxy { set; }
	}

	public interface IKeypadCoordinator
	{
		void SetKeypad(NumericKeyPad keypad);
	}
}

// Named only by an unused alias (CoreLabel); a namespace keeps `Label` the WinForms label.
// A namespace with no type is not in the assembly, so it holds one internal type.
namespace Agilent.BELDEREX.GuiModels.Label
{
	internal static class NamespaceMarker
	{
	}
}
