/*
 * Draws the title strip of a dockable pane and hosts its tool, pin and close buttons. The nested
 * layout engine places those buttons from the bar width, CanHide and ButtonUseClose. When
 * HideStatus becomes Hiding, the engine shrinks the bar to a square, borrows the parent's back
 * colour, and keeps the earlier colour in _lstColor so it can be put back later. OnPaint picks a
 * gradient or flat fill, draws grip dots and the title text, and updates the tooltip. Dragging
 * with the left button starts a drag-and-drop of the owning pane. OnQueryContinueDrag then
 * hit-tests bays, forms and helper buttons under the cursor to choose the dummy form's text type,
 * and ClearDragState resets everything the drag touched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Drawing.Drawing2D;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
	internal sealed class AutoHideWindowTabBar : Control, IAutoHideWindowReferral
	{
		/// <summary>
		/// Vertical gradient from the raw first face colour to the adjusted second face colour,
		/// filled over the bar while it is focused and gradients are on.
		/// </summary>
		private LinearGradientBrush _brushGradSelected;
		/// <summary>
		/// Gradient for the lower band of the bar. A null value here is what makes GradientBrush
		/// and OnPaint rebuild all gradient brushes.
		/// </summary>
		private LinearGradientBrush _brushGradBottom;
		/// <summary>
		/// Solid brush of the unadjusted first face colour, used for the light part of the grip
		/// dots.
		/// </summary>
		private SolidBrush _brushGradHighLight;
		/// <summary>
		/// Returned by the LayoutEngine override, so every WinForms layout pass on this bar runs
		/// through it.
		/// </summary>
		private AutoHideWindowingTabBarLayoutEngine _le;
		/// <summary>
		/// Shared event arguments with no affected control, used when layout is started from code
		/// rather than by WinForms.
		/// </summary>
		private static LayoutEventArgs EmptyLayout = new LayoutEventArgs(null, "");
		/// <summary>
		/// Brush of the current ForeColor, recreated whenever ForeColor is set.
		/// </summary>
		private SolidBrush _brushText;
		/// <summary>
		/// Title text area written by the layout engine. It runs from x = 9 to the left edge of the
		/// tool button, at full bar height. A width of zero or less means no text is drawn.
		/// </summary>
		private RectangleF _rectText;
		/// <summary>
		/// Static, so one format is shared by every tab bar and is created by the first instance
		/// only.
		/// </summary>
		private static StringFormat _sf;
		private LinearGradientBrush _brushGradTop;
		private SolidBrush _brushSelected;
		/// <summary>
		/// Face colours recorded at the last gradient rebuild. OnPaint compares them with the pin
		/// button's current faces to detect a colour change made behind this class's back.
		/// </summary>
		private Color lastFace1Color;
		private Color lastFace2Color;

		/// <summary>
		/// Fixed bar height. DefaultSize, MinimumSize and MaximumSize all pin the height to it, and
		/// the hiding layout uses it as the collapsed width.
		/// </summary>
		public const int height = 18;
		private const int TsBtnsPad = 2;
		private const int TsBtnsPad1 = 1;

		/// <summary>
		/// タブバーのレイアウトを受け持つクラスです。
		/// </summary>
		internal class AutoHideWindowingTabBarLayoutEngine : LayoutEngine
		{

			/// <summary>
			/// Re-entrancy guard. DoLayout moves and shows buttons and sets BackColor, which can
			/// raise layout on this bar again; Layout returns at once while the flag is set.
			/// </summary>
			private bool _nowLayout;
			private AutoHideWindowTabBar tabbar;
			private int _btnsLeft;

			/// <summary>
			/// BackColorを変更した時のBackColorです。
			/// BackColorのセットを通して代入してはだめ。
			/// </summary>
			public Color _lstColor;

			public AutoHideWindowingTabBarLayoutEngine(AutoHideWindowTabBar owner)
				: base()
			{
				this.tabbar = owner;
				// The restore colour starts as the owner's back colour at construction time.
				this._lstColor = owner.BackColor;
			}

			/// <summary>
			/// Always returns false, which tells WinForms the parent does not need to lay out
			/// again. The button flag comes from the owner's current CanHide value.
			/// </summary>
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				if (this._nowLayout)
				{ return false; }

				return DoLayout(tabbar.CanHide);
			}

			/// <summary>
			/// 使われていません。
			/// </summary>
			public int BtnsLeft
			{
				get { return this._btnsLeft; }
			}

			/// <summary>
			/// 子供たちの位置を計算します。
			/// </summary>
			public bool DoLayout(bool canHide)
			{
				this._nowLayout = true;
				// Any status other than Hiding gets the full bar layout; Hiding gets the collapsed
				// square below.
				if (this.tabbar.HideStatus != AutoHideWindowHideStatus.Hiding)
				{
					if (!this._lstColor.IsEmpty)
					{
						// Puts back the colour saved on entry to hiding. BackColorBase is used so
						// the BackColor override does not overwrite _lstColor again.
						if (this.tabbar.BackColor != this._lstColor)
						{
							this.tabbar.BackColorBase = this._lstColor;
						}
					}

					int iClose = (this.tabbar.ButtonUseClose ? 1 : 0);
					int x = 5;
					int btnWidth = this.tabbar.btnTool.Width;
					bool v_canhide = canHide;
					int btnCount = (v_canhide ? 2 : 1);
					// Buttons are packed against the right edge with a 5-pixel margin; the tool
					// button is always the leftmost of the group.
					int btnsLeft = tabbar.Width - (btnWidth * (btnCount + iClose) + 5);
					int tstX = x + 4;

					this.tabbar._rectText =
						new System.Drawing.RectangleF(
							(float)(x + 4), 0,
							(float)(btnsLeft - x - 4), AutoHideWindowTabBar.height);

					tabbar.btnTool.Left = btnsLeft;
					this._btnsLeft = btnsLeft;

					if (v_canhide)
					{
						tabbar.btnPin.Left = btnsLeft + btnWidth;
						// A button is shown only while its left edge is not left of the text start
						// tstX (9). On a narrow bar the buttons disappear from the left as they
						// would overlap the grip area.
						if (tstX <= btnsLeft + btnWidth)
						{
							if (!tabbar.btnPin.Visible)
							{
								tabbar.btnPin.Visible = true;
							}
						}
						else
						{
							tabbar.btnPin.Visible = false;
						}
					}
					else
					{
						tabbar.btnPin.Visible = false;
					}

					if (tstX <= btnsLeft)
					{
						if (!tabbar.btnTool.Visible)
						{ tabbar.btnTool.Visible = true; }
					}
					else
					{
						tabbar.btnTool.Visible = false;
					}

					if (iClose > 0)
					{
						// The close button follows however many tool/pin buttons are present.
						// Without the pin, btnCount is 1 and close sits directly right of the tool
						// button.
						tabbar.btnClose.Left = btnsLeft + btnCount * btnWidth;
						if (tstX <= btnsLeft + btnCount * btnWidth)
						{
							tabbar.btnClose.Visible = true;
						}
						else
						{
							tabbar.btnClose.Visible = false;
						}
					}
					else
					{
						tabbar.btnClose.Visible = false;
					}
				}
				else
				{
					// Entering the hidden look saves the current colour for later restore, then
					// borrows the parent's colour through BackColorBase. This branch requires the
					// bar to have a parent.
					if (tabbar.BackColor != tabbar.Parent.BackColor)
					{
						this._lstColor = tabbar.BackColor;
						tabbar.BackColorBase = tabbar.Parent.BackColor;
					}
					// The width becomes the minimum height of 18, so the bar collapses to a
					// square. Only the pin stays, centred: (18 - 16) / 2 = 1.
					tabbar.Width = tabbar.MinimumSize.Height;
					tabbar.btnTool.Visible = false;
					tabbar.btnPin.Left = (tabbar.MinimumSize.Height - tabbar.btnPin.Width) / 2;
					tabbar.btnClose.Visible = false;
				}
				this._nowLayout = false;
				return false;
			}
		}

		#region instance

		/// <summary>
		/// 上部にそろえられたドッキングウィンドウ付属のタブバーです。
		/// </summary>
		public AutoHideWindowTabBar()
			: base()
		{
			// Created first, because the LayoutEngine override returns this field and the size
			// changes below lay out through it.
			this._le = new AutoHideWindowingTabBarLayoutEngine(this);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UseTextForAccessibility, true);
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.StandardClick, true);
			this.InitializeComponent();

			// Replaces the 166x16 size set by InitializeComponent. The height is clamped to 18
			// anyway by MinimumSize and MaximumSize.
			this.Size = new Size(200, AutoHideWindowTabBar.height);

			this.CreateTextItems();

			this.btnPin.Rotation.Add(new ButtonPin.PinRotation(
				ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw));
			this.btnPin.Rotation.Add(new ButtonPin.PinRotation(
				ButtonPin.PinDirection.Left, ButtonPin.PinBodyType.Fill));

			// The initial focused flat fill copies the close button's mouse-over colour;
			// ActiveColor replaces it later.
			this._brushSelected = new SolidBrush(btnClose.FlatAppearance.MouseOverBackColor);

			// Leaving any of the three buttons drops the pressed highlight. No repaint is
			// requested here, so the change shows on the next paint.
			btnTool.MouseLeave += new EventHandler(EventMouseLeave);
			btnPin.MouseLeave += new EventHandler(EventMouseLeave);
			btnClose.MouseLeave += new EventHandler(EventMouseLeave);
			// At this point Width is 200, so the first gradient brushes span the default width.
			this.CreateGradBrushes();
		}

		/// <summary>
		/// テキストブラシを生成または更新します。
		/// </summary>
		private void CreateTextBrush()
		{
			if (_brushText != null)
			{
				_brushText.Dispose();
				_brushText = null;
			}
			this._brushText = new SolidBrush(this.ForeColor);
		}

		/// <summary>
		/// タブバーに表示するのに適した書式を登録します。
		/// </summary>
		private void CreateTextItems()
		{
			// Cloning GenericTypographic means the settings below change a private copy, not the
			// shared library instance. Ellipsis trimming with NoWrap keeps long titles on one
			// line.
			if (_sf == null)
			{
				_sf =
					StringFormat.GenericTypographic.Clone() as StringFormat;
				_sf.Alignment = StringAlignment.Near;
				_sf.LineAlignment = StringAlignment.Center;
				_sf.Trimming = StringTrimming.EllipsisCharacter;
				_sf.FormatFlags |= (StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
			}
			CreateTextBrush();
		}

		private void EventMouseLeave(object sender, EventArgs e)
		{
			this._focused = false;
		}

		/// <summary>
		/// Halves each channel and returns an opaque colour, e.g. (200, 100, 50) becomes (100, 50,
		/// 25).
		/// </summary>
		private Color GetTransHotTrack(Color c)
		{
			return Color.FromArgb(c.R / 2, c.G / 2, c.B / 2);
		}

		/// <summary>
		/// Rebuilds the highlight and the three gradient brushes from the tool button's face
		/// colours and records those colours for OnPaint's change check.
		/// </summary>
		private void CreateGradBrushes()
		{
			if (this._brushGradSelected != null)
			{
				this._brushGradSelected.Dispose();
			}
			if (this._brushGradBottom != null)
			{
				_brushGradBottom.Dispose();
			}
			if (this._brushGradTop != null)
			{
				this._brushGradTop.Dispose();
			}
			if (this._brushGradHighLight != null)
			{
				this._brushGradHighLight.Dispose();
			}

			Color c1 = btnTool.ColorFace1;
			Color c2 = btnTool.ColorFace2;
			this.lastFace1Color = c1;
			this.lastFace2Color = c2;
			this._brushGradHighLight = new SolidBrush(c1);
			// Takes the brightness of the colour that AutoHideWindowDummyForm.MargeColor returns
			// for the two faces at 0.5. Bright results darken the faces (c1 to 90%, c2 to 80%);
			// dark results brighten them (110% and 120%). bc keeps the original first face.
			float pa = AutoHideWindowDummyForm.MargeColor(c1, c2, 0.5).GetBrightness();
			Color bc = c1;
			if (pa > 0.5)
			{
				c1 = HSBColor.MultiplyBrighness(c1, 0.9f);
				c2 = HSBColor.MultiplyBrighness(c2, 0.8f);
			}
			else
			{
				c1 = HSBColor.MultiplyBrighness(c1, 1.1f);
				c2 = HSBColor.MultiplyBrighness(c2, 1.2f);
			}
			Rectangle r0;
			// A zero width would give a degenerate brush rectangle, so the default width of 200 is
			// used instead.
			if (this.Width == 0)
			{
				r0 = new Rectangle(0, 0, 200, this.Height);
			}
			else
			{
				r0 = new Rectangle(0, 0, this.Width, this.Height);
			}

			LinearGradientBrush brGrad0_t =
			   new LinearGradientBrush(
				   r0,
				   bc,
				   c2,
				   LinearGradientMode.Vertical);

			// The blend reaches the halfway colour at 60% of the height, so the lighter top colour
			// covers more of the bar.
			Blend blend0_Forward1 = new Blend(3);
			blend0_Forward1.Factors = new float[] { 0f, 0.5f, 1f };
			blend0_Forward1.Positions = new float[] { 0f, 0.6f, 1f };
			brGrad0_t.Blend = blend0_Forward1;

			if (this._brushGradSelected != null)
			{
				this._brushGradSelected.Dispose();
				this._brushGradSelected = null;
			}

			this._brushGradSelected = brGrad0_t;

			Rectangle r0_1, r;
			// For height 18 the top band is 0..12 (9 + 3) and the bottom band starts at y = 11
			// with height 7. The two bands overlap by one pixel so no seam shows.
			r0_1 = new Rectangle(r0.X, r0.Y, r0.Width, (r0.Height / 2) + 3);
			r = new Rectangle(r0.X, r0_1.Bottom - 1, r0.Width, r0.Height - r0_1.Height + 1);

			this._brushGradTop =
				new LinearGradientBrush(
					r0_1,
					bc,
					c2,
					LinearGradientMode.Vertical);

			this._brushGradBottom =
				new LinearGradientBrush(
					r,
					c2,
					c1,
					LinearGradientMode.Vertical);

			#region ブレンド
			Blend blend0 = new Blend(3);

			blend0.Factors = new float[] { 0f, 0.7f, 1f };
			blend0.Positions = new float[] { 0f, 0.3f, 1f };
			this._brushGradTop.GammaCorrection = true;

			#endregion

			#region ブレンド
			Blend blend1 = new Blend(3);
			// The bottom band stays near c2 (only 20% toward c1 at 80% of its height) and turns to
			// c1 only near the lower edge.
			blend1.Factors = new float[] { 0f, 0.2f, 1f };
			blend1.Positions = new float[] { 0f, 0.8f, 1f };
			this._brushGradBottom.Blend = blend1;
			this._brushGradBottom.GammaCorrection = true;

			#endregion
		}

		/// <summary>
		/// Disposes every brush this instance owns, including the text and flat selection brushes;
		/// Dispose calls it.
		/// </summary>
		private void DiposeBrushes()
		{
			if (_brushSelected != null)
			{
				_brushSelected.Dispose();
				_brushSelected = null;
			}
			if (this._brushGradSelected != null)
			{
				this._brushGradSelected.Dispose();
				this._brushGradSelected = null;
			}
			if (this._brushText != null)
			{
				this._brushText.Dispose();
				this._brushText = null;
			}
			if (this._brushGradHighLight != null)
			{
				this._brushGradHighLight.Dispose();
				this._brushGradHighLight = null;
			}
			if (this._brushGradBottom != null)
			{
				this._brushGradBottom.Dispose();
				this._brushGradBottom = null;
			}
			if (this._brushGradTop != null)
			{
				this._brushGradTop.Dispose();
				this._brushGradTop = null;
			}
		}

		/// <summary>
		/// Drops only the highlight and gradient brushes. With _brushGradBottom null, the next
		/// gradient paint rebuilds them; the text and flat selection brushes are kept.
		/// </summary>
		internal void ClearGradientBrush()
		{
			if (this._brushGradBottom != null)
			{
				this._brushGradBottom.Dispose();
				this._brushGradBottom = null;
			}
			if (this._brushGradTop != null)
			{
				this._brushGradTop.Dispose();
				this._brushGradTop = null;
			}
			if (this._brushGradSelected != null)
			{
				this._brushGradSelected.Dispose();
				this._brushGradSelected = null;
			}
			if (this._brushGradHighLight != null)
			{
				this._brushGradHighLight.Dispose();
				this._brushGradHighLight = null;
			}
		}

		#region ボタンたちのプロパティ

		/// <summary>
		/// ボタンたちの色（ボタンとボタンの間の部分の色も含む）
		/// </summary>
		[Category("ButtonSetting"), DefaultValue(typeof(System.Drawing.Color), "WhiteSmoke")]
		public System.Drawing.Color ButtonColor1
		{
			// The getter reads the tool button only; the setter keeps all three buttons in step.
			get { return this.btnTool.ColorFace1; }
			set 
			{
				this.btnTool.ColorFace1 = value;
				this.btnPin.ColorFace1 = value;
				this.btnClose.ColorFace1 = value;
				// With gradients off the brushes are not rebuilt here. If gradients are later
				// turned on, OnPaint's face-colour comparison triggers the rebuild.
				if (this.EnabledGradientBrush)
				{
				this.CreateGradBrushes(); }
			}
		}

		/// <summary>
		/// ボタンとボタンの間の部分の色
		/// </summary>
		[Category("ButtonSetting"), DefaultValue(typeof(System.Drawing.Color), "DarkSlateBlue")]
		public System.Drawing.Color ButtonColor2
		{
			get { return this.btnTool.ColorFace2; }
			set
			{
				this.btnTool.ColorFace2 = value;
				this.btnPin.ColorFace2 = value;
				this.btnClose.ColorFace2 = value;
				if (this.EnabledGradientBrush)
				{
					this.CreateGradBrushes(); 
				}
			}
		}

		/// <summary>
		/// ボタンの影の色
		/// </summary>
		[Category("ButtonSetting"), DefaultValue(typeof(System.Drawing.Color), "ControlDark")]
		public System.Drawing.Color ButtonShadow
		{
			get { return this.btnTool.ColorShadow; }
			set
			{
				this.btnTool.ColorShadow = value;
				this.btnPin.ColorShadow = value;
				this.btnClose.ColorShadow = value;
			}
		}

		/// <summary>
		/// タブバーの下半分を塗るブラシです。なければ作成します。
		/// </summary>
		private LinearGradientBrush GradientBrush
		{
			// Lazily builds all gradient brushes through CreateGradBrushes the first time the
			// bottom brush is needed.
			get
			{
				if (this._brushGradBottom == null)
				{
					this.CreateGradBrushes();
				}
				return this._brushGradBottom;
			}
		}

		/// <summary>
		/// グラデーションで描画するのかどうか。
		/// </summary>
		private bool EnabledGradientBrush
		{
			get
			{
				// False while the bar has no owning pane, so a detached bar paints flat.
				return (this.TabPane != null) && this.TabPane.UseGradientBar;
			}
		}

		/// <summary>
		/// ボタンに影が出ているのかどうか。
		/// </summary>
		[Category("ButtonSetting")]
		[DefaultValue(true)]
		public bool UseShadow
		{
			get 
			{
				// Reports a shadow when either shadow dimension is non-zero. Setting it writes 0.5
				// by 0.5 or 0 by 0 to all three buttons.
				SizeF sf = this.btnTool.ShadowDepth;
				if (sf.Height == 0)
				{
					return !(this.btnTool.ShadowDepth.Width == 0);
				}
				return true;
			}
			set
			{
				SizeF sf = new SizeF(0, 0);
				if (value)
				{
					sf.Width = 0.5f;
					sf.Height = 0.5f;
				}
				this.btnTool.ShadowDepth = sf;
				this.btnPin.ShadowDepth = sf;
				this.btnClose.ShadowDepth = sf;
			}
		}

		/// <summary>
		/// ボタンの濃淡の分布。
		/// </summary>
		[Category("ButtonSetting")]
		[DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
		public LinearGradientMode GradientMode
		{
			get
			{
				return this.btnTool.GradientMode;
			}
			set
			{
				this.btnTool.GradientMode = value;
				this.btnPin.GradientMode = value;
				this.btnClose.GradientMode = value;
			}
		}

		/// <summary>
		/// メニューとかボタンとかをマウスオーバーしている時の色
		/// </summary>
		public System.Drawing.Color ActiveColor
		{
			get
			{
				return this.btnTool.FlatAppearance.MouseOverBackColor;
			}
			set
			{
				// The brush is rebuilt only when the new value differs from its current colour.
				// The three buttons' mouse-over colours are updated in the same case.
				if (!(value.Equals(this._brushSelected.Color)))
				{
					if (this._brushSelected != null)
					{
						this._brushSelected.Dispose();
						this._brushSelected = new SolidBrush(value);
					}
					btnTool.FlatAppearance.MouseOverBackColor = value;
					this.btnPin.FlatAppearance.MouseOverBackColor = value;
					this.btnClose.FlatAppearance.MouseOverBackColor = value;
				}
			}
		}

		/// <summary>
		/// ボタンとかメニューとかをマウスで押したときの色
		/// </summary>
		public System.Drawing.Color MouseDownButtonColor
		{
			get
			{
				return this.btnClose.FlatAppearance.MouseDownBackColor;
			}
			set
			{
				this.btnClose.FlatAppearance.MouseDownBackColor = value;
				this.btnTool.FlatAppearance.MouseDownBackColor = value;
				this.btnPin.FlatAppearance.MouseDownBackColor = value;
			}
		}

		private bool _showCloseButton;
		/// <summary>
		/// 閉じるボタンを表示するのかどうか。
		/// </summary>
		[DefaultValue(true)]
		public bool ButtonUseClose
		{
			get 
			{
				return this._showCloseButton;
			}
			// Changing the flag re-runs the engine directly between SuspendLayout and
			// ResumeLayout, so the close button appears or disappears at once.
			set
			{
				if (this._showCloseButton != value)
				{
					this.SuspendLayout();
					this._showCloseButton = value;
					this._le.Layout(this, new LayoutEventArgs(this, ""));
					this.ResumeLayout();
				}
				
			}
		}
		#endregion
		#region プロパティ

		private AutoHideWindowHideStatus _hideStatus;
		private bool _canHide;
		/// <summary>
		/// 自動的に隠れる状態
		/// (隠れる、格納中とかめんどいやつ）を取り扱います。
		/// </summary>
		public AutoHideWindowHideStatus HideStatus
		{
			get { return this._hideStatus; }
			// A real change re-runs layout (switching between the full and collapsed forms) and
			// repaints; assigning the same status does nothing else.
			set
			{
				if (this._hideStatus != value)
				{
					this._hideStatus = value;
					this._le.Layout(this, AutoHideWindowTabBar.EmptyLayout);
					this.Invalidate();
				}
				else
				{
					this._hideStatus = value;
				}
			}
		}

		internal bool ButtonPinVisible
		{
			get { return btnPin.Visible; }
		}

		internal ButtonSymbol ButtonClose
		{
			get { return btnClose; }
		}

		internal ButtonPin ButtonPin
		{
			get { return btnPin; }
		}

		internal ButtonPin ButtonTool
		{
			get { return btnTool; }
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			// Null is stored as an empty string. Text equal to the current text changes nothing.
			set
			{
				if (value != null)
				{
					if (!value.Equals(base.Text))
					{
						base.Text = value;
						// A repaint is requested only while the bar is visible and its pane is not
						// inside an update (UpdateDepth 0).
						if ((this.Visible) && (this.TabPane != null) &&
							(this.TabPane.UpdateDepth == 0))
						{
							this.Invalidate();
						}
						// When the pane is hosted directly by an AutoHideWindowForm, that form's
						// title follows the bar text.
						if (this.TabPane != null && this.TabPane.Parent is AutoHideWindowForm)
						{
							(this.TabPane.Parent as AutoHideWindowForm).Text = value;
						}
					}
				}
				else
				{
					base.Text = "";
				}
			}
		}
		/// <summary>
		/// 指定されたタブページを自分の設定にします。
		/// </summary>
		/// <param name="page">設定したいタブページ</param>
		public void SetValues(AutoHideWindowTabPage page)
		{
			// The page must not be null; its text and context menu become the bar's.
			this.SetValues(page.Text, page.ContextMenuStrip);
		}

		/// <summary>
		/// 新しい値をセットします。
		/// </summary>
		/// <param name="value">新しいテキスト</param>
		/// <param name="cm">コンテキストメニュー</param>
		public void SetValues(string value, ContextMenuStrip cm)
		{
			// The context menu is always replaced, even with null. Null text, unlike the Text
			// setter, leaves the current text as it is.
			ContextMenuStrip = cm;
			if (value != null)
			{
				if (!value.Equals(base.Text))
				{
					base.Text = value;
					if ((this.Visible) && (this.TabPane != null) &&
						(this.TabPane.UpdateDepth == 0))
					{
						this.Invalidate();
					}
					if (this.TabPane != null && this.TabPane.Parent is AutoHideWindowForm)
					{
						(this.TabPane.Parent as AutoHideWindowForm).Text = value;
					}
				}
			}
		}

		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size(200, AutoHideWindowTabBar.height);
			}
		}

		public override System.Drawing.Size MaximumSize
		{
			get
			{
				return new System.Drawing.Size(int.MaxValue, AutoHideWindowTabBar.height);
			}
			set
			{
				// Any assigned value is ignored; the height stays locked at 18 and the width
				// unbounded.
				base.MaximumSize = new System.Drawing.Size(int.MaxValue, AutoHideWindowTabBar.height);
			}
		}

		public override System.Drawing.Size MinimumSize
		{
			get
			{
				return new System.Drawing.Size(0, AutoHideWindowTabBar.height);
			}
			set
			{
				// Any assigned value is ignored. The minimum height of 18 is also the width the
				// bar collapses to while hiding.
				base.MinimumSize = new System.Drawing.Size(0, AutoHideWindowTabBar.height);
			}
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// Every public colour change also becomes the colour the layout engine restores
				// after hiding.
				base.BackColor = value;
				this._le._lstColor = value;
			}
		}
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				this.CreateTextBrush();
			}
		}
		public Color BackColorBase
		{
			get
			{
				return base.BackColor;
			}
			// Changes the visible colour without touching the restore colour; the layout engine
			// uses it when switching looks.
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// 自分のフォームをHiding状態にするときにも
		/// 変動する色です。
		/// </summary>
		public Color BackColorTemp
		{
			get
			{
				return _le._lstColor;
			}
			set
			{
				// Checks the pane's hide status, not the bar's own. While the pane is hiding, or
				// with no pane, only the restore colour is stored, and the next non-hiding layout
				// applies it.
				if (TabPane != null && TabPane.HideStatus != AutoHideWindowHideStatus.Hiding)
				{
					BackColor = value;
					_le._lstColor = value;
				}
				else
				{
					this._le._lstColor = value;
				}
			}
		}

		/// <summary>
		/// 自分を描画するためのレイアウトエンジンです。
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get { return this._le; }
		}

		/// <summary>
		/// Goes through Layout, so it honours the re-entrancy guard and uses the stored CanHide.
		/// </summary>
		internal void DoLayout()
		{
			this._le.Layout(this, AutoHideWindowTabBar.EmptyLayout);
		}

		/// <summary>
		/// Calls the engine with the given flag before storing it, so the flag passed in is what
		/// controls the layout.
		/// </summary>
		internal void DoLayout(bool canHide)
		{
			this._le.DoLayout(canHide);
			this._canHide = canHide;
		}

		/// <summary>
		/// 非表示にできるのかどうか。
		/// trueのとき、右端にPin止めボタンがでます。
		/// </summary>
		public bool CanHide
		{ 
			get 
			{ 
				return this._canHide; 
			}
			set
			{
				// Only a real change re-runs the layout, showing or hiding the pin button.
				if (this._canHide != value)
				{
					this._canHide = value;
					this._le.DoLayout(value);
				}
			}
		}

		private AutoHideWindowPane TabPane
		{
			get
			{
				// Set in OnParentChanged; null while the bar has no pane parent.
				return this._tabPane;
			}
		}

		#endregion

		#region テキスト表示

		private bool _textIsOver;
		/// <summary>
		/// タブに表示する文字列が表示枠外まではみ出ているのかどうかを表します。
		/// （表示枠外にはみ出ている場合、ツールチップで詳細表示されます）
		/// </summary>
		private bool TextIsOver
		{
			get { return _textIsOver; }
			// Tooltips are touched only when the pane uses them. When the text fits, the tooltip
			// shows the selected page's tooltip text, or none. When the text overflows, it shows
			// the full title, followed on a new line by the page's tooltip text when present.
			set
			{
				if (this.TabPane != null && this.TabPane.UseToolTip)
				{
					AutoHideWindowTabPage page = this.TabPane.SelectedTab;

					if (!value)
					{
						// The tooltip is rewritten unless _2ndSetting is set and the overflow
						// state has not changed.
						if (!this._2ndSetting || this._textIsOver)
						{
							if (page != null && page.ToolTipText != null && page.ToolTipText.Length > 0)
							{
								this.TabPane.ToolTip.SetToolTip(this, page.ToolTipText);
							}
							else
							{
								this.TabPane.ToolTip.SetToolTip(this, null);
							}
						}
					}
					else
					{
						if (!this._textIsOver || !this._2ndSetting)
						{
							if (page != null && page.ToolTipText != null && page.ToolTipText.Length > 0)
							{
								this.TabPane.ToolTip.SetToolTip(this, Text + Environment.NewLine + page.ToolTipText);
							}
							else
							{
								this.TabPane.ToolTip.SetToolTip(this, Text);
							}
						}
					}
				}
				// _2ndSetting is cleared after every assignment, and the new state is stored last
				// so the checks above compare against the previous state.
				this._2ndSetting = false;
				this._textIsOver = value;
			}
		}
		#endregion




		#region ドラッグ
		AutoHideWindowPane _tabPane;

		bool _2ndSetting;

		/// <summary>
		/// ドラッグによる移動の状態を取得したり設定したりします。
		/// </summary>
		internal DragState _dragState;

		/// <summary>
		/// Mouse-down point in client coordinates, used for the drag threshold in OnMouseMove.
		/// </summary>
		Point _dragSpt;

		/// <summary>
		/// タブの上で左クリックした時に生成されます。
		/// これはマウスの移動に合わせてあるフォームに渡されます。
		/// </summary>
		AutoHideWindowDummyForm _bdf;
		/// <summary>
		/// Offset added to the cursor's screen position to place the dummy form during a drag.
		/// </summary>
		Point _dragSptOffset;
		/// <summary>
		/// Last drop effect reported through OnGiveFeedback.
		/// </summary>
		DragDropEffects _ddEffects;

		/// <summary>
		/// Helper buttons currently shown by a bay. Non-null means the drag is over a bay's docking
		/// helpers. SetHelper fills it together with exactly one of the two targets below.
		/// </summary>
		List<Button> _helper;
		AutoHideWindowPane _helpTargetPane;
		AutoHideWindowBay _helpTargetBay;
		/// <summary>
		/// Helper button highlighted last, so its default colour can be restored when the cursor
		/// leaves it.
		/// </summary>
		Button _lastHit;

		DragEventArgs _bdgDragEventArgs;

		/// <summary>
		/// OnGiveFeedbackで作成したカーソルへのポインタです。
		/// </summary>
		Bitmap _csrBmp;
		Cursor _cursor;
		/// <summary>
		/// True only while CreateCursor paints the bar into a bitmap; OnPaint then also calls
		/// base.OnPaint.
		/// </summary>
		bool _nouseBaseOnPaint;

		/// <summary>
		/// Pressed/drag highlight flag read by OnPaint.
		/// </summary>
		bool _focused;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (this.TabPane != null)
			{
				// Dragging is armed only on a pane that is not fixed and not in any hide state,
				// and only by the left button.
				if (this.TabPane.IsFixedPane == false)
				{
					if (this._hideStatus == AutoHideWindowHideStatus.None)
					{
						if (e.Button == MouseButtons.Left)
						{
							_dragState = DragState.MouseDown;
							_dragSpt = e.Location;
							_focused = true;
							Invalidate();
						}
					}
				}
			}
		}

		/// <summary>
		/// タブをつかんで移動させようとしたら呼ばれます。
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (_dragState == DragState.MouseDown)
			{
				if (this.TabPane != null)
				{
					if (this.AllowDrop)
					{
						if (this.TabPane.CanFloat)
						{
							Point p = e.Location;
							// The drag starts when the cursor leaves the bar or moves more than 10
							// pixels (squared distance over 100). From (50, 9), moving to (58, 15)
							// gives 64 + 36 = 100, which does not start it; moving to (59, 15)
							// gives 117, which does.
							if ((p.X < 0) || (p.X > Width) ||
								(p.Y < 0) || (p.Y > Height) ||
								((p.X - _dragSpt.X) * (p.X - _dragSpt.X) + (p.Y - _dragSpt.Y) * (p.Y - _dragSpt.Y) > 100))
							{
								_dragState = DragState.InnerMoving;
								Invalidate();
								// The drag-image cursor is built before DoDragDrop so
								// OnGiveFeedback can use it at once.
								CreateCursor();
								// DoDragDrop does not return until the drag ends. A Move or None
								// result resets all drag state here; other effects leave the
								// cleanup to the other drag handlers.
								DragDropEffects dde = DoDragDrop(TabPane, DragDropEffects.Move);
								if ((dde == DragDropEffects.Move) || (dde == DragDropEffects.None))
								{
									ClearDragState();
									Invalidate();
								}
							}
						}
					}
				}
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Moving from one pane to another pane first clears this bar's tooltip on the old
			// pane's ToolTip.
			if (this.TabPane != null)
			{
				if (Parent is AutoHideWindowPane)
				{
					this.TabPane.ToolTip.SetToolTip(this, null);
				}
			}

			_tabPane = this.Parent as AutoHideWindowPane;
			base.OnParentChanged(e);

			if (_tabPane != null)
			{
				return;
			}
			else
			{
				// A null parent (removal) is accepted. Any other parent that is not a pane throws,
				// after base.OnParentChanged has already run.
				if (Parent != null)
				{
					//関連付けたタブ付きパネルがだめ。
					throw new InvalidOperationException(
						"Cannot put this, Parent is not TrashPanes");
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Releasing the mouse ends any pending or running drag, whatever its state.
			if (_dragState == DragState.InnerMoving)
			{
				ClearDragState();
				Invalidate();
			}
			else
			{
				ClearDragState();
				Invalidate();
			}
			base.OnMouseUp(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (_dragState == DragState.InnerMoving)
			{
				ClearDragState();
				Invalidate();
			}
			else
			{
				ClearDragState();
				Invalidate();
			}
			base.OnLeave(e);
		}

		/// <summary>
		/// タブを移動させて受け渡しが終了したときです。
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (this.TabPane != null)
			{
				//タブページ付きパネルにドロップデータを投げます。
				AutoHideWindowPane group = this.TabPane;
				// The dropped data is handed to the owning pane with the Top direction, and the
				// drag state is reset afterwards.
				group.DoDockDropData(this.TabPane, drgevent, true, AutoHideWindowDirection.Top);
				this.ClearDragState();
			}
			base.OnDragDrop(drgevent);
		}

		/// <summary>
		/// ドラッグによるデータの受け渡しスタートです。
		/// </summary>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			if (this.TabPane != null)
			{
				TabPane.DoDragEnter(drgevent);
			}
			base.OnDragEnter(drgevent);
		}

		/// <summary>
		/// ドラッグによるデータの受け渡しに割り込まれた状態です。
		/// OnDragEnterの後とこの間に何かされると毎度毎度呼ばれます。
		/// </summary>
		/// <param name="drgevent"></param>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			base.OnDragOver(drgevent);
		}

		/// <summary>
		/// OnDragEnter以下4つが連続しています。
		/// ドラッグ中にマウスカーソルを変更する場合は
		/// ここでUseDaftualtCursors=falseとしてやればいい。
		/// </summary>
		protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
		{
			// Default drag cursors are turned off so the cursor built from the bar's image can be
			// shown. It is re-applied on every feedback call.
			gfbevent.UseDefaultCursors = false;
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._ddEffects = gfbevent.Effect;
			this.CreateCursorCopy();
		}

		/// <summary>
		/// エスケープによる操作キャンセルか、マウスダウンしているか。
		/// _bdfを使用しながらそれらの時、ドラッグ状態を元に戻す。
		/// </summary>
		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
		{
			// Escape forces a cancel and resets the drag state; a cancel coming from the system is
			// treated the same way.
			if (qcdevent.EscapePressed)
			{
				this.ClearDragState();
				qcdevent.Action = DragAction.Cancel;
				this.Invalidate();
			}
			else
			{
				if (qcdevent.Action == DragAction.Cancel)
				{
					this.ClearDragState();
					this.Invalidate();
				}
				else
				{
					if (qcdevent.Action == DragAction.Continue)
					{
						if (this._bdf == null || !Cursor.Position.Equals(this._dragSptOffset))
						{
							Point curPos = Cursor.Position;
							bool exitMethod = false;
							// Defaults: merge into the pane whose helpers are shown. The branches
							// below downgrade this to FloatOn or Cancel.
							AutoHideWindowDummyForm.TextType type = AutoHideWindowDummyForm.TextType.MergeInto;
							AutoHideWindowPane target = this._helpTargetPane;


							// Helpers are showing. The bay is the helper bay, or else the helper
							// pane's dock bay, and FindAllForms decides whether the cursor is over
							// that bay, a form, or neither.
							if (this._helper != null)
							{
								//bayの上でマウスが動いている。
								AutoHideWindowBay bay = this._helpTargetBay;
								if (bay == null)
								{
									if (this._helpTargetPane != null)
									{
										bay = this._helpTargetPane.DockParentBay;
									}
								}
								System.Windows.Forms.Control ct =
									this.FindAllForms(bay);

								if (ct is AutoHideWindowBay)
								{
									Button btnHovered = this.HitTestHelper(curPos);
									if (btnHovered != null)
									{
										#region ドッキング可能

										// Over a helper button with a dummy form present, the form
										// snaps to that button's target rectangle and the rest of
										// the update is skipped. A button without a Tag means
										// float, a tagged one means merge. An empty rectangle does
										// not snap.
										Rectangle hitPlace = this.GetHelperBounds(btnHovered);
										if ((Rectangle.Empty != hitPlace) && (this._bdf != null))
										{
											AutoHideWindowDummyForm.TextType st =
												((btnHovered.Tag == null) ?
												AutoHideWindowDummyForm.TextType.FloatOn :
												AutoHideWindowDummyForm.TextType.MergeInto);

											this._bdf.SetBoundsAndText(hitPlace, st);

											exitMethod = true;
										}
										#endregion
									}
									else
									{
										//新しい奴で設定しなおし。
										#region 新しい奴で設定しなおし

										if (this._helpTargetPane != null)
										{
											Point spoint =
												this._helpTargetPane.PointToClient(curPos);
											Rectangle tr =
												this._helpTargetPane.ClientRectangle;
											// The cursor left the helper pane, so that pane stops
											// being the target. With no bay to fall back on, the
											// drop becomes a float.
											if (!tr.Contains(spoint))
											{
												//介入対象外。
												this._helpTargetPane = null;
												this._helper = null;
												if (bay == null)
												{
													type = AutoHideWindowDummyForm.TextType.FloatOn;
												}
											}
										}

										if (bay != null)
										{
											Point spoint =
												bay.PointToClient(curPos);
											Rectangle r = bay.ClientRectangle;
											// The cursor left the bay, so the helpers are hidden
											// and the drop becomes a float. The bay target is
											// cleared only when it was the helper bay itself.
											if (!r.Contains(spoint))
											{
												bay.DockRequestHideHelper();

												if (bay.Equals(this._helpTargetBay))
												{
													this._helpTargetBay = null;
													this._helper = null;
												}
												type = AutoHideWindowDummyForm.TextType.FloatOn;
											}
										}

										#endregion
									}
								}
								else
								{
									// Not over the bay: all helpers are hidden and the targets
									// reset. Over a form, its pane becomes the merge target;
									// otherwise the drop floats.
									if (bay != null)
									{
										bay.DockRequestHideHelper();
									}
									this._helpTargetBay = null;
									this._helpTargetPane = null;
									this._helper = null;

									if (ct is AutoHideWindowForm)
									{
										target = (ct as AutoHideWindowForm).Pane;
									}
									else
									{
										type = AutoHideWindowDummyForm.TextType.FloatOn;
									}
								}
							}
							else
							{
								//フォーム上でマウスがうごいている。
								Control ct =
									this.FindAllForms();

								if (ct is AutoHideWindowBay)
								{
									AutoHideWindowBay bay =
										ct as AutoHideWindowBay;

									Point formPnt =
										bay.PointToClient(curPos);

									// No helpers yet: over a bay, the pane under the cursor gets
									// helpers. Over its own pane only the corner helpers appear;
									// other panes get the full set, with the last flag true only
									// for a pane whose hide status is None.
									AutoHideWindowPane pane = bay.GetPaneFromPoint(formPnt);
									if (pane != null)
									{
										this.SetHelper(bay.HelperButtons, pane);
										if (pane.Equals(this.TabPane))
										{
											bay.DockRequestShowHelperCornerOnly(pane);
										}
										else
										{
											bay.DockRequestShowHelper(
												pane, true,
												(pane.HideStatus == AutoHideWindowHideStatus.None));
										}
									}
								}
								else
								{
									if (ct is AutoHideWindowForm)
									{
										type = AutoHideWindowDummyForm.TextType.MergeInto;
										target = (ct as AutoHideWindowForm).Pane;
									}
									else
									{
										type = AutoHideWindowDummyForm.TextType.FloatOn;
									}
								}
							}

							if (!exitMethod)
							{
								#region exitMethodがtrueならこれより下では操作しません。

								if (this._bdf != null)
								{
									// A merge becomes Cancel when the drop would land back on the
									// own pane's main area while it is visible. It also becomes
									// Cancel when another pane refuses the merge at that point, or
									// when there is no target and the cursor is still over the own
									// pane.
									if (type == AutoHideWindowDummyForm.TextType.MergeInto)
									{
										if (target != null)
										{
											if (target.Equals(this.TabPane))
											{
												if (target.HideStatus != AutoHideWindowHideStatus.Hiding)
												{
													if (target.MainRect.Contains(target.PointToClient(curPos)))
													{
														type = AutoHideWindowDummyForm.TextType.Cancel;
													}
												}
											}
											else
											{
												if (!target.CanMerge(target.PointToClient(curPos), true))
												{
													type = AutoHideWindowDummyForm.TextType.Cancel;
												}
											}
										}
										else
										{
											if (this.TabPane.ClientRectangle.Contains(
												this.TabPane.PointToClient(curPos)))
											{
												type = AutoHideWindowDummyForm.TextType.Cancel;
											}
										}
									}
									this._bdf.ShowTextType = type;
									// The dummy form follows the cursor, shifted by the recorded
									// offset.
									this._bdf.Location =
									new System.Drawing.Point(
									this._dragSptOffset.X + curPos.X, this._dragSptOffset.Y + curPos.Y);
								}
								#endregion

							}
						}
					}
				}
			}
			base.OnQueryContinueDrag(qcdevent);
		}

		private bool FindAllFormsAndDrop()
		{
			AutoHideWindowBay bay = this.TabPane.GetParentBay();
			if (bay != null)
			{
				Point curpos = Cursor.Position;
				// Walks the bay's forms from the end of the list. The first AutoHideWindowForm
				// containing the cursor receives a synthetic Move drop with the Left direction,
				// and the method returns true. Any other form containing the cursor stops the
				// search with false.
				for (int i = bay.Forms.ItemsAll.Count - 1; i >= 0; i--)
				{
					System.Windows.Forms.Form bd =
						bay.Forms.ItemsAll[i];

					if (bd is AutoHideWindowForm)
					{
						if (bd.Bounds.Contains(curpos))
						{
							this.ClearDragState();
							DataObject datObj = new DataObject(this.TabPane);
							DragEventArgs dea = new DragEventArgs(
								datObj, 0, curpos.X, curpos.Y,
								DragDropEffects.Move, DragDropEffects.Move);
							(bd as AutoHideWindowForm).Pane.DoDockDropData(this.TabPane, dea, true, AutoHideWindowDirection.Left);

							return true;
						}
					}
					else
					{
						if (bd.Bounds.Contains(curpos))
						{
							return false;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 上から順番にみる
		/// 見つかったAutoHideWindowFormを返します。
		/// AutoHideWindowForm,AutoHideWindowBay,Nullのいずれか。
		/// </summary>
		/// <returns></returns>
		private System.Windows.Forms.Control FindAllForms()
		{
			// Requires a pane; the search uses the pane's parent bay.
			AutoHideWindowBay bay = this.TabPane.GetParentBay();
			return this.FindAllForms(bay);
		}

		/// <summary>
		/// 上から順番にみる
		/// 見つかったAutoHideWindowFormを返します。
		/// null,AutoHideWindowForm,AutoHideWindowBayのいずれか。
		/// </summary>
		/// <returns></returns>
		private System.Windows.Forms.Control FindAllForms(AutoHideWindowBay bay)
		{
			if (bay != null)
			{
				Point curpos = Cursor.Position;
				// Walks from the end of the list. An AutoHideWindowForm under the cursor is
				// returned. At the first other form reached: a cursor inside the bay's client area
				// yields the bay; a cursor inside that form yields null; otherwise the walk
				// continues.
				for (int i = bay.Forms.ItemsAll.Count - 1; i >= 0; i--)
				{
					Form bd =
						bay.Forms.ItemsAll[i];

					if (bd is AutoHideWindowForm)
					{
						if (bd.Bounds.Contains(curpos))
						{
							return bd;
						}
					}
					else
					{
						if (bay.ClientRectangle.Contains(bay.PointToClient(curpos)))
						{
							return bay;
						}
						else
						{
							if (bd.Bounds.Contains(curpos))
							{
								return null;
							}
						}
					}
				}
			}
			return null;
		}
		internal AutoHideWindowPane HelpPane
		{
			get { return this._helpTargetPane; }
		}
		/// <summary>
		/// The two overloads keep the pane and bay targets mutually exclusive.
		/// </summary>
		internal void SetHelper(List<Button> items, AutoHideWindowPane pane)
		{
			this._helper = items;
			this._helpTargetPane = pane;
			this._helpTargetBay = null;
		}
		internal void SetHelper(List<Button> items, AutoHideWindowBay bay)
		{
			this._helper = items;
			this._helpTargetPane = null;
			this._helpTargetBay = bay;
		}

		private Rectangle GetHelperBounds(Button btn)
		{
			// A button without a Tag maps to the whole helper pane in screen coordinates, which
			// needs a helper pane. A tagged button with a pane gives that pane's initial rectangle
			// for the direction, mapped to the screen through the pane's parent.
			if (btn.Tag == null)
			{
				return _helpTargetPane.RectangleToScreen(_helpTargetPane.ClientRectangle);
			}
			else if (_helpTargetPane != null)
			{
				AutoHideWindowDirection dd = (AutoHideWindowDirection)btn.Tag;
				AutoHideWindowPane tp = TabPane;
				Rectangle rr = this._helpTargetPane.GetInitPaneRect(tp, dd);

				return _helpTargetPane.Parent.RectangleToScreen(rr);
			}
			else if (_helpTargetBay != null)
			{
				return this._helpTargetBay.GetInitPaneRect(TabPane, btn);
			}
			return Rectangle.Empty;
		}

		private Button HitTestHelper(Point screenPoint)
		{
			// The first visible helper under the point wins. The previously highlighted button is
			// reset to its default colour when a different one is hit. Colour changes go to the
			// helper bay, or else the helper pane's dock bay.
			foreach (Button bt in this._helper)
			{
				if (bt.Visible)
				{
					if (bt.ClientRectangle.Contains(bt.PointToClient(screenPoint)))
					{
						if ((_lastHit != null) && (!bt.Equals(_lastHit)))
						{
							if (_helpTargetBay != null)
							{
								_helpTargetBay.DoChangeButtonColorDef(_lastHit);
							}
							else
							{
								if (_helpTargetPane != null && _helpTargetPane.DockParentBay != null)
								{
									_helpTargetPane.DockParentBay.DoChangeButtonColorDef(_lastHit);
								}
							}
						}

						if (_helpTargetBay != null)
						{
							_helpTargetBay.DoChangeButtonColor(bt);
						}
						else
						{
							if (_helpTargetPane != null && _helpTargetPane.DockParentBay != null)
							{
								_helpTargetPane.DockParentBay.DoChangeButtonColor(bt);
							}
						}

						_lastHit = bt;
						return bt;
					}
				}
			}

			// No helper is under the point, so the last highlight is removed and forgotten.
			if (_lastHit != null)
			{
				if (_helpTargetBay != null)
				{
					_helpTargetBay.DoChangeButtonColorDef(_lastHit);
				}
				else
				{
					if (_helpTargetPane != null && _helpTargetPane.DockParentBay != null)
					{
						_helpTargetPane.DockParentBay.DoChangeButtonColorDef(_lastHit);
					}
				}
			}
			_lastHit = null;
			return null;
		}

		private void _bdf_DragLeave(object sender, EventArgs e)
		{
			this._bdgDragEventArgs = null;
		}

		private void _bdf_DragEnter(object sender, DragEventArgs e)
		{
			this._bdgDragEventArgs = e;
		}

		/// <summary>
		/// Each release step checks for null first, so calling this with nothing set only resets
		/// the fields. Helpers are hidden on the target's bay and on the own pane's parent bay. The
		/// cursor and its bitmap are disposed, and the dummy form is closed.
		/// </summary>
		public void ClearDragState()
		{
			if (this._focused)
			{
				this._focused = false;
				this.Invalidate();
			}
			this._lastHit = null;

			this._ddEffects = DragDropEffects.None;
			this._helper = null;
			if (this._helpTargetPane != null)
			{
				if (_helpTargetPane.DockParentBay != null)
				{
					this._helpTargetPane.DockParentBay.DockRequestHideHelper();
				}
			}
			else
			{
				if (this._helpTargetBay != null)
				{
					this._helpTargetBay.DockRequestHideHelper();
				}
			}

			if (this.TabPane != null)
			{
				AutoHideWindowBay bay = this.TabPane.GetParentBay();
				if (bay != null)
				{
					bay.DockRequestHideHelper();
				}
			}

			this._helpTargetPane = null;
			this._helpTargetBay = null;

			this._bdgDragEventArgs = null;
			Cursor.Current = Cursors.Default;
			this._dragState = DragState.None;

			if (this._cursor != null)
			{
				this._cursor.Dispose();
				this._cursor = null;
			}
			if (this._csrBmp != null)
			{
				this._csrBmp.Dispose();
				this._csrBmp = null;
			}
			if (this._bdf != null)
			{
				this._bdf.Close();
				this._bdf = null;
			}
		}

		/// <summary>
		/// カーソルのシャドウを出し、
		/// 元々持っていたカーソルを変更をリセットします。
		/// </summary>
		private void CreateCursorCopy()
		{
			// Builds the drag cursor only when the bitmap or the cursor is missing, then makes it
			// the current cursor.
			if (this._csrBmp == null)
			{
				CreateCursor();
			}
			else
			{
				if (this._cursor == null)
				{
					CreateCursor();
				}
			}
			Cursor.Current = this._cursor;
		}

		/// <summary>
		/// カーソルを描画したイメージを作成し、
		/// そこからCursorを取得して私にセットします。
		/// </summary>
		private void CreateCursor()
		{
			if (this._csrBmp != null)
			{
				this._csrBmp.Dispose();
				this._csrBmp = null;
			}

			Cursor c1 = Cursors.Arrow;
			Point hp = c1.HotSpot;
			Size cs = c1.Size;

			// The bitmap is at least twice the arrow's extent beyond its hot spot and at least the
			// bar's size. For example, a 32x32 arrow with hot spot (0, 0) on a 200x18 bar gives
			// 200 by 66, and the bar is drawn at marX = 0, marY = 24.
			int iw = Math.Max((-1 * hp.X + 1 + cs.Width) * 2, this.Width);
			int ih = Math.Max((-1 * hp.Y + 1 + cs.Height) * 2, this.Height);
			Rectangle r1 = new Rectangle(0, 0, iw, ih);

			this._csrBmp = new Bitmap(iw, ih);
			using (Graphics g = Graphics.FromImage(_csrBmp))
			{
				g.Clear(System.Drawing.Color.Transparent);
				// Child buttons are not part of OnPaint's output, so each is painted separately
				// below. Each translation is relative to the previous button's origin.
				this._nouseBaseOnPaint = true;
				int marX = (iw - this.Width) / 2;
				int marY = (ih - this.Height) / 2;
				g.Clip = new Region(new Rectangle(marX, marY, this.Width, this.Height));
				g.TranslateTransform(marX, marY);

				OnPaint(new PaintEventArgs(g, r1));

				g.ResetClip();
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.SmoothingMode = SmoothingMode.HighQuality;
				g.CompositingQuality = CompositingQuality.HighQuality;

				g.TranslateTransform(this.btnTool.Left, this.btnTool.Top);
				this.btnTool.DoPaintTo(g);

				g.TranslateTransform(
					-this.btnTool.Left + this.btnPin.Left,
					-this.btnTool.Top + this.btnPin.Top);
				this.btnPin.DoPaintTo(g);
				g.TranslateTransform(
					-this.btnPin.Left + this.btnClose.Left,
					-this.btnPin.Top + this.btnClose.Top);
				this.btnClose.DoPaintTo(g);
				this._nouseBaseOnPaint = false;

				// Returns the origin to the bitmap corner before drawing the arrow near the bitmap
				// centre.
				g.TranslateTransform(
					-this.btnClose.Left - marX,
					-this.btnClose.Top - marY);
				c1.Draw(
					g,
					new Rectangle(iw / 2 - hp.X, ih / 2 - hp.X, cs.Width, cs.Height));
			}
			// The finished bitmap is turned into an icon handle, and the cursor is built from that
			// handle.
			using (System.Drawing.Icon i = System.Drawing.Icon.FromHandle(this._csrBmp.GetHicon()))
			{
				this._cursor = new Cursor(i.Handle);
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// A hidden bar drops its pressed highlight.
			if (this.Visible == false)
			{
				this._focused = false;
			}
		}
		#endregion

		/// <summary>
		/// 親からdrawする前にコールされる⇔オーバーライド先では呼び出された後にOnPaint
		/// 
		/// 自分を描画する。
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this._nouseBaseOnPaint)
			{
				base.OnPaint(e);
			}

			// While hiding, nothing of the bar is drawn here.
			if (this._hideStatus != AutoHideWindowHideStatus.Hiding)
			{
				#region 基本的な色設定
				System.Drawing.Graphics g = e.Graphics;

				bool higCol = this.EnabledGradientBrush;

				if (higCol)
				{
					// Gradient brushes are rebuilt when missing or when the pin button's face
					// colours differ from those recorded at the last rebuild.
					if ((this._brushGradBottom == null) ||
					(this.lastFace1Color != this.btnPin.ColorFace1)||
					(this.lastFace2Color != this.btnPin.ColorFace2))
					{
						CreateGradBrushes();
					}
				}
				#endregion

				if (_focused)
				{
					if (higCol)
					{
						
						// Focused gradient look, for height 18: the bottom band (y 11, height 7)
						// is shifted down by 3.5 to start at 14.5. The selected gradient is then
						// drawn over 0..14.5, starting 3.5 above the bar.
						RectangleF r1 = this.GradientBrush.Rectangle;
						float Shaft = r1.Height / 2;
						RectangleF r2 = new RectangleF(
							0, -Shaft,
							Width, Height);
						r1.Width = Width;
						r1.Y += Shaft;

						g.FillRectangle(this._brushGradBottom, r1);
						g.FillRectangle(this._brushGradSelected, r2);

					}
					else
					{
						g.FillRectangle(this._brushSelected, ClientRectangle);
					}
					g.DrawRectangle(btnPin.ShadowPen,
							new Rectangle(
								0, 0, Width - 1,
								Height - 1));
				}
				else
				{
					if (higCol)
					{
						RectangleF r1 = this.GradientBrush.Rectangle;
						r1.Width = (int)Width;
						RectangleF r2 = this._brushGradTop.Rectangle;

						r2.Width = (int)Width;

						g.FillRectangle(this._brushGradBottom, r1);
						g.FillRectangle(this._brushGradTop, r2);
					}

					// The unfocused border uses the pane's pen, so this path needs an owning pane.
					g.DrawRectangle(TabPane.BorderPen,
						new Rectangle(
							0, 0, Width - 1,
							Height - 1));
				}

				if (higCol)
				{
					// Gradient grip: three dots at (5,5), (5,10) and (5,15). Each highlight dot is
					// partly covered by a shadow dot one pixel up and left. The flat grip uses
					// shadow dots at (4,4), (4,8) and (4,12).
					Rectangle r3 = new Rectangle(5, 5, 2, 2);
					int i;
					for (i = 0; i < 3; i++)
					{
						g.FillRectangle(this._brushGradHighLight, r3);
						r3.Offset(-1, -1);
						g.FillRectangle(this.btnPin.ShadowBrush, r3);
						r3.Offset(1, 5);
					}
				}
				else
				{
					Rectangle r3 = new Rectangle(4, 4, 2, 2);
					int i;
					for (i = 0; i < 3; i++)
					{
						g.FillRectangle(this.btnPin.ShadowBrush, r3);
						r3.Offset(0, 4);
					}
				}


				if (this._rectText.Width > 0)
				{
					// The overflow test compares the unclipped text width with the text area and
					// feeds the tooltip logic on every paint.
					if (g.MeasureString(Text, Font).Width > this._rectText.Width)
					{
						TextIsOver = true;
					}
					else
					{
						TextIsOver = false;
					}
					// The pane may supply a second text brush that overrides the bar's own
					// ForeColor brush.
					if (this.TabPane.ForeColor2Need)
					{


						g.DrawString(this.Text, this.Font, this.TabPane.ForeColor2Brush, this._rectText, _sf);
					}
					else
					{
						g.DrawString(this.Text, this.Font, this._brushText, this._rectText, _sf);
					}
				}
				else
				{
					// No room for text counts as overflow, so the full title goes into the
					// tooltip.
					TextIsOver = true;
				}
			}



		}

		/// <summary>
		/// アクティブなタブページを返します。
		/// </summary>
		public AutoHideWindowTabPage GetTabPage()
		{

			// Returns the owning pane's selected tab, or null when the bar has no pane.
			AutoHideWindowPane group = this.TabPane;
			if (group != null)
			{
				AutoHideWindowTabPage a = group.SelectedTab;
				return a;
			}
			return null;
		}

		/// <summary>
		/// このタブバーを持つウィンドウを返します。
		/// </summary>
		public AutoHideWindowPane GetPane()
		{
			return this.TabPane;
		}

		protected override void Dispose(bool disposing)
		{
			// Detaches the menu and pane and disposes the brushes on every call, whatever the
			// disposing argument.
			this.ContextMenuStrip = null;
			this._tabPane = null;
			this.DiposeBrushes();
			
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;
		private ButtonPin btnTool;
		private ButtonPin btnPin;
		private ButtonSymbol btnClose;

		#endregion
		/// <summary>
		/// Creates the three buttons at fixed designer positions; the layout engine repositions
		/// them on the first layout.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonSymbol();
			this.btnPin = new Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin();
			this.btnTool = new Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.Color.Transparent;
			this.btnClose.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnClose.ColorShadow = System.Drawing.SystemColors.ControlDark;
			this.btnClose.FlatAppearance.BorderSize = 0;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Font = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnClose.Location = new System.Drawing.Point(147, 1);
			this.btnClose.Margin = new System.Windows.Forms.Padding(0);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(16, 16);
			this.btnClose.SuspendPaint = false;
			this.btnClose.TabIndex = 1;
			this.btnClose.Text2 = "×";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// btnPin
			// 
			this.btnPin.BackColor = System.Drawing.Color.Transparent;
			this.btnPin.BodyType = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinBodyType.Draw;
			this.btnPin.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnPin.ColorShadow = System.Drawing.SystemColors.ControlDark;
			this.btnPin.Direction = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinDirection.Bottom;
			this.btnPin.FlatAppearance.BorderSize = 0;
			this.btnPin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPin.Location = new System.Drawing.Point(131, 1);
			this.btnPin.Margin = new System.Windows.Forms.Padding(0);
			this.btnPin.Name = "btnPin";
			this.btnPin.Size = new System.Drawing.Size(16, 16);
			this.btnPin.SuspendPaint = false;
			this.btnPin.TabIndex = 0;
			this.btnPin.TopType = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinTopType.Linear;
			this.btnPin.UseVisualStyleBackColor = true;
			// 
			// btnTool
			// 
			this.btnTool.BackColor = System.Drawing.Color.Transparent;
			this.btnTool.BodyType = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinBodyType.None;
			this.btnTool.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnTool.ColorShadow = System.Drawing.SystemColors.ControlDark;
			this.btnTool.Direction = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinDirection.Bottom;
			this.btnTool.FlatAppearance.BorderSize = 0;
			this.btnTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnTool.Location = new System.Drawing.Point(115, 1);
			this.btnTool.Margin = new System.Windows.Forms.Padding(0);
			this.btnTool.Name = "btnTool";
			this.btnTool.Size = new System.Drawing.Size(16, 16);
			this.btnTool.SuspendPaint = false;
			this.btnTool.TabIndex = 0;
			this.btnTool.TopType = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinTopType.Triangle;
			this.btnTool.UseVisualStyleBackColor = true;
			// 
			// AutoHideWindowTabBar
			// 
			this.Controls.Add(this.btnPin);
			this.Controls.Add(this.btnTool);
			this.Controls.Add(this.btnClose);
			this.Size = new System.Drawing.Size(166, 16);
			this.ResumeLayout(false);
		}
	}
}
