/*
 * Supplies a ToolStrip color table whose many ProfessionalColorTable overrides all resolve to a
 * handful of settable colors plus a few colors derived from them. ButtonColor1 and ButtonColor2
 * feed a blended middle tone and a drop-down tone. TabActiveColor feeds three translucent
 * highlight tones, and BackColor feeds a darkened menu strip start color. Each of those setters
 * recomputes its derived fields at once, so the getters only return cached values. The constructor
 * seeds every base color before running the derivations, and private factories build the named
 * static presets by assigning properties on a fresh instance.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// Professional color table for the SDBarControl.
    /// </summary>
    public class ProfessionalColorTableForAutoHideWindow : ProfessionalColorTable, IAutoHideWindowAppearance
    {
        #region CONSTRUICTOR
        /// <summary>
        /// Constructor
        /// </summary>
        public ProfessionalColorTableForAutoHideWindow()
        {
            // Reads go through base, so they return the stock ProfessionalColorTable values. This
            // class's own overrides would return still-unset fields here; for example,
            // ToolStripGradientBegin would give m_ButtonColor1, which is still Color.Empty at this
            // point.
            this.m_ButtonColor1 = base.ToolStripGradientBegin;
            this.m_ButtonColor2 = base.ToolStripGradientEnd;
            this.m_ButtonColorShadow = base.GripDark;
            // The stock CheckBackground becomes the active tab color. Presets that never assign
            // TabActiveColor (Simple and Default) keep this value and derive their highlights from
            // it.
            this.m_TabActiveColor = base.CheckBackground;
            this.m_TabLineColor = base.ToolStripBorder;
            this.m_UseGradientBar = true;
            this.m_ForeColor = SystemColors.ControlText;
            this.m_ForeColor2 = SystemColors.ControlText;
            this.m_BackColor = SystemColors.Control;
            this.m_ButtonShowShadow = true;
            this.m_LinearGradientMode = LinearGradientMode.ForwardDiagonal;
            // The derivations must run after all base colors above are assigned. CreateMiddle
            // reads both button colors and CreateHighLights reads m_TabActiveColor, so calling
            // either earlier would work on Color.Empty.
            CreateMiddle();
            CreateHighLights();
            // This is the same derivation as in the BackColor setter, applied to the field
            // directly, so MenuStripGradientBegin has a value before BackColor is ever set.
            _MenuStrigpGB = AutoHideWindowDummyForm.MargeColor(m_BackColor, Color.Black, 0.9);
        }
        #endregion
        #region IAutoHideWindowAppearance Member
        /// <summary>
        /// Start color of the button gradient. Besides its own property, it is returned by
        /// ToolStripGradientBegin, OverflowButtonGradientBegin, GripLight and SeparatorLight, and
        /// it is one input to _midCol.
        /// </summary>
        private Color m_ButtonColor1;

        /// <summary>
        /// Get/Set the button color (1).
        /// </summary>
        [Category("SDFaceButton"), Description("Get/Set the button color (1)."), DefaultValue(typeof(Color), "WhiteSmoke")]
        public Color ButtonColor1
        {
            get { return m_ButtonColor1; }
            set
            {
                m_ButtonColor1 = value;
                // The blend is rebuilt right after storing, so ToolStripGradientMiddle,
                // ToolStripDropDownBackground and the pressed menu item colors follow the new
                // value.
                CreateMiddle();
            }
        }
        /// <summary>
        /// End color of the button gradient. It is returned by ToolStripGradientEnd, by
        /// OverflowButtonGradientEnd and, through ToolStripGradientEnd, by BarColor; it is the
        /// second input to _midCol.
        /// </summary>
        private Color m_ButtonColor2;

        /// <summary>
        /// Get/Set the button color (2).
        /// </summary>
        [Description("Get/Set the button color (2)."), Category("SDFaceButton"), DefaultValue(typeof(Color), "DarkSlateBlue")]
        public virtual Color ButtonColor2
        {
            get { return m_ButtonColor2; }
            set
            {
                m_ButtonColor2 = value;
                // As with ButtonColor1, both derived tones are rebuilt because each depends on
                // this color.
                CreateMiddle();
            }
        }
        /// <summary>
        /// Returned directly by GripDark; nothing is derived from it, so its setter has no
        /// recalculation step.
        /// </summary>
        private Color m_ButtonColorShadow;

        /// <summary>
        /// Get/Set the button shadow color.
        /// </summary>
        [Category("SDFaceButton"), Description("Get/Set the button shadow color."), DefaultValue(typeof(Color), "ControlDark")]
        public virtual Color ButtonColorShadow
        {
            get { return m_ButtonColorShadow; }
            set { m_ButtonColorShadow = value; }
        }
        private bool m_ButtonShowShadow = true;

        /// <summary>
        /// Get/Set the button shadowing usage.
        /// </summary>
        [Description("Get/Set the button shadowing usage."), Category("SDFaceButton"), DefaultValue(true)]
        public virtual bool ButtonShowShadow
        {
            get { return m_ButtonShowShadow; }
            set { m_ButtonShowShadow = value; }
        }
        /// <summary>
        /// Stored only; no color getter in this table reads the gradient mode, just as none reads
        /// ButtonShowShadow, UseGradientBar, ForeColor or ForeColor2.
        /// </summary>
        private LinearGradientMode m_LinearGradientMode = LinearGradientMode.ForwardDiagonal;

        /// <summary>
        /// Get/Set the button gradient mode.
        /// </summary>
        [Description("Get/Set the button gradient mode."), Category("SDFaceButton"), DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        public virtual LinearGradientMode ButtonGradientMode
        {
            get { return m_LinearGradientMode; }
            set { m_LinearGradientMode = value; }
        }
        /// <summary>
        /// Returned unchanged by ToolStripBorder and MenuItemBorder, so toolbar borders and menu
        /// item borders share this one color.
        /// </summary>
        private Color m_TabLineColor;

        /// <summary>
        /// Get/Set the border color of tabs.
        /// </summary>
        [Description("Get/Set the border color of tabs."), Category("SDFaceTab"), DefaultValue(typeof(Color), "ControlDark")]
        public virtual Color TabLineColor
        {
            get { return m_TabLineColor; }
            set
            {
                m_TabLineColor = value;
            }
        }
        /// <summary>
        /// Source of every highlight. It is read directly by several checked, pressed and selected
        /// getters, and CreateHighLights fades it into _hl0, _hlT and _hlB.
        /// </summary>
        private Color m_TabActiveColor;


        /// <summary>
        /// Get/Set the border color of activated tab.
        /// </summary>
        [Description("Get/Set the border color of activated tab."), Category("SDFaceTab"), DefaultValue(typeof(Color), "HotTrack")]
        public virtual Color TabActiveColor
        {
            get { return m_TabActiveColor; }
            set
            {
                m_TabActiveColor = value;
                // The three translucent tones are refreshed here; without this, the hover, pressed
                // and checked fills would keep faded copies of the previous color.
                CreateHighLights();
            }
        }
        #endregion

        #region IAutoHideWindowColors override

        /// <summary>
        /// 4. Button background (top)
        /// </summary>
        public override Color ToolStripGradientBegin
        {
            // Only a getter is overridden, so the toolbar gradient start is changed through
            // ButtonColor1, not through this property.
            get { return m_ButtonColor1; }
        }

        /// <summary>
        /// Cached blend of the two button colors, used as the toolbar gradient middle and as the
        /// end of the pressed menu item gradient.
        /// </summary>
        private Color _midCol;
        /// <summary>
        /// Tone made by mixing _midCol with white, used as the drop-down background and as the
        /// start of the pressed menu item gradient.
        /// </summary>
        private Color ddBack;

        /// <summary>
        /// Called from the constructor and from both button color setters. It must run after
        /// m_ButtonColor1 and m_ButtonColor2 hold their current values, and ddBack must be computed
        /// after _midCol because it reads the value just assigned.
        /// </summary>
        private void CreateMiddle()
        {
            _midCol = AutoHideWindowDummyForm.MargeColor(m_ButtonColor1, m_ButtonColor2, 0.7);
            ddBack = AutoHideWindowDummyForm.MargeColor(_midCol, Color.White, 0.2);
        }

        /// <summary>
        /// 4-2
        /// </summary>
        public override Color ToolStripGradientMiddle
        {
            get { return _midCol; }
        }

        /// <summary>
        /// 6
        /// </summary>
        public override Color ToolStripDropDownBackground
        {
            get { return ddBack; }
        }
        /// <summary>
        /// 7. Button Arrow(lower part)
        /// </summary>
        public override Color OverflowButtonGradientBegin
        {
            get { return m_ButtonColor1; }
        }

        /// <summary>
        /// 7-1. Button Arrow(middle part)
        /// </summary>
        public override Color OverflowButtonGradientMiddle
        {
            // The overflow arrow gradient runs from ButtonColor1, through the medium highlight
            // (alpha 96 of TabActiveColor), to ButtonColor2.
            get { return _hlT; }
        }
        /// <summary>
        /// 7-2. Button Arrow(lower part)
        /// </summary>
        public override Color OverflowButtonGradientEnd
        {
            get { return m_ButtonColor2; }
        }

        /// <summary>
        /// 8.
        /// </summary>
        public override Color MenuItemPressedGradientBegin
        {
            get
            {
                // Pressed menu items use ddBack at the start and _midCol at the end, so they
                // change whenever either button color changes.
                return ddBack;
            }
        }
        /// <summary>
        /// 8-2.
        /// </summary>
        public override Color MenuItemPressedGradientEnd
        {
            get { return _midCol; }
        }


        /// <summary>
        /// 17
        /// </summary>
        public override Color ToolStripGradientEnd
        {
            get { return m_ButtonColor2; }
        }

        /// <summary>
        /// 18
        /// </summary>
        public override Color ToolStripBorder
        {
            // The same tab line color also drives MenuItemBorder below, so one assignment recolors
            // both.
            get { return m_TabLineColor; }
        }
        /// <summary>
        /// 19
        /// </summary>
        public override Color MenuItemBorder
        {
            get { return m_TabLineColor; }
        }

        /// <summary>
        /// 20
        /// </summary>
        public override Color CheckBackground
        {
            // All three check backgrounds share _hlB, the most opaque highlight (alpha 196).
            get { return _hlB; }
        }


        /// <summary>
        /// 21-1
        /// </summary>
        public override Color CheckSelectedBackground
        {
            get { return _hlB; }
        }

        /// <summary>
        /// 21-2
        /// </summary>
        public override Color CheckPressedBackground
        {
            get { return _hlB; }
        }

        /// <summary>
        /// 22
        /// </summary>
        public override Color ButtonCheckedGradientBegin
        {
            // Checked buttons go from _hlT (alpha 96), through _hl0 (alpha 48) as the middle stop,
            // to the fully opaque TabActiveColor at the end.
            get { return _hlT; }
        }

        /// <summary>
        /// 22-2
        /// </summary>
        public override Color ButtonCheckedGradientEnd
        {
            get { return m_TabActiveColor; }
        }
        /// <summary>
        /// 22-3
        /// </summary>
        public override Color ButtonCheckedGradientMiddle
        {
            get { return _hl0; }
        }

        /// <summary>
        /// 23.
        /// </summary>
        public override Color ButtonCheckedHighlight
        {
            get { return _hl0; }
        }

        /// <summary>
        /// 23-2
        /// </summary>
        public override Color ButtonCheckedHighlightBorder
        {
            get { return m_TabActiveColor; }
        }

        /// <summary>
        /// 24
        /// </summary>
        public override Color ButtonSelectedBorder
        {
            get { return _hl0; }
        }
        /// <summary>
        /// 24-1
        /// </summary>
        public override Color ButtonPressedHighlightBorder
        {
            get { return m_TabActiveColor; }
        }
        /// <summary>
        /// 24-2
        /// </summary>
        public override Color ButtonPressedBorder
        {
            get { return m_TabActiveColor; }
        }

        /// <summary>
        /// 25
        /// </summary>
        public override Color ButtonPressedGradientBegin
        {
            // Pressed buttons follow the same sequence as checked ones: _hlT first, then _hl0,
            // then the opaque TabActiveColor.
            get { return _hlT; }
        }
        /// <summary>
        /// 25-2
        /// </summary>
        public override Color ButtonPressedGradientMiddle
        {
            get { return _hl0; }
        }
        /// <summary>
        /// 25-3
        /// </summary>
        public override Color ButtonPressedGradientEnd
        {
            get { return m_TabActiveColor; }
        }
        /// <summary>
        /// 25-4
        /// </summary>
        public override Color ButtonPressedHighlight
        {
            get { return _hl0; }
        }

        /// <summary>
        /// 26
        /// </summary>
        public override Color ButtonSelectedGradientBegin
        {
            // Selected (hovered) buttons run from _hlT to _hlB, with the opaque active color as
            // the middle stop.
            get { return _hlT; }
        }

        /// <summary>
        /// 26-2
        /// </summary>
        public override Color ButtonSelectedGradientEnd
        {
            get { return _hlB; }
        }

        /// <summary>
        /// 26-3
        /// </summary>
        public override Color ButtonSelectedGradientMiddle
        {
            get { return m_TabActiveColor; }
        }
        /// <summary>
        /// 26-4 0
        /// </summary>
        public override Color ButtonSelectedHighlightBorder
        {
            get { return _hlB; }
        }

        /// <summary>
        /// 27
        /// </summary>
        public override Color MenuItemSelected
        {
            // Selected menu items use translucent tones only: _hlT as the fill, and a gradient
            // from _hl0 back to _hlT.
            get { return _hlT; }
        }

        /// <summary>
        /// 28
        /// </summary>
        public override Color MenuItemSelectedGradientBegin
        {
            get { return _hl0; }
        }

        /// <summary>
        /// 28 Not Change
        /// </summary>
        public override Color MenuItemSelectedGradientEnd
        {
            get { return _hlT; }
        }

        /// <summary>
        /// 29
        /// </summary>
        public override Color ToolStripContentPanelGradientBegin
        {
            // Every content panel and panel gradient begins and ends on m_BackColor, so these
            // areas paint as a flat background.
            get { return m_BackColor; }
        }

        /// <summary>
        /// 30
        /// </summary>
        public override Color ToolStripContentPanelGradientEnd
        {
            get { return m_BackColor; }
        }
        /// <summary>
        /// 31
        /// </summary>
        public override Color ToolStripPanelGradientBegin
        {
            get { return m_BackColor; }
        }
        /// <summary>
        /// 32
        /// </summary>
        public override Color ToolStripPanelGradientEnd
        {
            get { return m_BackColor; }
        }
        /// <summary>
        /// 99
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            // The menu strip gradient runs from the darkened copy of BackColor held in
            // _MenuStrigpGB to BackColor itself.
            get { return _MenuStrigpGB; }
        }
        /// <summary>
        /// 98
        /// </summary>
        public override Color MenuStripGradientEnd
        {
            get { return m_BackColor; }
        }

        /// <summary>
        /// 100
        /// </summary>
        public override Color GripDark
        {
            // The grip is drawn with the shadow color as its dark part and ButtonColor1 as its
            // light part.
            get { return m_ButtonColorShadow; }
        }

        /// <summary>
        /// 101
        /// </summary>
        public override Color GripLight
        {
            get { return m_ButtonColor1; }
        }

        /// <summary>
        /// 102
        /// </summary>
        public override Color SeparatorLight
        {
            get { return m_ButtonColor1; }
        }

        /// <summary>
        /// Three alpha levels of TabActiveColor, from faintest to strongest; all three are rebuilt
        /// together by CreateHighLights.
        /// </summary>
        private Color _hl0;
        private Color _hlT;
        private Color _hlB;

        /// <summary>
        /// FromArgb(alpha, color) keeps the red, green and blue of m_TabActiveColor and replaces
        /// only its alpha. With DodgerBlue (30, 144, 255), the results are ARGB (48, 30, 144, 255),
        /// (96, 30, 144, 255) and (196, 30, 144, 255), about 19, 38 and 77 percent opaque.
        /// </summary>
        private void CreateHighLights()
        {
            _hl0 = Color.FromArgb(48, m_TabActiveColor);
            _hlT = Color.FromArgb(96, m_TabActiveColor);
            _hlB = Color.FromArgb(196, m_TabActiveColor);
        }
        #endregion
        /// <summary>
        /// 24.Hovering
        /// </summary>
        public override Color ButtonSelectedHighlight
        {
            get
            {
                // Unlike the other getters, this one reads the virtual TabActiveColor property
                // rather than the field. A subclass override of TabActiveColor therefore changes
                // the hover highlight, while the faded tones are still built from
                // m_TabActiveColor.
                return TabActiveColor;
            }
        }

        #region IAutoHideWindowLayout Member

        /// <summary>
        /// Get/Set the background color for the toolbar.
        /// </summary>
        [Description("Get/Set the background color for the toolbar."), Category("SDFaceBar")]
        public virtual Color BarColor
        {
            get
            {
                // The bar color follows ButtonColor2 through ToolStripGradientEnd; to change what
                // this returns, set ButtonColor2.
                return ToolStripGradientEnd;
            }
            set
            {
            }
        }


        private bool m_UseGradientBar = true;

        /// <summary>
        /// Get/Set the gradient color usage for the toolbar shown to top of the control.
        /// ButtonColor1 and ButtonColor2 are used for gradation.
        /// </summary>
        [Description("Get/Set the gradient color usage for the toolbar shown to top of the control.\nButtonColor1 and ButtonColor2 are used for gradation."), Category("SDFaceBar")]
        public virtual bool UseGradientBar
        {
            get { return m_UseGradientBar; }
            set
            {
                m_UseGradientBar = value;
            }
        }
        #endregion

        #region QA

        /// <summary>
        /// Darkened copy of m_BackColor for MenuStripGradientBegin. It is written only by the
        /// constructor and the BackColor setter, so it stays in step with the background.
        /// </summary>
        private Color _MenuStrigpGB;
        private Color m_BackColor;

        /// <summary>
        /// Get/Set the color of background.
        /// </summary>
        public virtual Color BackColor
        {
            get { return m_BackColor; }
            set
            {
                m_BackColor = value;
                // This reads back through the BackColor getter, so it must come after the field is
                // stored on the line above, or it would darken the previous background.
                _MenuStrigpGB = AutoHideWindowDummyForm.MargeColor(BackColor, Color.Black, 0.9);
            }
        }
        private Color m_ForeColor;

        /// <summary>
        /// Get/Set the color of text.
        /// </summary>
        public virtual Color ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }

        /// <summary>
        /// Stored only, like ForeColor; changing it affects no other color in the table.
        /// </summary>
        private Color m_ForeColor2;

        /// <summary>
        /// Get/Set the color of text for inactivelated control.
        /// </summary>
        public virtual Color ForeColor2
        {
            get { return m_ForeColor2; }
            set { m_ForeColor2 = value; }
        }
        #endregion

        #region DefaultTables
        /// <summary>
        /// Each factory builds a new table and assigns its properties. Because every setter
        /// recomputes its derived colors from the current fields, the order of assignments does not
        /// change the result. The presets below are static readonly fields built once, so every
        /// caller shares the same instance, and assigning a property on a preset changes it for all
        /// of them.
        /// </summary>
        private static ProfessionalColorTableForAutoHideWindow CreateBlacAndWhite()
        {
            ProfessionalColorTableForAutoHideWindow table = new ProfessionalColorTableForAutoHideWindow();
            table.ButtonColor1 = Color.FromArgb(94, 104, 128);
            table.ButtonColor2 = Color.Black;
            table.ButtonColorShadow = Color.Black;
            table.ForeColor = Color.Black;
            table.ForeColor2 = Color.White;
            table.BackColor = Color.WhiteSmoke;
            table.TabLineColor = Color.DimGray;
            // Assigning TabActiveColor rebuilds _hl0, _hlT and _hlB from DodgerBlue.
            table.TabActiveColor = Color.DodgerBlue;
            table.UseGradientBar = true;
            return table;
        }

        /// <summary>
        /// Same as BlackAndWhite except for a dark gray background, white text for both fore
        /// colors, and gray tab lines.
        /// </summary>
        private static ProfessionalColorTableForAutoHideWindow CreateBlacAndBlack()
        {
            ProfessionalColorTableForAutoHideWindow table = new ProfessionalColorTableForAutoHideWindow();
            table.ButtonColor1 = Color.FromArgb(94, 104, 128);
            table.ButtonColor2 = Color.Black;
            table.ButtonColorShadow = Color.Black;
            table.ForeColor = Color.White;
            table.ForeColor2 = Color.White;
            table.BackColor = Color.FromArgb(56, 56, 56);
            table.TabLineColor = Color.Gray;
            table.TabActiveColor = Color.DodgerBlue;
            table.UseGradientBar = true;
            return table;
        }

        /// <summary>
        /// Identical to BlackAndBlack apart from MediumPurple as the active tab color, so only the
        /// highlight tones and active borders differ.
        /// </summary>
        private static ProfessionalColorTableForAutoHideWindow CreateBlackAndBlack2()
        {
            ProfessionalColorTableForAutoHideWindow table = new ProfessionalColorTableForAutoHideWindow();
            table.ButtonColor1 = Color.FromArgb(94, 104, 128);
            table.ButtonColor2 = Color.Black;
            table.ButtonColorShadow = Color.Black;
            table.ForeColor = Color.White;
            table.ForeColor2 = Color.White;
            table.BackColor = Color.FromArgb(56, 56, 56);
            table.TabLineColor = Color.Gray;
            table.TabActiveColor = Color.MediumPurple;
            table.UseGradientBar = true;
            return table;
        }
        /// <summary>
        /// The SeaShell and PowderBlue pair also decides the blended middle tone and the drop-down
        /// background through CreateMiddle.
        /// </summary>
        private static ProfessionalColorTableForAutoHideWindow CreatePowderBlue()
        {
            ProfessionalColorTableForAutoHideWindow table = new ProfessionalColorTableForAutoHideWindow();
            table.ButtonColor1 = Color.SeaShell;
            table.ButtonColor2 = Color.PowderBlue;
            table.ButtonColorShadow = Color.Gray;
            table.ForeColor = Color.Black;
            table.ForeColor2 = Color.DarkViolet;
            table.BackColor = Color.WhiteSmoke;
            table.TabLineColor = Color.Silver;
            table.TabActiveColor = Color.Orange;
            table.UseGradientBar = true;
            return table;
        }
        private static ProfessionalColorTableForAutoHideWindow CreateDarkSlateBlue()
        {
            ProfessionalColorTableForAutoHideWindow table = new ProfessionalColorTableForAutoHideWindow();
            table.ButtonColor1 = Color.LightGray;
            table.ButtonColor2 = Color.DarkSlateBlue;
            table.ButtonColorShadow = Color.Gray;
            table.ForeColor = Color.Black;
            table.ForeColor2 = Color.White;
            table.BackColor = Color.WhiteSmoke;
            table.TabLineColor = Color.Silver;
            table.TabActiveColor = Color.Orchid;
            table.UseGradientBar = true;
            return table;
        }

        /// <summary>
        /// Same shape as PowderBlue, but with DarkGray as the gradient end, DimGray grips and
        /// BlueViolet highlights.
        /// </summary>
        private static ProfessionalColorTableForAutoHideWindow CreateSilverAndViolet()
        {
            ProfessionalColorTableForAutoHideWindow table = new ProfessionalColorTableForAutoHideWindow();
            table.ButtonColor1 = Color.SeaShell;
            table.ButtonColor2 = Color.DarkGray;
            table.ButtonColorShadow = Color.DimGray;
            table.ForeColor = Color.Black;
            table.ForeColor2 = Color.Black;
            table.BackColor = Color.WhiteSmoke;
            table.TabLineColor = Color.Silver;
            table.TabActiveColor = Color.BlueViolet;
            table.UseGradientBar = true;
            return table;
        }

        /// <summary>
        /// Both gradient ends and the shadow share DimGray. TabActiveColor is never assigned, so
        /// the highlights derive from the stock CheckBackground picked up in the constructor.
        /// </summary>
        private static ProfessionalColorTableForAutoHideWindow CreateSimple()
        {
            ProfessionalColorTableForAutoHideWindow table = new ProfessionalColorTableForAutoHideWindow();
            table.ButtonColor1 = Color.DimGray;
            table.ButtonColor2 = Color.DimGray;
            table.ButtonColorShadow = Color.DimGray;
            table.ForeColor = SystemColors.ControlText;
            table.ForeColor2 = SystemColors.ControlText;
            table.BackColor = SystemColors.Control;
            table.TabLineColor = SystemColors.ControlDark;
            // The gradient bar and shadow are switched off; no color this table returns depends on
            // either flag.
            table.UseGradientBar = false;
            table.ButtonShowShadow = false;
            return table;
        }

        /// <summary>
        /// Button, shadow and tab line colors come from AutoHideWindowBase defaults. As in Simple,
        /// TabActiveColor keeps the constructor's value.
        /// </summary>
        private static ProfessionalColorTableForAutoHideWindow CreateDefault()
        {
            ProfessionalColorTableForAutoHideWindow table = new ProfessionalColorTableForAutoHideWindow();
            table.ButtonColor1 = AutoHideWindowBase.ButtonColor1Def;
            table.ButtonColor2 = AutoHideWindowBase.ButtonColor2Def;
            table.ButtonColorShadow = AutoHideWindowBase.ButtonColorShadowDef; ;
            table.ForeColor = SystemColors.ControlText;
            table.ForeColor2 = SystemColors.ControlText;
            table.BackColor = SystemColors.Control;
            table.TabLineColor = AutoHideWindowBase.TabLineColorDef;
            // Unlike Simple, the shadow stays on while the gradient bar is off.
            table.UseGradientBar = false;
            table.ButtonShowShadow = true;
            return table;
        }

        /// <summary>
        /// Black and White
        /// </summary>
        public static readonly ProfessionalColorTableForAutoHideWindow BlackAndWhite = CreateBlacAndWhite();
        /// <summary>
        /// Black and Black
        /// </summary>
        public static readonly ProfessionalColorTableForAutoHideWindow BlackAndBlack = CreateBlacAndBlack();
        /// <summary>
        /// Black and Black2
        /// </summary>
        public static readonly ProfessionalColorTableForAutoHideWindow BlackAndBlack2 = CreateBlackAndBlack2();
        /// <summary>
        /// Powder Blue
        /// </summary>
        public static readonly ProfessionalColorTableForAutoHideWindow PowderBlue = CreatePowderBlue();
        /// <summary>
        /// DarkSlateBlue
        /// </summary>
        public static readonly ProfessionalColorTableForAutoHideWindow DarkSlateBlue = CreateDarkSlateBlue();
        /// <summary>
        /// Silver And Violet
        /// </summary>
        public static readonly ProfessionalColorTableForAutoHideWindow SilverAndViolet = CreateSilverAndViolet();
        /// <summary>
        /// Simple
        /// </summary>
        public static readonly ProfessionalColorTableForAutoHideWindow Simple = CreateSimple();

        /// <summary>
        /// change from dark blue to normal
        /// </summary>
        public static readonly ProfessionalColorTableForAutoHideWindow Default = CreateDefault();
        #endregion
    }
}
