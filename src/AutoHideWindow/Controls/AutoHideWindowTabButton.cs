/*
 * Draws one tab of an auto-hide pane, keeps its size in step with its text, image, font and
 * padding, and lets the user drag it out to dock or float elsewhere. CalcSize measures the text
 * with two shared string formats, stores the natural size in _fullSize and may clip it to the
 * pane's title width while setting tooltips; SetTempSize and ResetSize later shrink and restore
 * that size. Appearance setters copy values into cached pens and brushes, and _suspend holds back
 * resizing while OnParentChanged copies the owning pane's settings in one batch. A drag runs from
 * OnMouseDown to OnMouseMove past a small threshold and into DoDragDrop. OnQueryContinueDrag then
 * tracks helper buttons, target forms and the shared preview form on each tick until
 * ClearDragState resets it all.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Diagnostics;


namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// FixedWidth and FixedHeight are set and the public Size setter ignores its value, so the size
    /// changes only through CalcSize, SetTempSize and ResetSize, which write base.Size directly.
    /// </summary>
    internal sealed class AutoHideWindowTabButton : Control, IAutoHideWindowReferral
    {
        /// <summary>
        /// Alpha (out of 255) applied to the active color for the thick selection line that OnPaint
        /// draws on a docked, selected tab.
        /// </summary>
        internal const int OpacityInActive = 96;
        /// <summary>
        /// Extra margin added to measured sizes, and also the gap between an image and its text.
        /// </summary>
        private const int dw2 = 2;

        /// <summary>
        /// Shared by every instance and built once by the first constructor that runs;
        /// GetBaseTitleHeight measures with it as well.
        /// </summary>
        private static StringFormat _sf;
        /// <summary>
        /// Vertical copy of _sf used whenever the tab sits on the Left or Right side.
        /// </summary>
        private static StringFormat _sfV;


        /// <summary>
        /// Text brush for selected tabs; it is rebuilt each time ForeColor is set.
        /// </summary>
        private SolidBrush _brushText = null;
        private Pen _penBorder = null;
        private Pen _penActive = null;
        /// <summary>
        /// Built lazily by BrushHiding. Its gradient is tied to ClientRectangle at the moment it is
        /// created, so every size or color change calls ClearBrushHiding.
        /// </summary>
        private Brush _brushHiding = null;
        private Brush _brushActive = null;
        /// <summary>
        /// Text brush for unselected tabs, built from a mix of ForeColor and BackColor and rebuilt
        /// when either changes.
        /// </summary>
        private Brush _brushInActive = null;

        /// <summary>
        /// The page this tab represents; it is the drag payload and the argument to SelectTab and
        /// DoDockDropData.
        /// </summary>
        private AutoHideWindowTabPage _page;

        /// <summary>
        /// While true, the Text, Font, Alignment and Padding2 setters skip CalcSize and most color
        /// setters skip Invalidate; OnParentChanged sets it around its batch of copies.
        /// </summary>
        private bool _suspend;
        private AutoHideWindowDirection _alignment = AutoHideWindowDirection.Top;
        /// <summary>
        /// True for Left and Right alignment. It selects _sfV over _sf and swaps the roles of width
        /// and height in CalcSize and OnPaint.
        /// </summary>
        private bool _isVer;
        private bool _isSelected;
        /// <summary>
        /// Backs IsEndTab; when true OnPaint also draws the closing edge on the far side of the
        /// docked outline.
        /// </summary>
        private bool _lstate;

        private Image _image;
        private Icon _icon;
        /// <summary>
        /// Bitmap made from _icon on first read of the Image property; the Icon setter disposes it
        /// so the next read rebuilds it.
        /// </summary>
        private Image _iconImage;
        private ToolStripItemDisplayStyle _displaystyle;
        /// <summary>
        /// Edge of the square image area, set by CalcSize to the smaller of the text thickness plus
        /// dw2 and the image's larger side.
        /// </summary>
        private int _imageSize;

        /// <summary>
        /// Set when CalcSize clipped the tab to TabTitleMaxWidth; ResetSize then leaves the
        /// full-text tooltip in place.
        /// </summary>
        private bool _textIsOver;
        /// <summary>
        /// Size computed by the last CalcSize call before any temporary shrink, used by ResetSize
        /// to restore the tab.
        /// </summary>
        private Size _fullSize;
        private string _toolTipText;

        private AutoHideWindowPane _tabPane;
        private Padding _padding;

        /// <summary>
        /// Length of the tab along the bar from the last CalcSize; OnParentChanged compares it with
        /// a new pane's TabTitleMaxWidth.
        /// </summary>
        private int _mySizeWidth = 0;

        /// <summary>
        /// Helper buttons shown during a drag; null means no helper is active, which changes how
        /// OnQueryContinueDrag handles both Continue and Drop.
        /// </summary>
        private List<Button> _helper = null;
        /// <summary>
        /// At most one of _helpTargetPane and _helpTargetBay is set, because each SetHelper
        /// overload clears the other.
        /// </summary>
        private AutoHideWindowPane _helpTargetPane = null;
        private AutoHideWindowBay _helpTargetBay = null;
        /// <summary>
        /// Button HitTestHelper highlighted last, so its color can be reset when the cursor moves
        /// away.
        /// </summary>
        private Button _lastHit = null;

        /// <summary>
        /// Set by _bdf_DragEnter and cleared by _bdf_DragLeave; a drop onto a helper button docks
        /// only while this is non-null.
        /// </summary>
        private DragEventArgs _bdgDragEventArgs = null;

        /// <summary>
        /// Last effect reported to OnGiveFeedback. At drop time None with no helper sends the page
        /// to FindAllFormsAndDrop instead.
        /// </summary>
        private DragDropEffects _ddEffects = DragDropEffects.None;

        /// <summary>
        /// Drag cursor image and the cursor built from it by CreateCursor, both disposed by
        /// ClearDragState.
        /// </summary>
        private Bitmap _csrBmp = null;
        private Cursor _cursor = null;
        /// <summary>
        /// True only while CreateCursor paints the tab into the cursor bitmap; OnPaint then skips
        /// base.OnPaint and draws the selected look.
        /// </summary>
        private bool _nouseBaseOnPaint = false;

        /// <summary>
        /// Single preview form shared by all buttons; OnQueryContinueDrag moves and retexts it, and
        /// ClearDragState closes it and sets the field to null.
        /// </summary>
        private static AutoHideWindowDummyForm _bdf;


        /// <summary>
        /// Offset added to the cursor's screen position to place _bdf; while the cursor sits
        /// exactly at this point the Continue tick skips its update.
        /// </summary>
        private Point _dragSptOffset;
        /// <summary>
        /// Moves from None to MouseDown on a left press and to InnerMoving once the drag starts;
        /// OnPaint fills an unselected tab while it is InnerMoving.
        /// </summary>
        internal DragState _dragState = DragState.None;
        /// <summary>
        /// Client point of the left press, used as the origin of the drag-start distance test.
        /// </summary>
        private Point _dragSpt;

        private System.ComponentModel.IContainer components;

        public AutoHideWindowTabButton(AutoHideWindowTabPage page)
            : this(page, "") { }
        
        /// <summary>
        /// Sets the control styles, builds the shared string formats on first use and creates the
        /// default pens and brushes before InitializeComponent runs.
        /// </summary>
        public AutoHideWindowTabButton(AutoHideWindowTabPage page, string text) : base()
        {
            _page = page;
            this.SetStyle(ControlStyles.FixedHeight, true);
            this.SetStyle(ControlStyles.FixedWidth, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.UseTextForAccessibility, true);

            // Both formats are built together, so checking _sf alone covers _sfV.
            if (_sf == null)
            {
                // Cloning keeps these changes off the shared GenericTypographic instance.
                _sf = StringFormat.GenericTypographic.Clone() as StringFormat;
                _sf.Alignment = StringAlignment.Near;
                _sf.LineAlignment = StringAlignment.Center;
                // Ellipsis trimming with NoWrap keeps a clipped tab to one line ending in an
                // ellipsis.
                _sf.Trimming = StringTrimming.EllipsisCharacter;
                _sf.FormatFlags |= StringFormatFlags.NoWrap;
                _sfV = _sf.Clone() as StringFormat;
                // DirectionVertical rotates the text, so the alignments are swapped to keep it
                // centered across the tab and starting at the near end.
                _sfV.FormatFlags |= StringFormatFlags.DirectionVertical;
                _sfV.Alignment = StringAlignment.Center;
                _sfV.LineAlignment = StringAlignment.Near;
            }
            // OnMouseMove also checks AllowDrop before it starts a drag.
            this.AllowDrop = true;
            _alignment = AutoHideWindowDirection.Top;
            // At this point no pane is attached, so CalcSize runs with no maximum width and sets
            // no tooltip.
            this.Text = text;

            // Goes through the ForeColor override, which also creates _brushText and
            // _brushInActive.
            ForeColor = Color.FromKnownColor(KnownColor.ControlText);
            _penBorder = new Pen(Color.FromKnownColor(KnownColor.ControlDark));
            _penActive = new Pen(Color.FromKnownColor(KnownColor.HotTrack));
            // Translucent fill (alpha 48) over the active color, painted over selected or dragged
            // tabs.
            _brushActive = new SolidBrush(Color.FromArgb(48, _penActive.Color));

            _penBorder.LineJoin = LineJoin.Round;
            _penActive.LineJoin = LineJoin.Round;

            // Matches the DefaultValue declared on Padding2.
            _padding = new Padding(3, 2, 3, 2);
            // The ToolTipText setter turns null into an empty string, so later code reads Length
            // without a null check.
            ToolTipText = "";

            this.InitializeComponent();

        }


        /// <summary>
        /// Disposes the pens, text and inactive brushes and the cached icon bitmap. It drops
        /// references to the pane, page, image and icon without disposing them, then ends any drag
        /// through ClearDragState.
        /// </summary>
        private void DisposeItems()
        {
            if (_brushText != null)
            {
                _brushText.Dispose();
            }
            _brushText = null;
            if (_penBorder != null)
            {
                _penBorder.Dispose();
            }
            _penBorder = null;
            if (_penActive != null)
            {
                _penActive.Dispose();
            }
            _penActive = null;
            if (_brushInActive != null)
            {
                _brushInActive.Dispose();
            }
            _brushInActive = null;
            if (_brushActive != null)
            {
                _brushActive.Dispose();
            }
            _brushActive = null;

            _tabPane = null;
            _page = null;
            _image = null;
            _icon = null;
            if (_iconImage != null)
            {
                _iconImage.Dispose();
                _iconImage = null;
            }

            // TabPane is already null here, so ClearDragState cannot reach the pane's bay and only
            // hides helpers it still holds directly.
            this.ClearDragState();
        }


        /// <summary>
        /// Top and Bottom lay the tab out horizontally and every other value vertically. Unless
        /// suspended, the size is recomputed with a repaint because the axes may have swapped.
        /// </summary>
        public AutoHideWindowDirection Alignment
        {
            set
            {
                _alignment = value;
                if (value == AutoHideWindowDirection.Bottom
                    || value == AutoHideWindowDirection.Top)
                {
                    _isVer = false;
                }
                else
                {
                    _isVer = true;
                }

                if (!_suspend)
                {
                    CalcSize(base.Text, base.Font, true);
                }
            }
            get
            {
                return _alignment;
            }
        }

        /// <summary>
        /// Changes the border pen in place. The hiding brush is dropped because its solid fallback
        /// is built from the border color.
        /// </summary>
        [DefaultValue(typeof(Color), "ControlDark")]
        public Color LineColor
        {
            get
            {
                return _penBorder.Color;
            }
            set
            {

                _penBorder.Color = value;
                this.ClearBrushHiding();
                // In design mode the tab repaints even while suspended.
                if (!_suspend || this.DesignMode)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Built on first use. With a pane it is a gradient across ClientRectangle from
        /// ButtonColor1 to ButtonColor2, vertical for Top and Bottom and horizontal for Left and
        /// Right. Without a pane it is a solid brush from MargeColor of BackColor, the border color
        /// and 0.5.
        /// </summary>
        private Brush BrushHiding
        {
            get
            {
                if (_brushHiding == null)
                {
                    if (this.TabPane != null)
                    {
                        LinearGradientMode mode = LinearGradientMode.Vertical;
                        if (_alignment == AutoHideWindowDirection.Left || _alignment == AutoHideWindowDirection.Right)
                        {
                            mode = LinearGradientMode.Horizontal;
                        }

                        LinearGradientBrush brushh=
                            new LinearGradientBrush(this.ClientRectangle, TabPane.ButtonColor1, TabPane.ButtonColor2, mode);
                        _brushHiding = brushh;
                    }
                    else
                    {
                        _brushHiding = new SolidBrush(AutoHideWindowDummyForm.MargeColor(BackColor, _penBorder.Color, 0.5));
                    }
                }
                return _brushHiding;
            }
        }

        /// <summary>
        /// Disposes and forgets the hiding brush so the next paint rebuilds it for the current size
        /// and colors.
        /// </summary>
        internal void ClearBrushHiding()
        {
            if (_brushHiding != null)
            {
                _brushHiding.Dispose();
                _brushHiding = null;
            }
        }

        /// <summary>
        /// Rebuilds the translucent fill brush from the new color with alpha 48. Because &amp;&amp;
        /// binds tighter than ||, the tab repaints when it is unsuspended and selected, or in
        /// design mode.
        /// </summary>
        [DefaultValue(typeof(Color), "HotTrack")]
        public Color ActiveColor
        {
            get
            {
                return _penActive.Color;
            }
            set
            {
                _penActive.Color = value;

                if (_brushActive != null)
                {
                    _brushActive.Dispose();
                    _brushActive = null;
                }
                _brushActive = new SolidBrush(Color.FromArgb(48, value));

                if (!_suspend && _isSelected || this.DesignMode)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The setter does not repaint; callers must Invalidate to show the change.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        internal bool IsEndTab
        {
            get { return _lstate; }
            set { _lstate = value; }
        }

        /// <summary>
        /// A 24bpp bitmap gets the color of its top-left pixel made transparent, which changes the
        /// bitmap the caller passed in. A failure while locking or reading leaves it opaque. Size
        /// is not recomputed here; ReCalcSize or another size-changing setter must run afterwards.
        /// </summary>
        public Image Image
        {
            set
            {
                bool eq = object.Equals(_image, value) ||
                    (_image == null || value == null);

                _image = value;

                if (_image is Bitmap)
                {
                    Bitmap bmp = _image as Bitmap;
                    if (bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                    {
                        try
                        {
                            Color clrMakeTransparent = GetFirstColor(bmp);
                            bmp.MakeTransparent(clrMakeTransparent);
                        }
                        catch (Exception) { }
                    }
                }

                if (eq)
                {
                    Invalidate();
                }
            }
            // An icon takes priority over an image; its bitmap form is made once and cached in
            // _iconImage.
            get
            {
                if (_icon != null)
                {
                    if (_iconImage == null)
                    {
                        _iconImage = _icon.ToBitmap();
                    }
                    return _iconImage;
                }
                return _image;
            }
        }

        /// <summary>
        /// Drops the cached bitmap so the Image getter rebuilds it from the new icon.
        /// </summary>
        public Icon Icon
        {
            set
            {
                bool eq = object.Equals(_icon, value) ||
                    (_icon == null || value == null);

                _icon = value;

                if (_iconImage != null)
                {
                    _iconImage.Dispose();
                    _iconImage = null;
                }

                if (eq)
                {
                    Invalidate();
                }
            }
            get
            {
                return _icon;
            }
        }
        /// <summary>
        /// Locks the whole bitmap and reads the first three bytes at Scan0. In the 24bpp layout
        /// these are blue, green and red of the top-left pixel. The result is only meaningful for
        /// that format, which the Image setter checks before calling.
        /// </summary>
        unsafe private Color GetFirstColor(Bitmap src)
        {
            BitmapData srcBmpData = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadWrite, src.PixelFormat);

            Color clrMakeTransparent;
            byte* srcPtr = (byte*)srcBmpData.Scan0.ToPointer();
            {
                Int32 r = *(byte*)(srcPtr + 2);
                Int32 g = *(byte*)(srcPtr + 1);
                Int32 b = *(byte*)(srcPtr);

                clrMakeTransparent = Color.FromArgb(r, g, b);
            }
            src.UnlockBits(srcBmpData);
            return clrMakeTransparent;
        }

        /// <summary>
        /// Size is always recomputed. It repaints only when the style actually changed while the
        /// tab is visible.
        /// </summary>
        public ToolStripItemDisplayStyle DisplayStyle
        {
            set
            {
                if (value != _displaystyle && this.Visible)
                {
                    _displaystyle = value;

                    CalcSize(this.Text, this.Font, true);
                }
                else
                {
                    _displaystyle = value;
                    CalcSize(this.Text, this.Font, false);
                }
            }
            get
            {
                return _displaystyle;
            }
        }

        /// <summary>
        /// Image size plus twice the horizontal padding. With padding 3,2,3,2 (Horizontal 6) that
        /// is 12 with no image, or 28 for a 16 px image. _imageSize comes from the last CalcSize,
        /// so it lags behind a newly set image.
        /// </summary>
        internal int MinimumWidth
        {
            get
            {
                if (_image != null || _icon != null)
                {
                    return _imageSize + _padding.Horizontal * 2;
                }
                return _padding.Horizontal * 2;
            }
        }

        /// <summary>
        /// Sets the length along the bar (width for Top and Bottom, height for Left and Right)
        /// without touching _fullSize, so ResetSize can restore it. When the new length is positive
        /// and shorter than the current one, the tooltip shows the full text, plus ToolTipText if
        /// any. For example, Width 80 shrunk to 50 shows Text. Otherwise only ToolTipText, or no
        /// tooltip, is shown.
        /// </summary>
        internal void SetTempSize(int width)
        {
            if (_alignment == AutoHideWindowDirection.Top
                || _alignment == AutoHideWindowDirection.Bottom)
            {
                if (this.TabPane != null && this.TabPane.UseToolTip)
                {
                    // Compared against the current Width before it is overwritten below.
                    if (width > 0 && this.Width > width)
                    {
                        if (ToolTipText.Length > 0)
                        {
                            this.TabPane.ToolTip.SetToolTip(this, Text + Environment.NewLine + ToolTipText);
                        }
                        else
                        {
                            this.TabPane.ToolTip.SetToolTip(this, Text);
                        }
                    }
                    else if (ToolTipText.Length > 0)
                    {
                        this.TabPane.ToolTip.SetToolTip(this, ToolTipText);
                    }
                    else
                    {
                        this.TabPane.ToolTip.SetToolTip(this, null);
                    }
                }
                // The gradient brush matches the old size, so it is dropped before resizing.
                this.ClearBrushHiding();
                this.Width = width;
            }
            else
            {
                if (this.TabPane != null && this.TabPane.UseToolTip)
                {
                    if (width > 0 && this.Height > width)
                    {
                        if (ToolTipText.Length > 0)
                        {
                            this.TabPane.ToolTip.SetToolTip(this, Text + Environment.NewLine + ToolTipText);
                        }
                        else
                        {
                            this.TabPane.ToolTip.SetToolTip(this, Text);
                        }
                    }
                    else if (ToolTipText.Length > 0)
                    {
                        this.TabPane.ToolTip.SetToolTip(this, ToolTipText);
                    }
                    else
                    {
                        this.TabPane.ToolTip.SetToolTip(this, null);
                    }
                }
                this.ClearBrushHiding();

                this.Height = width;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Restores the size from the last CalcSize when it differs. The tooltip goes back to
        /// ToolTipText alone only when the text fits; a clipped tab keeps its full-text tooltip.
        /// </summary>
        internal void ResetSize()
        {
            if (!this.Size.Equals(_fullSize))
            {
                if (this.TabPane != null && !_textIsOver)
                {
                    if (ToolTipText.Length > 0)
                    {
                        this.TabPane.ToolTip.SetToolTip(this, ToolTipText);
                    }
                    else
                    {
                        this.TabPane.ToolTip.SetToolTip(this, null);
                    }
                }

                base.Size = _fullSize;
                this.ClearBrushHiding();
                this.Invalidate();
            }
        }

        public string ToolTipText
        {
            get
            {
                return _toolTipText;
            }
            set
            {
                if (value == null)
                {
                    _toolTipText = "";
                }
                else
                {
                    _toolTipText = value;
                }
            }
        }

        /// <summary>
        /// Set only in OnParentChanged, as the parent cast to AutoHideWindowPane; null when the tab
        /// has no pane parent.
        /// </summary>
        private AutoHideWindowPane TabPane
        {
            get
            {
                return _tabPane;
            }
        }


        /// <summary>
        /// The new value is measured before base.Text is updated, which is why CalcSize takes the
        /// text as a parameter. A null value skips measuring but is still stored.
        /// </summary>
        public override string Text
        {
            set
            {
                if (value != null && !_suspend)
                {
                    CalcSize(value, this.Font, false);
                }
                base.Text = value;
            }
            get
            {
                return base.Text;
            }
        }

        /// <summary>
        /// Same as the Text setter but reports whether the size changed, so the caller knows
        /// whether the tabs need laying out again. For example, a longer title that widens the tab
        /// returns true.
        /// </summary>
        internal bool SetText(string value)
        {
            Size bfs = this.Size;
            if (value != null && !_suspend)
            {
                CalcSize(value, this.Font, false);
            }
            base.Text = value;
            if (bfs.Equals(this.Size))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Measures with the incoming font before storing it, for the same reason as the Text
        /// setter.
        /// </summary>
        public override Font Font
        {
            set
            {
                if (value != null && !_suspend)
                {
                    CalcSize(this.Text, value, false);
                }
                base.Font = value;
            }
            get
            {
                return base.Font;
            }
        }

        /// <summary>
        /// Rebuilds the text brush and the inactive brush, which mixes the fore and back colors
        /// with a factor of 0.375.
        /// </summary>
        public override Color ForeColor
        {
            set
            {
                base.ForeColor = value;
                _brushText = new SolidBrush(value);

                if (_brushInActive != null) _brushInActive.Dispose();
                _brushInActive = new SolidBrush(AutoHideWindowDummyForm.MargeColor(value, BackColor,0.375));

                if (!_suspend)
                {
                    Invalidate();
                }
            }
            get
            {
                return base.ForeColor;
            }
        }

        /// <summary>
        /// The inactive brush and hiding brush both depend on BackColor, so both are rebuilt or
        /// dropped. Only unselected tabs repaint here.
        /// </summary>
        public override Color BackColor
        {
            set
            {
                base.BackColor = value;
                if (_brushInActive != null) _brushInActive.Dispose();
                _brushInActive = new SolidBrush(AutoHideWindowDummyForm.MargeColor(ForeColor, value, 0.375));

                this.ClearBrushHiding();

                if (!_suspend && !IsSelected)
                {
                    Invalidate();
                }
            }
            get
            {
                return base.BackColor;
            }
        }

        //sample "3,2,3,2"
        [DefaultValue(typeof(Padding), "3,2,3,2")]
        public Padding Padding2
        {
            // Padding around the text and image, used by CalcSize and by the text rectangle in
            // OnPaint; changing it resizes the tab unless suspended.
            set
            {
                _padding = value;
                if (!_suspend)
                {
                    CalcSize(this.Text, this.Font, true);
                }
            }
            get
            {
                return _padding;
            }
        }

        /// <summary>
        /// The setter does nothing, so setting Size through this type has no effect. Because the
        /// member uses new rather than override, code holding a plain Control reference still
        /// reaches the base setter.
        /// </summary>
        public new Size Size
        {
            set { }
            get
            {
                return base.Size;
            }
        }

        /// <summary>
        /// Recomputes size from the current text and font without a repaint.
        /// </summary>
        internal void ReCalcSize()
        {
            CalcSize(this.Text, this.Font, false);
        }

        /// <summary>
        /// Measures the text unclipped and adds 2 to each axis. For a horizontal tab the width is
        /// ceil(text width) + Horizontal + dw2 and the height is ceil(text height) + Vertical + dw2
        /// + 2; a vertical tab uses Vertical for thickness and Horizontal for length. Example: a
        /// text of 40x13 becomes 42x15, and with padding 3,2,3,2 the tab is 42+6+2 = 50 wide and
        /// 15+4+2+2 = 23 high. A limit of 45 clips the width to 45 and puts the text in the
        /// tooltip.
        /// </summary>
        private void CalcSize(string text, Font ft, bool invalidate)
        {
            // The limit applies only when the pane exists, uses tooltips and has a positive
            // TabTitleMaxWidth, so the clip branches below always have a pane.
            int maxWidth = 0;
            if (this.TabPane != null
                && this.TabPane.UseToolTip && this.TabPane.TabTitleMaxWidth > 0)
            {
                maxWidth = this.TabPane.TabTitleMaxWidth;
            }

            Graphics g = CreateGraphics();
            StringFormat f = _isVer ? _sfV : _sf;

            // int.MaxValue as the layout width keeps the measurement from being clipped or
            // trimmed.
            SizeF sz = g.MeasureString(text, ft, int.MaxValue, f);
            sz.Width += 2.0f;
            sz.Height += 2.0f;

            Size size;
            if (_isVer)
            {
                size = new Size(
                    (int)Math.Ceiling(sz.Width) + _padding.Vertical + dw2 + 2,
                    (int)Math.Ceiling(sz.Height) + _padding.Horizontal + dw2);

                // For vertical tabs the length along the bar is the height, so the limit applies
                // to Height.
                if (maxWidth > 0 && size.Height > maxWidth)
                {
                    this._textIsOver = true;
                    size.Height = maxWidth;
                    _mySizeWidth = maxWidth;
                    if (ToolTipText.Length > 0)
                    {
                        this.TabPane.ToolTip.SetToolTip(this, Text + Environment.NewLine + ToolTipText);
                    }
                    else
                    {
                        this.TabPane.ToolTip.SetToolTip(this, Text);
                    }
                }
                else
                {
                    // _mySizeWidth records the length along the bar before any image space is
                    // added.
                    _mySizeWidth = size.Height;
                    if (this.TabPane != null)
                    {
                        if (this.TabPane.UseToolTip && ToolTipText.Length > 0)
                        {
                            this.TabPane.ToolTip.SetToolTip(this, ToolTipText);
                        }
                        else
                        {
                            this.TabPane.ToolTip.SetToolTip(this, null);
                        }
                    }
                    this._textIsOver = false;

                }
            }
            else
            {
                size = new Size(
                    (int)Math.Ceiling(sz.Width) + _padding.Horizontal + dw2,
                    (int)Math.Ceiling(sz.Height) + _padding.Vertical + dw2 + 2);


                if (maxWidth > 0 && size.Width > maxWidth)
                {
                    this._textIsOver = true;
                    size.Width = maxWidth;
                    _mySizeWidth = maxWidth;
                    if (ToolTipText.Length > 0)
                    {
                        this.TabPane.ToolTip.SetToolTip(this, Text + Environment.NewLine + ToolTipText);
                    }
                    else
                    {
                        this.TabPane.ToolTip.SetToolTip(this, Text);
                    }
                }
                else
                {
                    _mySizeWidth = size.Width;
                    if (this.TabPane != null)
                    {
                        if (this.TabPane.UseToolTip && ToolTipText.Length > 0)
                        {
                            this.TabPane.ToolTip.SetToolTip(this, ToolTipText);
                        }
                        else
                        {
                            this.TabPane.ToolTip.SetToolTip(this, null);
                        }
                    }
                    this._textIsOver = false;
                }
            }

            // Every tab is at least 10 pixels long. Image space is added along the bar:
            // ImageAndText adds dw2 + _imageSize, while Image-only uses padding, two gaps and the
            // image alone.
            if (_isVer)
            {
                if (_image == null && _icon == null)
                {
                    size.Height = Math.Max(10, size.Height);
                }
                else
                {
                    int ximage = 0;
                    if (_icon != null)
                    {
                        ximage = Math.Max(_icon.Width, _icon.Height);
                    }
                    else
                    {
                        ximage = Math.Max(_image.Width, _image.Height);
                    }
                    // Keeps the image square no thicker than the text line. Example: for a
                    // horizontal tab with sz.Height 15 and a 16 px icon, _imageSize = min(17, 16)
                    // = 16, so ImageAndText adds 18 to the width and Image-only gives 6+2+2+16 =
                    // 26.
                    _imageSize = Math.Min((int)Math.Ceiling(sz.Width + dw2), ximage);
                    switch (_displaystyle)
                    {
                        case ToolStripItemDisplayStyle.ImageAndText:
                            size.Height = Math.Max(10, size.Height + dw2 + _imageSize);
                            break;
                        case ToolStripItemDisplayStyle.Image:
                            size.Height = Math.Max(10, _padding.Horizontal + dw2 + dw2 + _imageSize);
                            break;
                        default:
                            size.Height = Math.Max(10, size.Height);
                            break;
                    }
                }
            }
            else
            {
                if (_image == null && _icon == null)
                {
                    size.Width = Math.Max(10, size.Width);
                }
                else
                {
                    int ximage = 0;
                    if (_icon != null)
                    {
                        ximage = Math.Max(_icon.Width, _icon.Height);
                    }
                    else
                    {
                        ximage = Math.Max(_image.Width, _image.Height);
                    }
                    _imageSize = Math.Min((int)Math.Ceiling(sz.Height + dw2), ximage);
                    switch (_displaystyle)
                    {
                        case ToolStripItemDisplayStyle.ImageAndText:
                            size.Width = Math.Max(10, size.Width + dw2 + _imageSize);
                            break;
                        case ToolStripItemDisplayStyle.Image:
                            size.Width = Math.Max(10, _padding.Horizontal + dw2 + dw2 + _imageSize);
                            break;
                        default:
                            size.Width = Math.Max(10, size.Width);
                            break;
                    }
                }
            }

            // _fullSize is updated on every call, while base.Size, the brush reset and the
            // optional repaint happen only when the size really changed.
            bool eq = size.Equals(base.Size);
            _fullSize = size;

            if (!eq)
            {
                this.ClearBrushHiding();
                base.Size = size;
                if (invalidate)
                    Invalidate();
            }
        }

        /// <summary>
        /// Height CalcSize gives a one-line horizontal tab: ceil(h) + Vertical + 6 equals ceil(h +
        /// 2) + Vertical + 4. Example: h = 13.2 with padding 3,2,3,2 gives 14 + 4 + 6 = 24. It uses
        /// _sf, so it depends on a button having been constructed.
        /// </summary>
        internal static int GetBaseTitleHeight(Font ft, Padding _padding, Graphics g)
        {
            return
                (int)Math.Ceiling(g.MeasureString("#", ft, int.MaxValue, _sf).Height) + _padding.Vertical + dw2 + 2 + 2;
        }

        /// <summary>
        /// Two looks are drawn. While the pane is hidden (HideStatus not None) each tab is a plain
        /// rectangle, optionally filled with the gradient. While docked it is a five-point outline
        /// with cut corners, open toward the content. The text rectangle is the client area less
        /// the padding, with axes swapped for vertical tabs.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            if (!_nouseBaseOnPaint)
            {
                base.OnPaint(e);
            }
            Graphics g = e.Graphics;
            StringFormat f = (_isVer) ? _sfV : _sf;
            RectangleF rf;
            int w = Width;
            int h = Height;

            Brush brushUse = null;


            int wd = Width - 1;
            int h2 = Height - 1;
            if (this.TabPane != null && this.TabPane.HideStatus != AutoHideWindowHideStatus.None)
            {
                switch (_alignment)
                {
                    case AutoHideWindowDirection.Top:
                        rf = new RectangleF(_padding.Left, _padding.Top, w - _padding.Horizontal, h - _padding.Vertical);
                        break;
                    case AutoHideWindowDirection.Left:
                        rf = new RectangleF(_padding.Top, _padding.Left, w - _padding.Vertical, h - _padding.Horizontal);
                        break;
                    case AutoHideWindowDirection.Bottom:
                        rf = new RectangleF(_padding.Left, _padding.Top, w - _padding.Horizontal, h - _padding.Vertical);
                        break;
                    default:
                        rf = new RectangleF(_padding.Top, _padding.Left, w - _padding.Vertical, h - _padding.Horizontal);
                        break;
                }

                // Paints a selected or preview tab with a 2-pixel inset border in the active color
                // plus the translucent fill; an unselected tab gets a 1-pixel border and the
                // inactive text brush.
                Rectangle rect = this.ClientRectangle;
                if (TabPane.UseGradientBar)
                {
                    g.FillRectangle(this.BrushHiding, rect);
                }
                if (_isSelected || _nouseBaseOnPaint)
                {
                    
                    // The pen is shared across paints, so its alignment and width are restored
                    // after use.
                    PenAlignment old = _penActive.Alignment;
                    _penActive.Alignment = PenAlignment.Inset;
                    _penActive.Width = 2;
                    g.DrawRectangle(_penActive, rect);
                    _penActive.Width = 1;
                    _penActive.Alignment = old;
                    g.FillRectangle(_brushActive, rect);

                    // When the pane asks for its own second foreground, its brushes replace the
                    // tab's own.
                    if (this.TabPane.ForeColor2Need)
                    {
                        brushUse = this.TabPane.ForeColor2Brush;
                    }
                    else
                    {
                        brushUse = _brushText;
                    }
                }
                else
                {
                    // DrawRectangle covers width+1 by height+1 pixels, so the rectangle shrinks by
                    // one to keep the right and bottom border lines inside the control.
                    rect.Width--;
                    rect.Height--;
                    g.DrawRectangle(_penBorder, rect);

                    if (this.TabPane.ForeColor2Need)
                    {
                        brushUse = this.TabPane.ForeColor2BrushInActive;
                    }
                    else
                    {
                        brushUse = _brushInActive;
                    }
                }
            }
            else
            {
                // apt adds a sixth point that closes the shape for fills; aptDraw leaves out the
                // far side. Neighboring tabs therefore share one edge, and only the end tab draws
                // its far side.
                Point[] apt = new Point[6];
                Point[] aptDraw = new Point[5];


                if (!_isVer)
                {
                    switch (_alignment)
                    {
                        case AutoHideWindowDirection.Top:
                            // The text is nudged 2 pixels toward the open side, away from the cut
                            // corners.
                            rf = new RectangleF(_padding.Left, _padding.Top + 2, w - _padding.Horizontal, h - _padding.Vertical);

                            apt[0] = aptDraw[0] = new Point(0, h2);
                            apt[1] = aptDraw[1] = new Point(0, 4);
                            apt[2] = aptDraw[2] = new Point(2, 2);
                            apt[3] = aptDraw[3] = new Point(wd - 2, 2);
                            apt[4] = aptDraw[4] = new Point(wd, 4);
                            apt[5] = new Point(wd, h2);
                            break;
                        default:
                            rf = new RectangleF(_padding.Left, _padding.Top - 2, w - _padding.Horizontal, h - _padding.Vertical);

                            apt[0] = aptDraw[0] = new Point(0, 0);
                            apt[1] = aptDraw[1] = new Point(0, h2 - 2 - 2);
                            apt[2] = aptDraw[2] = new Point(2, h2 - 2);
                            apt[3] = aptDraw[3] = new Point(wd - 2, h2 - 2);
                            apt[4] = aptDraw[4] = new Point(wd, h2 - 2 - 2);
                            apt[5] = new Point(wd, 0);
                            break;
                    }
                }
                else
                {
                    if (_alignment == AutoHideWindowDirection.Left)
                    {
                        rf = new RectangleF(_padding.Top + 2, _padding.Left, w - _padding.Vertical, h - _padding.Horizontal);

                        apt[0] = aptDraw[0] = new Point(wd, 0); ;
                        apt[1] = aptDraw[1] = new Point(4, 0);
                        apt[2] = aptDraw[2] = new Point(2, 2);
                        apt[3] = aptDraw[3] = new Point(2, h2 - 2);
                        apt[4] = aptDraw[4] = new Point(4, h2);
                        apt[5] = new Point(wd, h2);
                    }
                    else
                    {
                        rf = new RectangleF(_padding.Top - 2, _padding.Left, w - _padding.Vertical, h - _padding.Horizontal);

                        apt[0] = aptDraw[0] = new Point(0, 0);
                        apt[1] = aptDraw[1] = new Point(wd - 2 - 2, 0);
                        apt[2] = aptDraw[2] = new Point(wd - 2, 2);
                        apt[3] = aptDraw[3] = new Point(wd - 2, h2 - 2);
                        apt[4] = aptDraw[4] = new Point(wd - 2 - 2, h2);
                        apt[5] = new Point(0, h2);
                    }
                }

                // The selected look is a 2-pixel line in the active color at alpha 96 across the
                // ends of the cut corners, a fill of those four points at alpha 160, then the
                // outline at full color. The pen's color, width and line join are put back
                // afterwards.
                if (_isSelected || _nouseBaseOnPaint)
                {
                    Point[] ptSelected = new Point[4];
                    ptSelected[0] = aptDraw[1];
                    ptSelected[1] = aptDraw[2];
                    ptSelected[2] = aptDraw[3];
                    ptSelected[3] = aptDraw[4];

                    Color oldColor = _penActive.Color;
                    PixelOffsetMode oldPixelOffsetMode = g.PixelOffsetMode;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    _penActive.Width = 2;
                    _penActive.Color = Color.FromArgb(AutoHideWindowTabButton.OpacityInActive, oldColor);
                    g.DrawLine(_penActive, ptSelected[0], ptSelected[3]);
                    _penActive.Width = 1;
                    g.PixelOffsetMode = oldPixelOffsetMode;

                    _penActive.Color = Color.FromArgb(160, oldColor);
                    g.FillPolygon(_penActive.Brush, ptSelected);

                    _penActive.Color = oldColor;
                    LineJoin lj = _penActive.LineJoin;
                    _penActive.LineJoin = LineJoin.Round;
                    g.DrawLines(_penActive, aptDraw);
                    _penActive.LineJoin = lj;

                    // Only the end tab closes its outline on the far side.
                    if (_lstate)
                    {
                        g.DrawLine(_penActive, aptDraw[4], apt[5]);
                    }
                    brushUse = _brushText;
                }
                else
                {
                    LineJoin lj = _penBorder.LineJoin;
                    _penBorder.LineJoin = LineJoin.Round;
                    g.DrawLines(_penBorder, aptDraw);
                    _penBorder.LineJoin = lj;

                    if (_lstate)
                    {
                        g.DrawLine(_penBorder, aptDraw[4], apt[5]);
                    }
                    // An unselected tab being dragged is filled with the translucent active brush
                    // so it stands out during the drag.
                    if (_dragState == DragState.InnerMoving)
                    {
                        g.FillPolygon(_brushActive, apt);
                    }
                    brushUse = _brushInActive;
                }
            }

            if (_image == null && _icon == null)
            {
                g.DrawString(base.Text, this.Font, brushUse, rf, f);
            }
            else
            {
                int dx;
                int dy;
                int fm;
                int fr;
                switch (_displaystyle)
                {
                    case ToolStripItemDisplayStyle.ImageAndText:

                        // The image is centered across the vertical tab at its start, and the text
                        // rectangle moves past it by the image size plus dw2.
                        if (_isVer)
                        {
                            dx = (int)(rf.Width - _imageSize) / 2;
                            g.CompositingMode = CompositingMode.SourceOver;
                            if (_icon != null)
                            {
                                g.DrawIcon(_icon, new Rectangle((int)rf.X + dx, (int)rf.Y, _imageSize, _imageSize));
                            }
                            else
                            {
                                g.DrawImage(_image, (int)rf.X + dx, (int)rf.Y, _imageSize, _imageSize);
                            }
                            rf.Y += _imageSize + dw2;
                            rf.Height -= _imageSize - dw2;
                            g.DrawString(base.Text, this.Font, brushUse, rf, f);

                        }
                        else
                        {
                            // The image is centered vertically at the left, and the text rectangle
                            // starts after it plus dw2.
                            dy = (int)(rf.Height - _imageSize) / 2;
                            if (_icon != null)
                            {
                                g.DrawIcon(_icon, new Rectangle((int)rf.X, (int)rf.Y + dy, _imageSize, _imageSize));
                            }
                            else
                            {
                                g.DrawImage(_image, (int)rf.X, (int)rf.Y + dy, _imageSize, _imageSize);
                            }

                            rf.X += _imageSize + dw2;
                            rf.Width -= _imageSize - dw2;

                            g.DrawString(base.Text, this.Font, brushUse, rf, f);
                        }
                        break;
                    // Image-only tabs draw just the image; no text is drawn.
                    case ToolStripItemDisplayStyle.Image:
                        fm = (_isVer) ? 0 : (int)(rf.Height - _imageSize) / 2;
                        fr = (_isVer) ? (int)(rf.Width - _imageSize) / 2 : 0;
                        g.CompositingMode = CompositingMode.SourceOver;
                        if (_icon != null)
                        {
                            g.DrawIcon(_icon, new Rectangle((int)rf.X + fm, (int)rf.Y + fr, _imageSize, _imageSize));
                        }
                        else
                        {
                            g.DrawImage(_image, (int)rf.X + fm, (int)rf.Y + fr, _imageSize, _imageSize);
                        }
                        break;
                    // Text and None styles draw only the text, even when an image is set.
                    default:
                        g.DrawString(base.Text, this.Font, brushUse, rf, f);
                        break;
                }
            }
        }

        /// <summary>
        /// Lets other controls pass a drop straight into this tab's drop handling.
        /// </summary>
        internal void DoOnDragDrop(DragEventArgs drgevent)
        {
            this.OnDragDrop(drgevent);
        }

        /// <summary>
        /// A drop on the tab goes to the parent pane's DoDockDropData with this tab's page, the
        /// event arguments, true and Top.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (this.Parent is AutoHideWindowPane)
            {
                AutoHideWindowPane parentPanes = (Parent as AutoHideWindowPane);
                parentPanes.DoDockDropData(this._page, drgevent, true, AutoHideWindowDirection.Top);
            }
            base.OnDragDrop(drgevent);
        }


        /// <summary>
        /// Hides the shared preview form without closing it.
        /// </summary>
        private void HideDummy()
        {
            if (AutoHideWindowTabButton._bdf != null)
            {
                AutoHideWindowTabButton._bdf.Visible = false;
            }
        }

        /// <summary>
        /// Passes drag entry on to the owning pane first.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (this.TabPane != null)
            {
                this.TabPane.DoDragEnter(drgevent);
            }

            base.OnDragEnter(drgevent);
        }


        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

        }

        /// <summary>
        /// Takes over the cursor, records the effect for the Drop branch of OnQueryContinueDrag and
        /// reapplies the tab-image cursor.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            gfbevent.UseDefaultCursors = false;
            this._ddEffects = gfbevent.Effect;

            this.CreateCursorCopy();
        }

        /// <summary>
        /// Escape cancels the drag and resets; an outside Cancel just resets; Continue updates
        /// helpers and the preview form; Drop performs the dock, merge or float.
        /// base.OnQueryContinueDrag runs after each branch.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            if (qcdevent.EscapePressed)
            {
                this.ClearDragState();

                qcdevent.Action = DragAction.Cancel;
                this.Invalidate();
            }
            else if (qcdevent.Action == DragAction.Cancel)
            {
                this.ClearDragState();

                this.Invalidate();
            }
            else if (qcdevent.Action == DragAction.Continue)
            {
                if (_bdf != null)
                {
                    Point pt = Cursor.Position;
                    if (pt.Equals(this._dragSptOffset))
                    {
                        base.OnQueryContinueDrag(qcdevent);
                        return;
                    }

                }
  
                // With a helper active, the form under the cursor is looked up within the helper's
                // bay. Over the bay, a hit helper button sizes _bdf to the target rectangle, with
                // ContainerFull for an untagged button and Division for a tagged one. With no hit,
                // targets the cursor has left are dropped and helpers hidden, and the type becomes
                // FloatOn. Over anything else the helper is cleared and the type is MergeInto for
                // a form's pane, otherwise FloatOn.
                Point pointScreen = Cursor.Position;
                Rectangle rectHelp;
                bool bIsHelpActive = false;
                AutoHideWindowDummyForm.TextType ttype = AutoHideWindowDummyForm.TextType.MergeInto;
                AutoHideWindowPane target = _helpTargetPane;
                Control c = null;
                if (this._helper != null)
                {
                    AutoHideWindowBay bay = _helpTargetBay;
                    if (bay == null && _helpTargetPane != null)
                    {
                        bay = _helpTargetPane.DockParentBay;
                    }
                    c = this.FindAllForms(bay);
                    if (c is AutoHideWindowBay)
                    {

                        Button btn = HitTestHelper(pointScreen);
                        if (btn != null)
                        {

                            rectHelp = GetHelperBounds(btn);
                            if (!Rectangle.Empty.Equals(rectHelp))
                            {
                                if (_bdf != null)
                                {
                                    AutoHideWindowDummyForm.TextType tt =
                                        btn.Tag == null ? AutoHideWindowDummyForm.TextType.ContainerFull
                                        : AutoHideWindowDummyForm.TextType.Division;

                                    _bdf.SetBoundsAndText(rectHelp, tt);
                                }
                                bIsHelpActive = true;
                            }
                        }
                        else
                        {
                            if (this._helpTargetPane != null)
                            {
                                Point pt = this._helpTargetPane.PointToClient(pointScreen);

                                Rectangle rect = this._helpTargetPane.ClientRectangle;
                                if (!rect.Contains(pt))
                                {
                                    this._helpTargetPane = null;
                                    this._helper = null;
                                    if (bay == null)
                                    {
                                        ttype = AutoHideWindowDummyForm.TextType.FloatOn;
                                    }
                                }
                            }
                            if (bay != null)
                            {
                                Point pt = bay.PointToClient(pointScreen);

                                Rectangle rect = bay.ClientRectangle;
                                if (!rect.Contains(pt))
                                {
                                    bay.DockRequestHideHelper();
                                    if (bay.Equals(this._helpTargetBay))
                                    {
                                        this._helpTargetBay = null;
                                        this._helper = null;
                                    }
                                    ttype = AutoHideWindowDummyForm.TextType.FloatOn;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (bay != null)
                        {
                            bay.DockRequestHideHelper();
                        }

                        this._helpTargetBay = null;
                        this._helpTargetPane = null;
                        this._helper = null;

                        if (c is AutoHideWindowForm)
                        {
                            target = (c as AutoHideWindowForm).Pane;
                        }
                        else
                        {
                            ttype = AutoHideWindowDummyForm.TextType.FloatOn;
                        }
                    }
                }
                else
                {
                    // With no helper active, a pane under the cursor inside the bay becomes the
                    // helper target and the bay shows its buttons, which the next tick hit-tests.
                    // A floating AutoHideWindowForm becomes a MergeInto target, and anything else
                    // means FloatOn.
                    c = FindAllForms();
                    if (c is AutoHideWindowBay)
                    {
                        AutoHideWindowBay bay = c as AutoHideWindowBay;
                        Point ptBay = bay.PointToClient(pointScreen);

                        AutoHideWindowPane pane = bay.GetPaneFromPoint(ptBay);
                        if (pane != null)
                        {

                            this.SetHelper(bay.HelperButtons, pane);

                            bay.DockRequestShowHelper(pane, true, pane.HideStatus == AutoHideWindowHideStatus.None);
                        }
                    }
                    else if (c is AutoHideWindowForm)
                    {
                        ttype = AutoHideWindowDummyForm.TextType.MergeInto;
                        target = (c as AutoHideWindowForm).Pane;

                    }
                    else
                    {
                        ttype = AutoHideWindowDummyForm.TextType.FloatOn;
                    }
                }

                // With no helper button hit, MergeInto turns into Cancel when the cursor is over
                // this tab's own pane. The MainRect test applies only while that pane is not
                // Hiding. It also turns into Cancel when another pane refuses the merge at that
                // point. The form is then placed at the cursor plus _dragSptOffset.
                if (!bIsHelpActive && _bdf != null)
                {
                    if (ttype == AutoHideWindowDummyForm.TextType.MergeInto)
                    {
                        if (target != null)
                        {
                            if (target.Equals(this.TabPane))
                            {

                                //we shouldn't use this.Bounds as its boundary is 
                                //enlarged when selected tab is cover the bar
                                //in the case tab is disapeared it's small.
                                if (this.TabPane.HideStatus != AutoHideWindowHideStatus.Hiding)
                                {
                                    Rectangle r = target.MainRect;
                                    if (r.Contains(target.PointToClient(pointScreen)))
                                    {
                                        ttype = AutoHideWindowDummyForm.TextType.Cancel;
                                    }
                                }
                            }
                            else
                            {
                                if (!target.CanMerge(target.PointToClient(pointScreen), false))
                                {
                                    ttype = AutoHideWindowDummyForm.TextType.Cancel;
                                }
                            }

                        }
                        else
                        {
                            if (this.TabPane.ClientRectangle.Contains(this.TabPane.PointToClient(pointScreen)))
                            {
                                ttype = AutoHideWindowDummyForm.TextType.Cancel;
                            }

                        }
                    }

                    _bdf.ShowTextType = ttype;
                    _bdf.Location = new Point(_dragSptOffset.X + pointScreen.X, _dragSptOffset.Y + pointScreen.Y);
                }
            }
            else if (qcdevent.Action == DragAction.Drop)
            {
                // With no accepted effect and no helper, the page is offered to a floating form
                // under the cursor; if none takes it, the drag state is reset here. On success
                // FindAllFormsAndDrop has already reset it.
                if (_ddEffects == DragDropEffects.None && _page != null && _helper == null)
                {
                    if (!this.FindAllFormsAndDrop())
                    {
                        this.ClearDragState();
                    }
                }
                else
                {
                    // A pane helper docks the page as a tab for an untagged button (true, Top) or
                    // beside the pane in the button's direction (false, direction). If no button
                    // is hit but the cursor is inside the pane, a Move drag event wrapping _page
                    // is built and docked with true and Left. A bay corner button moves the page
                    // into a new pane via GetNewTabPane and DockPaneToCorner.
                    AutoHideWindowPane paneIsHide = null;
                    if (_helpTargetPane != null)
                    {
                        Button btn = HitTestHelper(Cursor.Position);
                        if (btn != null)
                        {
                            if (_bdgDragEventArgs != null)
                            {
                                if (btn.Tag == null || !(btn.Tag is AutoHideWindowDirection))
                                {
                                    _helpTargetPane.DoDockDropData(_helpTargetPane, _bdgDragEventArgs, true, AutoHideWindowDirection.Top);
                                }
                                else
                                {
                                    _helpTargetPane.DoDockDropData(_helpTargetPane, _bdgDragEventArgs, false, (AutoHideWindowDirection)btn.Tag);
                                }

                            }
                        }
                        else
                        {
                            if (_helpTargetPane.AllowDrop)
                            {
                                Point pt = Cursor.Position;
                                Point dpt = _helpTargetPane.PointToClient(pt);

                                if(_helpTargetPane.ClientRectangle.Contains(dpt))
                                {

                                    DataObject obj = new DataObject(_page);
                                    DragEventArgs jdpArgs = new DragEventArgs(obj, 0
                                    ,Cursor.Position.X, Cursor.Position.Y,
                                    DragDropEffects.Move, DragDropEffects.Move);
                                    _helpTargetPane.DoDockDropData(_helpTargetPane, jdpArgs, true, AutoHideWindowDirection.Left);
                                }

                            }
                        }
                    }
                    else if (_helpTargetBay != null && _bdgDragEventArgs != null)
                    {
                        Button btn = HitTestHelper(Cursor.Position);

                        // button must be AutoHideWindowDireDumm, and the caller tab must be not null
                        if (btn != null && btn.Tag is AutoHideWindowDireDumm && this.TabPane != null)
                        {

                            AutoHideWindowPane tabPanePre = this.TabPane;
                            // The old pane is held with SuspendBeforeClosePane until
                            // ClearDragState has run. It is then released, and OnPageZero is
                            // called if the pane is hidden and now has no tabs.
                            tabPanePre.SuspendBeforeClosePane = true;
                            paneIsHide = tabPanePre;
                            AutoHideWindowPane tabPane = tabPanePre.GetNewTabPane(this._page, true);

                            _helpTargetBay.DockPaneToCorner(tabPane, btn);
                        }

                    }

                    this.ClearDragState();
                    if (paneIsHide != null)
                    {
                        paneIsHide.SuspendBeforeClosePane = false;
                        if (paneIsHide.HideStatus != AutoHideWindowHideStatus.None && paneIsHide.TabCount == 0)
                        {
                            paneIsHide.OnPageZero();
                        }
                    }
                }
            }
            base.OnQueryContinueDrag(qcdevent);
        }

        /// <summary>
        /// Walks the bay's forms from last to first, and the first one containing the cursor
        /// decides. An AutoHideWindowForm gets the page as a Move drop into its pane (true, Left)
        /// after the drag state is reset, returning true. Any other form containing the cursor
        /// returns false, as does an absent bay or no hit. TabPane must be set.
        /// </summary>
        private bool FindAllFormsAndDrop()
        {
            AutoHideWindowBay bay = TabPane.GetParentBay();
            if (bay != null)
            {
                Point pointScreen = Cursor.Position;
                for (int i = bay.Forms.ItemsAll.Count - 1; i >= 0; i--)
                {
                    Form f = bay.Forms.ItemsAll[i];
                    if ((f is AutoHideWindowForm))
                    {
                        if (f.Bounds.Contains(pointScreen))
                        {
                            this.ClearDragState();

                            DataObject obj = new DataObject(_page);
                            DragEventArgs jdpArgs = new DragEventArgs(obj, 0
                            , pointScreen.X, pointScreen.Y,
                            DragDropEffects.Move, DragDropEffects.Move);
                            (f as AutoHideWindowForm).Pane.DoDockDropData(_page, jdpArgs, true, AutoHideWindowDirection.Left);
                            return true;
                        }
                    }
                    else
                    {
                        if (f.Bounds.Contains(pointScreen))
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        private Control FindAllForms()
        {
            AutoHideWindowBay bay = TabPane.GetParentBay();
            return this.FindAllForms(bay);
        }


        /// <summary>
        /// Uses the same reverse walk. An AutoHideWindowForm containing the cursor is returned. At
        /// the first other form, the bay is returned if the cursor lies within the bay's client
        /// area; otherwise that form, if it contains the cursor, hides everything beneath it and
        /// null is returned. With no match, or no bay, the result is null.
        /// </summary>
        private Control FindAllForms(AutoHideWindowBay bay)
        {
            if (bay == null)
            {
                return null;
            }

            Point pointScreen = Cursor.Position;
            for (int i = bay.Forms.ItemsAll.Count - 1; i >= 0; i--)
            {
                Form f = bay.Forms.ItemsAll[i];
                if ((f is AutoHideWindowForm))
                {
                    if (f.Bounds.Contains(pointScreen))
                    {
                        return f;
                    }
                }
                else
                {
                    if (bay.ClientRectangle.Contains(bay.PointToClient(pointScreen)))
                    {
                        return bay;
                    }
                    else
                    {
                        if (f.Bounds.Contains(pointScreen))
                        {
                            return null;
                        }
                    }
                }
            }

            return null;
        }

        internal AutoHideWindowPane HelpPane
        {
            get { return _helpTargetPane; }
        }

        /// <summary>
        /// Targets a pane; any bay target is cleared so only one target is active.
        /// </summary>
        internal void SetHelper(List<Button> items, AutoHideWindowPane pane)
        {
            this._helper = items;
            this._helpTargetPane = pane;
            this._helpTargetBay = null;
        }

        /// <summary>
        /// Targets a bay; any pane target is cleared.
        /// </summary>
        internal void SetHelper(List<Button> items, AutoHideWindowBay bay)
        {
            this._helper = items;
            this._helpTargetBay = bay;
            this._helpTargetPane = null;
        }

        /// <summary>
        /// Screen rectangle to preview for a helper button. An untagged button covers the target
        /// pane's whole client area. A tagged button with a pane target gets GetInitPaneRect in the
        /// parent's client coordinates, converted through the parent. A bay target returns its own
        /// rectangle as is. An exception from the bay is shown in a message box and, like having no
        /// target, gives Rectangle.Empty, which the caller treats as nothing to show.
        /// </summary>
        private Rectangle GetHelperBounds(Button btn)
        {
            if (btn.Tag == null)
            {
                return _helpTargetPane.RectangleToScreen(_helpTargetPane.ClientRectangle);
            }
            else if (_helpTargetPane != null)
            {
                AutoHideWindowDirection dir = (AutoHideWindowDirection)btn.Tag;
                AutoHideWindowPane target = this.TabPane;
                Rectangle rect = _helpTargetPane.GetInitPaneRect(target, dir);


                return _helpTargetPane.Parent.RectangleToScreen(rect);

            }
            else if (_helpTargetBay != null)
            {
                try
                {
                    return _helpTargetBay.GetInitPaneRect(this.TabPane, btn);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.StackTrace);
                }
            }
            return Rectangle.Empty;
        }


        /// <summary>
        /// Returns the first visible helper button under the screen point and highlights it through
        /// the bay, either directly or through the target pane's parent bay. When the cursor moves
        /// to another button or off all buttons, the previous one gets its default color back.
        /// _lastHit always ends as the current hit or null.
        /// </summary>
        private Button HitTestHelper(Point screenPoint)
        {

            foreach (Button btn in this._helper)
            {
                if (btn.Visible)
                {
                    if (btn.ClientRectangle.Contains(btn.PointToClient(screenPoint)))
                    {
                        // could happen if mouse is moving crossing btns quickly
                        if (_lastHit != null && !btn.Equals(_lastHit))
                        {
                            if (_helpTargetBay != null)
                            {
                                _helpTargetBay.DoChangeButtonColorDef(_lastHit);
                            }
                            else if (_helpTargetPane != null)
                            {
                                if (_helpTargetPane.DockParentBay != null)
                                {
                                    _helpTargetPane.DockParentBay.DoChangeButtonColorDef(_lastHit);
                                }
                            }
                        }

                        if (_helpTargetBay != null)
                        {
                            _helpTargetBay.DoChangeButtonColor(btn);
                        }
                        else if (_helpTargetPane != null)
                        {
                            if (_helpTargetPane.DockParentBay != null)
                            {
                                _helpTargetPane.DockParentBay.DoChangeButtonColor(btn);
                            }
                        }

                        _lastHit = btn;
                        return btn;
                    }
                }
            }
            if(_lastHit != null)
            {
                if (_helpTargetBay != null)
                {
                    _helpTargetBay.DoChangeButtonColorDef(_lastHit);
                }
                else if (_helpTargetPane != null)
                {
                    if (_helpTargetPane.DockParentBay != null)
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
            _bdgDragEventArgs = null;
        }

        /// <summary>
        /// Keeps the args so a later drop on a helper button can reuse them.
        /// </summary>
        private void _bdf_DragEnter(object sender, DragEventArgs e)
        {
            _bdgDragEventArgs = e;
        }

        /// <summary>
        /// The cursor is built once per drag and reapplied on every feedback call.
        /// </summary>
        private void CreateCursorCopy()
        {
            if(_csrBmp == null || _cursor == null)
            {
                this.CreateCursor();
            }
            Cursor.Current = _cursor;
        }

        /// <summary>
        /// The bitmap is at least twice the arrow's extent past its hotspot and at least the tab's
        /// size. The tab is painted centered in the selected look, and the arrow is drawn near the
        /// center. Example with an arrow of 32x32 and hotspot (1,1) and a tab of 80x23: the bitmap
        /// is max(64, 80) by max(64, 23) = 80x64, and the tab is drawn at (0, 20).
        /// </summary>
        private void CreateCursor()
        {
            if (_csrBmp != null)
            {
                _csrBmp.Dispose();
                _csrBmp = null;
            }

            Cursor cCursor = Cursors.Arrow;
            Point ptHotSpot = cCursor.HotSpot;
            Size szCursor = cCursor.Size;
            int width = Math.Max((-ptHotSpot.X + 1 + szCursor.Width) * 2,this.Width);
            int height = Math.Max((-ptHotSpot.Y + 1 + szCursor.Height) * 2, this.Height);
            Rectangle rect = new Rectangle(0, 0, width, height);

                 _csrBmp = new Bitmap(width, height);

            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(_csrBmp))
            {
                g.Clear(Color.Transparent);

                // The flag stays set only for this one OnPaint call, so normal paints are
                // unaffected.
                this._nouseBaseOnPaint = true;
                int posX = (width - this.Width) / 2;
                int posY = (height - this.Height) / 2;
                g.TranslateTransform(posX, posY);
                this.OnPaint(new PaintEventArgs(g, rect));
                this._nouseBaseOnPaint = false;
                g.TranslateTransform(-posX, -posY);
                cCursor.Draw(g, new Rectangle(width / 2 - ptHotSpot.X, height / 2 - ptHotSpot.X, szCursor.Width, szCursor.Height));
            }

            // The bitmap becomes an icon handle and then a cursor, which stays in _cursor until
            // ClearDragState disposes it.
            using (Icon icCSR = Icon.FromHandle(_csrBmp.GetHicon()))
            {

                _cursor = new Cursor(icCSR.Handle);

                Cursor.Current = _cursor;
            }
        }

        /// <summary>
        /// Hides the bay helpers for whichever target was set and for this tab's own bay, clears
        /// all drag fields and restores the default cursor. It disposes the drag cursor and bitmap
        /// and closes the shared preview form. Each step checks for null, so it can be called when
        /// no drag is active.
        /// </summary>
        public void ClearDragState()
        {
            this._helper = null;
            this._lastHit = null;
            if (_helpTargetPane != null)
            {
                if (_helpTargetPane.DockParentBay != null)
                {
                    _helpTargetPane.DockParentBay.DockRequestHideHelper();
                }
            }
            else if (_helpTargetBay != null)
            {
                _helpTargetBay.DockRequestHideHelper();
            }

            if (this.TabPane != null)
            {
                AutoHideWindowBay bay = TabPane.GetParentBay();
                if (bay != null)
                {
                    bay.DockRequestHideHelper();
                }
            }
            _helpTargetPane = null;
            _helpTargetBay = null;
            _ddEffects = DragDropEffects.None;
            _bdgDragEventArgs = null;
            Cursor.Current = Cursors.Default;

            // Returning to None also stops the drag fill in OnPaint on the next repaint.
            this._dragState = DragState.None;

            if (_cursor != null)
            {
                _cursor.Dispose();
                _cursor = null;
            }
            if (_csrBmp != null)
            {
                _csrBmp.Dispose();
                _csrBmp = null;
            }

            if (AutoHideWindowTabButton._bdf != null)
            {
                AutoHideWindowTabButton._bdf.Close();
                AutoHideWindowTabButton._bdf = null;
            }
        }

        /// <summary>
        /// Only a left press on a tab that belongs to a pane arms a drag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                if (this.TabPane != null)
                {
                    _dragState = DragState.MouseDown;
                    _dragSpt = e.Location;
                }
            }
        }

        /// <summary>
        /// The drag starts once the pointer leaves the tab or moves more than 10 pixels, since the
        /// squared distance must exceed 100. Example: from (5,5) to (12,13) gives 49 + 64 = 113,
        /// which starts it. The tab repaints in the drag look, builds its cursor and hides its pane
        /// before the drag begins.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (_dragState == DragState.MouseDown && this.AllowDrop)
            {
                Point pt = e.Location;
                if (pt.X < 0 || (pt.X > this.Width) || pt.Y < 0 || (pt.Y > this.Height)
                     || ((pt.X - _dragSpt.X) * (pt.X - _dragSpt.X)
                    + (pt.Y - _dragSpt.Y) * (pt.Y - _dragSpt.Y) > 100))
                {
                    _dragState = DragState.InnerMoving;
                    this.Invalidate();
                    this.CreateCursor();

                    this.TabPane.HideThis();
                    // DoDragDrop returns only when the drag ends; OnQueryContinueDrag and
                    // OnGiveFeedback run while it waits.
                    DoDragDrop(_page, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Hovers within 3000 ms of the pane's AutoShowStopTick are ignored once, and the stamp is
        /// reset to int.MinValue so the same stamp does not block later hovers. Otherwise the page
        /// is selected when the pane is hiding, or auto-showing with AlwaysHoverAutoShow, unless it
        /// is already the visible selection.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (this.TabPane != null)
            {
                AutoHideWindowPane tabPane = TabPane;
                int nowTick = Environment.TickCount;
                if (nowTick < tabPane.AutoShowStopTick + 3000)
                {
                    tabPane.AutoShowStopTick = int.MinValue;
                    return;
                }
                if (tabPane.HideStatus == AutoHideWindowHideStatus.Hiding
                    || (tabPane.HideStatus == AutoHideWindowHideStatus.AutoShowing
                        && TabPane.AlwaysHoverAutoShow))
                {
                    if (!this._page.Visible || !this._page.Equals(tabPane.SelectedTab))
                    {
                        this.TabPane.SelectTab(this._page);
                    }
                }
            }
        }
        /// <summary>
        /// A click selects this tab's page in the parent pane.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

                if (this.Parent is AutoHideWindowPane)
                {
                    AutoHideWindowPane tabPanes = (Parent as AutoHideWindowPane);
                    tabPanes.SelectTab(this._page);
                }
        }

        /// <summary>
        /// Drag state is reset on every release; a tab that was dragging also repaints to drop its
        /// drag fill.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_dragState == DragState.InnerMoving)
            {
                this.ClearDragState();
                this.Invalidate();
            }
            else
            {
                this.ClearDragState();
            }

            base.OnMouseUp(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// Removes the tooltip from the old pane, then adopts the new parent as the pane. Font,
        /// colors, alignment and padding are copied with _suspend on, followed by one resize or
        /// repaint. When the pane's UpdateDepth is above zero the repaint is left to the pane. A
        /// null parent is accepted; any non-pane parent throws.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (this._tabPane != null && _tabPane != null)
            {
                this._tabPane.ToolTip.SetToolTip(this, null);
            }

            this._tabPane = Parent as AutoHideWindowPane;

            base.OnParentChanged(e);
            if (_tabPane != null)
            {

                AutoHideWindowPane tabPanes = _tabPane;

                bool shouldCalc = false;
                bool shouldBeInvalidate = false;
                // True while the pane is inside an update batch, so painting is deferred.
                bool mes = tabPanes.UpdateDepth > 0;

                _suspend = true;
                if (!this.Font.Equals(tabPanes.Font))
                {
                    shouldCalc = true;
                    this.Font = tabPanes.Font;
                }
                if (!this.LineColor.Equals(tabPanes.TabLineColor))
                {
                    shouldBeInvalidate = true;
                    this.LineColor = tabPanes.TabLineColor;
                }
                if (!this.ActiveColor.Equals(tabPanes.TabActiveColor))
                {
                    shouldBeInvalidate = true;
                    this.ActiveColor = tabPanes.TabActiveColor;
                }

                if (this.Alignment !=  tabPanes.TabAlignment)
                {
                    // A new alignment forces a resize only when it switches between horizontal and
                    // vertical.
                    bool b = this._isVer;
                    this.Alignment = tabPanes.TabAlignment;
                    if (b != this._isVer)
                    {
                        shouldCalc = true;
                    }
                }
                if (!this.ForeColor.Equals(tabPanes.ForeColor))
                {
                    shouldBeInvalidate = true;
                    this.ForeColor = tabPanes.ForeColor;
                }
                if (!this.BackColor.Equals(tabPanes.BackColor))
                {
                    shouldBeInvalidate = true;
                    this.BackColor = tabPanes.BackColor;
                }

                //sample "3,2,3,2"
                if (!this.Padding2.Equals(tabPanes.TabPadding))
                {
                    shouldCalc = true;
                    this.Padding2 = tabPanes.TabPadding;
                }
                // A tab measured longer than the new pane's limit must be measured again so it
                // gets clipped.
                if (tabPanes.TabTitleMaxWidth > 0 && this._mySizeWidth > tabPanes.TabTitleMaxWidth)
                {
                    shouldCalc = true;
                }

                _suspend = false;
                if (shouldCalc)
                {
                    CalcSize(this.Text, this.Font, !mes);
                }
                else if (shouldBeInvalidate)
                {
                    if (!mes)
                    {
                        Invalidate();
                    }
                }

            }
            else if (Parent != null)
            {
                throw new InvalidOperationException("Cannot put this, Parent is not TrashPanes");
            }
        }

        public AutoHideWindowTabPage GetTabPage() { return _page; }
        public AutoHideWindowPane GetPane() { return TabPane; }

        /// <summary>
        /// Detaches the context menu and releases drawing objects and drag state before the
        /// components and the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ContextMenuStrip = null;
            this.DisposeItems();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
