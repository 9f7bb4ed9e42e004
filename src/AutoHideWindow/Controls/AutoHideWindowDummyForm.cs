/*
 * A borderless overlay form, kept out of the taskbar, that draws a checkered frame and an outlined
 * hint string near the mouse cursor while something is dragged over it. Callers place and label it
 * through SetBoundsAndText or ShowTextType. The chosen TextType picks one of four tip strings, and
 * FloatOn also raises the opacity above the last value set through Opacity. OnPaint draws the
 * frame, then asks GetTextPoint for a text box that stays off the cursor. All instances share one
 * static StringFormat, which Dispose releases.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    internal sealed class AutoHideWindowDummyForm : System.Windows.Forms.Form
    {
        public AutoHideWindowDummyForm(Control owner, string name, Color foreCol, Color backCol)
        {
            // Steps run between SuspendLayout and ResumeLayout so that the designer setup and the
            // property changes lay out once.
            _owner = owner;
            this.SuspendLayout();
            InitializeComponent();
            this.Text = name;
            this.ForeColor = foreCol;
            // The size passed is 1.1 times the caption font's Height value, so a height of 18
            // gives a size of 19.8.
            this.Font = new Font( SystemFonts.CaptionFont.FontFamily
                                , SystemFonts.CaptionFont.Height * 1.1f );

            _textToScr = "FloatOn...";
            _textToCli = "DockWith...";
            _textToMerge = "MergeInto...";
            _textCancel = "Cancel";
            // The background is the given colour blended half and half with black, so (200,100,50)
            // becomes (100,50,25).
            Color backColMerged = MargeColor(backCol, System.Drawing.Color.Black, 0.5);
            this.BackColor = backColMerged;      
            _brush = new SolidBrush(Color.White);
            _penText = new Pen(Color.Black,1);
            _penText.Alignment = PenAlignment.Inset;
            // Each frame pixel alternates between the foreground colour and the darkened
            // background.
            using(TextureBrush brush = CreateMeshBrush(foreCol, backColMerged))
            {
                _pen = new Pen(brush, 5);
            }
            // The static format is built only when no instance has made one yet, or after Dispose
            // has set it back to null.
            if (_sf == null)
            {
                _sf = (StringFormat.GenericTypographic.Clone() as StringFormat);
                _sf.Alignment = StringAlignment.Center;
                _sf.LineAlignment = StringAlignment.Center;
            }

            // Manual start position lets the Bounds set in SetBoundsAndText take effect when the
            // form is shown.
            this.StartPosition = FormStartPosition.Manual;
            this.AllowDrop = true;
            this.ResumeLayout();
        }

        /// <summary>
        /// The setter records the value in _lastOpacity, which FloatOn mode scales and other modes
        /// restore. Because this property hides Form.Opacity, a set made through a Form reference
        /// skips that record.
        /// </summary>
        public new double Opacity
        {
          set
          {
            base.Opacity = value;
            _lastOpacity = value;
          }
          get
          {
            return base.Opacity;
          }
        }

        /// <summary>
        /// This is a linear blend per channel with alpha dropped, so the result is opaque. A rate
        /// outside 0 to 1 can push a channel beyond 0 to 255, and Color.FromArgb then throws.
        /// </summary>
        internal static Color MargeColor(Color col1, Color col2, double rate)
        {
            return Color.FromArgb((int)(rate * col1.R + (1 - rate) * col2.R),
                                  (int)(rate * col1.G + (1 - rate) * col2.G),
                                  (int)(rate * col1.B + (1 - rate) * col2.B));
        }

        public enum TextType
        {
          FloatOn,
          DockWith,
          MergeInto,
          Cancel,
          /// <summary>
          /// These aliases share values with FloatOn and MergeInto, so they paint the same strings.
          /// </summary>
          ContainerFull = FloatOn,
          Division = MergeInto
        }

        public TextType ShowTextType
        {
          get{return _textType;}
          set
          {
            if (_textType != value)
            {
              if (value == TextType.FloatOn)
              {
                _textType = value;
                // The last opacity is doubled by default, and any result over 0.5 becomes the
                // larger of 0.5 and the last opacity. For example, 0.2 gives 0.4, 0.3 gives 0.5
                // and 0.8 stays 0.8.
                double opacity = _lastOpacity * _floatOnOpacityRate;
                if (opacity > 0.5){
                   opacity = Math.Max(_lastOpacity, 0.5);
                }
                base.Opacity = opacity;  
              }
              else if (base.Opacity != _lastOpacity)
              {
                _textType = value;
                base.Opacity = _lastOpacity;
              }
              else
              {
                _textType = value;
              }
              this.Invalidate();
            }
          }
        }

        /// <summary>
        /// This applies the same opacity rule as ShowTextType, but it restores opacity only when
        /// leaving FloatOn. It then updates the bounds only when they changed, and it shows the
        /// form if hidden.
        /// </summary>
        public void SetBoundsAndText(Rectangle bounds, TextType ttype)
        {
          bool invalidate = false;
          if (_textType != ttype)
          {
            if (ttype == TextType.FloatOn)
            {
                _textType = ttype;
                double opacity = _lastOpacity * _floatOnOpacityRate;
                if (opacity > 0.5){
                   opacity = Math.Max(_lastOpacity, 0.5);
                }
                base.Opacity = opacity;
                invalidate = true; 
            }
            else if (_textType == TextType.FloatOn)
            {
                _textType = ttype;
                base.Opacity = _lastOpacity;
                invalidate = true;
            }
            else 
            {
                _textType = ttype;
                invalidate = true;
            }
          }

          if (this.Bounds.Equals(bounds) == false)
          {
            this.Bounds = bounds; 
          }

          if (this.Visible == false)
          {
            // A hidden form is invalidated once before it is shown, and the flag is cleared so the
            // repaint is not requested twice.
            invalidate = false;
            this.Invalidate();
            this.Visible = true;
          }
          
          if (invalidate) this.Invalidate();
        }

        public double FloatOnOpacityRate
        {
          get{return _floatOnOpacityRate;}
          set{_floatOnOpacityRate = value;} 
        }

        internal bool SupendInvalidate
        {
          get { return _suspend; }
          set { _suspend = value; }
        }

        /// <summary>
        /// This multiplier applies to _lastOpacity in FloatOn mode.
        /// </summary>
        private double _floatOnOpacityRate = 2;

        private Pen _pen, _penText;
        private Brush _brush;
        private static StringFormat _sf;
        private Control _owner;
        private bool _suspend;
        private double _lastOpacity;
        private TextType _textType;
        private string _textToScr;
        private string _textToCli;
        private string _textToMerge;
        private string _textCancel;
        private bool _supendTextDraw = false;
        private Size _cursorSize;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Each DefaultValue matches the string the constructor assigns, so the designer leaves
        /// unchanged tips unserialized.
        /// </summary>
        [DefaultValue("FloatOn...")]
        public string TipTextFloating
        {
          get{return _textToScr;}
          set{_textToScr = value;}
        }
        [DefaultValue("DockWith...")]
        public string TipTextDocking
        {
          get{return _textToCli;}
          set{_textToCli = value;}
        }
        [DefaultValue("MergeInto...")]
        public string TipTextMerge
        {
          get{return _textToMerge;}
          set{_textToMerge = value;}
        }
        [DefaultValue("Cancel")]
        public string TipTextCancel
        {
          get{return _textCancel;}
          set{_textCancel = value;}
        }

        /// <summary>
        /// When dontActivate is true and the owner is a Form, focus goes back to the owner after
        /// showing.
        /// </summary>
        internal void Show(IWin32Window owner, bool dontActivate)
        {
          base.Show(owner);
          if (dontActivate && owner is Form) (owner as Form).Activate();
        }

        public void Show(IWin32Window owner, double opacity)
        {
          // The form first appears fully transparent, and then the requested opacity is applied
          // through the hiding property, which also records it.
          base.Opacity = 0;
          base.Show(owner);
          Opacity = opacity;
        }

		/// <summary>
		/// When this is true, OnPaint draws only the frame.
		/// </summary>
		public bool SupendTextDraw
		{
		  get{return _supendTextDraw;}
		  set{_supendTextDraw = value;}
		}		

        protected override void OnPaint(PaintEventArgs e)
        {
          base.OnPaint(e);
          Rectangle rc = new Rectangle(0, 0, Width, Height);
          // The frame is inset by half the pen width plus one. A 5-pixel pen gives -5/2-1 = -3, so
          // a 292x266 client gets (3,3,286,260).
          rc.Inflate(-(int)_pen.Width/2-1, -(int)_pen.Width/2-1);

          Graphics g = e.Graphics;
          g.DrawRectangle(_pen, rc);

          if (!_supendTextDraw)
          {
            string msg = null;
            switch (_textType)
            {
              case TextType.FloatOn:
                    msg = _textToScr; 
                    break;
              case TextType.DockWith:
                    msg = _textToCli;
                    break;
              case TextType.MergeInto:
                    msg = _textToMerge;
                    break;
              default:
                    msg = _textCancel;
                    break;
            }
            RectangleF point = this.GetTextPoint(msg, g);
            GraphicsPath path = new GraphicsPath();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // A style value of 0 is Regular, and the string is stroked with a 1-pixel black pen
            // and then filled white.
            path.AddString(msg, this.Font.FontFamily, (int)0, Font.Size, point, StringFormat.GenericDefault);
            g.DrawPath(_penText,path);
            g.FillPath(_brush, path);
          }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
          base.OnDragEnter (drgevent);
          // Tab page data is accepted as a move before the format list is checked.
          if (drgevent.Data.GetDataPresent(typeof(AutoHideWindowTabPage)))
          {
            drgevent.Effect = DragDropEffects.Move;
            return;
          }

          object data = GetDragData(drgevent);
          if      (data is AutoHideWindowPane){drgevent.Effect = DragDropEffects.Move;}
        }

        /// <summary>
        /// This returns null unless the data object carries exactly one format.
        /// </summary>
        private object GetDragData(DragEventArgs drgevent)
        {
            string[] res = drgevent.Data.GetFormats();

            if (res != null && res.Length == 1)
            {
                return drgevent.Data.GetData(res[0]);
            }
            return null;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
          base.OnDragDrop (drgevent);
        }


        /// <summary>
        /// GetTextPoint reads this size for the cursor box, and an empty size there means 32x32.
        /// </summary>
        public void SetCursorSize(Size sz)
        {
          _cursorSize = sz;
        }

        private RectangleF GetTextPoint(string text, Graphics g)
        {
          Point cursorPos = this.PointToClient(Control.MousePosition);
          SizeF sz = g.MeasureString(text, this.Font);

          // The text starts at the cursor but is clamped to a 10-pixel margin. With a width of
          // 292, text 100 wide and the cursor at 250, x is min(182,250) = 182.
          float x = Math.Max(10, Math.Min(ClientSize.Width - 10 - sz.Width, (float)cursorPos.X));
          float y = Math.Max(10, Math.Min(ClientSize.Height - 10 - sz.Height, (float)cursorPos.Y));
          Cursor cursor = System.Windows.Forms.Cursor.Current;

          Size szcursor = _cursorSize;
          if (szcursor.IsEmpty)
          {
            szcursor = new Size(32,32);
          }
          // The cursor box is placed so that its hotspot sits at the mouse position.
          Rectangle rTip = new Rectangle(cursorPos.X-cursor.HotSpot.X, cursorPos.Y-cursor.HotSpot.Y, szcursor.Width, szcursor.Height);
          Rectangle rText = new Rectangle((int)x,(int)y, (int)sz.Width,(int)sz.Height);
          // On overlap the text is tried below the cursor box (one text height beyond its bottom),
          // then above, left and right. If all of these leave the 10-pixel margin, the clamped
          // spot is kept.
          if (rTip.IntersectsWith(rText))
          {
            if (rTip.Bottom + sz.Height < this.ClientSize.Height - 10)
            {
              return new RectangleF(x, rTip.Bottom + sz.Height, sz.Width,sz.Height);
            }
            else if (rTip.Y - sz.Height > 10)
            {
              return new RectangleF(x, rTip.Y - sz.Height, sz.Width,sz.Height);
            }
            else if (rTip.Left - sz.Width > 10)
            {
              return new RectangleF(rTip.Left - sz.Width, y, sz.Width,sz.Height);
            }
            else if (rTip.Right + sz.Width < this.ClientSize.Width - 10)
            {
              return new RectangleF(rTip.Right, y, sz.Width,sz.Height);
            }
            else { return new RectangleF(x, y, sz.Width,sz.Height); }
          }
          else return new RectangleF(x,y, sz.Width, sz.Height);
        }

        
        /// <summary>
        /// The 2x2 tile holds col2 on its diagonal and col1 elsewhere, so tiling it yields a
        /// one-pixel checkerboard.
        /// </summary>
        public static TextureBrush CreateMeshBrush(Color col1, Color col2)
        {
            using (Bitmap img = new Bitmap(2, 2))
            using (Graphics bg = Graphics.FromImage(img))
            {
                bg.Clear(col1);
                img.SetPixel(0, 0, col2);
                img.SetPixel(1, 1, col2);
                return new TextureBrush(img);
            }
        }
        protected override void Dispose(bool disposing)
        {
            _owner = null;
            if (_pen != null) _pen.Dispose();
            _pen = null;
            if (_brush != null) _brush.Dispose();
            _brush = null;
            if (_penText != null) _penText.Dispose();
            _penText = null;
            // The format is static, so disposing any instance releases it for all of them and
            // resets it to null.
            if (_sf != null) _sf.Dispose();
            _sf = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form デザイナ で生成されたコード 
        /// <summary>
        /// The form has no border, control box, icon or taskbar entry and no autoscaling, with a
        /// starting client size of 292x266.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AutoHideWindowDummyForm 
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AutoHideWindowDummyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "AutoHideWindowDummyForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
