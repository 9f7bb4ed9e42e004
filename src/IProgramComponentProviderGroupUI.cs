/*
 * Declares the UI side of a provider group, whose only member is an event raised when its
 * selection changes.
 */
using System;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public interface IProgramComponentProviderGroupUI
	{
		/*
		 * イベントハンドラは、IProgramComponentProviderGroupCoordinatorインタフェースの
		 * Guiプロパティを実装する場合に必要となる。
		 * IProgramComponentProviderGroupCoordinatorインタフェースの要求仕様には、
		 * UI変更により、SelectedChangedイベントが発行される必要がある。
		 */
		event EventHandler SelectedChanged;
	}
}
