/////////////////////////////////////////////////////////////////////////////////////
//  File: AutoHideWindowBaseConfig.cs
//    This file declares AutoHideWindowBaseConfig class, which implements interfaces
//    IAutoHideWindowConfigBase and IAutoHideWindowAppearance.
//    This object is just management class for their properties only.
/////////////////////////////////////////////////////////////////////////////////////

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Options.<br/>
    /// AutoHideWindowBaseConfig stores member fields of control. They are changable by user.
    /// </summary>
    public class AutoHideWindowBaseConfig : IAutoHideWindowConfigBase, IAutoHideWindowAppearance
    {
        #region Constant characters
        /// <summary>
        /// Lowercase string constants, one per configurable property, declared internal so other
        /// classes in the assembly can refer to them. The constant name and its text do not always
        /// match: sButtonShowShadow holds "buttonshwshadow" and sUseAutoShowOnMouseHover holds
        /// "alwayshoverautoshow". Anything that looks these strings up must use the exact text, not
        /// a spelling built from the constant's name.
        /// </summary>
        internal const string sFont = "font";
        internal const string sBackColor = "backcolor";
        internal const string sForeColor = "forecolor";
        internal const string sForeColor2 = "forecolor2";

        /// <summary>
        /// Constants for the button, tab, toolbar and automatic show settings. Each one corresponds
        /// to a property in the IAutoHideWindowConfigBase region below.
        /// </summary>
        internal const string sAllowDrop = "allowdrop";
        internal const string sUseCloseButton = "useclosebutton";
        internal const string sButtonColor1 = "buttoncolor1";
        internal const string sButtonColor2 = "buttoncolor2";
        internal const string sButtonColorShadow = "buttoncolorshadow";
        internal const string sButtonShowShadow = "buttonshwshadow";
        internal const string sButtonGradientMode = "buttongradientmode";
        internal const string sTabPadding = "tabpadding";
        internal const string sTabTitleMaxWidth = "tabtitlemaxwidth";
        internal const string sTabAlignment = "tabalignment";
        internal const string sTabLineColor = "tablinecolor";
        internal const string sTabActiveColor = "tabactivecolor";
        internal const string sUseSinglePanelStyle = "usesinglepanelstyle";
        internal const string sUseToolTip = "usetooltip";
        internal const string sUseBar = "usebar";
        internal const string sBarColor = "barcolor";
        internal const string sUseGradientBar = "usegradientbar";
        internal const string sUseAutoShowOnMouseHover = "alwayshoverautoshow";
        internal const string sAutoShowInterval = "autoshowinterval";

        /// <summary>
        /// Constants for the menu caption properties (TextOn...). Each one matches one of the
        /// b_TextOn... fields by name.
        /// </summary>
        internal const string sTextOnFloating       = "textonfloating";
        internal const string sTextOnFixedPane      = "textonfixedpane";
        internal const string sTextOnDocking        = "textondocking";
        internal const string sTextOnAutoShow       = "textonautoshow";
        internal const string sTextOnClose          = "textonclose";
        internal const string sTextOnCloseRightSide = "textoncloserightside";
        internal const string sTextOnCloseLeftSide  = "textoncloseleftside";
        internal const string sTextOnCloseAll       = "textoncloseall";
        #endregion

        #region Member fields
        /// <summary>
        /// Records whether this object was filled from another configuration. Only the non-null
        /// branch of InitializeProperties sets it to true. The parameterless constructor and a null
        /// root both leave it false. NonSerialized tells formatters that honour the attribute to
        /// skip this field.
        /// </summary>
        [NonSerialized] private bool _initialized;
        /// <summary>
        /// Stored value of font property
        /// </summary>
        protected Font b_Font;
        /// <summary>
        /// Stored value of back color property
        /// </summary>
        protected Color b_BackColor;
        /// <summary>
        /// Stored value of fore color property
        /// </summary>
        protected Color b_ForeColor;
        /// <summary>
        /// Stored value of the second fore color. With no root it starts out equal to ForeColor;
        /// otherwise it is copied from the root's ForeColor2.
        /// </summary>
        protected Color b_ForeColor2;

        /// <summary>
        /// Stored value of drag and drop usage
        /// </summary>
        protected bool b_AllowDrop;
        /// <summary>
        /// Stored value of close button usage
        /// </summary>
        protected bool b_UseCloseButton;
        /// <summary>
        /// Stored value of first button color
        /// </summary>
        protected Color b_ButtonColor1;
        /// <summary>
        /// Stored value of second button color
        /// </summary>
        protected Color b_ButtonColor2;
        /// <summary>
        /// Stored value of button shadow color
        /// </summary>
        protected Color b_ButtonColorShadow;
        /// <summary>
        /// Stored value of button shadowing usage
        /// </summary>
        protected bool b_ButtonShowShadow;
        /// <summary>
        /// Stored value of gradient mode of button background
        /// </summary>
        protected LinearGradientMode b_ButtonGradientMode;
        /// <summary>
        /// Stored value of padding values for tab titles
        /// </summary>
        protected Padding b_TabPadding;
        /// <summary>
        /// Stored value of tab width limitation
        /// </summary>
        protected int b_TabTitleMaxWidth;
        /// <summary>
        /// Stored value of direction of tab title
        /// </summary>
        protected AutoHideWindowDirection b_TabAlignment;
        /// <summary>
        /// Stored value of border color of tabs
        /// </summary>
        protected Color b_TabLineColor;
        /// <summary>
        /// Stored value of border color of activated tab
        /// </summary>
        protected Color b_TabActiveColor;
        /// <summary>
        /// Stored value of single panel mode usage
        /// </summary>
        protected bool b_UseSinglePanelStyle;
        /// <summary>
        /// Stored value of tool tip usage
        /// </summary>
        protected bool b_UseToolTip;
        /// <summary>
        /// Stored value of toolbar usage
        /// </summary>
        protected bool b_UseBar;
        /// <summary>
        /// Stored value of color of toolbar
        /// </summary>
        protected Color b_BarColor;
        /// <summary>
        /// Stored value of gradiation usage in toolbar (valid only if UseBar is true)
        /// </summary>
        protected bool b_UseGradientBar;
        /// <summary>
        /// Stored value of automatic show usage on hovering even if this pane has been hidden to the corner.
        /// </summary>
        protected bool b_AlwaysHoverAutoShow;
        /// <summary>
        /// Stored value of waiting time to close automatic show (after mouse interest goes out)
        /// </summary>
        protected int b_AutoShowInterval;

        /// <summary>
        /// Stored captions for the pane menu items, read and written through the TextOn...
        /// properties. They get values only in the null-root branch of InitializeProperties. When a
        /// root is copied, they stay null unless a caller sets them.
        /// </summary>
        protected string b_TextOnFloating;
        protected string b_TextOnFixedPane;
        protected string b_TextOnDocking;
        protected string b_TextOnAutoShow;
        protected string b_TextOnClose;
        protected string b_TextOnCloseRightSide;
        protected string b_TextOnCloseLeftSide;
        protected string b_TextOnCloseAll;
        #endregion

        #region Constructors and Initializations
        /// <summary>
        /// Leaves every b_ field at its language default: false, 0, Color.Empty, a zero Padding,
        /// and null for Font and the captions. Nothing is assigned until a caller sets properties
        /// or a subclass calls InitializeProperties.
        /// </summary>
        public AutoHideWindowBaseConfig() { this._initialized = false; }

        /// <summary>
        /// Passing null gives the built-in defaults. Passing an existing configuration copies its
        /// values. Either way, Initialized afterwards tells the two cases apart.
        /// </summary>
        public AutoHideWindowBaseConfig(IAutoHideWindowConfigBase root)
        {
            // This calls a virtual method from a constructor. An override in a derived class runs
            // before that class's own constructor body and field initializers have run.
            this.InitializeProperties(root);
        }

        /// <summary>
        /// Do initialize properties for this object.<br/>
        /// If root is null, sets default values; otherwise copies the values of root.
        /// </summary>
        /// <param name="root"></param>
        protected virtual void InitializeProperties(IAutoHideWindowConfigBase root)
        {
            // Both branches assign through the virtual properties, not the b_ fields. A subclass
            // that overrides a setter therefore sees every initial value pass through it.
            if (root == null)
            {
                // Default branch. Colors and padding come from AutoHideWindowBase's ...Def
                // members, the rest from literals and system colors. These runtime defaults are
                // separate from the [DefaultValue] attributes on the properties; each of the two
                // must be changed on its own.
                this.AllowDrop                   = true;
                this.ButtonColor1          = AutoHideWindowBase.ButtonColor1Def;
                this.ButtonColor2          = AutoHideWindowBase.ButtonColor2Def;
                this.ButtonColorShadow     = AutoHideWindowBase.ButtonColorShadowDef;
                this.ButtonShowShadow      = true;
                // ForwardDiagonal draws the button gradient from the upper-left corner to the
                // lower-right, going from ButtonColor1 to ButtonColor2 if those are the brush's
                // start and end colors.
                this.ButtonGradientMode    = LinearGradientMode.ForwardDiagonal;
                this.UseBar                = true;
                this.UseGradientBar              = false;
                this.TabPadding            = AutoHideWindowBase.TabPaddingDef;
                this.TabActiveColor        = AutoHideWindowBase.TabActiveColorDef;
                this.TabLineColor          = AutoHideWindowBase.TabLineColorDef;
                this.UseSinglePanelStyle         = true;
                this.TabAlignment          = AutoHideWindowDirection.Top;
                // TabTitleMaxWidth starts at 0 here, the same value its [DefaultValue(0)]
                // attribute declares.
                this.TabTitleMaxWidth      = 0;
                this.UseToolTip            = true;
                // The default delay is 500, the same value AutoShowInterval's [DefaultValue(500)]
                // attribute declares.
                this.AutoShowInterval           = 500;
                this.AlwaysHoverAutoShow              = false;
                // ForeColor must be assigned before ForeColor2, because the next line reads it.
                // Swapping the two lines would make ForeColor2 read the still-empty field.
                this.ForeColor             = SystemColors.ControlText;
                // Goes through the ForeColor getter, so a subclass override of ForeColor decides
                // the value that ForeColor2 receives.
                this.ForeColor2             = this.ForeColor;
                this.BackColor             = SystemColors.Control;
                this.BarColor              = SystemColors.Control;
                // Stores a reference to the shared system font object rather than a new Font.
                // Disposing it through this configuration would affect every other user of that
                // object.
                this.Font                  = SystemFonts.DefaultFont;
                this.UseCloseButton        = true;
                // The two non-English captions are assigned as literal strings. Each one matches
                // the [DefaultValue] text on its property, so the designer treats an unchanged
                // caption as default.
                this.TextOnFloating        = "ƒtƒ\u008D\u0081[ƒeƒBƒ“ƒO(&F)";
                this.TextOnFixedPane       = "ŒÅ’èƒyƒCƒ“(&N)";
                // The & in each caption follows the Windows Forms menu convention: it marks the
                // next character as the item's access key and is not shown itself.
                this.TextOnDocking         = "&Dockable";
                this.TextOnAutoShow        = "&Automatic Hide";
                this.TextOnClose           = "&Close";
                this.TextOnCloseRightSide  = "Close all &right panes";
                this.TextOnCloseLeftSide   = "Close all &left panes.";
                this.TextOnCloseAll        = "Close &all panes";
                
            } else {
                // Copy branch. The flag is set first, so an overridden setter that reads
                // Initialized during the copy already sees true.
                this._initialized = true;
                // Copies only the properties assigned in this branch. UseCloseButton and the eight
                // TextOn... captions are not read from root, and they keep whatever value they
                // already hold.
                this.AllowDrop                   = root.AllowDrop;
                this.ButtonColor1          = root.ButtonColor1;
                this.ButtonColor2          = root.ButtonColor2;
                this.ButtonColorShadow     = root.ButtonColorShadow;
                this.ButtonShowShadow      = root.ButtonShowShadow;
                this.ButtonGradientMode    = root.ButtonGradientMode;
                this.UseBar                = root.UseBar;
                this.UseGradientBar              = root.UseGradientBar;
                this.TabPadding            = root.TabPadding;
                this.TabActiveColor        = root.TabActiveColor;
                this.TabLineColor          = root.TabLineColor;
                this.UseSinglePanelStyle         = root.UseSinglePanelStyle;
                this.TabAlignment          = root.TabAlignment;
                this.TabTitleMaxWidth      = root.TabTitleMaxWidth;
                this.UseToolTip            = root.UseToolTip;
                this.AutoShowInterval           = root.AutoShowInterval;
                this.AlwaysHoverAutoShow              = root.AlwaysHoverAutoShow;
                // The color and padding values are structs, so they are copied. Changing root
                // afterwards does not change this object's copy.
                this.ForeColor             = root.ForeColor;
                this.ForeColor2             = root.ForeColor2;
                this.BackColor             = root.BackColor;
                // Font is a reference type, so the assignment shares the root's Font instance;
                // both configurations then point to the same object.
                this.Font                  = root.Font;
                this.BarColor              = root.BarColor;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// True only after construction with a non-null root, as traced above. Internal, so only
        /// code in this assembly can read it. No setter exists, so nothing can reset it after
        /// construction.
        /// </summary>
        internal bool Initialized { get { return this._initialized; } }

        #region Implements on IAutoHideWindowAppearance
        /// <summary>
        /// All properties in this class are plain virtual wrappers over their b_ fields: the getter
        /// returns the field and the setter stores the value without validation, event or redraw. A
        /// null Font or an empty color is accepted as is, and any side effect must come from an
        /// override.
        /// </summary>
        public virtual Font Font
        {
            get { return this.b_Font; }
            set { this.b_Font = value; }
        }
        
        /// <summary>
        /// BackColor has no [DefaultValue] attribute, so a designer treats any value as changed
        /// from the default. Its runtime default is SystemColors.Control.
        /// </summary>
        public virtual Color BackColor
        {
            get { return this.b_BackColor; }
            set { this.b_BackColor = value; }
        }

        public virtual Color ForeColor
        {
            get { return this.b_ForeColor; }
            set { this.b_ForeColor = value; }
        }

        /// <summary>
        /// Has neither a Category nor a DefaultValue attribute, so a property grid lists it without
        /// a category, and its runtime default follows ForeColor.
        /// </summary>
        public virtual Color ForeColor2
        {
            get { return this.b_ForeColor2; }
            set { this.b_ForeColor2 = value; }
        }
        #endregion

        #region Implements on IAutoHideWindowConfigBase
        /// <summary>
        /// AllowDrop carries no designer attributes here. Its runtime default is true in
        /// InitializeProperties.
        /// </summary>
        public virtual bool AllowDrop
        {
            get { return this.b_AllowDrop; }
            set { this.b_AllowDrop = value; }
        }

        /// <summary>
        /// Category and Description feed the Windows Forms property grid. DefaultValue lets the
        /// designer decide whether the value counts as changed, for example for Reset or bold
        /// display. None of these attributes assigns the field.
        /// </summary>
        [DefaultValue(true)]
        [Category("SDBehaviorButton")]
        [Description("Get/Set close(X) button usage on the top-left corner.")]
        public virtual bool UseCloseButton
        {
            get { return this.b_UseCloseButton; }
            set { this.b_UseCloseButton = value; }
        }

        /// <summary>
        /// The designer default is the named color "WhiteSmoke". The runtime default comes from
        /// AutoHideWindowBase.ButtonColor1Def, and the two match only if that member holds the same
        /// color.
        /// </summary>
        [Description("Get/Set the button color (1).")]
        [Category("SDFaceButton")]
        [DefaultValue(typeof(Color), "WhiteSmoke")]
        public virtual Color ButtonColor1
        {
            get { return this.b_ButtonColor1; }
            set { this.b_ButtonColor1 = value; }
        }
        [Description("Get/Set the button color (2).")]
        [DefaultValue(typeof(Color), "DarkSlateBlue")]
        [Category("SDFaceButton")]
        public virtual Color ButtonColor2
        {
            get { return this.b_ButtonColor2; }
            set { this.b_ButtonColor2 = value; }
        }
        /// <summary>
        /// Same pattern as the button colors above: the attribute names "ControlDark", while
        /// InitializeProperties uses AutoHideWindowBase.ButtonColorShadowDef.
        /// </summary>
        [Description("Get/Set the button shadow color.")]
        [DefaultValue(typeof(Color), "ControlDark")]
        [Category("SDFaceButton")]
        public virtual Color ButtonColorShadow
        {
            get { return this.b_ButtonColorShadow; }
            set { this.b_ButtonColorShadow = value; }
        }
        [DefaultValue(true)]
        [Category("SDFaceButton")]
        [Description("Get/Set the button shadowing usage.")]
        public virtual bool ButtonShowShadow
        {
            get { return this.b_ButtonShowShadow; }
            set { this.b_ButtonShowShadow = value; }
        }
        /// <summary>
        /// The attribute's string "ForwardDiagonal" is turned into the enum value by the type's
        /// converter. It matches the literal used in InitializeProperties.
        /// </summary>
        [Description("Get/Set the button gradient mode.")]
        [Category("SDFaceButton")]
        [DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        public virtual LinearGradientMode ButtonGradientMode
        {
            get { return this.b_ButtonGradientMode; }
            set { this.b_ButtonGradientMode = value; }
        }

        /// <summary>
        /// The string "5,2,5,2" is parsed by Padding's type converter as left, top, right and
        /// bottom in that order. The runtime value comes from AutoHideWindowBase.TabPaddingDef.
        /// </summary>
        [DefaultValue(typeof(Padding), "5,2,5,2")]
        [Description("Get/Set the tab padding.")]
        [Category("SDFaceTab")]
        public virtual Padding TabPadding
        {
            get { return this.b_TabPadding; }
            set { this.b_TabPadding = value; }
        }
        /// <summary>
        /// Accepts any int, including negative values. How 0 or a negative width is treated depends
        /// on the code that reads this property.
        /// </summary>
        [DefaultValue(0)]
        [Category("SDFaceTab")]
        [Description("Get/Set the maximum width (in pixel) for the tab title.")]
        public virtual int TabTitleMaxWidth
        {
            get { return this.b_TabTitleMaxWidth; }
            set { this.b_TabTitleMaxWidth = value; }
        }
        /// <summary>
        /// The attribute's "Top" matches AutoHideWindowDirection.Top, which InitializeProperties
        /// assigns when there is no root.
        /// </summary>
        [Category("SDFaceTab")]
        [Description("Get/Set the direction of the tab title.")]
        [DefaultValue(typeof(AutoHideWindowDirection), "Top")]
        public virtual AutoHideWindowDirection TabAlignment
        {
            get { return this.b_TabAlignment; }
            set { this.b_TabAlignment = value; }
        }
        [Description("Get/Set the border color for tabs.")]
        [Category("SDFaceTab")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public virtual Color TabLineColor
        {
            get { return this.b_TabLineColor; }
            set { this.b_TabLineColor = value; }
        }
        /// <summary>
        /// "HotTrack" is parsed as the system color of that name, while InitializeProperties uses
        /// AutoHideWindowBase.TabActiveColorDef.
        /// </summary>
        [DefaultValue(typeof(Color), "HotTrack")]
        [Category("SDFaceTab")]
        [Description("Get/Set the border color for activated tab.")]
        public virtual Color TabActiveColor
        {
            get { return this.b_TabActiveColor; }
            set { this.b_TabActiveColor = value; }
        }
        /// <summary>
        /// The attribute declares false, while InitializeProperties assigns true. A designer can
        /// therefore show the freshly initialized value as changed from the default.
        /// </summary>
        [DefaultValue(false)]
        [Description("Get/Set the single panel style (automatically changed to the normal panel or not).")]
        [Category("SDBehaviorTab")]
        public virtual bool UseSinglePanelStyle
        {
            get { return this.b_UseSinglePanelStyle; }
            set { this.b_UseSinglePanelStyle = value; }
        }

        [Category("SDBehaviorOther")]
        [DefaultValue(true)]
        [Description("Get/Set the toolchip usage.")]
        public virtual bool UseToolTip
        {
            get { return this.b_UseToolTip; }
            set { this.b_UseToolTip = value; }
        }

        /// <summary>
        /// Per the UseGradientBar description, the toolbar's gradient setting depends on this flag.
        /// </summary>
        [DefaultValue(true)]
        [Description("Get/Set the toolbar usage.")]
        [Category("SDBehaviorBar")]
        public virtual bool UseBar
        {
            get { return this.b_UseBar; }
            set { this.b_UseBar = value; }
        }
        /// <summary>
        /// BarColor has no DefaultValue attribute. Its runtime default is SystemColors.Control, and
        /// it is copied from root like the other colors.
        /// </summary>
        [Category("SDFaceBar")]
        [Description("Get/Set the background color for the toolbar.")]
        public virtual Color BarColor
        {
            get { return this.b_BarColor; }
            set { this.b_BarColor = value; }
        }
        /// <summary>
        /// The description names ButtonColor1 and ButtonColor2 as the gradient colors, so changing
        /// either button color also changes a gradient toolbar.
        /// </summary>
        [DefaultValue(false)]
        [Category("SDFaceBar")]
        [Description("Get/Set the gradient color usage for the toolbar shown to top of the control.\nButtonColor1 and ButtonColor2 are used for gradation.")]
        public virtual bool UseGradientBar
        {
            get { return this.b_UseGradientBar; }
            set { this.b_UseGradientBar = value; }
        }

        /// <summary>
        /// The field and its constant use the name "AlwaysHoverAutoShow", while the constant is
        /// called sUseAutoShowOnMouseHover. Search by the string text when tracing this setting.
        /// </summary>
        [DefaultValue(false)]
        [Category("SDBehaviorAutoShow")]
        [Description("Get/Set automatic show during mounse hovering even if this tab has been hidden to the corners.")]
        public virtual bool AlwaysHoverAutoShow
        {
            get { return this.b_AlwaysHoverAutoShow; }
            set { this.b_AlwaysHoverAutoShow = value; }
        }
        /// <summary>
        /// The value is stored as given; neither zero nor a negative delay is rejected here.
        /// </summary>
        [Description("Get/Set the delay time to close the automatic show after mouse pointer goes out.")]
        [DefaultValue(500)]
        [Category("SDBehaviorAutoShow")]
        public virtual int AutoShowInterval
        {
            get { return this.b_AutoShowInterval; }
            set { this.b_AutoShowInterval = value; }
        }

        /// <summary>
        /// Get/Set the string for viewing on "Floating" menu item.
        /// </summary>
        [Category("SDFaceMenu")]
        [Description("Get/Set the text for \"Floating\" menu.")]
        [DefaultValue("ƒtƒ\u008D\u0081[ƒeƒBƒ“ƒO(&F)")]
        public virtual string TextOnFloating
        {
          // Unlike the properties above, the caption accessors use the field without "this.". The
          // behaviour is the same plain get and set.
          get { return b_TextOnFloating; }
          set { b_TextOnFloating = value; }
        }
        /// <summary>
        /// Get/Set the string for viewing on "FixedPane" menu item.
        /// </summary>
        [Description("Get/Set the text for \"Fixed Pane\" menu.")]
        [Category("SDFaceMenu")]
        [DefaultValue("ŒÅ’èƒyƒCƒ“(&N)")]
        public virtual string TextOnFixedPane
        {
          // No validation: null or empty text is stored unchanged. After a copy from root, the
          // value stays null unless it is set.
          get { return b_TextOnFixedPane; }
          set { b_TextOnFixedPane = value; }
        }
        /// <summary>
        /// The designer default "&amp;Dockable" is the same literal that InitializeProperties
        /// assigns.
        /// </summary>
        [Description("Get/Set the text for \"Dockable\" menu.")]
        [DefaultValue("&Dockable")]
        [Category("SDFaceMenu")]
        public virtual string TextOnDocking
        {
          get { return b_TextOnDocking; }
          set { b_TextOnDocking = value; }
        }
        /// <summary>
        /// The property is named TextOnAutoShow, while its caption and description speak of
        /// "Automatic Hide". Both refer to this one field.
        /// </summary>
        [Description("Get/Set the text for \"Automatic Hide\" menu.")]
        [Category("SDFaceMenu")]
        [DefaultValue("&Automatic Hide")]
        public virtual string TextOnAutoShow
        {
          get { return b_TextOnAutoShow; }
          set { b_TextOnAutoShow = value; }
        }
        /// <summary>
        /// The designer default and the runtime default are both "&amp;Close".
        /// </summary>
        [Description("Get/Set the text for \"Close\" menu.")]
        [Category("SDFaceMenu")]
        [DefaultValue("&Close")]
        public virtual string TextOnClose
        {
          get { return b_TextOnClose; }
          set { b_TextOnClose = value; }
        }
        /// <summary>
        /// Designer default and runtime default are the same literal, "Close all &amp;right panes".
        /// </summary>
        [DefaultValue("Close all &right panes")]
        [Category("SDFaceMenu")]
        [Description("Get/Set the text for \"Close all right panes\" menu.")]
        public virtual string TextOnCloseRightSide
        {
          get { return b_TextOnCloseRightSide; }
          set { b_TextOnCloseRightSide = value; }
        }
        /// <summary>
        /// This default keeps its trailing period in both the attribute and InitializeProperties.
        /// Changing one without the other makes the designer treat the value as non-default.
        /// </summary>
        [DefaultValue("Close all &left panes.")]
        [Category("SDFaceMenu")]
        [Description("Get/Set the text for \"Close all left panes\" menu.")]
        public virtual string TextOnCloseLeftSide
        {
          get { return b_TextOnCloseLeftSide; }
          set { b_TextOnCloseLeftSide = value; }
        }
        /// <summary>
        /// Both defaults are "Close &amp;all panes".
        /// </summary>
        [Category("SDFaceMenu")]
        [DefaultValue("Close &all panes")]
        [Description("Get/Set the text for \"Close all panes\" menu.")]
        public virtual string TextOnCloseAll
        {
          // The last of the eight caption properties. Like the others, it is set only in the
          // null-root branch of InitializeProperties.
          get { return b_TextOnCloseAll; }
          set { b_TextOnCloseAll = value; }
        }
        #endregion
        #endregion
    }
}
