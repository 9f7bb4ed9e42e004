/*
 * Binds a vector variable definition to its editor control through numeric proxies, one per field:
 * the count, the from-to start and end, and the from-step start and step. Each setter writes the
 * new value into the definition and calls onStatementChanged. Some setters also keep linked fields
 * consistent and tell the affected proxy that its value changed. Switching the control's value
 * type converts between the from-to and from-step forms of the same range. Edit menu requests from
 * the control are forwarded unchanged to this editor's subscribers.
 */
namespace Agilent.BELDEREX.Scripting.Operation
{
	using System;
	using Agilent.BELDEREX.DataModels;
	using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
	using Agilent.BELDEREX.GuiModels;

	public class VectorDataVariableEditor : LocalVariableEditor
	{
		public VectorDataVariableEditor( ILocalVariableDefinition initTarget) : base(initTarget )
		{
			// The control must exist before setProxies, which casts it and hands it the proxies;
			// the handlers are attached afterward.
			control = new VectorDataVariableEditorControl();
			setProxies();

			VectorDataVariableEditorControl cs = (VectorDataVariableEditorControl)control;
			cs.ValueTypeChanged += new EventHandler(vectorDataControl_ValueTypeChanged);
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			// Set after ValueTypeChanged is subscribed; if this assignment raises that event, the
			// handler sees matching types and changes nothing.
			cs.ValueType = vdd.Type;
			cs.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(vectorDataControl_EditMenuChangeRequest);
		}

		public override System.Windows.Forms.Control Gui
		{
			get
			{
				return control;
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

		private event EditMenuChangeRequestEventHandler editMenuChangeRequest = null;

		#region setProxies
		/// <summary>
		/// Creates five proxies, each pairing a setter and a getter below; all but the count proxy
		/// are kept in fields so that setters can signal those fields when they change them
		/// indirectly.
		/// </summary>
		protected override void setProxies()
		{
			base.setProxies ();
			VectorDataVariableEditorControl cs = (VectorDataVariableEditorControl)control;
			NumericProxy np = new NumericProxy( new NumericProxy.SetValueMethod( setCountValue ),
				new NumericProxy.GetValueMethod( getCountValue ), null, null, null, null );
			cs.SetCountFieldProxy( np );
			np = new NumericProxy( new NumericProxy.SetValueMethod( setFromToFromValue ),
				new NumericProxy.GetValueMethod( getFromToFromValue ), null, null, null, null );
			cs.SetFromToFromFieldProxy( np );
			fromToFromProxy = np;
			np = new NumericProxy( new NumericProxy.SetValueMethod( setFromToToValue ),
				new NumericProxy.GetValueMethod( getFromToToValue ), null, null, null, null );
			cs.SetFromToToFieldProxy( np );
			fromToToProxy = np;
			np = new NumericProxy( new NumericProxy.SetValueMethod( setFromStepFromValue ),
				new NumericProxy.GetValueMethod( getFromStepFromValue ), null, null, null, null );
			cs.SetFromStepFromFieldProxy( np );
			fromStepFromProxy = np;
			np = new NumericProxy( new NumericProxy.SetValueMethod( setFromStepStepValue ),
				new NumericProxy.GetValueMethod( getFromStepStepValue ), null, null, null, null );
			cs.SetFromStepStepFieldProxy( np );
			fromStepStepProxy = np;
		}

		private void setCountValue( IQualifiedDouble qd )
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			// Counts below 1 are raised to 1, so 0 or -3 both become 1 before being stored.
			if ( qd.Value < 1 )
				qd.Value = 1;

			// A one-element from-to range has equal ends, so the end takes the start's value and
			// its field is signalled.
			if ( qd.Value == 1 && vdd.Type == InitialValueType.FromTo )
			{
				vdd.FromToToValue = vdd.FromToFromValue;
				((INumericProxyManip)fromToToProxy).AssertValueChange();
			}

			vdd.Count = new IntegralQualifiedDouble(qd.Value);
			onStatementChanged();
		}

		private IQualifiedDouble getCountValue()
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			return vdd.Count;
		}

		private void setFromToFromValue( IQualifiedDouble qd )
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			vdd.FromToFromValue = new FullScaleQualifiedDouble( qd.Value );

			// With a count of 1 both ends must match, so the end follows the start; this check
			// does not look at the value type.
			if ( vdd.Count.Value == 1 )
			{
				vdd.FromToToValue = new FullScaleQualifiedDouble( qd.Value );
				((INumericProxyManip)fromToToProxy).AssertValueChange();
			}
			onStatementChanged();
		}

		private IQualifiedDouble getFromToFromValue()
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			return vdd.FromToFromValue;
		}

		private void setFromToToValue( IQualifiedDouble qd )
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			vdd.FromToToValue = new FullScaleQualifiedDouble( qd.Value );

			// Mirror of setFromToFromValue: with a count of 1 the start follows the new end.
			if ( vdd.Count.Value == 1 )
			{
				vdd.FromToFromValue = new FullScaleQualifiedDouble( qd.Value );
				((INumericProxyManip)fromToFromProxy).AssertValueChange();
			}
			onStatementChanged();
		}

		private IQualifiedDouble getFromToToValue()
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			return vdd.FromToToValue;
		}

		private void setFromStepFromValue( IQualifiedDouble qd )
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			vdd.FromStepFromValue = new FullScaleQualifiedDouble( qd.Value );
			onStatementChanged();
		}

		private IQualifiedDouble getFromStepFromValue()
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			return vdd.FromStepFromValue;
		}

		private void setFromStepStepValue( IQualifiedDouble qd )
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			vdd.FromStepStepValue = new FullScaleQualifiedDouble( qd.Value );
			onStatementChanged();
		}

		private IQualifiedDouble getFromStepStepValue()
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			return vdd.FromStepStepValue;
		}

		#endregion setProxies

		#region Transfer Setting Value

		#region 転送

		/// <summary>
		/// Kept so that the setters and the type-change handler can signal a field whose value they
		/// changed without going through its proxy.
		/// </summary>
		private NumericProxy fromToFromProxy = null;
		private NumericProxy fromToToProxy = null;
		private NumericProxy fromStepFromProxy = null;
		private NumericProxy fromStepStepProxy = null;

		/// <summary>
		/// Converts only when the control's new type differs from the definition's; if they already
		/// agree nothing is written.
		/// </summary>
		private void vectorDataControl_ValueTypeChanged(object sender, EventArgs e)
		{
			IVectorDataVariableDefinition vdd = target as IVectorDataVariableDefinition;
			VectorDataVariableEditorControl cs = ((VectorDataVariableEditorControl)control);

			if ( vdd.Type != InitialValueType.FromTo && cs.ValueType == InitialValueType.FromTo )
			{
				vdd.Type = InitialValueType.FromTo;
				vdd.FromToFromValue = vdd.FromStepFromValue;
				((INumericProxyManip)fromToFromProxy).AssertValueChange();

				// The end is computed as from + (count - 1) * step; for example, from 2, step 0.5
				// and count 5 give 2 + 4 * 0.5 = 4.
				IQualifiedDouble end = vdd.Count;
				end = end.Sub( new IntegralQualifiedDouble( 1 ) );
				end = end.Mul( vdd.FromStepStepValue );
				end = end.Add( vdd.FromToFromValue );
				vdd.FromToToValue = new FullScaleQualifiedDouble( end.Value );
				((INumericProxyManip)fromToToProxy).AssertValueChange();
				onStatementChanged();
				return;
			}
			else if ( vdd.Type != InitialValueType.FromStep && cs.ValueType == InitialValueType.FromStep )
			{
				vdd.Type = InitialValueType.FromStep;
				vdd.FromStepFromValue = vdd.FromToFromValue;
				((INumericProxyManip)fromStepFromProxy).AssertValueChange();

				// The step is (to - from) / (count - 1), so to 4, from 2 and count 5 give 0.5;
				// with a count of 1 the divisor would be zero, so the old step is kept.
				if ( vdd.Count.Value > 1 )
				{
					IQualifiedDouble stepStep = vdd.FromToToValue;
					stepStep = stepStep.Sub( vdd.FromToFromValue );
					IQualifiedDouble tmp = vdd.Count;
					tmp = tmp.Sub( new IntegralQualifiedDouble(1) );
					stepStep = stepStep.Div( tmp );
					vdd.FromStepStepValue = new FullScaleQualifiedDouble( stepStep.Value );
					((INumericProxyManip)fromStepStepProxy).AssertValueChange();
				}
				onStatementChanged();
			}
		}
		#endregion 転送

		#region EditMenuChangeRequest

		/// <summary>
		/// Passes the control's list and menu straight to this editor's subscribers, if any.
		/// </summary>
		private void vectorDataControl_EditMenuChangeRequest( int[] list, IEditMenu menu)
		{
			if ( editMenuChangeRequest != null )
				editMenuChangeRequest( list, menu );
		}
		#endregion EditMenu
		#endregion Transfer Setting Value
	}
}
