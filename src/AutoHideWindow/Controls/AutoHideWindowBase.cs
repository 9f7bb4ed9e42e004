using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// The skelton class for AutoHideWindow with properties with INcompletely processed properties.
    /// </summary>
    public abstract  class AutoHideWindowBase  : System.Windows.Forms.ContainerControl, IAutoHideWindowConfigBase, IAutoHideWindowAppearance, ISupportBeginUpdate
    {
        #region Category names

        /// <summary>
        /// Category name for the behavior of the boarder lines between the internal panels.
        /// </summary>
        public const string CGBehaviorDock = "SDBehaviorDock";

        /// <summary>
        /// Category name for the face of the boarder lines between the internal panels.
        /// </summary>
        public const string CGFaceDock = "SDFaceDock";

        /// <summary>
        /// Category name for the behavior of the close buttons.
        /// </summary>
        public const string CGBehaviorButton = "SDBehaviorButton";

        /// <summary>
        /// Category name for the face of the close buttons.
        /// </summary>
        [Description("Get/Set close(X) button usage on the top-left corner.")]
        [DefaultValue(true)]
        public const string CGFaceButton = "SDFaceButton";

        /// <summary>
        /// Category name for the face of the tabs.
        /// </summary>
        public const string CGFaceTab = "SDFaceTab";

        /// <summary>
        /// Category name for the behavior of the tabs.
        /// </summary>
        public const string CGBehaviorTab = "SDBehaviorTab";

        /// <summary>
        /// Category name for the behavior of the other things.
        /// </summary>
        public const string CGFaceOther = "SDFaceOther";

        /// <summary>
        /// Category name for the behavior of the other things.
        /// </summary>
        public const string CGBehaviorOther = "SDBehaviorOther";

        /// <summary>
        /// Category name for the behavior of the bar.
        /// </summary>
        public const string CGBehaviorBar = "SDBehaviorBar";

        /// <summary>
        /// Category name for the face of the bar.
        /// </summary>
        public const string CGFaceBar = "SDFaceBar";

        /// <summary>
        /// Category name for the behavior of the auto-show.
        /// </summary>
        public const string CGBehaviorAutoShow = "SDBehaviorAutoShow";

        /// <summary>
        /// Category name for the menu face.
        /// </summary>
        public const string CGFaceMenu = "SDFaceMenu";

        /// <summary>
        /// Category name for the Events
        /// </summary>
        public const string CGEEvent = "SDEvent";

        #endregion

        #region Data members
        #region member values sets for default initialized properties when the instnace is creaed.

        /// <summary>
        /// The default color for the color 1 of the buttons
        /// </summary>
        internal static readonly Color ButtonColor1Def = Color.WhiteSmoke;

        /// <summary>
        /// The default color for the color 2 of the buttons
        /// </summary>
        internal static readonly Color ButtonColor2Def = Color.DarkSlateBlue;

        /// <summary>
        /// The default color for the shadow ot the buttons
        /// </summary>
        internal static readonly Color  ButtonColorShadowDef = SystemColors.ControlDarkDark;

        /// <summary>
        /// The default button shadowing usage.
        /// </summary>
        internal const bool ButtonShowShadowDef = true;

        /// <summary>
        /// The default button gradient mode.
        /// </summary>
        internal const LinearGradientMode ButtonGradientModeDef = LinearGradientMode.ForwardDiagonal;

        /// <summary>
        /// Tab title padding.
        /// </summary>
        internal static readonly Padding TabPaddingDef = new Padding(5, 2, 5, 2);

        /// <summary>
        /// The default maximum width for the tab title.
        /// </summary>
        internal const int TabTitleMaxWidthDef = 0;

        /// <summary>
        /// The default direction of the tab title.
        /// </summary>
        internal const AutoHideWindowDirection TabAlignmentDef = AutoHideWindowDirection.Top;

        /// <summary>
        /// Border line color for the tabs.
        /// </summary>
        internal static readonly Color TabLineColorDef = SystemColors.ControlDark;

        /// <summary>
        /// Background color for the active tabs.
        /// </summary>
        internal static readonly Color TabActiveColorDef = SystemColors.HotTrack;

        /// <summary>
        /// The default single panel style usage.
        /// </summary>
        internal const bool UseSinglePanelStyleDef = true;

        /// <summary>
        /// The default tooltip usage.
        /// </summary>
        internal const bool UseToolTipDef = true;

        /// <summary>
        /// The default toolbar usage.
        /// </summary>
        internal const bool UseBarDef = true;

        /// <summary>
        /// The default gradient color usage for the toolbar.
        /// </summary>
        internal const bool UseGradientBarDef = false;

        /// <summary>
        /// The default automatic show usage during mouse hovering.
        /// </summary>
        internal const bool UseAutoShowOnMouseHoverDef = false;

        /// <summary>
        /// The default delay time to close the automatic show.
        /// </summary>
        internal const int AutoShowIntervalDef = 500;

        #endregion

        #region Member values used to prevent from to call specific method.

        /// <summary>
        /// Indicator to prevent to connect events to BeginUpdate parameter.
        /// </summary>
        protected bool b_noConnectEvent = false;

        #endregion

        #region member values determines the appearances and the behaviors of the entire panes/slide tabs/tabs etc.

        /// <summary>
        /// Foreground for the second character
        /// </summary>
        protected Color b_ForeColor2;

        /// <summary>
        /// Base background color of the toolbar.
        /// </summary>
        protected Color b_BarColor;

        /// <summary>
        /// Whether using gradient color for the toolbar.
        /// </summary>
        protected bool b_useGradientBar;

        #endregion

        #region Event handling delegates

        /// <summary>
        /// Delegate for BeforeCloseTabPage event handler
        /// </summary>
        internal BeforeCloseTabPageEventHandler e_beforeCloseTabPage = null;

        /// <summary>
        /// Delegate for AfterCloseTabPage event handler
        /// </summary>
        internal AfterCloseTabPageEventHandler e_afterCloseTabPage = null;

        /// <summary>
        /// Delegate for BeforeClosePane event handler
        /// </summary>
        internal CancelAndDisposeEventHandler e_beforeClosePane = null;

        /// <summary>
        /// Delegate for the ChangedSelectedIndex event handler.
        /// </summary>
        internal EventHandler e_changedSelectedIndex = null;

        /// <summary>
        /// Delegate for the AfterCreatePane event handler.
        /// </summary>
        internal ChangedPaneCompositionEventHandler e_afterCreatePane = null;

        /// <summary>
        /// Delegate for the AfterMergedPane event handler.
        /// </summary>
        internal ChangedPaneCompositionEventHandler e_afterMergedPane = null;

        /// <summary>
        /// Delegate for the AfterDockedPane event handler.
        /// </summary>
        internal ChangedPaneCompositionEventHandler e_afterDockedPane = null;
        #endregion

        #endregion

        #region Properties
        #region Category "SDFaceButton"

        /// <summary>
        /// Get/Set the button color (1).
        /// </summary>
        [Category(CGFaceButton),
        Description("Get/Set the button color (1)."),
        DefaultValue(typeof(Color), "WhiteSmoke")]
        public abstract Color ButtonColor1 { get; set; }

        /// <summary>
        /// Get/Set the button color (2).
        /// </summary>
        [Category(CGFaceButton),
        Description("Get/Set the button color (2)."),
        DefaultValue(typeof(Color), "DarkSlateBlue")]
        public abstract Color ButtonColor2 { get; set; }

        /// <summary>
        /// Get/Set the button shadow color.
        /// </summary>
        [Category(CGFaceButton),
        Description("Get/Set the button shadow color."), 
        DefaultValue(typeof(Color), "ControlDarkDark")]
        public abstract Color ButtonColorShadow { get; set; }

        /// <summary>
        /// Get/Set the button shadowing usage.
        /// </summary>
        [Category(CGFaceButton),
        Description("Get/Set the button shadowing usage."),
        DefaultValue(true)]
        public abstract bool ButtonShowShadow{ get; set; }

        /// <summary>
        /// Get/Set the button gradient mode.
        /// </summary>
        [Category(CGFaceButton),
        Description("Get/Set the button gradient mode."),
        DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        public abstract LinearGradientMode ButtonGradientMode { get; set; }

        #endregion

        #region Category "SDFaceTab"

        /// <summary>
        /// Get/Set the character color for the tab title.  At this time, this property is not used.
        /// </summary>
        [Category(CGFaceTab),
        Description("Get/Set the foreground color for the bar and automatic shown characters.\n" +
        "At this time, ForeColor is used for the tab tile characters.")]
        public virtual Color ForeColor2
        {
            get
            {
                return b_ForeColor2;
            }
            set
            {
                b_ForeColor2 = value;
            }
        }

        /// <summary>
        /// Get/Set the tab padding.
        /// </summary>
        [Category(CGFaceTab),
        Description("Get/Set the tab padding."),
        DefaultValue(typeof(Padding), "5,2,5,2")]
        public abstract Padding TabPadding { get; set; }

        /// <summary>
        /// Get/Set the maximum width (in pixel) for the tab title.
        /// </summary>
        [Category(CGFaceTab),
        Description("Get/Set the maximum width (in pixel) for the tab title."),
        DefaultValue(0)]
        public abstract int TabTitleMaxWidth { get; set; }

        /// <summary>
        /// Get/Set the direction of the tab title.
        /// </summary>
        [Category(CGFaceTab),
        Description("Get/Set the direction of the tab title."),
        DefaultValue(typeof(AutoHideWindowDirection), "Top")]
        public abstract AutoHideWindowDirection TabAlignment { get; set; }

        /// <summary>
        /// Get/Set the border color of tabs.
        /// </summary>
        [Category(CGFaceTab),
        Description("Get/Set the border color of tabs."),
        DefaultValue(typeof(Color), "ControlDark")]
        public abstract Color TabLineColor { get; set; }

        /// <summary>
        /// Get/Set the border color of activated tab.
        /// </summary>
        [Category(CGFaceTab),
        Description("Get/Set the border color of activated tab."),
        DefaultValue(typeof(Color), "HotTrack")]
        public abstract Color TabActiveColor { get; set; }

        #endregion

        #region Category "SDBehaviorTab"

        /// <summary>
        /// Get/Set the single panel style (automatically changed to the normal panel or not).
        /// </summary>
        [Category(CGBehaviorTab),
        Description("Get/Set the single panel style (automatically changed to the normal panel or not)."),
        DefaultValue(true)]
        public abstract bool UseSinglePanelStyle { get; set; }

        #endregion

        #region Category "SDBehaviorOther"

        /// <summary>
        /// Get/Set the tooltip usage.
        /// </summary>
        [Category(CGBehaviorOther),
        Description("Get/Set the tooltip usage."),
        DefaultValue(true)]
        public abstract bool UseToolTip { get; set; }

        #endregion

        #region Category "SDBehaviorBar"

        /// <summary>
        /// Get/Set the toolbar usage.
        /// </summary>
        [Category(CGBehaviorBar),
        Description("Get/Set the toolbar usage.")]
        public abstract bool UseBar { get; set; }

        #endregion

        #region Category "SDFaceBar"

        /// <summary>
        /// Get/Set the background color for the toolbar.
        /// </summary>
        [Category(CGFaceBar),
        Description("Get/Set the background color for the toolbar.")]
        public abstract Color BarColor { get; set; }

        /// <summary>
        /// Get/Set the gradient color usage for the toolbar shown to top of the control.\nButtonColor1 and ButtonColor2 are used for gradation.
        /// </summary>
        [Category(CGFaceBar),
        Description("Get/Set the gradient color usage for the toolbar shown to top of the control.\n" +
        "ButtonColor1 and ButtonColor2 are used for gradation."),
        DefaultValue(false)]
        public abstract bool UseGradientBar{ get; set; }

        #endregion

        #region Category "SDBehaviorAutoShow"

        /// <summary>
        /// Get/Set automatic show during mounse hovering even if this tab has been hidden to the corners.
        /// </summary>
        [Category(CGBehaviorAutoShow),
        Description("Get/Set automatic show during mounse hovering even if this tab has been hidden to the corners."),
        DefaultValue(false)]
        public abstract bool AlwaysHoverAutoShow { get; set; }

        /// <summary>
        /// Get/Set the delay time to close the automatic show after mouse pointer goes out.
        /// </summary>
        [Category(CGBehaviorAutoShow),
        Description("Get/Set the delay time to close the automatic show after mouse pointer goes out."), 
        DefaultValue(AutoShowIntervalDef)]
        public abstract int AutoShowInterval { get; set; }

        #endregion

        #endregion

        #region Functions/methods 

        /// <summary>
        /// Initlalize the main properties of this class.
        /// </summary>
        /// <param name="root">When null is set, default values are used, otherwise each property of this object is cpoied.</param>
        internal virtual void InitalizeMainProperties(IAutoHideWindowConfigBase root)
        {
            #region When the default properties are used.
            // A null root restores the built-in defaults and returns early, so nothing from the
            // copy branch below runs and no event handlers are chained.
            if (root == null)
            {
                //call base class method.
                this.AllowDrop = true;

                // The field is written directly instead of through the virtual ForeColor2 setter.
                // That starts ForeColor2 equal to ForeColor, so ShouldSerializeForeColor2 returns
                // false for a fresh control.
                this.b_ForeColor2 = this.ForeColor;
                this.UseGradientBar = false;
                // Each default here must agree with the DefaultValue attribute on the matching
                // property. If they differ, the designer shows the value as changed and writes it
                // out.
                this.ButtonColor1 = AutoHideWindowBase.ButtonColor1Def;
                this.ButtonColor2 = AutoHideWindowBase.ButtonColor2Def;
                this.ButtonColorShadow = AutoHideWindowBase.ButtonColorShadowDef;
                this.ButtonShowShadow = true;
                this.ButtonGradientMode = LinearGradientMode.ForwardDiagonal;
                this.UseBar = true;
                // The field is written directly because BarColor is abstract and its setter may
                // react. Starting it at SystemColors.Control makes ShouldSerializeBarColor false
                // while BackColor is also Control.
                this.b_BarColor = SystemColors.Control;
                this.TabPadding = TabPaddingDef;
                this.TabActiveColor = TabActiveColorDef;
                this.TabLineColor = TabLineColorDef;
                this.UseSinglePanelStyle = true;
                this.TabAlignment = AutoHideWindowDirection.Top;
                this.TabTitleMaxWidth = 0;
                this.UseToolTip = true;
                // This shares AutoShowIntervalDef with the DefaultValue attribute on
                // AutoShowInterval, so the attribute and the runtime default stay at 500 together.
                this.AutoShowInterval = AutoHideWindowBase.AutoShowIntervalDef;
                this.AlwaysHoverAutoShow = false;
                return;
            }
            #endregion

            #region When the specified properties are used.

            //call base class method.
            this.AllowDrop = root.AllowDrop;

            // The copy branch reads every property from root, so root must be fully initialized.
            // AllowDrop, ForeColor, BackColor and Font come from root as well.
            this.UseGradientBar = root.UseGradientBar;
            this.ButtonColor1 = root.ButtonColor1;
            this.ButtonColor2 = root.ButtonColor2;
            this.ButtonColorShadow = root.ButtonColorShadow;
            this.ButtonShowShadow = root.ButtonShowShadow;
            this.ButtonGradientMode = root.ButtonGradientMode;
            this.UseBar = root.UseBar;
            this.TabPadding = root.TabPadding;
            this.TabActiveColor = root.TabActiveColor;
            this.TabLineColor = root.TabLineColor;
            
            this.UseSinglePanelStyle = root.UseSinglePanelStyle;
            this.TabAlignment = root.TabAlignment;
            this.TabTitleMaxWidth = root.TabTitleMaxWidth;
            this.UseToolTip = root.UseToolTip;
            this.AutoShowInterval = root.AutoShowInterval;
            this.AlwaysHoverAutoShow = root.AlwaysHoverAutoShow;

            //Appearances
            this.ForeColor = root.ForeColor;
            // The field is seeded with root.ForeColor before the ForeColor2 setter runs, so a
            // derived setter that reads the field sees root's colour rather than a stale one. The
            // setter then stores root.ForeColor2.
            this.b_ForeColor2 = root.ForeColor;
            this.ForeColor2 = root.ForeColor2;
            // The field is seeded with root.BackColor before BarColor is assigned, mirroring the
            // ForeColor2 step above.
            this.b_BarColor = root.BackColor;
            this.BarColor = root.BarColor;
            // BackColor is assigned after BarColor. ShouldSerializeBarColor compares the two, so
            // the comparison uses root's final values.
            this.BackColor = root.BackColor;
            this.Font = root.Font;

            //Callback delegates.
            if (root is AutoHideWindowBase && !this.b_noConnectEvent)
            {
                AutoHideWindowBase base_root = root as AutoHideWindowBase;

                // Delegates are immutable, so this copies root's handler lists as they are now.
                // Handlers added to root later do not reach this instance. Adding a null delegate
                // does nothing, and running this path twice attaches each handler twice.
                this.e_beforeCloseTabPage += base_root.e_beforeCloseTabPage;
                this.e_afterCloseTabPage += base_root.e_afterCloseTabPage;
                this.e_beforeClosePane += base_root.e_beforeClosePane;
                this.e_changedSelectedIndex += base_root.e_changedSelectedIndex;
                this.e_afterCreatePane += base_root.e_afterCreatePane;
                this.e_afterMergedPane += base_root.e_afterMergedPane;
                this.e_afterDockedPane += base_root.e_afterDockedPane;
            }

            #endregion
        }

       /// <summary>
       /// All pane is locked to refresh from versio 3.0.3.
       /// </summary>
        public abstract void BeginUpdate();

        /// <summary>
        /// All pane is unlocked to refresh from versio 3.0.3.
        /// </summary>
        public abstract void EndUpdate();

        /// <summary>
        /// Detailed Lock/unlock level (Ignore locking event when same level ast No previous lock depth.) from versio 3.0.3.
        /// </summary>
        public abstract int UpdateDepth { get; }

        #region Show/Hide properties for the autoshwodata

        /// <summary>
        /// Designer convention: ForeColor2 is written out only when it differs from ForeColor.
        /// Color.Equals also compares the name, so Color.Red and Color.FromArgb(255, 0, 0) count as
        /// different here.
        /// </summary>
        public bool ShouldSerializeForeColor2()
        {
            return (!this.ForeColor2.Equals(ForeColor));
        }

        /// <summary>
        /// Designer convention for BarColor, which has no DefaultValue attribute.
        /// </summary>
        public bool ShouldSerializeBarColor()
        {

            // BarColor is written out only when it differs from BackColor and is not Color.Empty.
            // For example, with BackColor = Control and the bar at Control, nothing is written.
            // With the bar at Navy, it is written.
            return (!this.BackColor.Equals(b_BarColor) && !b_BarColor.Equals(Color.Empty));
        }

        #endregion

        #region Events

        #region Category "SDEvents"

        /// <summary>
        /// Delegates when closing the tab by user operation.
        /// </summary>
        [Category(CGEEvent),
        Description("Asserted when closing the tab by user operation."),]
        public event BeforeCloseTabPageEventHandler BeforeCloseTabPage
        {
            // The public event only forwards to the internal field, so that
            // InitalizeMainProperties can copy the handler list to another instance.
            add { this.e_beforeCloseTabPage += value; }
            remove { this.e_beforeCloseTabPage -= value; }
        }

        /// <summary>
        /// Delegates after closing the tab by user operation.
        /// </summary>
        [Category(CGEEvent),
        Description("Asserted after BeforeCloseTabPage was processed.")]
        public event AfterCloseTabPageEventHandler AfterCloseTabPage
        {
            // Forwards to e_afterCloseTabPage for the same reason as BeforeCloseTabPage.
            add { this.e_afterCloseTabPage += value; }
            remove { this.e_afterCloseTabPage -= value; }
        }

        /// <summary>
        /// Delegates when the number of tabs becomes 0.
        /// </summary>
        [Category(CGEEvent),
        Description("Asserted when the number of tab pages becomes 0.")]
        public event CancelAndDisposeEventHandler BeforeClosePane
        {
            // Forwards to e_beforeClosePane, which InitalizeMainProperties copies between
            // instances.
            add { this.e_beforeClosePane += value; }
            remove { this.e_beforeClosePane -= value; }
        }

        /// <summary>
        /// Delegates when the active tab was changed.
        /// </summary>
        [Category(CGEEvent),
        Description("Asserted when the active tab was changed.  Not asserted during sliding.")]
        public event EventHandler ChangedSelectedIndex
        {
            // Forwards to e_changedSelectedIndex, which InitalizeMainProperties copies between
            // instances.
            add { this.e_changedSelectedIndex += value; }
            remove { this.e_changedSelectedIndex -= value; }
        }

        /// <summary>
        /// Delegates when the pane was created by user operation.
        /// </summary>
        [Category(CGEEvent),
        Description("Asserted just after the new pane was created by user operation.")]
        public event ChangedPaneCompositionEventHandler AfterCreatePane
        {
            // Forwards to e_afterCreatePane, which InitalizeMainProperties copies between
            // instances.
            add { this.e_afterCreatePane += value; }
            remove { this.e_afterCreatePane -= value; }
        }

        /// <summary>
        /// Delegates when the panes were merged.
        /// </summary>
        [Category(CGEEvent),
        Description("Asserted just after the panes were merged by user operation.")]
        public event ChangedPaneCompositionEventHandler AfterMergedPane
        {
            // Forwards to e_afterMergedPane, which InitalizeMainProperties copies between
            // instances.
            add { this.e_afterMergedPane += value; }
            remove { this.e_afterMergedPane -= value; }
        }

        /// <summary>
        /// Delegates when the pane was docked.
        /// </summary>
        [Category(CGEEvent),
        Description("Asserted when the pane was docked by user operation.")]
        public event ChangedPaneCompositionEventHandler AfterDockedPane
        {
            // Forwards to e_afterDockedPane, which InitalizeMainProperties copies between
            // instances.
            add { this.e_afterDockedPane += value; }
            remove { this.e_afterDockedPane -= value; }
        }
        #endregion
        #endregion

        #endregion

        #region constructor

        /// <summary>
        /// Create the instance of AutoHideWindow class.
        /// </summary>
        /// <mode>2007/09/08 1.0</mode>
        public AutoHideWindowBase()
           : base()
        {
  
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Set the ToolStripProfeesionalAppearance to the AutoHideWindow
        /// </summary>
        /// <param name="item">Target AutoHideWindow.</param>
        /// <param name="table">HasValueTable of the ProfessionalColorTable</param>
        public static void SetToolStripAppearance(AutoHideWindowBase item, System.Windows.Forms.ProfessionalColorTable table)
        {
            // item and table must be non-null. Every setter below runs between BeginUpdate and
            // EndUpdate, and the two calls must stay paired so UpdateDepth returns to where it
            // started.
            item.BeginUpdate();

            // This overload always turns the gradient bar on. Use the overload with useGradientBar
            // to leave it off.
            item.UseGradientBar = true;
            // ButtonColor1 and ButtonColor2 are also the two ends of the bar gradient, so the
            // table's tool strip gradient colours the bar too.
            item.ButtonColor1 = table.ToolStripGradientBegin;
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            // The active tab takes the table's CheckBackground, which is the colour a professional
            // tool strip uses for checked items.
            item.TabActiveColor  = table.CheckBackground;

            item.EndUpdate();
        }

        /// <summary>
        /// Set the ToolStripProfeesionalAppearance to the AutoHideWindow
        /// </summary>
        /// <param name="item">Target AutoHideWindow.</param>
        /// <param name="table">HasValueTable of the ProfessionalColorTable</param>
        /// <param name="useGradientBar"></param>
        public static void SetToolStripAppearance(
            AutoHideWindowBase item, 
            System.Windows.Forms.ProfessionalColorTable table, 
            bool useGradientBar)
        {
            // item and table must be non-null. The setters stay between the paired BeginUpdate and
            // EndUpdate calls.
            item.BeginUpdate();

            // Unlike the two-argument overload, the caller decides whether the bar uses the
            // gradient.
            item.UseGradientBar = useGradientBar;
            item.ButtonColor1 = table.ToolStripGradientBegin;
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;

            item.EndUpdate();
        }

        /// <summary>
        /// Set the ToolStripProfeesionalAppearance to the AutoHideWindow
        /// </summary>
        /// <param name="item">Target AutoHideWindow.</param>
        /// <param name="table">HasValueTable of the ProfessionalColorTable</param>
        /// <param name="foreCol1">ForeColor</param>
        /// <param name="foreCol2">ForeColor2</param>
        /// <param name="backCol">BackColor</param>
        public static void SetToolStripAppearance(
            AutoHideWindowBase item,
            System.Windows.Forms.ProfessionalColorTable table,
            Color foreCol1,
            Color foreCol2,
            Color backCol)
        {
            // item and table must be non-null. The setters stay between the paired BeginUpdate and
            // EndUpdate calls.
            item.BeginUpdate();

            item.UseGradientBar = true;

            // ForeColor is set before ForeColor2, so ShouldSerializeForeColor2 afterwards compares
            // against the new ForeColor.
            item.ForeColor  = foreCol1;
            item.ForeColor2 = foreCol2;
            // BackColor is taken from the caller, not the table, and it decides whether BarColor
            // is serialized.
            item.BackColor  = backCol;

            item.ButtonColor1 = table.ToolStripGradientBegin;
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;

            item.EndUpdate();
        }

        /// <summary>
        /// Set the ToolStripProfeesionalAppearance to the AutoHideWindow
        /// </summary>
        /// <param name="item">Target AutoHideWindow.</param>
        /// <param name="table">HasValueTable of the ProfessionalColorTable</param>
        /// <param name="foreCol1">ForeColor</param>
        /// <param name="foreCol2">ForeColor2</param>
        /// <param name="backCol">BackColor</param>
        /// <param name="useGradientBar">UseGradientBar</param>
        public static void SetToolStripAppearance(
            AutoHideWindowBase item, 
            System.Windows.Forms.ProfessionalColorTable table,
            Color foreCol1,
            Color foreCol2,
            Color backCol,
            bool useGradientBar)
        {
            // item and table must be non-null. The setters stay between the paired BeginUpdate and
            // EndUpdate calls.
            item.BeginUpdate();

            item.UseGradientBar = useGradientBar;

            // This follows the same order as the five-argument overload, but the gradient choice
            // comes from the caller.
            item.ForeColor = foreCol1;
            item.ForeColor2 = foreCol2;
            item.BackColor = backCol;

            item.ButtonColor1 = table.ToolStripGradientBegin;
            item.ButtonColor2 = table.ToolStripGradientEnd;
            item.ButtonColorShadow = table.GripDark;
            item.TabLineColor = table.ToolStripBorder;
            item.TabActiveColor = table.CheckBackground;

            item.EndUpdate();
        }

        /// <summary>
        /// Set the ToolStripProfeesionalAppearance to the AutoHideWindow
        /// </summary>
        /// <param name="item">Target AutoHideWindow.</param>
        /// <param name="table">HasValueTable of the ProfessionalColorTableForAutoHideWindow</param>
        public static void SetToolStripAppearance(
            AutoHideWindowBase item,
            ProfessionalColorTableForAutoHideWindow table)
        {
            // Every value comes from the custom table, including UseGradientBar and the three text
            // and background colours. item and table must be non-null.
            item.BeginUpdate();

            item.UseGradientBar = table.UseGradientBar;

            item.ForeColor = table.ForeColor;
            item.ForeColor2 = table.ForeColor2;
            item.BackColor = table.BackColor;

            item.ButtonColor1 = table.ButtonColor1;
            item.ButtonColor2 = table.ButtonColor2;
            item.ButtonColorShadow = table.ButtonColorShadow;
            item.TabLineColor = table.TabLineColor;
            item.TabActiveColor = table.TabActiveColor;

            item.EndUpdate();
        }

        #endregion

    }

}
