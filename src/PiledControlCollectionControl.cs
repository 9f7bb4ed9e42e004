/*
 * Shows controls stacked vertically in a scrolling area, each wrapped in a Pile panel whose
 * caption bar holds a label and Up, Down and Remove buttons. The PiledControls collection holds
 * the order and calls AddPile, RemovePile and Relayout here. Button clicks come back through that
 * same collection, which finds the control from the button's Tag. Relayout places the piles in the
 * collection's order, so it runs after every change to that order and after every resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// コントロールを縦に積んで表示するスクロール可能なコントロール
	/// 各コントロールの上にキャプションバー（上へ・下へ・削除ボタン付き）を置く
	/// </summary>
	public class PiledControlCollectionControl : UserControl
	{
		/// <summary>
		/// The Pile caption bar and the height sums in Relayout both use this value, so the two
		/// stay in line.
		/// </summary>
		private const int captionHeight = 20;

		private PiledControlCollection piledControls;

		public PiledControlCollectionControl()
		{
			this.piledControls = new PiledControlCollection(this);
			this.AutoScroll = true;
		}

		public PiledControlCollection PiledControls
		{
			get
			{
				return this.piledControls;
			}
		}

		/// <summary>
		/// Works only for a control already added, because its Parent must be the Pile that wraps
		/// it.
		/// </summary>
		public void SetCaption(string caption, Control control)
		{
			((Pile)control.Parent).CaptionLabel.Text = caption;
		}

		internal void AddPile(Control control)
		{
			Pile pile = new Pile(control);
			pile.UpButton.Click += new EventHandler(this.upButton_Click);
			pile.DownButton.Click += new EventHandler(this.downButton_Click);
			pile.RemoveButton.Click += new EventHandler(this.removeButton_Click);
			this.Controls.Add(pile);
			this.Relayout();
		}

		internal void RemovePile(Control control)
		{
			// The control is taken out of its pile before the pile is disposed, so it is not
			// disposed along with the panel.
			Control pile = control.Parent;
			pile.Controls.Remove(control);
			this.Controls.Remove(pile);
			pile.Dispose();
			this.Relayout();
		}

		// 並び順にキャプションバーとコントロールを上から積む
		internal void Relayout()
		{
			Control[] controls = (Control[])this.piledControls.ToArray(typeof(Control));
			int height = 0;
			foreach(Control control in controls)
			{
				height += captionHeight + control.Height;
			}
			// The width shrinks by a scrollbar when the stacked height is more than the visible
			// height. For example, controls 100 and 150 high give 20+100+20+150 = 290, which in a
			// 250-high area leaves Width minus the scrollbar width.
			int width = this.Width - ((height > this.Height) ? SystemInformation.VerticalScrollBarWidth : 0);
			// Starting from AutoScrollPosition.Y, which is zero or negative, keeps the piles in
			// place relative to the scrolled content.
			int top = this.AutoScrollPosition.Y;
			foreach(Control control in controls)
			{
				control.Parent.SetBounds(0, top, width, captionHeight + control.Height);
				// Keeps each control as wide as its pile.
				control.Width = width;
				top += control.Parent.Height;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Relayout();
		}

		private void upButton_Click(object sender, EventArgs e)
		{
			this.move((Control)((Control)sender).Tag, -1);
		}

		private void downButton_Click(object sender, EventArgs e)
		{
			this.move((Control)((Control)sender).Tag, 1);
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			this.piledControls.Remove((Control)((Control)sender).Tag);
		}

		private void move(Control control, int step)
		{
			// step is -1 for Up and +1 for Down. A position off either end is ignored; for
			// example, Up on the first control gives -1, and nothing moves.
			int index = this.piledControls.IndexOf(control) + step;
			if(0 <= index && index < this.piledControls.Count)
			{
				this.piledControls.Move(control, index);
			}
		}

		/// <summary>
		/// キャプションバーとコントロールを一組にするパネル
		/// </summary>
		private class Pile : Panel
		{
			public Label CaptionLabel = new Label();
			public Button UpButton = new Button();
			public Button DownButton = new Button();
			public Button RemoveButton = new Button();

			public Pile(Control control)
			{
				Panel captionBar = new Panel();
				captionBar.BackColor = Color.FromArgb(197, 197, 197);
				captionBar.Dock = DockStyle.Top;
				captionBar.Height = captionHeight;
				this.CaptionLabel.Dock = DockStyle.Fill;
				this.CaptionLabel.Font = new Font("Tahoma", 9F, FontStyle.Bold);
				this.CaptionLabel.TextAlign = ContentAlignment.MiddleLeft;
				captionBar.Controls.Add(this.CaptionLabel);
				this.addButton(captionBar, this.UpButton, "Up", control);
				this.addButton(captionBar, this.DownButton, "Down", control);
				this.addButton(captionBar, this.RemoveButton, "Remove", control);
				// The control sits just below the caption bar, which is docked at the top with the
				// same height.
				control.Location = new Point(0, captionHeight);
				this.Controls.Add(control);
				this.Controls.Add(captionBar);
			}

			private void addButton(Panel captionBar, Button button, string text, Control control)
			{
				button.Text = text;
				// The Tag carries the wrapped control, so the click handlers know which control to
				// move or remove.
				button.Tag = control;
				button.Dock = DockStyle.Right;
				button.Width = 64;
				button.Font = new Font("Tahoma", 8F);
				button.BackColor = SystemColors.Control;
				captionBar.Controls.Add(button);
			}
		}
	}
}
