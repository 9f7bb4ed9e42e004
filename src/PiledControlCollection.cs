/*
 * Keeps the order of the controls stacked in a PiledControlCollectionControl and drives that
 * owner. Add appends a control and has the owner wrap it in a pile. Remove drops a control from
 * both and raises ControlRemoved. Move reorders a control, has the owner lay out again, then
 * raises ControlOrderChanged. The owner reads the order back through ToArray when laying out, so
 * this list alone decides the stacking order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// PiledControlCollectionControlに積まれたコントロールの並び
	/// </summary>
	public class PiledControlCollection
	{
		public delegate void PiledControlCollectionEventHandler(object sender, PiledControlCollectionEventArgs e);

		public class PiledControlCollectionEventArgs : System.EventArgs
		{
			public PiledControlCollectionEventArgs(Control control)
			{
				this.control = control;
			}

			public Control Control
			{
				get
				{
					return this.control;
				}
			}
			private Control control;
		}

		// 削除ボタンで取り除かれた後に発生
		public event PiledControlCollectionEventHandler ControlRemoved;
		// 上下ボタンで移された後に発生
		public event PiledControlCollectionEventHandler ControlOrderChanged;

		private PiledControlCollectionControl owner;
		private ArrayList controls = new ArrayList();

		internal PiledControlCollection(PiledControlCollectionControl owner)
		{
			this.owner = owner;
		}

		public int Count
		{
			get
			{
				return this.controls.Count;
			}
		}

		public void Add(Control control)
		{
			this.controls.Add(control);
			this.owner.AddPile(control);
		}

		public void Remove(Control control)
		{
			this.controls.Remove(control);
			this.owner.RemovePile(control);
			if(this.ControlRemoved != null)
			{
				this.ControlRemoved(this, new PiledControlCollectionEventArgs(control));
			}
		}

		/// <summary>
		/// index counts positions after the control has been taken out, so any value from 0 to
		/// Count-1 works. For example, moving the last of three controls to 0 puts it first.
		/// </summary>
		public void Move(Control control, int index)
		{
			this.controls.Remove(control);
			this.controls.Insert(index, control);
			this.owner.Relayout();
			if(this.ControlOrderChanged != null)
			{
				this.ControlOrderChanged(this, new PiledControlCollectionEventArgs(control));
			}
		}

		public int IndexOf(Control control)
		{
			return this.controls.IndexOf(control);
		}

		public Array ToArray(Type type)
		{
			return this.controls.ToArray(type);
		}
	}
}
