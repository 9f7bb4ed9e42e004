/*
 * Draws a pin-shaped button whose top (a triangle, a line, or a plain rectangle) and body are
 * scaled to a ten-by-ten grid of the client area. CreatePlayRegion turns Direction, TopType and
 * ReverseTop into the top shape and the body rectangle. CreateFaceBrush and CreateBackBrush build
 * the gradient face brush and the solid shadow brush and pens. DoPaintTo draws the shadow first,
 * offset by ShadowDepth, then the face on top. Geometry is rebuilt on resize and whenever a shape
 * property changes. Each click advances to the next entry of the Rotation list and raises
 * ChangedPinDirection.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
	public class ButtonPin : System.Windows.Forms.Button, ILinearGradientButton
	{
		#region * Pin
		public enum PinBodyType
		{
			None,
			Fill,
			Draw,
		}
		public enum PinDirection
		{
			Top,
			Bottom,
			Left,
			Right,
		}
		public enum PinTopType
		{
			Linear,
			Triangle,
			TriangleDouble,
			Rectangle,
		}
		#endregion

		#region * SuspendPaint
		/// <summary>
		/// Only the colour, gradient and shadow setters check this flag before invalidating; the
		/// shape setters repaint regardless.
		/// </summary>
		bool _suspend = false;
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool SuspendPaint
		{
			get { return _suspend; }
			set
			{
				bool f = value;
				// Turning suspension on from off still invalidates once, so the current state is
				// painted before later repaints are held back.
				if (f == true && _suspend == false)
				{
					_suspend = f;
					this.Invalidate();
					return;
				}
				_suspend = f;
			}
		}
		#endregion

		#region * Drawing Helper
		#region * Direction
		PinDirection _dire;
		[
		Category("Display2"),
		]
		public PinDirection Direction
		{
			get { return _dire; }
			// The top polygon and body rectangle depend on direction, so they are rebuilt before
			// the repaint.
			set
			{
				_dire = value;
				CreatePlayRegion();
				this.Invalidate();
			}
		}
		#endregion

		#region * Rotation
		/// <summary>
		/// One step of the click cycle, pairing a direction with a body type; OnClick applies
		/// entries in list order.
		/// </summary>
		public class PinRotation
		{
			internal PinDirection dire;
			internal PinBodyType btype;
			public PinRotation(PinDirection dir, PinBodyType body) 
			{
				btype = body;
				dire = dir;
			}
		}

		/// <summary>
		/// Starts at 0, so the first click moves to entry 1, not entry 0.
		/// </summary>
		int _currentRotationIndex;

		List<PinRotation> _rotation = new List<PinRotation>();
		[
		Category("Display2"),
		TypeConverter(typeof(CollectionConverter)),
		Browsable(false),
		]
		public List<PinRotation> Rotation
		{
			get
			{
				if (_rotation != null)
					return _rotation;
				return new List<PinRotation>();
			}
		}
		[
		Category("Display2"),
		]
		public int CurrentRotationIndex
		{
			get { return _currentRotationIndex; }
		}
		//
		private void SetDirectionFromIndex(int i)
		{
			// Goes through the Direction and BodyType setters, so the geometry is rebuilt and the
			// control invalidated before the index is stored; i must be a valid index into
			// _rotation.
			PinRotation r = _rotation[i];
			this.Direction = r.dire;
			this.BodyType = r.btype;
			_currentRotationIndex = i;
		}
		#endregion

		#region * SetShadowSize
		/// <summary>
		/// Offset in pixels of the shadow copy drawn behind the face; a zero size skips the shadow
		/// entirely in DoPaintTo.
		/// </summary>
		SizeF _depthShadow = new SizeF(0.5f, 0.5f);
		[
		Category("Display2"),
		]
		public SizeF ShadowDepth
		{
			get { return _depthShadow; }
			set 
			{ 
				_depthShadow = value; 
				if (!_suspend)
				{
					this.Invalidate();
				}
			}
		}
		//-------------------------------------------
		public bool ShouldSerializeShadowDepth()
		{
			// Follows the designer ShouldSerialize convention: the value is persisted only when it
			// differs from the field's initial value, here (0.5, 0.5).
			return !_depthShadow.Equals(new SizeF(0.5f, 0.5f));
		}
		#endregion

		#region * Color
		//----------------------------------------------------------
		Pen _penFace;
		Pen _penBack;
		SolidBrush _brushBack;
		LinearGradientBrush _brushFace;
		[
		Category("Display2"),
		]
		public Color ColorFace1
		{
			get { return _colorFace1; }
			set {
				_colorFace1 = value;
				// The gradient colours are baked into the brush, so it must be rebuilt before the
				// next paint can show the change.
				CreateFaceBrush();
				if (!_suspend)
					this.Invalidate();
			}
		}
		//-------------------------------------------
		public bool ShouldSerializeColorFace1()
		{
			// Persisted only when it differs from the WhiteSmoke default set on the field.
			bool ret = true;
			if (_colorFace1 == Color.WhiteSmoke)
			{
				ret = false;
			}
			return ret;
		}
		//----------------------------------------------------------
		Color _colorFace1 = Color.WhiteSmoke;
		[
		Category("Display2"),
		]
		public Color ColorFace2
		{
			get { return _colorFace2; }
			set
			{
				_colorFace2 = value;
				CreateFaceBrush();
				if (!_suspend)
					this.Invalidate();
			}
		}
		//-------------------------------------------
		public bool ShouldSerializeColorFace2()
		{
			bool ret = true;
			if (_colorFace2 == Color.Chartreuse) // Chartreuse
			{
				ret = false;
			}
			return ret;
		}
		//----------------------------------------------------------
		Color _colorFace2 = Color.Chartreuse; // Chartreuse
		[
		Category("Display2"),
		]
		public Color ColorShadow
		{
			get { return _colorShadow; }
			set
			{
				_colorShadow = value;
				// The shadow brush and pen hold the colour, so both are recreated.
				CreateBackBrush();
				if (!_suspend)
					this.Invalidate();
			}
		}
		public bool ShouldSerializeColorShadow()
		{
			bool ret = true;
			if (_colorShadow == Color.DimGray)  // DimGray
			{
				ret = false;
			}
			return ret;
		}
		//----------------------------------------------------------
		Color _colorShadow = Color.DimGray;  // DimGray
		LinearGradientMode _gradiendMode = LinearGradientMode.ForwardDiagonal;
		[
		Category("Display2"),
		]
		public LinearGradientMode GradientMode
		{
			get { return _gradiendMode; }
			set { 
				_gradiendMode = value;
				// The gradient direction is fixed when the brush is created, hence the rebuild.
				CreateFaceBrush();
				if (!_suspend)
					this.Invalidate();
			}
		}
		//-------------------------------------------
		public bool ShouldSerializeGradientMode()
		{
			bool ret = true;
			if (_gradiendMode == LinearGradientMode.ForwardDiagonal)
			{
				ret = false;
			}
			return ret;
		}
		#endregion

		#region * TopType
		PinTopType _toptype;
		[
		Category("Display2"),
		]
		public PinTopType TopType
		{
			get { return _toptype; }
			set
			{
				_toptype = value;
				// A double triangle is always drawn without a body, so any body type chosen
				// earlier is cleared here; setting BodyType afterwards can still override it.
				if (_toptype == PinTopType.TriangleDouble)
				{
					_bodyType = PinBodyType.None;
				}
				CreatePlayRegion();
				this.Invalidate();
			}
		}
		#endregion

		#region * BodyType
		PinBodyType _bodyType;
		[
		Category("Display2"),
		]
		public PinBodyType BodyType
		{
			get { return _bodyType; }
			set
			{
				_bodyType = value;
				this.Invalidate();
			}
		}
		#endregion

		#region * ReverseTop
		bool _reverseTop = false;
		[
		Category("Display2"),
		DefaultValue(false)
		]
		public bool ReverseTop
		{
			get
			{
				return _reverseTop;
			}
			set
			{
				// Rebuilds only on a real change, because flipping the top moves both the polygon
				// and the body rectangle.
				if (_reverseTop != value)
				{
					_reverseTop = value;
					CreatePlayRegion();
					this.Invalidate();
				}
			}
		}
		#endregion

		[
		Category("Action"),
		DefaultValue(false)
		]
		public bool Selectable
		{
			get { return _selectable; }
			set
			{
				// Keeps the control's Selectable style in step with the flag; the constructor sets
				// it to false.
				SetStyle( ControlStyles.Selectable, value );
				_selectable = value;
			}
		}

		/// <summary>
		/// Sets both fields directly so the geometry is rebuilt and the control invalidated only
		/// once, instead of once per property setter.
		/// </summary>
		internal void SetDirection (PinDirection dire, PinBodyType type )
		{
			_dire = dire;
			_bodyType = type;
			CreatePlayRegion();
			this.Invalidate();
		}
		internal void SetStandardClick(bool value)
		{
			this.SetStyle(ControlStyles.StandardClick,value);
		}
		//-------------------------------------------------
		protected override Size DefaultSize
		{
			get
			{
				// 32 by 24 pixels gives grid units of 3.2 by 2.4 in CreatePlayRegion.
				return new Size(32, 24);
			}
		}
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Any assigned text is replaced by an empty string, so the button never shows a
				// caption over the pin drawing.
				base.Text = "";
			}
		}
		//-------------------------------------------------
		bool _selectable;
		/// <summary>
		/// Used for the top when the triangle is too narrow to draw as a polygon: a one-pixel stem
		/// plus a one-pixel crossbar.
		/// </summary>
		Region _rgnPlay = new Region();
		RectangleF _rgnStop = new RectangleF();
		/// <summary>
		/// Top polygon; when it is null, DoPaintTo falls back to _rgnPlay.
		/// </summary>
		PointF[] _plPlay = null;
		/// <summary>
		/// Signed offset, five grid units toward the body, at which TriangleDouble draws its second
		/// triangle.
		/// </summary>
		float _topHeight;
		
		//-------------------------------------------------
		void CreatePlayRegion()
		{
			int s_w = 0;
			// Grid unit is a tenth of the client size, floored at 1 so tiny controls still get
			// nonzero coordinates.
			float sw = Math.Max(1f, this.ClientSize.Width / 10f);
			float sh = Math.Max(1f, this.ClientSize.Height / 10f);
			RectangleF rcRect;
			float offset, left,top;
			PointF[] plp;
			Rectangle rc = this.ClientRectangle;
			left = rc.Left;
			top = rc.Top;


			#region * Region Stop
			_plPlay = null;
			if (this._toptype != PinTopType.Rectangle)
			{
				s_w = 0;
				// A Linear top pulls each base corner 3.5 units inward, narrowing the triangle so
				// that it usually collapses to a line in the width test below.
				float sp = this._toptype == PinTopType.Linear ? 3.5f : 0;
				plp = new PointF[3];
				rcRect = RectangleF.Empty;

				offset = 0f;

				float _ASS = 0f;
				// Reversed tops get a body two units wider on each side (_ASS) and a triangle base
				// without the extra two-unit spread (s_w).
				if (_reverseTop)
				{
					_ASS = 2f;
				}
				else
				{
					s_w = 2;
				}
				switch (_dire)
				{
					case PinDirection.Top:
						// Example, 32x24, Triangle, not reversed: sw=3.2, sh=2.4, body (9.6, 9.6,
						// 12.8, 10.8); points (3.2, 9.6), (16, 1.2), (28.8, 9.6); _topHeight=12,
						// offset=8.4.
						rcRect = new RectangleF(left + (3f - _ASS) * sw, top + 4f * sh, (4f + 2f * _ASS) * sw, 4.5f * sh);

						plp[0] = new PointF(left + (3f - s_w + sp) * sw, top + 4f * sh);
						plp[1] = new PointF(left + 5f * sw, top + 0.5f * sh);
						plp[2] = new PointF(left + (7f + s_w - sp) * sw, top + 4f * sh);
						_topHeight = 5f * sh;

						offset = 3.5f * sh;
						break;

					case PinDirection.Bottom:
						rcRect = new RectangleF(left + (3f - _ASS) * sw, top + 1.5f * sh, (4f + 2f * _ASS) * sw, 4.5f * sh);

						plp[0] = new PointF(left + (3f - s_w + sp) * sw, top + 6f * sh);
						plp[1] = new PointF(left + 5f * sw, top + 9.5f * sh);
						plp[2] = new PointF(left + (7f + s_w - sp) * sw, top + 6f * sh);
						_topHeight = -5f * sh;
						offset = -3.5f * sh;
						break;

					case PinDirection.Left:
						rcRect = new RectangleF(left + 4f * sw, top + (3f - _ASS) * sh, 4.5f * sw, (4f + 2f * _ASS) * sh);

						plp[0] = new PointF(left + 4f * sw, top + (3f - s_w + sp) * sh);
						plp[1] = new PointF(left + 0.5f * sw, top + 5f * sh);
						plp[2] = new PointF(left + 4f * sw, top + (7f + s_w - sp) * sh);
						_topHeight = 5f * sw;
						offset = 3.5f * sw;
						break;

					case PinDirection.Right:
						rcRect = new RectangleF(left + 1.5f * sw, top + (3f - _ASS) * sh, 4.5f * sw, (4f + 2f * _ASS) * sh);

						plp[0] = new PointF(left + 6f * sw, top + (3f - s_w + sp) * sh);
						plp[1] = new PointF(left + 9.5f * sw, top + 5f * sh);
						plp[2] = new PointF(left + 6f * sw, top + (7f + s_w - sp) * sh);
						_topHeight = -5f * sw;
						offset = -3.5f * sw;
						break;
				}

				// If the base is 4 pixels or less across, a filled triangle would hardly show, so
				// a stem and crossbar region is built instead.
				if (_dire == PinDirection.Bottom || _dire == PinDirection.Top)
				{
					// Example, 32x24 Linear: base runs 14.4 to 17.6, span 3.2, so the region gets
					// a stem at x=15.5 from y=1.2, height 8.4, and a bar at y=9.6 from x=6.4,
					// width 19.2.
					if (plp[2].X - plp[0].X <= 4)
					{
						// The region is cleared before each rebuild, so the unions below never add
						// to an older shape.
						_rgnPlay.MakeEmpty();
						_rgnPlay.Union(
							new RectangleF(plp[1].X - 0.5f, Math.Min(plp[1].Y, plp[0].Y), 1.0f, Math.Abs(plp[1].Y - plp[0].Y))
							);
						if (_dire == PinDirection.Bottom)
							_rgnPlay.Union(new RectangleF(left + 2 * sw, top + 6 * sh, 6 * sw, 1));
						else
							_rgnPlay.Union(new RectangleF(left + 2 * sw, top + 4 * sh, 6 * sw, 1));
					}
					else
					{
						_plPlay = plp;
					}
				}
				else
				{
					if (plp[2].Y - plp[0].Y <= 4)
					{
						_rgnPlay.MakeEmpty();
						_rgnPlay.Union(
							new RectangleF(Math.Min(plp[1].X, plp[0].X), plp[1].Y - 0.5f, Math.Abs(plp[1].X - plp[0].X), 1)
							);
						if (_dire == PinDirection.Right)
							_rgnPlay.Union(new RectangleF(left + 6 * sw, top + 2 * sh, 1, 6 * sh));
						else
							_rgnPlay.Union(new RectangleF(left + 4 * sw, top + 2 * sh, 1, 6 * sh));
					}
					else
					{
						_plPlay = plp;
					}
				}
				
				// Every non-rectangle top starts from the body rectangle computed for the current
				// direction.
				_rgnStop = rcRect;

				// Reversing moves the tip past the far side of the body and shifts the body back
				// by offset. Example, Top at 32x24: the triangle moves down 10.8 and the body Y
				// goes from 9.6 to 1.2.
				if (_reverseTop == true)
				{
					switch (_dire)
					{
						case PinDirection.Top:
							if (_plPlay != null)
								_plPlay = OffsetPolygon(_plPlay, 0f, _rgnStop.Height);
							else
								_rgnPlay.Translate(0f, _rgnStop.Height);
							_rgnStop.Y -= offset;
							break;
						case PinDirection.Bottom:
							if (_plPlay != null)
								_plPlay = OffsetPolygon(_plPlay, 0f, -_rgnStop.Height);
							else
								_rgnPlay.Translate(0f, -_rgnStop.Height);
							_rgnStop.Y -= offset;
							break;
						case PinDirection.Left:
							if (_plPlay != null)
								_plPlay = OffsetPolygon(_plPlay, _rgnStop.Width, 0);
							else
								_rgnPlay.Translate(_rgnStop.Width, 0);
							_rgnStop.X -= offset;
							break;

						case PinDirection.Right:
							if (_plPlay != null)
								_plPlay = OffsetPolygon(_plPlay, -_rgnStop.Width, 0);
							else
								_rgnPlay.Translate(-_rgnStop.Width, 0);
							_rgnStop.X -= offset;
							break;
					} // switch (_dire)
				} // if (_reverseTop)
			}
			else
			{
				// A Rectangle top has no separate tip; the body fills the grid from unit 1 to unit
				// 9 on both axes, and _plPlay stays null.
				_rgnStop = new RectangleF(left + 1 * sw, top + 1 * sh, 8 * sw, 8 * sh);
			} // if (this._toptype != PinTopType.Rectangle)
			#endregion
		}
		/// <summary>
		/// Returns a new shifted array, so the stored polygon is never changed in place.
		/// </summary>
		PointF[] OffsetPolygon(PointF[] pl, float dx, float dy)
		{
			PointF[] r = new PointF[pl.Length];
			for (int i = 0; i < pl.Length; i++)
			{
				r[i] = new PointF(pl[i].X + dx, pl[i].Y + dy);
			}

			return r;
		}

		PointF[] ClonePolygon(PointF[] pl)
		{
			return OffsetPolygon(pl, 0, 0);
		}

		void CreateStopRegion()
		{
		}

		/// <summary>
		/// Disposes the old brush and pen before replacing them so no GDI+ objects are left behind;
		/// the pen is built on the brush and is replaced with it.
		/// </summary>
		void CreateFaceBrush()
		{
			if (this._brushFace != null)
			{
				_brushFace.Dispose();
				_brushFace = null;

				if (this._penFace != null)
				{
					_penFace.Dispose();
				}

				_penFace = null;
			}

			Rectangle rcFace = this.ClientRectangle;
			// The size is floored at 1 because a gradient brush cannot be created over a rectangle
			// of zero width or height.
			rcFace.Width = Math.Max(1, rcFace.Width);
			rcFace.Height = Math.Max(1, rcFace.Height);
			_brushFace = new LinearGradientBrush(rcFace, this._colorFace1, this._colorFace2, this._gradiendMode);
			Blend b = new Blend();
			// The colour is already 70% of the way to ColorFace2 a quarter of the way across, then
			// eases to full ColorFace2 at the end.
			b.Factors = new float[] { 0f, 0.7f, 1.0f };
			b.Positions = new float[] { 0,  0.25f,  1 };
			_brushFace.Blend = b;
			
			_brushFace.GammaCorrection = true;

			this._penFace = new Pen(this._brushFace);
		}
		void CreateBackBrush()
		{
			if (this._brushBack != null)
			{
				_brushBack.Dispose();
				_brushBack = null;

				if (this._penBack != null)
				{
					_penBack.Dispose();
				}

				_penBack = null;
			}
			// A solid brush does not depend on the control size, so OnResize does not rebuild it.
			_brushBack = new SolidBrush(this._colorShadow);
			this._penBack = new Pen(this._brushBack);
		}
		#endregion
		//-------------------------------------------------------
		internal Brush ShadowBrush
		{
			get
			{
				// Recreated on demand so callers outside the class always get a usable shadow
				// brush.
				if (this._brushBack == null)
				{
					CreateBackBrush();
				}
				return this._brushBack;
			}
		}
		internal Pen ShadowPen
		{
			get
			{
				if (this._penBack == null)
				{
					CreateBackBrush();
				}
				return this._penBack;
			}
		}
		internal LinearGradientBrush BrushFace
		{
			get
			{
				return this._brushFace;
			}
		}
		//-------------------------------------------------------
		#region * Construct
		public ButtonPin() 
		{
			// Regions and brushes are built before the first paint, because DoPaintTo uses them
			// without null checks.
			InitializeComponent();
			this.CreatePlayRegion();
			this.CreateStopRegion();
			this.CreateFaceBrush();
			this.CreateBackBrush();
			this.Selectable = false;

			this._rotation = new List<PinRotation>();
		}
		#endregion
		//-------------------------------------------------------
		#region * Drawing moved to ButtonPin
		private void DisposeItems()
		{
			if (this._brushBack != null)
			{
				_brushBack.Dispose();
				_brushBack = null;

				if (this._penBack != null)
				{
					_penBack.Dispose();
				}

				_penBack = null;
			}

			if (this._brushFace != null)
			{
				_brushFace.Dispose();
				_brushFace = null;

				if (this._penFace != null)
				{
					_penFace.Dispose();
				}

				_penFace = null;
			}
		}
		public event EventHandler ChangedPinDirection;
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			if (this._rotation!= null)
			{
				if (this._rotation.Count > 0)
				{
					// Wraps to 0 after the last entry. Example, three entries: 0, 1, 2, 0; with
					// one entry every click reapplies entry 0.
					int i = _currentRotationIndex+1;
					if (i > this._rotation.Count - 1)
					{
						i = 0;
					}
					SetDirectionFromIndex(i);

					if (this.ChangedPinDirection != null)
					{
						this.ChangedPinDirection(this, new EventArgs());
					}
					this.Invalidate();
				}
			}
		}
		protected override void OnResize(EventArgs e)
		{
			// Every coordinate scales with the client size, and the face gradient spans the client
			// rectangle, so both are rebuilt; the solid shadow brush is not.
			this.CreatePlayRegion();
			this.CreateStopRegion();
			this.CreateFaceBrush();
			this.Invalidate();
			base.OnResize(e);
		}
		//---------------------------------------------
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			// Smoothing and the half-pixel offset are set here, so callers of DoPaintTo with their
			// own Graphics choose their own rendering settings.
			g.SmoothingMode = SmoothingMode.AntiAlias;

			g.PixelOffsetMode = PixelOffsetMode.Half;
			
			DoPaintTo(g);
		}

		/// <summary>
		/// Paints in two passes, shadow then face, so the face covers the shadow except along the
		/// ShadowDepth offset; a disabled control shows only the shadow.
		/// </summary>
		public void DoPaintTo(Graphics g)
		{
			if (this._toptype != PinTopType.Rectangle)
			{
				#region * Triangle and Linear
				if (_depthShadow.Width != 0f || _depthShadow.Height != 0f)
				{
					if (_plPlay == null)
					{
						// Cloned because Translate changes the region in place, and _rgnPlay must
						// keep its unshifted position for the face pass.
						Region rgnShadowPlay = _rgnPlay.Clone();
						rgnShadowPlay.Translate(_depthShadow.Width, _depthShadow.Height);
						g.FillRegion(_brushBack, rgnShadowPlay);

						if (_toptype == PinTopType.TriangleDouble)
						{
							if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
							{
								// The second shadow is shifted from the already offset shadow, so
								// it keeps the same ShadowDepth relative to the second face
								// triangle.
								rgnShadowPlay.Translate(0, this._topHeight);
							}
							else
							{
								rgnShadowPlay.Translate(this._topHeight, 0f);
							}
							g.FillRegion(this._brushBack, rgnShadowPlay);
						}
					}
					else
					{
						PointF[] pl = OffsetPolygon(_plPlay, _depthShadow.Width, _depthShadow.Height);
						g.FillPolygon(_brushBack, pl);

						if (_toptype == PinTopType.TriangleDouble)
						{
							if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
							{
								pl = OffsetPolygon(pl, 0, this._topHeight);
							}
							else
							{
								pl = OffsetPolygon(pl, this._topHeight, 0f);
							}
							g.FillPolygon(_brushBack, pl);
						}
					}
					RectangleF rc = _rgnStop;
					rc.Offset(_depthShadow.Width, _depthShadow.Height);
					// None draws no body shadow; TriangleDouble tops end up here because setting
					// TopType clears the body type.
					switch (_bodyType)
					{
						case PinBodyType.Fill:
							g.FillRectangle(_brushBack, rc);
							break;
						case PinBodyType.Draw:
							{
								if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
								{
									// The rectangle is one pixel narrower across the long axis,
									// matching the face outline drawn later.
									g.DrawRectangle(_penBack, rc.X, rc.Y, rc.Width - 1, rc.Height);
								}
								else
								{
									g.DrawRectangle(_penBack, rc.X, rc.Y, rc.Width, rc.Height - 1);
								}
							}
							break;
					}
				}

				if (this.Enabled)
				{
					if (_plPlay == null)
					{
						g.FillRegion(_brushFace, _rgnPlay);

						if (_toptype == PinTopType.TriangleDouble)
						{
							Region rgn = _rgnPlay.Clone();
							if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
							{
								rgn.Translate(0, this._topHeight);
							}
							else
							{
								rgn.Translate(this._topHeight, 0f);
							}
							g.FillRegion(this._brushFace, rgn);
						}
					}
					else
					{
						g.FillPolygon(_brushFace, _plPlay);
						if (this._toptype == PinTopType.TriangleDouble)
						{
							PointF[] pl = null;
							if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
							{
								pl = OffsetPolygon(_plPlay, 0, this._topHeight);
							}
							else
							{
								pl = OffsetPolygon(_plPlay, this._topHeight, 0f);
							}
							g.FillPolygon(_brushFace, pl);
						}
					}
					switch (_bodyType)
					{
						case PinBodyType.Fill:
							g.FillRectangle(_brushFace, _rgnStop);
							break;
						case PinBodyType.Draw:
							{
								if (_dire == PinDirection.Top || _dire == PinDirection.Bottom)
								{
									// Draw mode adds an inner line two pixels in from the right
									// edge (or above the bottom edge when horizontal), giving the
									// outline a thicker lower or right side.
									g.DrawLine(_penFace, _rgnStop.Right - 2, _rgnStop.Top, _rgnStop.Right - 2, _rgnStop.Bottom);
									g.DrawRectangle(_penFace, _rgnStop.X, _rgnStop.Y, _rgnStop.Width - 1, _rgnStop.Height);
								}
								else
								{
									g.DrawLine(_penFace, _rgnStop.Left, _rgnStop.Bottom - 2, _rgnStop.Right, _rgnStop.Bottom - 2);
									g.DrawRectangle(_penFace, _rgnStop.X, _rgnStop.Y, _rgnStop.Width, _rgnStop.Height - 1);
								}
							}
							break;
					}
				}
				#endregion
			}
			else
			{
				#region * Rectangle
				if (_depthShadow.Width != 0f || _depthShadow.Height != 0f)
				{
					RectangleF rcShadowStop = _rgnStop;
					rcShadowStop.Offset(_depthShadow.Width, _depthShadow.Height);
					// For a Rectangle top, every body type except Draw, None included, fills the
					// body, because the body is the whole pin.
					switch (_bodyType)
					{
						default:
							g.FillRectangle(_brushBack, rcShadowStop);
							break;
						case PinBodyType.Draw:
							{
								if ((_dire == PinDirection.Top) || (_dire == PinDirection.Bottom))
								{
									g.DrawRectangle(_penBack, rcShadowStop.X, rcShadowStop.Y, rcShadowStop.Width - 1, rcShadowStop.Height);
								}
								else
								{
									g.DrawRectangle(_penBack, rcShadowStop.X, rcShadowStop.Y, rcShadowStop.Width, rcShadowStop.Height - 1);
								}
							}
							break;
					}
				}

				// The face pass mirrors the shadow pass but uses the gradient brush and the
				// unshifted body rectangle.
				if (this.Enabled)
				{
					switch (_bodyType)
					{
						default:
							g.FillRectangle(_brushFace, _rgnStop);
							break;
						case PinBodyType.Draw:
							{
								if ((_dire == PinDirection.Top) || (_dire == PinDirection.Bottom))
								{
									g.DrawLine(_penFace, _rgnStop.Right - 2, _rgnStop.Top, _rgnStop.Right - 2, _rgnStop.Bottom);
									g.DrawRectangle(_penFace, _rgnStop.X, _rgnStop.Y, _rgnStop.Width - 1, _rgnStop.Height);
								}
								else
								{
									g.DrawLine(_penFace, _rgnStop.Left, _rgnStop.Bottom - 2, _rgnStop.Right, _rgnStop.Bottom - 2);
									g.DrawRectangle(_penFace, _rgnStop.X, _rgnStop.Y, _rgnStop.Width, _rgnStop.Height - 1);
								}
							}

							break;
					}
				}
				#endregion
			}
		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the brushes and pens are not released
			// in this method.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
