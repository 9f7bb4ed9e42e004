/*
 * Hosts a TabControl holding two kinds of tabs. Category tabs are one per CandidateSelectorTarget,
 * each holding a selector UI created through SelectorProviderSet. Group tabs come from
 * coordinators added by BuildProgramComponentProviderGroupUI. Assigning SelectorTargets or
 * SelectorProviderSet rebuilds the category tabs, reusing existing ones by label, restoring the
 * selected category tab when its label survives, and placing the group tabs after them. Selection
 * changes from the tab strip, the selector controls and the coordinators all surface as
 * SelectedCandidateChanged, and SelectedCandidate asks whichever UI sits on the current tab.
 * Itemizer and messenger services are forwarded to the coordinators that implement the matching
 * interface. A drag started in a selector carries a newly created program component as a copy.
 */
using System;
using System.Collections;
using System.Drawing;

using System.Windows.Forms;

using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Summary description for CandidateSelectorControl.
    /// </summary>
    public class CandidateSelectorVesselControl : UserControl, IItemizing, IMessaging
    {
        /// <summary>
        /// Object to manage the connection between model and view UI.
        /// </summary>
        private TabControl tabControl;

        /// <summary>
        /// Array of CandidateSelectorTarget object that stores the IProgramComponent object.
        /// </summary>
        private CandidateSelectorTarget[] selectorTargets;

        /// <summary>
        /// Object that manages the operation of CandidateSelectorProviderSet object.
        /// </summary>
        private CandidateSelectorProviderSet selectorProviderSet;
        /// <summary>
        /// Starts empty and only grows, through BuildProgramComponentProviderGroupUI.
        /// RecreateTabPages re-adds their pages, and GetSelectedProvider searches them by GUI
        /// reference.
        /// </summary>
        private IProgramComponentProviderGroupCoordinator[] coordinators;

        /// <summary>
        /// Method to provide IMessenger service.
        /// </summary>
        private IMessenger messenger = null;

        /// <summary>
        /// Event to notify that different IProgramComponentProvider object is selected
        /// </summary>
        private event EventHandler selectedCandidateChanged;

        /// <summary>
        /// Flag to indicate whether this control is enabled.
        /// </summary>
        private bool enabled;

        /// <summary>
        /// Creates an instance of CandidateSelectorVesselControl.
        /// </summary>
        public CandidateSelectorVesselControl()
        {
            // This is only half of CandidateSelectorEnabled, which also requires SelectorTargets
            // to be set.
            this.enabled = true;

            // An empty array rather than null, so the foreach loops and the Length check in
            // RecreateTabPages work before any groups are built.
            coordinators = new IProgramComponentProviderGroupCoordinator[0];

            this.tabControl = new TabControl();
            // This is only the initial placement; tabControl_SizeChanged switches between Left and
            // Bottom based on shape.
            this.tabControl.Alignment = TabAlignment.Left;
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
            this.tabControl.SizeChanged += new EventHandler(tabControl_SizeChanged);
            this.tabControl.TabStop = false;
            this.Controls.Add(this.tabControl);

            // Sizes the tab control to the client area immediately, which also runs
            // tabControl_SizeChanged.
            this.OnResize(EventArgs.Empty);
        }

        #region CandidateSelectors
        /// <summary>
        /// Object that manages the tabs.
        /// </summary>
        public CandidateSelectorTarget[] SelectorTargets
        {
            get
            {
                return this.selectorTargets;
            }
            set
            {
                // Rebuilds on every assignment. A null array leaves the existing tabs untouched
                // and only resizes.
                this.selectorTargets = value;
                this.RecreateTabPages();
            }
        }

        /// <summary>
        /// Object that manages the CandidateSelectorProviderSet.
        /// </summary>
        public CandidateSelectorProviderSet SelectorProviderSet
        {
            get
            {
                return this.selectorProviderSet;
            }
            set
            {
                // If this is set after the targets, pages created earlier without a selector are
                // not matched by findTabPage, so new pages with selectors replace them.
                this.selectorProviderSet = value;
                this.RecreateTabPages();
            }
        }

        /// <summary>
        /// Gets the ProgramComponentProvider corresponding to the selected tab.
        /// </summary>
        public IProgramComponentProvider SelectedCandidate
        {
            get
            {
                TabPage page = this.tabControl.SelectedTab;
                if (page != null)
                {
                    // Expects exactly one child on the page; an empty page or a page with several
                    // children yields null.
                    if (page.Controls.Count == 1)
                    {
                        return GetSelectedProviderInControl(page.Controls[0]);
                    }
                }
                return (null);
            }
        }

        /// <summary>
        /// Event handler that notifies the specified IProgramComponentProvider is changed.
        /// </summary>
        public event EventHandler SelectedCandidateChanged
        {
            add { this.selectedCandidateChanged += value; }
            remove { this.selectedCandidateChanged -= value; }
        }
        #endregion

        #region building
        public void BuildProgramComponentProviderGroupUI(IProgramComponentProviderGroupSet providerGroupSet, 
            IProgramComponentProviderGroupCoordinatorProviderSet coordinatorProviderSet)
        {
            // Starts from the existing coordinators, so repeated calls append groups and tabs
            // instead of replacing them.
            ArrayList list = new ArrayList(this.coordinators);
            foreach (IProgramComponentProviderGroup group in providerGroupSet)
            {
                // Groups the coordinator set does not accept get no tab and no coordinator.
                if (coordinatorProviderSet.Test(group))
                {
                    IProgramComponentProviderGroupCoordinator coordinator = coordinatorProviderSet.Create(group);
                    // Coordinator selection changes feed the same outward event as the category
                    // tab selector controls.
                    coordinator.SelectedChanged += new EventHandler(selectorControl_SelectedCandidateChanged);
                    list.Add(coordinator);
                    AddTabPage(group.Name, (Control)coordinator.Gui);
                }
            }
            this.coordinators = (IProgramComponentProviderGroupCoordinator[])(list.ToArray(typeof(IProgramComponentProviderGroupCoordinator)));
        }
        #endregion

        #region IItemizing
        /// <summary>
        /// Method to register ItemizerService object.
        /// </summary>
        /// <param name="itemizer">ItemizerService object to be registered.</param>
        public void SetItemizer(IItemizer itemizer)
        {
            // Only coordinators that implement IItemizing receive the itemizer; category tab
            // selectors are not touched here.
            foreach (IProgramComponentProviderGroupCoordinator coordinator in this.coordinators)
            {
                IItemizing itemizing = coordinator as IItemizing;
                if (itemizing != null)
                {
                    itemizing.SetItemizer(itemizer);
                }
            }
        }
        #endregion

        #region IMessaging
        /// <summary>
        /// Method to register MessengerService object.
        /// </summary>
        /// <param name="messenger">MessengerService object to be registered.</param>
        public void SetMessenger(IMessenger messenger)
        {
            // Coordinators added by later builds do not receive this messenger unless SetMessenger
            // is called again.
            this.messenger = messenger;

            foreach (IProgramComponentProviderGroupCoordinator coordinator in this.coordinators)
            {
                IMessaging messaging = coordinator as IMessaging;
                if (messaging != null)
                {
                    messaging.SetMessenger(messenger);
                }
            }
        }
        #endregion

        #region Operation
        /// <summary>
        /// Flag to manage the control with non-displayable tab.
        /// If this property is set to false, control will be displayed with disabled.
        /// </summary>
        public bool CandidateSelectorEnabled
        {
            // Reports false until SelectorTargets has been assigned, even when the stored flag is
            // true.
            get{ return (this.enabled && (this.selectorTargets != null)); }
            set
            {
                this.enabled = value;
                if(this.tabControl != null){
                    this.tabControl.Enabled = CandidateSelectorEnabled;
                }
            }
        }

        /// <summary>
        /// Method to generate a TabPage.
        /// </summary>
        protected void RecreateTabPages()
        {
            if (this.selectorTargets != null)
            {
                TabPage selectedPage = null;
                string keepSelectedLabel = null;
                // The current selection is remembered only for category tabs, identified by a
                // selector control as their first child. A selected group tab is not recorded.
                if (this.tabControl.SelectedTab != null && this.tabControl.SelectedTab.Controls.Count > 0 && this.tabControl.SelectedTab.Controls[0] is ICandidateSelectorControl)
                {
                    keepSelectedLabel = this.tabControl.SelectedTab.Text;
                }
                bool createdNewTab = false;
                ArrayList tabs = new ArrayList();
                for (int i = 0; i < this.selectorTargets.Length; ++i)
                {
                    // Pages are reused by label, so two targets with the same category share one
                    // page.
                    TabPage page = this.findTabPage(this.selectorTargets[i].Category);
                    if (page == null)
                    {
                        page = new TabPage(this.selectorTargets[i].Category);
                        page.SizeChanged += new EventHandler(page_SizeChanged);
                        TabPageTraits traits = new TabPageTraits();
                        traits.ApplyTo(page);
                        // Without a provider set the page stays empty. findTabPage will not match
                        // it later, so it is recreated on the next rebuild.
                        if (this.selectorProviderSet != null)
                        {
                            {
                                // Create falls back to DefaultCandidateSelectorProvider when no
                                // registered provider matches. The cast assumes every provider
                                // returns a CandidateSelector.
                                CandidateSelector selector = (CandidateSelector)(this.selectorProviderSet.Create(this.selectorTargets[i]));
                                page.Controls.Add(selector.Gui);

                                ICandidateSelectorControl control = (ICandidateSelectorControl)(selector.Gui);
                                control.SelectedCandidateChanged += new EventHandler(selectorControl_SelectedCandidateChanged);
                                control.DragBegin += new EventHandler(selectorControl_DragBegin);
                            }
                        }
                        createdNewTab = true;
                    }
                    else
                    {
                        // A reused page keeps its selector control and is only pointed at the new
                        // target object.
                        ICandidateSelectorControl control = (ICandidateSelectorControl)(page.Controls[0]);
                        control.SelectorTarget = this.selectorTargets[i];
                    }
                    // Tab order follows the order of the targets array.
                    page.TabIndex = i;
                    tabs.Add(page);
                    // For example, if a category tab labelled "Math" was selected and the new
                    // targets still contain "Math", that page is selected again after the rebuild.
                    if (page.Text == keepSelectedLabel)
                    {
                        selectedPage = page;
                    }
                }

                // The tab collection is rebuilt only when a page was created or the page count
                // differs from the category pages plus one per coordinator. For example, with 3
                // reused pages and 2 coordinators on 5 tabs, nothing is cleared, so the tab order
                // is not updated even if the targets were reordered.
                if (createdNewTab || this.tabControl.TabPages.Count != tabs.Count + this.coordinators.Length)
                {
                    this.tabControl.TabPages.Clear();
                    this.tabControl.TabPages.AddRange(((TabPage[])(tabs.ToArray(typeof(TabPage)))));
                    // keep the provider group tabs, which are not in tabs
                    foreach (IProgramComponentProviderGroupCoordinator coordinator in this.coordinators)
                    {
                        // Each group page is recovered as the parent of its coordinator's GUI and
                        // placed after all category pages.
                        this.tabControl.TabPages.Add((TabPage)((Control)coordinator.Gui).Parent);
                    }
                }
                if (selectedPage != null)
                {
                    this.tabControl.SelectedTab = selectedPage;
                }

                // Applied here because SelectorTargets is now non-null, which may turn
                // CandidateSelectorEnabled from false to true.
                this.tabControl.Enabled = CandidateSelectorEnabled;
            }
            this.OnResize(EventArgs.Empty);
        }
        #endregion

        #region Events
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // The tab control always fills the client area; its SizeChanged handler then lays out
            // the pages.
            this.tabControl.Size = this.ClientSize;
        }

        /// <summary>
        /// A tab switch changes which UI answers SelectedCandidate, so it is reported as a
        /// candidate change.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.selectedCandidateChanged != null)
            {
                this.selectedCandidateChanged(this, EventArgs.Empty);
            }
        }

        private void tabControl_SizeChanged(object sender, EventArgs e)
        {
            Size tabControlSize = this.tabControl.Size;
            // The size is compared with itself: when taller than wide, tabs go on the left,
            // otherwise at the bottom. For example, 100 by 300 gives Left, and 300 by 100 gives
            // Bottom.
            if (tabControlSize.Height > this.tabControl.Size.Width)
            {
                this.tabControl.Alignment = TabAlignment.Left;
            }
            else
            {
                this.tabControl.Alignment = TabAlignment.Bottom;
            }

            // The tab control's child controls are its pages; each one is sized to the display
            // area, which triggers page_SizeChanged.
            foreach (TabPage page in this.tabControl.Controls)
            {
                page.Size = this.tabControl.ClientSize;
            }
        }

        private void page_SizeChanged(object sender, EventArgs e)
        {
            TabPage page = (TabPage)sender;
            if (page.Controls.Count > 0)
            {
                // The first child is stretched to fill the page, which matches the one-child
                // layout SelectedCandidate expects.
                page.Controls[0].Size = page.ClientSize;
            }
        }

        private void selectorControl_SelectedCandidateChanged(object sender, EventArgs e)
        {
            if (this.selectedCandidateChanged != null)
            {
                this.selectedCandidateChanged(this, EventArgs.Empty);
            }
        }

        private void selectorControl_DragBegin(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            // The sender must be both a Control and an ICandidateSelectorControl; otherwise the
            // casts throw.
            ICandidateSelectorControl selectorControl = (ICandidateSelectorControl)sender;
            IProgramComponentProvider provider =  selectorControl.SelectedCandidate;
            if (provider != null)
            {
                // A new program component is created for every drag, and the drag offers only the
                // Copy effect.
                control.DoDragDrop(provider.CreateProgramComponent(), DragDropEffects.Copy);
            }
        }

        private IProgramComponentProvider GetSelectedProviderInControl(Control control)
        {
            // Category selectors answer directly. Any other control is matched by reference
            // against the coordinators' GUIs, and null is returned when none matches.
            if (control is ICandidateSelectorControl)
            {
                return (((ICandidateSelectorControl)(control)).SelectedCandidate);
            }
            else
            {
                return (GetSelectedProvider(control));
            }
        }

        private IProgramComponentProvider GetSelectedProvider(Control control)
        {
            foreach (IProgramComponentProviderGroupCoordinator coordinator in this.coordinators)
            {
                if (coordinator.Gui == control)
                {
                    return (coordinator.SelectedItem);
                }
            }
            return null;
        }
        #endregion

        #region Add tabpage
        private void AddTabPage(string name, Control gui)
        {
            TabPage page = CreateTabPage(name);
            page.Controls.Add(gui);
            // Group tabs are appended after whatever tabs already exist.
            this.tabControl.TabPages.Add(page);
        }

        /// <summary>
        /// This is the same page setup RecreateTabPages applies to new category pages.
        /// </summary>
        private TabPage CreateTabPage(string name)
        {
            TabPage page = new TabPage(name);
            page.SizeChanged += new EventHandler(page_SizeChanged);
            TabPageTraits traits = new TabPageTraits();
            traits.ApplyTo(page);
            return page;
        }

        private TabPage findTabPage(string label)
        {
            for (int i = 0; i < this.tabControl.TabPages.Count; ++i)
            {
                // A label match alone is not enough; the page must also hold a selector control.
                // This keeps a group tab with the same name from being reused as a category tab.
                if (this.tabControl.TabPages[i].Text == label && this.tabControl.TabPages[i].Controls.Count > 0 && this.tabControl.TabPages[i].Controls[0] is ICandidateSelectorControl)
                {
                    return this.tabControl.TabPages[i];
                }
            }
            return null;
        }
        #endregion
    }
}
