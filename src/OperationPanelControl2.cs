/*
 * Shows a row of image buttons, one for each entry of an OperationBroker2 set, and links each
 * button both ways to its broker: a click calls the broker's NotityOperationSelection, and a
 * change of the broker's Active flag enables or disables the button. Setting BrokerSet rebuilds
 * the buttons through updateControls, which also reports each broker's Active state to the
 * matching edit or debug menu listener by comparing the button caption with fixed strings. The
 * public Cut, Copy, Run, Step and similar methods find a button by caption and click it in code,
 * so a menu command takes the same path as a toolbar click. Lock and Unlock share a set of
 * category names that keeps the whole strip disabled while any name is held.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Nls;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// The control is both the toolbar and the bridge to the application's edit and debug menus: it
    /// raises the per-item change-request events so those menus can mirror button availability, and
    /// it implements the menu callback interfaces by clicking its own buttons.
    /// </summary>
    public class OperationPanelControl2 : System.Windows.Forms.UserControl, IItemizing, IMessaging, IEditMenuDefinition, IDebugMenuCallbacks
    {
        #region "Broker Categories"
        /// <summary>
        /// Category names are compared against the text of the first toolbar button in
        /// tabControl_SelectedChanged to decide which menu gets its initial state.
        /// </summary>
        private const String BrokerCategoryEdit = "Edit";
        private const String BrokerCategoryDebug = "Debug";

        // Edit menu
        private const String BrokerCaptionRun = "Run";
        /// <summary>
        /// Caption constants are the strings selectButton compares with button text, so each one
        /// must equal the Caption of the broker whose button it should click.
        /// </summary>
        private const String BrokerCaptionPause = "Pause";
        private const String BrokerCaptionInsert = "Insert";
        private const String BrokerCaptionDelete = "Delete";
        private const String BrokerCaptionCopy = "Copy";
        private const String BrokerCaptionCut = "Cut";
        private const String BrokerCaptionPaste = "Paste";
        // Debug menu
        private const String BrokerCaptionAbort = "Abort";
        private const String BrokerCaptionStep = "Step";
        private const String BrokerCaptionBreak = "Break";
        private const String BrokerCaptionInspect = "Inspect";
        // Select menu
        private const String BrokerCaptionLineSelection = "Line Selection";
        private const String BrokerCaptionBlockSelection = "Block Selection";

        #endregion

        /// <summary>
        /// Delegate fields back the explicit event accessors below; keeping them as fields lets the
        /// class null-check and invoke each one directly from menuEventChange and
        /// tabControl_SelectedChanged.
        /// </summary>
        private EditMenuDefinitionChangeRequestEventHandler editMenuDefinitionChangeRequest;
        /// <summary>
        /// Raised for both the line and block selection buttons with a mode string, the broker's
        /// Active flag and this control as sender.
        /// </summary>
        private EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler editMenuDefinitionLineOrBlockSelectionChangeRequest;

        /// <summary>
        /// Each edit-item handler receives the Active flag of the broker whose caption matches that
        /// item, plus this control as sender.
        /// </summary>
        private EditMenuDefinitionInsertChangeRequestEventHandler editMenuDefinitionInsertChangeRequest;
        private EditMenuDefinitionDeleteChangeRequestEventHandler editMenuDefinitionDeleteChangeRequest;
        private EditMenuDefinitionCopyChangeRequestEventHandler editMenuDefinitionCopyChangeRequest;
        private EditMenuDefinitionCutChangeRequestEventHandler editMenuDefinitionCutChangeRequest;
        private EditMenuDefinitionPasteChangeRequestEventHandler editMenuDefinitionPasteChangeRequest;

        /// <summary>
        /// Whole-menu handlers for the edit and debug menus receive an initial state from stateList
        /// instead of a single broker's flag.
        /// </summary>
        private DebugMenuDefinitionChangeRequestEventHandler debugMenuDefinitionChangeRequest;
        /// <summary>
        /// Run and Pause listeners are always notified together from menuEventChange, each with the
        /// opposite item forced to false.
        /// </summary>
        private DebugMenuDefinitionRunChangeRequestEventHandler debugMenuDefinitionRunChangeRequest;
        private DebugMenuDefinitionPauseChangeRequestEventHandler debugMenuDefinitionPauseChangeRequest;
        private DebugMenuDefinitionAbortChangeRequestEventHandler debugMenuDefinitionAbortChangeRequest;
        private DebugMenuDefinitionStepChangeRequestEventHandler debugMenuDefinitionStepChangeRequest;
        private DebugMenuDefinitionBreakChangeRequestEventHandler debugMenuDefinitionBreakChangeRequest;
        private DebugMenuDefinitionInspectChangeRequestEventHandler debugMenuDefinitionInspectChangeRequest;
        
        /// <summary>
        /// Created lazily on the first updateControls call and never replaced afterwards; null
        /// until then, which every member that touches it checks first.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip;

        /// <summary>
        /// Source of the buttons: index i of this set is bound to toolStrip.Items[i], so the two
        /// must have the same count after updateControls.
        /// </summary>
        private OperationBrokerSet2 brokerSet;

        /// <summary>
        /// Holds one EventConnection2 per bound button; kept so updateControls can detach every old
        /// handler before binding again.
        /// </summary>
        private ArrayList eventConnectionList;

        /// <summary>
        /// Supplies the initial menu states sent when the first button's caption names a category.
        /// </summary>
        private MenuStateList stateList = new MenuStateList();

        /// <summary>
        /// Backing delegate for ButtonRowsChanged; raised only from
        /// tabControl_SelectedIndexChanged.
        /// </summary>
        private EventHandler buttonRowsChangedEventHandler = null;

        private IMessenger messenger = null;
        private IItemizer itemizer = null;
        /// <summary>
        /// Set of category names currently holding the lock; a name appears at most once, so
        /// locking the same category twice needs only one Unlock.
        /// </summary>
        private StringCollection lockedCategories;

        /// <summary>
        /// Starts with no toolbar and no brokers; the strip is built only when BrokerSet is first
        /// assigned.
        /// </summary>
        public OperationPanelControl2()
        {
            this.toolStrip = null;
            this.brokerSet = null;

            this.lockedCategories = new System.Collections.Specialized.StringCollection();

            this.eventConnectionList = new ArrayList();
        }

        /// <summary>
        /// Assigning rebuilds buttons and bindings at once; assigning null still creates the strip
        /// but leaves any existing buttons unbound.
        /// </summary>
        public OperationBrokerSet2 BrokerSet
        {
            get { return brokerSet; }
            set
            {
                brokerSet = value;
                // Runs before OnResize so the layout pass sees the new buttons.
                updateControls();
                OnResize(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stores the itemizer for the IItemizing contract; nothing else in this class reads it.
        /// </summary>
        public void SetItemizer(IItemizer itemizer)
        {
            this.itemizer = itemizer;            
        }

        /// <summary>
        /// Stores the messenger for the IMessaging contract; nothing else in this class reads it.
        /// </summary>
        public void SetMessenger(IMessenger messenger)
        {
            this.messenger = messenger;
        }

        /// <summary>
        /// Disables the strip for as long as the category stays in the set. Example: Lock("A"),
        /// Lock("B"), Unlock("A") leaves it disabled; Unlock("B") then empties the set and enables
        /// it again.
        /// </summary>
        public void Lock(String category)
        {
            if (!(this.lockedCategories.Contains(category)))
            {
                this.lockedCategories.Add(category);
            }
            // Before the strip exists the name is still recorded, but nothing is disabled, and the
            // strip created later starts enabled.
            if (this.toolStrip != null)
            {
                this.toolStrip.Enabled = false;
            }
                        
        }

        /// <summary>
        /// Removing an absent name is harmless; the strip is enabled again only when the last held
        /// category is released.
        /// </summary>
        public void Unlock(String category)
        {
            if (this.lockedCategories.Contains(category))
            {
                this.lockedCategories.Remove(category);
            }
            if ((this.toolStrip != null) && (this.lockedCategories.Count == 0))
            {
                this.toolStrip.Enabled = true;
            }
            
        }

        /// <summary>
        /// Reports false while no strip exists. The setter changes Enabled directly without
        /// consulting lockedCategories, and a later Unlock that empties the set enables the strip
        /// again.
        /// </summary>
        public bool OperationPanelEnabled
        {
            get
            {
                return ((this.toolStrip != null) && (this.toolStrip.Enabled));
            }
            set
            {
                if (this.toolStrip != null)
                {
                    this.toolStrip.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Explicit accessors store subscribers in buttonRowsChangedEventHandler so the raising
        /// code can test it for null.
        /// </summary>
        public event EventHandler ButtonRowsChanged
        {
            add
            {
                this.buttonRowsChangedEventHandler += value;
            }
            remove
            {
                this.buttonRowsChangedEventHandler -= value;
            }
        }

        /// <summary>
        /// Receives the edit menu's initial state when the first button's caption equals the debug
        /// category name.
        /// </summary>
        public event EditMenuDefinitionChangeRequestEventHandler EditMenuDefinitionChangeRequest
        {
            add
            {
                this.editMenuDefinitionChangeRequest += value;
            }
            remove
            {
                this.editMenuDefinitionChangeRequest -= value;
            }
        }

        public event EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler EditMenuDefinitionLBSelectionChangeRequest
        {
            add
            {
                this.editMenuDefinitionLineOrBlockSelectionChangeRequest += value;
            }
            remove
            {
                this.editMenuDefinitionLineOrBlockSelectionChangeRequest -= value;
            }
        }

        public event EditMenuDefinitionInsertChangeRequestEventHandler EditMenuDefinitionInsertChangeRequest
        {
            add
            {
                this.editMenuDefinitionInsertChangeRequest += value;
            }
            remove
            {
                this.editMenuDefinitionInsertChangeRequest -= value;
            }
        }

        public event EditMenuDefinitionDeleteChangeRequestEventHandler EditMenuDefinitionDeleteChangeRequest
        {
            add
            {
                this.editMenuDefinitionDeleteChangeRequest += value;
            }
            remove
            {
                this.editMenuDefinitionDeleteChangeRequest -= value;
            }
        }

        public event EditMenuDefinitionCopyChangeRequestEventHandler EditMenuDefinitionCopyChangeRequest
        {
            add
            {
                this.editMenuDefinitionCopyChangeRequest += value;
            }
            remove
            {
                this.editMenuDefinitionCopyChangeRequest -= value;
            }
        }

        public event EditMenuDefinitionCutChangeRequestEventHandler EditMenuDefinitionCutChangeRequest
        {
            add
            {
                this.editMenuDefinitionCutChangeRequest += value;
            }
            remove
            {
                this.editMenuDefinitionCutChangeRequest -= value;
            }
        }

        public event EditMenuDefinitionPasteChangeRequestEventHandler EditMenuDefinitionPasteChangeRequest
        {
            add
            {
                this.editMenuDefinitionPasteChangeRequest += value;
            }
            remove
            {
                this.editMenuDefinitionPasteChangeRequest -= value;
            }
        }

        /// <summary>
        /// Receives the debug menu's initial state when the first button's caption equals the edit
        /// category name.
        /// </summary>
        public event DebugMenuDefinitionChangeRequestEventHandler DebugMenuDefinitionChangeRequest
        {
            add
            {
                this.debugMenuDefinitionChangeRequest += value;
            }
            remove
            {
                this.debugMenuDefinitionChangeRequest -= value;
            }
        }

        public event DebugMenuDefinitionRunChangeRequestEventHandler DebugMenuDefinitionRunChangeRequest
        {
            add
            {
                this.debugMenuDefinitionRunChangeRequest += value;
            }
            remove
            {
                this.debugMenuDefinitionRunChangeRequest -= value;
            }
        }

        public event DebugMenuDefinitionPauseChangeRequestEventHandler DebugMenuDefinitionPauseChangeRequest
        {
            add
            {
                this.debugMenuDefinitionPauseChangeRequest += value;
            }
            remove
            {
                this.debugMenuDefinitionPauseChangeRequest -= value;
            }
        }

        public event DebugMenuDefinitionAbortChangeRequestEventHandler DebugMenuDefinitionAbortChangeRequest
        {
            add
            {
                this.debugMenuDefinitionAbortChangeRequest += value;
            }
            remove
            {
                this.debugMenuDefinitionAbortChangeRequest -= value;
            }
        }

        public event DebugMenuDefinitionStepChangeRequestEventHandler DebugMenuDefinitionStepChangeRequest
        {
            add
            {
                this.debugMenuDefinitionStepChangeRequest += value;
            }
            remove
            {
                this.debugMenuDefinitionStepChangeRequest -= value;
            }
        }

        public event DebugMenuDefinitionBreakChangeRequestEventHandler DebugMenuDefinitionBreakChangeRequest
        {
            add
            {
                this.debugMenuDefinitionBreakChangeRequest += value;
            }
            remove
            {
                this.debugMenuDefinitionBreakChangeRequest -= value;
            }
        }

        public event DebugMenuDefinitionInspectChangeRequestEventHandler DebugMenuDefinitionInspectChangeRequest
        {
            add
            {
                this.debugMenuDefinitionInspectChangeRequest += value;
            }
            remove
            {
                this.debugMenuDefinitionInspectChangeRequest -= value;
            }
        }
        
        /// <summary>
        /// Makes the strip match brokerSet: detach old bindings, create the strip if needed, grow
        /// or shrink the button list to brokerSet.Count, then give every button its broker's image,
        /// caption and enabled state and bind it anew.
        /// </summary>
        private void updateControls()
        {
            // Disposing first removes the click and active-changed handlers from the previous
            // buttons and brokers, so a rebuild never leaves a button calling a broker twice or a
            // stale broker toggling a button.
            foreach (EventConnection2 connection in this.eventConnectionList)
            {
                connection.Dispose();
            }
            this.eventConnectionList = new ArrayList();

            if (this.toolStrip == null)
            {
                // Fills the control and is kept out of the tab order; the 64x64 ImageScalingSize
                // sets the size images are scaled to on this strip.
                this.toolStrip = new System.Windows.Forms.ToolStrip();
                this.toolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
                this.toolStrip.TabIndex = 0;
                this.toolStrip.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                this.toolStrip.ImageScalingSize = new System.Drawing.Size(64, 64);
                this.toolStrip.TabStop = false;
                // Added once, so later rebuilds reuse the same strip and its existing buttons.
                this.Controls.Add(this.toolStrip);
            }

                if (this.brokerSet != null)
                {
                    // Adds buttons only for indexes not yet present. Example: 3 buttons and 5
                    // brokers adds buttons at indexes 3 and 4; with 5 or more buttons the loop
                    // body never runs.
                    for (int i = this.toolStrip.Items.Count; i < this.brokerSet.Count; i++)
                    {
                        System.Windows.Forms.ToolStripButton toggleButton = new System.Windows.Forms.ToolStripButton();

                        toggleButton.Font = new System.Drawing.Font("MS UI Gothic", 18F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                        // Constructed but not used further in this loop.
                        ButtonTraits traits = new ButtonTraits();
                        
                        this.toolStrip.Items.Add(toggleButton);
                        // Image-only display keeps the caption off the button face; the Text set
                        // later is still what menuEventChange and selectButton match on.
                        toggleButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        toggleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
                        toggleButton.Size = new System.Drawing.Size(68, 68);
                    }
                    // Removes surplus buttons from the highest index down. Example: 5 buttons and
                    // 3 brokers disposes indexes 4 and then 3, leaving the list equal to
                    // brokerSet.Count.
                    for (int i = this.toolStrip.Items.Count - 1; i >= this.brokerSet.Count; i--)
                    {
                        this.toolStrip.Items[i].Dispose();
                    }

                    // Each button is cast to ToolStripButton, which holds because every item on
                    // this strip is created in the loop above.
                    for (int i = 0; i < brokerSet.Count; i++)
                    {
                        System.Windows.Forms.ToolStripButton button = (System.Windows.Forms.ToolStripButton)this.toolStrip.Items[i];
                        // The Bitmap(Type, string) constructor loads a resource embedded in this
                        // type's assembly, named relative to this type's namespace; an
                        // ImageFileName with no such resource makes the constructor throw.
                        Bitmap image = new System.Drawing.Bitmap(this.GetType(), brokerSet[i].ImageFileName);
                        button.Image = (System.Drawing.Image)image;
                        button.Text = brokerSet[i].Caption;
                        // Initial enabled state; afterwards the EventConnection2 below keeps it in
                        // step with the broker's Active changes.
                        button.Enabled = brokerSet[i].Active;

                        // Called after Text is set, because the dispatch in menuEventChange
                        // selects the listener by that caption.
                        this.menuEventChange(button, brokerSet[i]);

                        // The connection is stored so the next updateControls can detach it.
                        EventConnection2 connection = new EventConnection2(button, brokerSet[i]);
                        this.eventConnectionList.Add(connection);
                    }
                }            
        }
        /// <summary>
        /// Re-sends every button's state and the initial state of the opposite menu before raising
        /// ButtonRowsChanged, and does both only when someone subscribes to that event.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            if (this.buttonRowsChangedEventHandler != null)
            {
                this.tabControl_SelectedChanged();
                this.buttonRowsChangedEventHandler(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.Name = "OperationPanelControl2";
            this.Size = new System.Drawing.Size(532, 60);
        }

        /// <summary>
        /// Maps one button to its menu listener by comparing the caption with literal strings and
        /// passes broker.Active as the new availability; a caption matching none of the literals
        /// sends nothing. Each branch skips its call when no listener is attached.
        /// </summary>
        private void menuEventChange(ToolStripButton button, OperationBroker2 broker)
        {
            if (button.Text == "Line Selection")
            {
                if (editMenuDefinitionLineOrBlockSelectionChangeRequest != null)
                {
                    editMenuDefinitionLineOrBlockSelectionChangeRequest("Block", broker.Active, this);
                }
                return;
            }
            else if (button.Text == "Block Selection")
            {
                if (editMenuDefinitionLineOrBlockSelectionChangeRequest != null)
                {
                    editMenuDefinitionLineOrBlockSelectionChangeRequest("Line", broker.Active, this);
                }
            }

            else if (button.Text == "Insert")
            {
                if (this.editMenuDefinitionInsertChangeRequest != null)
                {
                    this.editMenuDefinitionInsertChangeRequest(broker.Active, this);
                }
                return;
            }
            else if (button.Text == "Delete")
            {
                if (this.editMenuDefinitionDeleteChangeRequest != null)
                {
                    this.editMenuDefinitionDeleteChangeRequest(broker.Active, this);
                }
                return;
            }
            else if (button.Text == "Copy")
            {
                if (this.editMenuDefinitionCopyChangeRequest != null)
                {
                    this.editMenuDefinitionCopyChangeRequest(broker.Active, this);
                }
                return;
            }
            else if (button.Text == "Cut")
            {
                if (this.editMenuDefinitionCutChangeRequest != null)
                {
                    this.editMenuDefinitionCutChangeRequest(broker.Active, this);
                }
                return;
            }
            else if (button.Text == "Paste")
            {
                if (this.editMenuDefinitionPasteChangeRequest != null)
                {
                    this.editMenuDefinitionPasteChangeRequest(broker.Active, this);
                }
                return;
            }

            else if (button.Text == "Run")
            {
                // Run and Pause are kept exclusive for the menus: reporting Run also reports Pause
                // as unavailable, and reporting Pause reports Run as unavailable.
                if (this.debugMenuDefinitionRunChangeRequest != null)
                {
                    this.debugMenuDefinitionRunChangeRequest(broker.Active, this);
                }
                    if (this.debugMenuDefinitionPauseChangeRequest != null)
                    {                        
                        this.debugMenuDefinitionPauseChangeRequest(false, this);
                    }
                return;
            }

            else if (button.Text == "Pause")
            {
                if (this.debugMenuDefinitionRunChangeRequest != null)
                {
                    this.debugMenuDefinitionRunChangeRequest(false, this);
                }
                if (this.debugMenuDefinitionPauseChangeRequest != null)
                {
                    this.debugMenuDefinitionPauseChangeRequest(broker.Active, this);
                }
                return;
            }

            else if (button.Text == "Abort")
            {
                if (this.debugMenuDefinitionAbortChangeRequest != null)
                {
                    this.debugMenuDefinitionAbortChangeRequest(broker.Active, this);
                }
                return;
            }

            else if (button.Text == "Step")
            {
                if (this.debugMenuDefinitionStepChangeRequest != null)
                {
                    this.debugMenuDefinitionStepChangeRequest(broker.Active, this);
                }
                return;
            }

            else if (button.Text == "Break")
            {
                if (this.debugMenuDefinitionBreakChangeRequest != null)
                {
                    this.debugMenuDefinitionBreakChangeRequest(broker.Active, this);
                }
                return;
            }

            else if (button.Text == "Inspect")
            {
                if (this.debugMenuDefinitionInspectChangeRequest != null)
                {
                    this.debugMenuDefinitionInspectChangeRequest(broker.Active, this);
                }
                return;
            }
        }


        /// <summary>
        /// Returns the first button whose text equals buttonText, or null when the strip does not
        /// exist yet or no caption matches; matching is by caption text alone. Reading Items[0]
        /// assumes the strip holds at least one button, and the loop assumes brokerSet is set.
        /// </summary>
        private System.Windows.Forms.ToolStripButton selectButton(String category, String buttonText)
        {
            if (toolStrip != null)
            {

                String str = this.toolStrip.Items[0].Text;

                            System.Windows.Forms.ToolStripButton localButton = null;
                            for (int i = 0; i < this.brokerSet.Count; i++)
                            {
                                System.Windows.Forms.ToolStripButton button = (System.Windows.Forms.ToolStripButton)this.toolStrip.Items[i];
                                
                                if (buttonText == button.Text)
                                {
                                    localButton = button;

                                    break;
                                }
                            }
                            return localButton;
            }
            return null;
        }
        

        /// <summary>
        /// Replays menuEventChange for every button so each edit and debug item gets its broker's
        /// current state, then sends the initial state of the opposite menu, chosen by the first
        /// button's caption. Needs brokerSet set and at least one button once the strip exists;
        /// with no strip it returns at once.
        /// </summary>
        private void tabControl_SelectedChanged()
        {
            
            String str = null;
            if (this.toolStrip != null)
            {
                str = this.toolStrip.Items[0].Text;
            }
            else
            {
                return;
            }
            
            
            for (int i = 0; i < this.brokerSet.Count; i++)
            {
                OperationBroker2 broker = this.brokerSet[i];
                System.Windows.Forms.ToolStripButton button = (System.Windows.Forms.ToolStripButton)this.toolStrip.Items[i];
                this.menuEventChange(button, broker);
            }

            // Example: if the first button's caption is "Edit", the debug menu receives
            // DebugMenuDefinitionInitState; if it is "Debug", the edit menu receives
            // EditMenuDefinitionInitState; any other caption sends neither.
            if (str == BrokerCategoryEdit)
            {
                if (this.debugMenuDefinitionChangeRequest != null)
                {
                    this.debugMenuDefinitionChangeRequest(this.stateList.DebugMenuDefinitionInitState, this);                    
                }
            }
            else if (str == BrokerCategoryDebug)
            {
                if (this.editMenuDefinitionChangeRequest != null)
                {
                    this.editMenuDefinitionChangeRequest(this.stateList.EditMenuDefinitionInitState, this);
                }
            }
                        
        }
        #region IEditMenuDefinition メンバ

        /// <summary>
        /// Clicks the Cut button in code, so the broker is notified through the same
        /// EventConnection2 path as a user click; with no button of that caption nothing happens.
        /// </summary>
        public void Cut()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryEdit, BrokerCaptionCut);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        public void Copy()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryEdit, BrokerCaptionCopy);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        public void Paste()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryEdit, BrokerCaptionPaste);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        public void Delete()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryEdit, BrokerCaptionDelete);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        void IEditMenuDefinition.Select()
        {

        }

        void IEditMenuDefinition.SelectAll()
        {

        }

        public void Insert()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryEdit, BrokerCaptionInsert);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        /// <summary>
        /// Looks up the button captioned "Line Selection"; with no such button, nothing happens.
        /// </summary>
        public void Line()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryEdit, BrokerCaptionLineSelection);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        /// <summary>
        /// Looks up the button captioned "Block Selection"; with no such button, nothing happens.
        /// </summary>
        public void Block()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryEdit, BrokerCaptionBlockSelection);
            if (button != null)
            {
                button.PerformClick();
            }
        }
        #endregion

        #region IDebugMenuCallbacks メンバ

        /// <summary>
        /// Clicks the Run button in code, reaching the broker through the click handler bound in
        /// updateControls.
        /// </summary>
        public void Run()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryDebug, BrokerCaptionRun);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        /// <summary>
        /// After any click, the Pause listener is sent false, even when no Pause button exists.
        /// </summary>
        public void Pause()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryDebug, BrokerCaptionPause);
            if (button != null)
            {
                button.PerformClick();
            }
            if (this.debugMenuDefinitionPauseChangeRequest != null)
            {
                this.debugMenuDefinitionPauseChangeRequest(false, this);
            }
        }

        public void Abort()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryDebug, BrokerCaptionAbort);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        public void Step()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryDebug, BrokerCaptionStep);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        public void Break()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryDebug, BrokerCaptionBreak);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        /**
         * Debug menu.
         */
        public void Inspect()
        {
            System.Windows.Forms.ToolStripButton button = this.selectButton(BrokerCategoryDebug, BrokerCaptionInspect);
            if (button != null)
            {
                button.PerformClick();
            }
        }

        #endregion

        /// <summary>
        /// Binds one button to one broker in both directions and remembers the exact delegate
        /// instances so Dispose can remove them; updateControls disposes every instance before
        /// binding the buttons again.
        /// </summary>
        private class EventConnection2 : IDisposable
        {
            System.Windows.Forms.ToolStripButton button;
            OperationBroker2 broker;
            EventHandler buttonClickedEventHandler;
            EventHandler activeChangedEventHandler;
            public EventConnection2(System.Windows.Forms.ToolStripButton initButton, OperationBroker2 initBroker)
            {
                button = initButton;
                broker = initBroker;
                // The delegates are stored in fields because removing a handler needs a delegate
                // equal to the one that was added.
                buttonClickedEventHandler = new EventHandler(button_Click);
                button.Click += buttonClickedEventHandler;
                activeChangedEventHandler = new EventHandler(broker_OnActiveChanged);
                broker.OnActiveChanged += activeChangedEventHandler;

            }

            /// <summary>
            /// Detaches both handlers and nothing else; the button and broker remain usable and are
            /// not disposed here.
            /// </summary>
            public void Dispose()
            {
                button.Click -= buttonClickedEventHandler;
                broker.OnActiveChanged -= activeChangedEventHandler;
            }

            /// <summary>
            /// Runs when the broker raises OnActiveChanged and copies its Active flag to the
            /// button, so the toolbar tracks broker state after the initial setup.
            /// </summary>
            public void broker_OnActiveChanged(object sender, EventArgs e)
            {
                button.Enabled = broker.Active;
            }

            /// <summary>
            /// Forwards every click, whether from the user or from PerformClick in the menu
            /// callbacks, to the broker.
            /// </summary>
            public void button_Click(object sender, EventArgs e)
            {
                broker.NotityOperationSelection();
            }
        }              
    }
}
