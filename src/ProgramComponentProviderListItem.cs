/*
 * Takes a snapshot of one provider for display: it keeps the provider as Tag, copies its Name as
 * Text, and builds a bitmap from its icon bearer once. Icon is null when the provider has no icon
 * bearer. Later changes to the provider's name or icon do not reach an existing item.
 */
using System;
using System.Drawing;

using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// An entry of the program component provider list.
	/// </summary>
	public class ProgramComponentProviderListItem
	{
		private object	tag;
		private string	text;
		private Image	icon;

		public ProgramComponentProviderListItem( IProgramComponentProvider provider )
		{
			AssertNotNull( provider );

			// The provider itself is the Tag, and ProgramComponentProviderListItemSet compares
			// items by this reference.
			tag  = provider;
			text = provider.Name;

			RasterImageBearer  iconBearer = provider.Icon;

			icon = ( iconBearer != null ) ? iconBearer.CreateBitmap() : null;
		}

		public object
		Tag
		{
			get { return tag; }
		}

		public string
		Text
		{
			get { return text; }
		}

		public Image
		Icon
		{
			get { return icon; }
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
