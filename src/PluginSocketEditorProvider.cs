/*
 * Adapts an editor provider handed in from outside to the ProgramComponentEditorProvider form.
 * Test is passed straight through, and Create wraps the plugin's mediator in a PluginSocketEditor.
 * The mediator's type is not known here, so its EditMenuChangeRequest event is found by reflection
 * and raised again from this provider. PluginSocketEditor forwards the itemizer, the messenger and
 * StatementChanged subscriptions only where the mediator implements the matching interface;
 * otherwise each call does nothing.
 */
using System;
using System.Reflection;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Socket for an editor provider that the host hands in (IProgramEditor.AddPluginEditorProvider).
	/// </summary>
	public class PluginSocketEditorProvider : ProgramComponentEditorProvider
	{
		private IObjectGuiMediatorProvider plugin;

		public PluginSocketEditorProvider(IObjectGuiMediatorProvider plugin)
		{
			this.plugin = plugin;
		}

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest;

		public override bool Test(object target)
		{
			return plugin.Test(target);
		}

		public override IObjectGuiMediator Create(object target)
		{
			IObjectGuiMediator mediator = plugin.Create(target);
			// the plugin's editor has no interface for it: take its EditMenuChangeRequest event where it has one
			EventInfo editMenuChangeRequest = mediator.GetType().GetEvent("EditMenuChangeRequest");
			// The handler is attached only when an event of that name exists and its handler type
			// matches exactly; an event of any other type is left alone.
			if (editMenuChangeRequest != null && editMenuChangeRequest.EventHandlerType == typeof(EditMenuChangeRequestEventHandler))
				editMenuChangeRequest.AddEventHandler(mediator, new EditMenuChangeRequestEventHandler(mediator_EditMenuChangeRequest));
			// The target must be an IProgramComponent, or this cast throws InvalidCastException
			// even when the plugin accepted the target.
			return new PluginSocketEditor((IProgramComponent)target, mediator);
		}

		private void mediator_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (EditMenuChangeRequest != null) EditMenuChangeRequest(list, menu);
		}
	}

	/// <summary>
	/// Wraps the plugin's editor as a ProgramComponentEditor, handing on what the plugin's editor has.
	/// </summary>
	public class PluginSocketEditor : ProgramComponentEditor, IItemizing, IMessaging, IStatementChangeReporter
	{
		private IObjectGuiMediator mediator;

		public PluginSocketEditor(IProgramComponent initTarget, IObjectGuiMediator mediator)
			: base(initTarget)
		{
			this.mediator = mediator;
		}

		public override System.Windows.Forms.Control Gui
		{
			get { return mediator.Gui; }
		}

		public void SetItemizer(IItemizer itemizer)
		{
			if (mediator is IItemizing) ((IItemizing)mediator).SetItemizer(itemizer);
		}

		public void SetMessenger(IMessenger messenger)
		{
			if (mediator is IMessaging) ((IMessaging)mediator).SetMessenger(messenger);
		}

		/// <summary>
		/// Subscriptions are passed on to the mediator, so handlers receive the mediator's sender
		/// rather than this wrapper. Removal works because the same delegate is passed through.
		/// </summary>
		public event EventHandler StatementChanged
		{
			add { if (mediator is IStatementChangeReporter) ((IStatementChangeReporter)mediator).StatementChanged += value; }
			remove { if (mediator is IStatementChangeReporter) ((IStatementChangeReporter)mediator).StatementChanged -= value; }
		}
	}
}
