/*
 * Binds an array of program component providers to a list UI. It builds the view from them, turns
 * the list selection back into the provider kept in each item's Tag, and starts a copy drag of a
 * newly created program component when the UI reports a drag. The providers are passed to the
 * MultiAutoRefHolder base and renewed there whenever the array is replaced.
 * UpdateProgramComponentProviders restores the previous selection after the rebuild, while
 * SetProgramComponentProviders does not, and both raise SelectedChanged afterward.
 */
using System;

using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for ProgramComponentProviderListCoordinator.
	/// </summary>
	public class ProgramComponentProviderListCoordinator : MultiAutoRefHolder
	{
		IProgramComponentProvider[]	providers;

		ProgramComponentProviderListUI	gui;
		/// <summary>
		/// The base constructor receives the array before the null checks in the body run.
		/// </summary>
		public ProgramComponentProviderListCoordinator(
			IProgramComponentProvider[] providers, ProgramComponentProviderListUI gui)
			: base( providers )
		{
			AssertNotNull( providers );
			AssertNotNull( gui );
			
			this.providers = providers;

			this.gui = gui;
			this.gui.SelectedChanged += new EventHandler( gui_SelectedChanged );
			this.gui.DragBegun       += new EventHandler( gui_DragBegun );
			
			// Items are built through ProgramComponentProviderListItemSet, which drops repeated
			// providers.
			this.gui.BuildView( new ProgramComponentProviderListItemSet( providers ) );
			
			// A no-op handler so that the private delegate can be invoked without a null check.
			onSelectedChanged += new EventHandler( Fallback );
		}
		
		public IProgramComponentProvider
		SelectedItem
		{
			get { return GetSelectedProvider(); }
			set { SetSelectedProvider( value ); }
		}

		public event EventHandler SelectedChanged
		{
			add { onSelectedChanged += value; }
			remove { onSelectedChanged -= value; }
		}
		
		public void
		SetProgramComponentProviders( IProgramComponentProvider[] providers )
		{
			RenewProgramComponentProviders( providers );
			
			onSelectedChanged( this, EventArgs.Empty );
		}
		
		public void
		UpdateProgramComponentProviders( IProgramComponentProvider[] providers )
		{
		
			// The selection is captured before the rebuild and held in an AutoRef for the span of
			// the rebuild, while the renewed array may no longer contain it.
			IProgramComponentProvider	backupProvider = this.SelectedItem;
		
			using( new AutoRef( backupProvider ) )
			{
				RenewProgramComponentProviders( providers );
			
				// A null backup selects nothing, because SetSelectedProvider ignores null.
				SetSelectedProvider( backupProvider );
			}
		
			onSelectedChanged( this, EventArgs.Empty );
		}
		
		private void
		RenewProgramComponentProviders( IProgramComponentProvider[] providers )
		{
			// The assignment inside the call sets the field and passes that same array to
			// RenewAutoRefs.
			RenewAutoRefs( this.providers = providers );
		
			this.gui.BuildView( new ProgramComponentProviderListItemSet( this.providers ) );
		}
		
		private IProgramComponentProvider
		GetSelectedProvider()
		{
			ProgramComponentProviderListItem item = this.gui.SelectedItem;
			
			if( item == null )
			{
				return null;
			}
			
			return GetProvider( item );
		}
		
		private IProgramComponentProvider
		GetProvider( ProgramComponentProviderListItem item )
		{
			// Items built by ProgramComponentProviderListItem always carry their provider here;
			// null covers items without one.
			if( item.Tag == null )
			{
				return null;
			}
		
			return (IProgramComponentProvider) item.Tag;
		}
		
		private void
		SetSelectedProvider( IProgramComponentProvider provider )
		{
			if( provider != null )
			{
				// A fresh item wraps the provider, and a null provider leaves the UI selection as
				// it was.
				this.gui.SelectedItem = new ProgramComponentProviderListItem( provider );
			}
		}
		
		private EventHandler onSelectedChanged;
		private void gui_SelectedChanged( object sender, EventArgs e )
		{
			onSelectedChanged( this, EventArgs.Empty );
		}

		private void gui_DragBegun( object sender, EventArgs e )
		{
			IProgramComponentProvider  selectedProvider = GetSelectedProvider();
			
			if( selectedProvider != null )
			{
				// Each drag creates a new program component from the provider and offers it for
				// copy only.
				gui.DoDragDrop( selectedProvider.CreateProgramComponent(), System.Windows.Forms.DragDropEffects.Copy );
			}
		}
		
		/// <summary>
		/// Rejects a null array and then each null element.
		/// </summary>
		private static void AssertNotNull( object[] objs )
		{
			if( objs == null )
				throw new ArgumentNullException();
		
			foreach( object obj in objs )
			{
				AssertNotNull( obj );
			}
		}

		private static void AssertNotNull( object obj )
		{
			if( obj == null )
				throw new ArgumentNullException();
		}

		private static void Fallback( object sender, EventArgs args ) {
		}
	}
}
