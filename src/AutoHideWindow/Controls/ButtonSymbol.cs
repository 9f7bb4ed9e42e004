/*
 * Draws a text symbol on a standard button face in place of the normal caption. The caption comes
 * from Text2 and is drawn twice: first offset by ShadowDepth in a solid shadow colour, then, when
 * the control is enabled, in a linear gradient. The gradient brush and its pen are rebuilt from
 * ColorFace1, ColorFace2 and GradientMode whenever any of them changes or the control is resized.
 * Each rebuild also resets _rgnStop, the layout rectangle, to the full control size. Most
 * appearance setters repaint unless SuspendPaint is on. The ShouldSerialize methods compare
 * against the constructor defaults, so the designer stores only values that were changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// ButtonSymbol カスタム コントロールの概要の説明です。
    /// </summary>
    public class ButtonSymbol : System.Windows.Forms.Button, ILinearGradientButton
    {
        /// <summary>
        /// Layout rectangle for the drawn text. CreateFaceBrush sets it to (0, 0, Width, Height),
        /// with each side at least 1, so it tracks the size only after a resize or a face brush
        /// rebuild.
        /// </summary>
        private RectangleF _rgnStop;
        /// <summary>
        /// When true, the ShadowDepth, colour and gradient setters skip Invalidate; Align,
        /// AlignVertical and Text2 still repaint regardless.
        /// </summary>
        private bool _suspend;
        /// <summary>
        /// Replaced together with _penFace, which is built from it, so the two always share one
        /// gradient.
        /// </summary>
        private LinearGradientBrush _brushFace;
        private LinearGradientMode _gradiendMode;
        private SolidBrush _brushBack;
        private Pen _penFace;
        private Pen _penBack;
        /// <summary>
        /// Pixel offset of the shadow text from the face text. It defaults to 0.5 in each
        /// direction, and a zero width and height suppress the shadow entirely.
        /// </summary>
        private SizeF _depthShadow;
        private StringFormat _sf;
        private bool _selectable;
        /// <summary>
        /// The text that is actually drawn, because Text always reads and stores an empty string.
        /// </summary>
        private string _text2;
        private Color _colorFace1;
        private Color _colorFace2;
        private Color _colorShadow;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Custom buttonのコンストラクタクラスです。
        /// </summary>
        public ButtonSymbol():base()
        {
            // この呼び出しは、Windows.Forms フォーム デザイナで必要です。
            InitializeComponent();

            _rgnStop     = new RectangleF();

            _colorFace1  = Color.WhiteSmoke;
            _colorFace2  = Color.Chartreuse;
            _colorShadow = Color.DimGray;

            _depthShadow = new SizeF( 0.5f, 0.5f );
            _gradiendMode = LinearGradientMode.ForwardDiagonal;

            // Centred both ways, with NoWrap and NoClip, so the symbol stays on one line and may
            // spill past the rectangle edges. Align and AlignVertical read and write this object
            // directly.
            _sf = StringFormat.GenericTypographic.Clone() as StringFormat;
            _sf.Alignment     = StringAlignment.Center;
            _sf.LineAlignment = StringAlignment.Center;
            _sf.FormatFlags   = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

            // Assigned through the property, which also clears base.Text.
            Text2 = "";
            _suspend = false;

            // Assigned through the property so that ControlStyles.Selectable is switched off and
            // the button does not take focus by default.
            Selectable = false;

            //Create Gradient Brushes.
            CreateFaceBrush();
            // Both brushes must exist before the first paint, because DoPaintTo uses them without
            // null checks. At this point the face brush covers the constructor-time size and is
            // rebuilt on the first resize.
            CreateBackBrush();
        }

        public bool SuspendPaint
        {
            get{ return _suspend; }
            set
            {
                // Only the switch from false to true queues a repaint. Switching back does not, so
                // changes made while suspended appear only at the next paint triggered elsewhere.
                // OnPaint itself never checks this flag.
                if(value && !_suspend){
                    _suspend = value;
                    Invalidate();
                    return;
                }
                _suspend = value;
            }
        }


        [
        DefaultValue( false ),
        Category("Action")
        ]
        new public bool Selectable
        {
            get{ return _selectable; }
            set
            {
                // Applies the flag as a real control style, not just a stored value, so it affects
                // focus behaviour.
                base.SetStyle( ControlStyles.Selectable, value );
                _selectable = value;
            } 
        }

        [
        Category("Display2")
        ]
        public SizeF ShadowDepth
        {
            get{ return _depthShadow; }
            set
            {
                _depthShadow = value; 
                if(!_suspend){
	                this.Invalidate();
                }
            }

        }
        /// <summary>
        /// The designer serializes ShadowDepth only when it differs from the 0.5 by 0.5 default set
        /// in the constructor.
        /// </summary>
        public bool ShouldSerializeShadowDepth()
        {
            return ! _depthShadow.Equals( new SizeF(0.5f, 0.5f) );
        }

        [
        Category("Display2")
        ]
        public Color ColorFace1
        {
            get{ return _colorFace1; }
            set
            {
                _colorFace1 = value;
                // The brush is rebuilt before invalidating so that the queued paint uses the new
                // colour.
                CreateFaceBrush();
                if(!_suspend){
	                this.Invalidate();
                }
            }
        }
        public bool ShouldSerializeColorFace1()
        {
            return _colorFace1 != System.Drawing.Color.WhiteSmoke ;
        }

        [
        Category("Display2")
        ]
        public Color ColorFace2
        {
            get{ return _colorFace2; }
            set
            {
                _colorFace2 = value;
                CreateFaceBrush();
                if(!_suspend){
	                this.Invalidate();
                }
            }
        }
        public bool ShouldSerializeColorFace2()
        {
            return _colorFace2 != System.Drawing.Color.Chartreuse;
        }

        [
        Category("Display2")
        ]
        public Color ColorShadow
        {
            get{ return _colorShadow; }
            set
            {
                _colorShadow = value;
                // The shadow colour lives in its own solid brush, so only that brush and its pen
                // are recreated.
                CreateBackBrush();
                if(!_suspend){
                    this.Invalidate();
                }
            }
        }
        public bool ShouldSerializeColorShadow()
        {
            return _colorShadow != System.Drawing.Color.DimGray;
        }

        [
        Category("Display2")
        ]
        public LinearGradientMode GradientMode
        {
            get{ return _gradiendMode; }
            set
            {
                _gradiendMode = value;
                CreateFaceBrush();
                if(!_suspend){
	                this.Invalidate();
                }
            }
        }
        public bool ShouldSerializeGradientMode() 
        {
	        return ! (_gradiendMode == LinearGradientMode.ForwardDiagonal);
        }

        /// <summary>
        /// Unlike the colour setters, this always invalidates, even while SuspendPaint is true.
        /// </summary>
        public StringAlignment Align
        {
            get{ return _sf.Alignment; }
            set
            {
                _sf.Alignment = value;
				Invalidate();
            }
        }
        public StringAlignment AlignVertical
        {
            get{ return _sf.LineAlignment; }
            set
            {
                _sf.LineAlignment = value;
				Invalidate();
            }
        }
        public bool ShouldSerializeAlignVertical() 
        {
            return ! (_sf.LineAlignment == StringAlignment.Center);
        }
        public bool ShouldSerializeAlign() 
        {
	        return ! (_sf.Alignment == StringAlignment.Center);
        }

        protected override Size DefaultSize
        {
            get{ return new System.Drawing.Size(32, 24); }
        }

        /// <summary>
        /// Set character which draw on this control.
        /// </summary>
        public string Text2
        {
            set
            {
                _text2 = value;
                // Keeps the base caption empty so base.OnPaint draws only the button chrome
                // beneath the symbol.
                base.Text = "";
                Invalidate();
            }
            get{ return _text2; }
        }
        public override string Text
        {
            // Any assigned caption is discarded and reads return empty, so callers must use Text2
            // for the visible text.
            set{ base.Text=""; }
            get{ return "";}
        }
        


        private void CreateFaceBrush()
        {
            //Create Gradientbrush for control face.
            //Create linear gradient brush for face color.
			if (_brushFace != null){
				// The old brush and pen are disposed before replacement so that repeated colour
				// changes or resizes do not accumulate GDI+ objects.
				_brushFace.Dispose();
				_brushFace = null;
				if(_penFace!=null)_penFace.Dispose();
				_penFace = null;
			}

            // LinearGradientBrush throws for a zero-width or zero-height rectangle, so each side
            // is clamped to at least 1 for a control that is not yet sized.
            Rectangle rect = new Rectangle(0, 0, Math.Max(1, this.Width), Math.Max(1, this.Height));
            _brushFace = new LinearGradientBrush
            ( 
                rect , 
                _colorFace1, 
                _colorFace2,
                _gradiendMode
            );
            // Matches the brush rectangle, so the gradient spans exactly the area the text is laid
            // out in.
            _rgnStop = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

            //Blending array of this brush.
            Blend bln = new Blend();
            // The blend reaches 70% of ColorFace2 a quarter of the way along the gradient, then
            // reaches full ColorFace2 at the end. For example, at 10% along, the factor
            // interpolates to 0.28.
            bln.Factors   = new float[]{ 0f, 0.7f , 1f};
            bln.Positions = new float[]{ 0f, 0.25f, 1f};
            _brushFace.Blend =  bln; 
            _brushFace.GammaCorrection = true;

            _penFace   = new Pen(_brushFace);
        }

        private void CreateBackBrush()
        {
            //Create background brush for drawing.
			if (_brushBack != null){
				_brushBack.Dispose();
				_brushBack = null;
				if(_penBack!=null)_penBack.Dispose();
				_penBack = null;
			}

            _brushBack = new SolidBrush(_colorShadow);
            _penBack   = new Pen(_brushBack);
        }

        /// <summary>
        /// Clean up resorces.
        /// </summary>
        private void DisposeItems()
        {
            //dispose objects.
            if (_brushBack != null){
				_brushBack.Dispose();
				_brushBack = null;
				if(_penBack!=null)_penBack.Dispose();
				_penBack = null;
			}
            if(_brushFace != null){
				_brushFace.Dispose();
				_brushFace = null;
				if(_penFace!=null)_penFace.Dispose();
				_penFace = null;
			}
        }

        /// <summary>
        /// Overwritten event for resize
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
			CreateFaceBrush();
			Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        /// Overwritten event for paint
        /// </summary>
        /// <param name="e"></param>
        protected  override void OnPaint(PaintEventArgs e)
        {
            // The base paint draws the button background and border first; the symbol is then
            // drawn over it.
            base.OnPaint(e);
            //Fix toggle button paint processing.
            Graphics g = e.Graphics;
            // High-quality pixel offset and smoothing matter because the default shadow offset is
            // half a pixel.
            g.PixelOffsetMode = PixelOffsetMode.HighQuality; 
            g.SmoothingMode = SmoothingMode.HighQuality;
            DoPaintTo(g);
        }

        /// <summary>
        /// Paint to specific graphics object.
        /// </summary>
        /// <param name="g">target graphics object.</param>
        public void DoPaintTo(Graphics g)
        {
	        //Draw shadow
	        if(_depthShadow.Width != 0 || _depthShadow.Height != 0 ){
		        // RectangleF is a struct, so this copy can be offset without moving _rgnStop.
		        RectangleF rectF = this._rgnStop;
		        rectF.Offset(_depthShadow.Width , _depthShadow.Height);
		        // The shadow is drawn before the face so the face overlays it. When the control is
		        // disabled, only this shadow layer appears.
		        g.DrawString(_text2, this.Font, _brushBack, rectF, _sf);
	        }

	        //Draw face.
            if(Enabled) g.DrawString(_text2, this.Font, _brushFace, _rgnStop, _sf);
        }
	
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here.
            if( disposing )
            {
                if(components != null){
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#region Component Designer generated code

		/// <summary>
		/// Only creates the component container that Dispose later releases.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#endregion
    }
}
