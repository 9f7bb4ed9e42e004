/*
 * A single-selection list view that shows ProgramComponentProviderListItem objects by text and
 * icon, and reports selection changes and item drags as its own events. BuildView rebuilds every
 * row from an item set and stores each item in its row's Tag. SelectedItem reads that Tag back and
 * matches rows by the item's own Tag. Neither event carries the item, so handlers read
 * SelectedItem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// The view of ProgramComponentProviderListCoordinator: lists the providers' names and icons.
	/// </summary>
	public class ProgramComponentProviderListUI : ListView, IProgramComponentProviderGroupUI
	{
		public ProgramComponentProviderListUI()
		{
			this.View = System.Windows.Forms.View.List;
			this.MultiSelect = false;
			this.HideSelection = false;
			this.SmallImageList = new ImageList();
			this.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
			this.SelectedIndexChanged += new EventHandler( ListView_SelectedIndexChanged );
			this.ItemDrag += new ItemDragEventHandler( ListView_ItemDrag );
		}

		public event EventHandler SelectedChanged;

		public event EventHandler DragBegun;

		public void
		BuildView( ProgramComponentProviderListItemSet itemSet )
		{
			BeginUpdate();
			this.Items.Clear();
			// Images are cleared along with the rows, so image indexes restart at 0 and line up
			// with the icons added below; an item without an icon gets no image index.
			this.SmallImageList.Images.Clear();

			for( int i = 0; i < itemSet.Count; i++ )
			{
				ListViewItem  listViewItem = new ListViewItem( itemSet[ i ].Text );
				listViewItem.Tag = itemSet[ i ];

				if( itemSet[ i ].Icon != null )
				{
					this.SmallImageList.Images.Add( itemSet[ i ].Icon );
					listViewItem.ImageIndex = this.SmallImageList.Images.Count - 1;
				}

				this.Items.Add( listViewItem );
			}

			EndUpdate();
		}

		/// <summary>
		/// The selected item; the setter selects the item of the same provider (Tag).
		/// </summary>
		public ProgramComponentProviderListItem
		SelectedItem
		{
			get
			{
				foreach( ListViewItem listViewItem in this.Items )
				{
					if( listViewItem.Selected )
					{
						return (ProgramComponentProviderListItem) listViewItem.Tag;
					}
				}

				return null;
			}
			set
			{
				foreach( ListViewItem listViewItem in this.Items )
				{
					// Selects every row whose item has the same Tag as value and deselects all
					// others; value must be non-null whenever the list has rows.
					listViewItem.Selected = ( (ProgramComponentProviderListItem) listViewItem.Tag ).Tag == value.Tag;
				}
			}
		}

		private void ListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			if( SelectedChanged != null )
			{
				SelectedChanged( this, EventArgs.Empty );
			}
		}

		private void ListView_ItemDrag( object sender, ItemDragEventArgs e )
		{
			if( DragBegun != null )
			{
				DragBegun( this, EventArgs.Empty );
			}
		}
	}
}
