/*
 * Defines a GUI mediator that ties a group of program component providers to its UI, exposes the
 * selected item and raises SelectedChanged. A provider interface creates such mediators for a
 * target object, and a provider set finds a provider or creates a mediator for a target. The new
 * members narrow the base mediator return types to these group-specific types.
 */
using System;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for IProgramComponentProviderGourpCoordinator.
	/// </summary>
	public interface IProgramComponentProviderGroupCoordinator : Agilent.BELDEREX.GuiModels.IObjectGuiMediator
	{
		/*
		 * IProgramComponentProviderGourpCordinatorの初期化後のTargetプロパティ値は
		 * nullでもかまわないが、GotFocusイベントまでにTargetプロパティを正しい値に設定
		 * しておく必要がある。
		 * もし、正しい値に設定できない場合は、ScriptGuiExceptionを投げる。
		 */
		IProgramComponentProviderGroup Target
		{
			get;
		}

		/*
		 * 構築時はnullだが、SetTargetメソッドを呼び出した後は必ずnull以外の値を返すように
		 * 実装する必要がある。
		 * 無効値として新たにプロパティ値を作成せず、nullとなっている。
		 */
		IProgramComponentProviderGroupUI Gui
		{
			get;
		}

		/*
		 * SelectedChangedイベントの直後に必ずこのプロパティの値をSelectedItemプロパティに
		 * 代入するようにイベントハンドラを実装する必要がある。
		 */
		IProgramComponentProvider SelectedItem
		{
			get;
		}

		event EventHandler SelectedChanged;
	}

	public interface IProgramComponentProviderGroupCoordinatorProvider : Agilent.BELDEREX.GuiModels.IObjectGuiMediatorProvider
	{
		/// <summary>
		/// Hides the base Create with the same parameter and returns the coordinator type, so
		/// callers need no cast.
		/// </summary>
		new IProgramComponentProviderGroupCoordinator Create( object target );
	}

	public interface IProgramComponentProviderGroupCoordinatorProviderSet : Agilent.BELDEREX.GuiModels.IObjectGuiMediatorProviderSet
	{
		/// <summary>
		/// Like Create below, this replaces the base member of the same signature with a narrower
		/// return type.
		/// </summary>
		new IProgramComponentProviderGroupCoordinatorProvider Find( object target );
		new IProgramComponentProviderGroupCoordinator Create( object target );
	}
}
