/*
 * Binds a for-loop block's loop variable and its From, To and Step bounds to a
 * ForSubblockEditorControl through proxy delegates; the target from the base class is cast to
 * IForSubblock on every access, and each bound is stored on it as a string. Each bound has a value
 * getter/setter pair and a script getter/setter pair. The getters choose between them by trying to
 * convert the stored string with UnitPrefixConverter. Every setter writes the target and then
 * raises StatementChanged. The itemizer and messenger are passed on to the control, and the
 * control's edit-menu requests are forwarded to this object's subscribers.
 */
using System;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.Scripting.ServiceInterface;
using Agilent.BELDEREX.GuiModels;
using ProgCapt=Agilent.BELDEREX.Scripting.Operation.ProgramComponentEditorCaptions; 

namespace Agilent.BELDEREX.Scripting.Operation
{
    public class ForSubblockEditor : ProgramComponentEditor, IItemizing, IMessaging, IStatementChangeReporter
    {
        /// <summary>
        /// Builds the control and wires its proxies and keypad. All getters read the target on
        /// demand, so the control never holds its own copy of the loop fields.
        /// </summary>
        public ForSubblockEditor(IProgramComponent initTarget) : base(initTarget)
        {
            editor = new ForSubblockEditorControl();
            editor.Caption = ProgCapt.ForSubblockEditorCaption;

            // The variable field gets a setter, a getter, two null slots and enumVariable, which
            // supplies the names offered as candidates.
            StringProxy s;
            s = new StringProxy(
                setVariable,
                getVariable,
                null, null,
                enumVariable
            );
            editor.SetVariableFieldProxy(s);

            // The variable n is reused for the From, To and Step fields. Each new NumericProxy is
            // handed to the control before n is reassigned, so each field keeps its own proxy.
            NumericProxy n;
            n = new NumericProxy(
                setFromValue,
                getFromValue,
                setFromScript,
                getFromScript,
                null, null);
            editor.SetFromFieldProxy(n);

            n = new NumericProxy(
                setToValue,
                getToValue,
                setToScript,
                getToScript,
                null, null);
            editor.SetToFieldProxy(n);

            n = new NumericProxy(
                setStepValue,
                getStepValue,
                setStepScript,
                getStepScript,
                null, null);
            editor.SetStepFieldProxy(n);

            // The keypad gets its function and variable lists through delegates, so it asks the
            // target again each time it queries them.
            NumericKeyPad key = new NumericKeyPad();
            key.SetFunctionsQuery(new NumericKeyPad.FunctionsQuery(QueryFunctions));
            key.SetVariablesQuery(new NumericKeyPad.VariablesQuery(QueryVariables));
            editor.SetKeypad(key);

            // Routes the control's requests through editor_EditMenuChangeRequest so that
            // subscribers of this object's EditMenuChangeRequest receive them.
            editor.EditMenuChangeRequest += 
                new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
        }

        /// <summary>
        /// Returns the single control created in the constructor, so repeated reads return the same
        /// instance.
        /// </summary>
        public override System.Windows.Forms.Control Gui
        {
            get
            {
                return editor;
            }
        }

        /// <summary>
        /// The itemizer goes to the control as well, because the control is what uses it.
        /// </summary>
        public void SetItemizer(IItemizer itemizer)
        {
            this.itemizer = itemizer;
            editor.SetItemizer(itemizer);
        }

        public void SetMessenger(IMessenger messenger)
        {
            this.messenger = messenger;
            editor.SetMessenger(messenger);
        }


        /// <summary>
        /// The handlers are kept in the private statementChanged field so that the setter methods
        /// can raise it directly.
        /// </summary>
        public event System.EventHandler StatementChanged
        {
            add
            {
                statementChanged += value;
            }
            remove
            {
                statementChanged -= value;
            }
        }

        public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
        {
            add
            {
                editMenuChangeRequest += value;
            }
            remove
            {
                editMenuChangeRequest -= value;
            }
        }

        /// <summary>
        /// The null check covers the case where nothing has subscribed. The control's list and menu
        /// are passed on unchanged.
        /// </summary>
        private void editor_EditMenuChangeRequest (Int32[] list, IEditMenu menu)
        {
            if (editMenuChangeRequest != null)
            {
                editMenuChangeRequest (list, menu);
            }
        }

        /// <summary>
        /// Private backing events for the public EditMenuChangeRequest and StatementChanged
        /// accessors. They stay null until a handler is added.
        /// </summary>
        private event EditMenuChangeRequestEventHandler editMenuChangeRequest = null;
        private event EventHandler statementChanged = null;
        private ForSubblockEditorControl editor;
        private IItemizer itemizer;
        private IMessenger messenger;

        private String[] QueryFunctions()
        {
            // The cast throws InvalidCastException if the target is not an IForSubblock. The same
            // holds for every accessor below.
            IForSubblock f = (IForSubblock) target;
            return f.QueryFunctions ();
        }

        private String[] QueryVariables()
        {
            IForSubblock f = (IForSubblock) target;
            return f.QueryVariables ();
        }

        /// <summary>
        /// Stores the name the user picked and notifies listeners that the statement text changed.
        /// </summary>
        private void setVariable (String variable)
        {
            IForSubblock f = (IForSubblock) target;
            f.Variable = variable;
            if (statementChanged != null)
            {
                statementChanged (this, EventArgs.Empty);
            }
        }

        private String getVariable ()
        {
            IForSubblock f = (IForSubblock) target;
            return f.Variable;
        }

        /// <summary>
        /// Walks from the variable candidate pool up through each Parent pool and collects every
        /// object's Label. Labels from nearer pools come first, and duplicates across pools are
        /// kept. If the pool is null, the result is an empty array.
        /// </summary>
        private String[] enumVariable ()
        {
            IForSubblock f = (IForSubblock) target;
            IIdentifiableScriptObjectPool pool = f.VariableCandidatePool;
            System.Collections.ArrayList a = new System.Collections.ArrayList ();
            for (IIdentifiableScriptObjectPool p=pool; p!=null; p  =p.Parent)
            {
                new InterOpModels.AutoRef ((Object) p);
                for (Int32 i=0; i<p.Count; ++ i)
                {
                    IIdentifiableScriptObject s = p [i];
                    a.Add (s.Label);
                }
            }
            return (String[]) a.ToArray (typeof (String));
        }

        /// <summary>
        /// Stores the numeric value as its ToString text, so the target's From field always holds a
        /// string, whether it was entered as a value or as a script.
        /// </summary>
        private void setFromValue (DataModels.IQualifiedDouble qd)
        {
            IForSubblock f = (IForSubblock) target;
            f.From = qd.ToString ();
            if (statementChanged != null)
            {
                statementChanged (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// If From fails to convert with UnitPrefixConverter, any exception is swallowed and 0 is
        /// shown instead. Script text therefore appears as 0 in the value view.
        /// </summary>
        private DataModels.IQualifiedDouble getFromValue ()
        {
            IForSubblock s = (IForSubblock) target;
            try
            {
                Double d = DataModels.UnitPrefixConverter.ConvertToDouble (s.From);
                return new DataModels.FullScaleQualifiedDouble (d);
            }
            catch (Exception)
            {
                return new DataModels.FullScaleQualifiedDouble (0);
            }
        }

        /// <summary>
        /// Stores the script text unchanged. The text is not checked here.
        /// </summary>
        private void setFromScript (String script)
        {
            IForSubblock s = (IForSubblock) target;
            s.From = script;
            if (statementChanged != null)
            {
                statementChanged (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Pairs with getFromValue so that only one view carries content. For example, if From is
        /// "10", the value getter gives 10 and this method gives null. If From holds text that the
        /// converter rejects, the value getter gives 0 and this method returns the raw text.
        /// </summary>
        private String getFromScript()
        {
            IForSubblock s = (IForSubblock) target;
            try
            {
                DataModels.UnitPrefixConverter.ConvertToDouble (s.From);
                return null;
            }
            catch (Exception)
            {
                return s.From;
            }
        }

        /// <summary>
        /// Same as setFromValue, applied to the To field.
        /// </summary>
        private void setToValue (DataModels.IQualifiedDouble qd)
        {
            IForSubblock f = (IForSubblock) target;
            f.To = qd.ToString ();
            if (statementChanged != null)
            {
                statementChanged (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same conversion and fallback to 0 as getFromValue, applied to the To field.
        /// </summary>
        private DataModels.IQualifiedDouble getToValue ()
        {
            IForSubblock s = (IForSubblock) target;
            try
            {
                Double d = DataModels.UnitPrefixConverter.ConvertToDouble (s.To);
                return new DataModels.FullScaleQualifiedDouble (d);
            }
            catch (Exception)
            {
                return new DataModels.FullScaleQualifiedDouble (0);
            }
        }

        private void setToScript (String script)
        {
            IForSubblock s = (IForSubblock) target;
            s.To = script;
            if (statementChanged != null)
            {
                statementChanged (this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Returns null when To converts to a number and the raw text otherwise, mirroring
        /// getFromScript.
        /// </summary>
        private String getToScript()
        {
            IForSubblock s = (IForSubblock) target;
            try
            {
                DataModels.UnitPrefixConverter.ConvertToDouble (s.To);
                return null;
            }
            catch (Exception)
            {
                return s.To;
            }
        }

        /// <summary>
        /// Same as setFromValue, applied to the Step field.
        /// </summary>
        private void setStepValue (DataModels.IQualifiedDouble qd)
        {
            IForSubblock f = (IForSubblock) target;
            f.Step = qd.ToString ();
            if (statementChanged != null)
            {
                statementChanged (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A Step that fails to convert shows as 0, just as for From and To.
        /// </summary>
        private DataModels.IQualifiedDouble getStepValue ()
        {
            IForSubblock s = (IForSubblock) target;
            try
            {
                Double d = DataModels.UnitPrefixConverter.ConvertToDouble (s.Step);
                return new DataModels.FullScaleQualifiedDouble (d);
            }
            catch (Exception)
            {
                return new DataModels.FullScaleQualifiedDouble (0);
            }
        }

        private void setStepScript (String script)
        {
            IForSubblock s = (IForSubblock) target;
            s.Step = script;
            if (statementChanged != null)
            {
                statementChanged (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns null when Step converts to a number and the raw text otherwise, so the control
        /// shows Step as either a value or a script.
        /// </summary>
        private String getStepScript()
        {
            IForSubblock s = (IForSubblock) target;
            try
            {
                DataModels.UnitPrefixConverter.ConvertToDouble (s.Step);
                return null;
            }
            catch (Exception)
            {
                return s.Step;
            }
        }
    }
}
