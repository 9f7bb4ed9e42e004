/*
 * Keeps an ordered list of editor providers and chooses the first one whose Test accepts a target
 * object; Create builds the editor by way of Find. When Find returns a provider of one of seven
 * listed kinds, it subscribes this set to that provider's EditMenuChangeRequest and re-raises the
 * request through its own event. A listener on the set therefore hears edit-menu requests from
 * every provider of those kinds that Find has returned. Add order decides which provider wins when
 * more than one accepts the same target.
 */
using System.Collections;

using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// A set of ProgramComponentEditorProvider objects.
	/// </summary>
	public class ProgramComponentEditorProviderSet : IObjectGuiMediatorProviderSet
	{
		/// <summary>
		/// Providers in Add order, with no duplicate check; each lookup casts an element back to
		/// ProgramComponentEditorProvider.
		/// </summary>
		private ArrayList providerList;

		
		public ProgramComponentEditorProviderSet()
		{
			providerList = new ArrayList();
		}
		
		public int
		Count
		{
			get { return providerList.Count; }
		}
		
		public void
		Add( ProgramComponentEditorProvider editorProvider )
		{
			providerList.Add( editorProvider );
		}

		/// <summary>
		/// True as soon as any provider accepts the target; an empty set returns false.
		/// </summary>
		public bool
		Test( object target )
		{
			for( int i = 0; i < providerList.Count; i++ )
			{
				ProgramComponentEditorProvider	providerEntry = 
					(ProgramComponentEditorProvider) providerList[ i ];

				if( providerEntry.Test( target ) )
				{
					return true;
				}
			}

			return false;
		}
		
		public IObjectGuiMediatorProvider
		Find( object target )
		{
			for( int i = 0; i < providerList.Count; i++ )
			{
				ProgramComponentEditorProvider	providerEntry = 
					(ProgramComponentEditorProvider) providerList[ i ];

				// The first accepting provider is returned, and later ones are never consulted.
				if( providerEntry.Test( target ) )
				{
					// Removing the handler before adding it keeps exactly one subscription per
					// provider, even when Find returns the same provider many times, because
					// delegates with the same target and method compare equal and removing one
					// that was never added does nothing.
					if( providerEntry is PluginSocketEditorProvider )
					{
						( providerEntry as PluginSocketEditorProvider ).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
						( providerEntry as PluginSocketEditorProvider ).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
					}
					if( providerEntry is LocalVariablesDefinitionSubblockEditorProvider )
					{
						( providerEntry as LocalVariablesDefinitionSubblockEditorProvider ).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
						( providerEntry as LocalVariablesDefinitionSubblockEditorProvider ).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
					}
					if( providerEntry is IfSubblockEditorProvider )
					{
						( providerEntry as IfSubblockEditorProvider ).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
						( providerEntry as IfSubblockEditorProvider ).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
					}
					if( providerEntry is ElseIfSubblockEditorProvider )
					{
						( providerEntry as ElseIfSubblockEditorProvider ).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
						( providerEntry as ElseIfSubblockEditorProvider ).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
					}
					if( providerEntry is ForSubblockEditorProvider)
					{
						( providerEntry as ForSubblockEditorProvider ).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
						( providerEntry as ForSubblockEditorProvider ).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
					}
					if( providerEntry is AssignLineEditorProvider )
					{
						( providerEntry as AssignLineEditorProvider ).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
						( providerEntry as AssignLineEditorProvider ).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
					}
					if( providerEntry is CommentLineEditorProvider)
					{
						( providerEntry as CommentLineEditorProvider ).EditMenuChangeRequest -= new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
						( providerEntry as CommentLineEditorProvider ).EditMenuChangeRequest += new EditMenuChangeRequestEventHandler( ProgramComponentEditorProviderSet_EditMenuChangeRequest );
					}

					// Providers of kinds other than the seven tested above are returned without
					// any subscription by this set.
					return providerEntry;
				}
			}

			// Null means no provider accepts the target.
			return null;
		}
		
		public IObjectGuiMediator
		Create( object target )
		{
			// Going through Find means the edit-menu subscription is made before the editor is
			// created.
			IObjectGuiMediatorProvider  provider = Find( target );
			
			if( provider == null )
			{
				return null;
			}
			
			// Null from Find is passed on as null, not turned into an exception.
			return provider.Create( target );
		}

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest;

		/// <summary>
		/// Forwards the list and the menu unchanged; when nothing listens to this set, the request
		/// is dropped.
		/// </summary>
		private void ProgramComponentEditorProviderSet_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if(EditMenuChangeRequest != null)
				EditMenuChangeRequest(list, menu);
		}
	}
}
