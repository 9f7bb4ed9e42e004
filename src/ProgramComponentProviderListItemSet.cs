/*
 * Builds display items from a provider array in array order, skipping any provider already present
 * by reference, so the set holds at most one item per provider object. Each item is created before
 * the check, so a repeated provider's name is read and its bitmap built, then thrown away. For
 * example, [a, b, a] gives items for a and b.
 */
using System;
using System.Collections;

using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// A set of ProgramComponentProviderListItem objects.
	/// </summary>
	public class ProgramComponentProviderListItemSet
	{
		private ArrayList itemSet;

		/// <summary>
		/// An empty set; Count is 0.
		/// </summary>
		public ProgramComponentProviderListItemSet()
		{
			itemSet = new ArrayList();
		}

		public ProgramComponentProviderListItemSet( IProgramComponentProvider[] providerList )
		{
			// A null array is rejected here; a null element is rejected by the item constructor.
			AssertNotNull( providerList );

			itemSet = new ArrayList();

			for( int i = 0, length = providerList.Length; i < length; i++ )
			{
				ProgramComponentProviderListItem  item = 
					new ProgramComponentProviderListItem( providerList[ i ] );

				if( !HasItem( item ) )
				{
					itemSet.Add( item );
				}
			}
		}

		public int
		Count
		{
			get { return itemSet.Count; }
		}

		public ProgramComponentProviderListItem
		this[ int index ]
		{
			get { return (ProgramComponentProviderListItem) itemSet[ index ]; }
		}

		private bool
		HasItem( ProgramComponentProviderListItem item )
		{
			for( int i = 0; i < itemSet.Count; i++ )
			{
				// Tag is typed object, so == compares references: two distinct providers with
				// equal names both stay.
				if( ( (ProgramComponentProviderListItem) itemSet[ i ] ).Tag == item.Tag )
				{
					return true;
				}
			}

			return false;
		}

		private static void AssertNotNull( object obj )
		{
			if( obj == null )
			{
				throw new ArgumentNullException();
			}
		}
	}
}
