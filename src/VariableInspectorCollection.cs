/*
 * Manages a set of variable inspectors that a VariableInspectorCollectionDialog creates on
 * request, one for each added channel, numeric, string or vector data variable, and keeps them in
 * step. Each add event of the dialog builds an inspector over the pool's variables of the matching
 * evaluation type, hands it the current itemizer and messenger, and adds its control to the
 * dialog. The removal event drops the matching inspector. A change in any inspector's value field
 * redraws every inspector's value field, and closing the dialog restores all fields. Pool must be
 * set before the dialog raises an add event, because each add handler queries it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// 互いに影響し合うVariableInspectorのコレクションを作成する基底クラス
    /// </summary>
    public class VariableInspectorCollection
        : SingleAutoRefHolder, IItemizing, IMessaging
    {
        /// <summary>
        /// Source from which every inspector's pool is queried; null until the Pool property is
        /// set, so an add event before then throws NullReferenceException.
        /// </summary>
        private IIdentifiableScriptObjectPool pool;
        private VariableInspectorCollectionDialog dialog;
        /// <summary>
        /// The constructor sets this false and nothing else in the class changes it, so its meaning
        /// is left to callers of DialogInitialized.
        /// </summary>
        private bool dialogInitialized;
        /// <summary>
        /// itemizer and messenger are kept so inspectors added later get the current ones.
        /// </summary>
        private IItemizer itemizer;
        private IMessenger messenger;
        /// <summary>
        /// Holds VariableInspector objects only; the four add handlers are the only code that adds
        /// to it.
        /// </summary>
        private ArrayList inspectors;

        /// <summary>
        /// Consrtuctor
        /// </summary>
        public VariableInspectorCollection()
            : base(null)
        {
            pool = null;
            dialog = new VariableInspectorCollectionDialog();
            dialogInitialized = false;
            inspectors = new ArrayList();
            // The dialog's events are wired once here, for the lifetime of this collection.
            dialog.AddChannelVariable += new EventHandler(dialog_AddChannelVariable);
            dialog.AddNumericVariable += new EventHandler(dialog_AddNumericVariable);
            dialog.AddStringVariable += new EventHandler(dialog_AddStringVariable);
            dialog.AddVectorVariable += new EventHandler(dialog_AddVectorVariable);
            dialog.VariableInspectorControlRemoved += new VariableInspectorCollectionDialog.VariableInspectorControlRemovedEventHandler(dialog_VariableInspectorControlRemoved);
            dialog.Closing += new System.ComponentModel.CancelEventHandler(dialog_Closing);
        }

        /// <summary>
        /// Pool
        /// </summary>
        public IIdentifiableScriptObjectPool Pool
        {
            set
            {
                // The assignment inside the call stores value before RenewAutoRef receives it;
                // each existing inspector then gets a fresh query with the same type filter its
                // add handler used.
                base.RenewAutoRef(pool = value);
                for (int i = 0; i < inspectors.Count; i++)
                {
                    VariableInspector vi = (VariableInspector)inspectors[i];
                    if (vi is ChannelVariableInspector)
                    {
                        vi.Pool = pool.QueryObjectsByIDAndTypedEvaluationType(
                            typeof(IVariable),
                            typeof(IDescriptorType));
                    }
                    else if (vi is NumericVariableInspector)
                    {
                        vi.Pool = pool.QueryObjectsByIDAndTypedEvaluationType(
                            typeof(IVariable),
                            typeof(INumericType));
                    }
                    else if (inspectors[i] is StringVariableInspector)
                    {
                        vi.Pool = pool.QueryObjectsByIDAndTypedEvaluationType(
                            typeof(IVariable),
                            typeof(IStringType));
                    }
                    else if (vi is VectorDataVariableInspector)
                    {
                        vi.Pool = pool.QueryObjectsByIDAndTypedEvaluationType(
                            typeof(IVariable),
                            typeof(IVectorDataType));
                    }
                    else
                    {
                        // Each of the four add handlers creates one of the four types tested
                        // above, so the shown code does not reach this branch.
                        throw new InvalidOperationException("Never reached here");
                    }
                }
            }
            get
            { return pool; }
        }

        /// <summary>
        /// Get dialog
        /// </summary>
        public Form Dialog
        {
            get { return dialog; }
        }

        /// <summary>
        /// Get/Set dialog initialization flag
        /// </summary>
        public bool DialogInitialized
        {
            get
            {
                return dialogInitialized;
            }

            set
            {
                dialogInitialized = value;
            }
        }

        /// <summary>
        /// Set the itemizer to this collection and the VariableInspectors
        /// stored in it.
        /// </summary>
        /// <param name="itemizer">the itemizer</param>
        public void SetItemizer(IItemizer itemizer)
        {
            // Stored first so inspectors added later receive the same itemizer; existing ones are
            // updated in the loop.
            this.itemizer = itemizer;
            foreach (VariableInspector vi in inspectors)
            {
                vi.SetItemizer(itemizer);
            }
        }

        /// <summary>
        /// Set the messenger to this collection and the VariableInspectors
        /// stored in it.
        /// </summary>
        /// <param name="messenger">the messenger</param>
        public void SetMessenger(IMessenger messenger)
        {
            // Same pattern as SetItemizer: stored for later inspectors, pushed to existing ones.
            this.messenger = messenger;
            foreach (VariableInspector vi in inspectors)
            {
                vi.SetMessenger(messenger);
            }
        }

        /// <summary>
        /// Iterate all stored inspectors to validate the texts in the text boxes.
        /// </summary>
        public void ValidateFields()
        {
            // Runs in the order the inspectors were added.
            for (int i = 0; i < inspectors.Count; i++)
            {
                VariableInspector vi = (VariableInspector)inspectors[i];
                vi.ValidateField();
            }
        }

        /// <summary>
        /// Iterate all stored inspectors to restore the item before modification.
        /// </summary>
        public void RestoreFields()
        {
            // Also run when the dialog closes.
            for (int i = 0; i < inspectors.Count; i++)
            {
                VariableInspector vi = (VariableInspector)inspectors[i];
                vi.RestoreField();
            }
        }

        private void dialog_AddChannelVariable(object sender, EventArgs e)
        {
            // The pool is narrowed to IVariable objects whose evaluation type is IDescriptorType.
            VariableInspector inspector = new ChannelVariableInspector(
                pool.QueryObjectsByIDAndTypedEvaluationType(
                typeof(IVariable),
                typeof(IDescriptorType)));
            // Hooked before the inspector is stored, so any edit in its control redraws all
            // inspectors.
            inspector.ValueFieldChanged += new EventHandler(inspector_ValueFieldChanged);
            inspector.SetItemizer(itemizer);
            inspector.SetMessenger(messenger);
            inspectors.Add(inspector);
            // The string is the label shown with the control in the dialog.
            dialog.AddControl(inspector.InspectorControl, "Module Variable");
        }

        private void dialog_AddNumericVariable(object sender, EventArgs e)
        {
            // Same steps as the channel handler, filtered to INumericType.
            VariableInspector inspector = new NumericVariableInspector(
                pool.QueryObjectsByIDAndTypedEvaluationType(
                typeof(IVariable),
                typeof(INumericType)));
            inspector.ValueFieldChanged += new EventHandler(inspector_ValueFieldChanged);
            inspector.SetItemizer(itemizer);
            inspector.SetMessenger(messenger);
            inspectors.Add(inspector);
            dialog.AddControl(inspector.InspectorControl, "Numeric Variable");
        }

        private void dialog_AddStringVariable(object sender, EventArgs e)
        {
            // Same steps, filtered to IStringType.
            VariableInspector inspector = new StringVariableInspector(
                pool.QueryObjectsByIDAndTypedEvaluationType(
                typeof(IVariable),
                typeof(IStringType)));
            inspector.ValueFieldChanged += new EventHandler(inspector_ValueFieldChanged);
            inspector.SetItemizer(itemizer);
            inspector.SetMessenger(messenger);
            inspectors.Add(inspector);
            dialog.AddControl(inspector.InspectorControl, "String Variable");
        }

        private void dialog_AddVectorVariable(object sender, EventArgs e)
        {
            // Same steps, filtered to IVectorDataType.
            VariableInspector inspector = new VectorDataVariableInspector(
                pool.QueryObjectsByIDAndTypedEvaluationType(
                typeof(IVariable),
                typeof(IVectorDataType)));
            inspector.ValueFieldChanged += new EventHandler(inspector_ValueFieldChanged);
            inspector.SetItemizer(itemizer);
            inspector.SetMessenger(messenger);
            inspectors.Add(inspector);
            dialog.AddControl(inspector.InspectorControl, "Vector Data Variable");

        }

        private void dialog_VariableInspectorControlRemoved(
            object sender,
            VariableInspectorControlRemovedEventArgs e)
        {
            VariableInspectorControl vic = e.RemovedControl;
            for (int i = 0; i < inspectors.Count; i++)
            {
                VariableInspector inspector = (VariableInspector)inspectors[i];
                // Matches by reference to the removed control, which identifies the inspector that
                // created it.
                if (inspector.InspectorControl == vic)
                {
                    inspectors.Remove(inspector);
                }
            }
        }

        /// <summary>
        /// Any inspector's change redraws every value field, the sender's included, since the
        /// inspectors affect one another.
        /// </summary>
        private void inspector_ValueFieldChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < inspectors.Count; i++)
            {
                VariableInspector vi = (VariableInspector)inspectors[i];
                vi.RedrawValueField();
            }
        }

        private void dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Restores the fields without setting e.Cancel, so the close goes ahead.
            RestoreFields();
        }
    }
}
