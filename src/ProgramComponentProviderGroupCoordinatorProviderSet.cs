/*
 * An ordered set of group coordinator providers that chooses the first one whose Test accepts a
 * target. It serves two interfaces. The explicit IObjectGuiMediatorProviderSet members forward to
 * the public Find and Create, which return the narrower coordinator types. Add rejects null, so
 * the lookups call Test on every entry without checks, and an empty set makes Test false and both
 * lookups null.
 */
using System;
using System.Collections;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for ProgramComponentProviderGroupCoordinatorProviderSet.
	/// </summary>
	public class ProgramComponentProviderGroupCoordinatorProviderSet
	: IProgramComponentProviderGroupCoordinatorProviderSet, IObjectGuiMediatorProviderSet
	{
		private ArrayList providers;
		
		public ProgramComponentProviderGroupCoordinatorProviderSet()
		{
			providers = new ArrayList();
		}
		
		public int
		Count
		{
			get { return providers.Count; }
		}
		public void
		Add( IProgramComponentProviderGroupCoordinatorProvider newProvider )
		{
			AssertNotNull( newProvider );
		
			providers.Add( newProvider );
		}
		public bool
		Test( object target )
		{
			foreach( IProgramComponentProviderGroupCoordinatorProvider provider in providers )
			{
				if( provider.Test( target ) )
				{
					return true;
				}
			}
		
			return false;
		}
		
		/// <summary>
		/// Explicit implementation, so callers holding only the general interface still get the
		/// typed lookup.
		/// </summary>
		IObjectGuiMediatorProvider IObjectGuiMediatorProviderSet.Find( object target )
		{
			return Find( target );
		}
		
		public IProgramComponentProviderGroupCoordinatorProvider
		Find( object target )
		{
			foreach( IProgramComponentProviderGroupCoordinatorProvider provider in providers )
			{
				if( provider.Test( target ) )
				{
					return provider;
				}
			}
		
			return null;
		}
		
		IObjectGuiMediator IObjectGuiMediatorProviderSet.Create( object target )
		{
			return Create( target );
		}
		
		public IProgramComponentProviderGroupCoordinator
		Create( object target )
		{
			// Repeats the scan that Find makes rather than calling it, with the same first-match
			// rule; null when no provider accepts.
			foreach( IProgramComponentProviderGroupCoordinatorProvider provider in providers )
			{
				if( provider.Test( target ) )
				{
					return provider.Create( target );
				}
			}
		
			return null;
		}
		
		/// <summary>
		/// Throws ArgumentNullException with no parameter name.
		/// </summary>
		private static void AssertNotNull( object obj )
		{
			if( obj == null )
			{
				throw new ArgumentNullException();
			}
		}
	}
}
