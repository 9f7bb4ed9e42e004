/*
 * Lets the user inspect and edit one element of a vector-data variable, picked by two 1-based
 * indexes. Three numeric proxies connect the value field and the two index fields of a
 * VectorDataVariableInspectorControl to private get and set callbacks here. After an index
 * changes, updateFileds asserts a value change on all three proxies so the fields refresh. The
 * element is read and written at [index1 - 1, index2 - 1]. The step methods keep index1 within
 * 1..Dimension and index2 within 1..Count.
 */
using System;
using System.Windows.Forms;

using Agilent.BELDEREX.DataModels;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for VectorDataVariableInspector.
	/// </summary>
	public class VectorDataVariableInspector : VariableInspector
	{
		/// <summary>
		/// Unlike the index proxies, it has script callbacks, and getValueScript uses them to
		/// report "Not Defined" or "Out Of Range".
		/// </summary>
		private NumericProxy valueProxy;

		private NumericProxy index1Proxy;
		private NumericProxy index2Proxy;
		/// <summary>
		/// Both indexes are 1-based and start at 1. One is subtracted from each only when the
		/// vector element is accessed.
		/// </summary>
		private int index1;
		private int index2;

		public VectorDataVariableInspector( IIdentifiableScriptObjectPool initTarget )
			: base( initTarget )
		{
			// The control must exist before SetProxies runs, because SetProxies casts it and hands
			// it the proxies.
			control = new VectorDataVariableInspectorControl();
			index1 = index2 = 1;
			SetProxies();
		}

		public override void RedrawValueField()
		{
			// Only the value field is refreshed here, and the index fields are left as they are.
			INumericProxyManip aux = valueProxy;
			aux.AssertValueChange();
		}

		protected override void SetProxies()
		{
			base.SetProxies();
			valueProxy = new NumericProxy( new NumericProxy.SetValueMethod( setValue ),
				new NumericProxy.GetValueMethod( getValue ),
				new NumericProxy.SetScriptMethod( setValueScript ),
				new NumericProxy.GetScriptMethod( getValueScript ),
				null,
				null );

			index1Proxy = new ExtendedNumericProxy( new NumericProxy.SetValueMethod( setIndex1 ),
				new NumericProxy.GetValueMethod( getIndex1 ),
				new ExtendedNumericProxy.IncrementMethod( incrementIndex1 ),
				new ExtendedNumericProxy.DecrementMethod( decrementIndex1 ) );

			index2Proxy = new ExtendedNumericProxy( new NumericProxy.SetValueMethod( setIndex2 ),
				new NumericProxy.GetValueMethod( getIndex2 ),
				new ExtendedNumericProxy.IncrementMethod( incrementIndex2 ),
				new ExtendedNumericProxy.DecrementMethod( decrementIndex2 ) );

			//assignProxies
			VectorDataVariableInspectorControl vdic = ( VectorDataVariableInspectorControl )( control );
			vdic.SetValueFieldProxy( valueProxy );
			vdic.SetIndex1FieldProxy( index1Proxy );
			vdic.SetIndex2FieldProxy( index2Proxy );
		}

		protected override void OnVariableChanged()
		{
			// A new variable may have a different shape, so both indexes go back to the first
			// element before the fields refresh.
			index1 = index2 = 1;
			updateFileds();
		}

		private void setValue( IQualifiedDouble qd )
		{
			IVectorDataType valueDataType = ( IVectorDataType )( Variable.TypedValue );
			// Converts the 1-based indexes to 0-based. For example, index1 = 2 and index2 = 3
			// write element [1, 2].
			valueDataType[index1 - 1, index2 - 1] = qd;

			// valueFieldChanged is raised after the write, and only when it has subscribers.
			if ( valueFieldChanged != null )
				valueFieldChanged( this, EventArgs.Empty );
		}

		private IQualifiedDouble getValue()
		{
			VectorDataVariableInspectorControl vdic = ( VectorDataVariableInspectorControl )control;
			// Turns all three fields back on, reversing what getValueScript turns off for a
			// missing variable or out-of-range indexes.
			vdic.ValueFieldControlEnabled = true;
			vdic.Index1FieldControlEnabled = true;
			vdic.Index2FieldControlEnabled = true;

			IVectorDataType valueDataType = ( IVectorDataType )( this.Variable.TypedValue );
			return valueDataType[index1 - 1, index2 - 1];
		}

		private void setValueScript( String script )
		{
			VectorDataVariableInspectorControl vdic = ( VectorDataVariableInspectorControl )control;

			// Script text is rejected while the value field is enabled, so only literal numbers
			// are accepted there.
			if ( vdic.ValueFieldControlEnabled )
				throw new LiteralValueOnlyException();
		}

		private String getValueScript()
		{
			// With no variable selected, all three fields are disabled and the message below is
			// returned.
			if ( this.Variable == null )
			{
				VectorDataVariableInspectorControl vdic = ( VectorDataVariableInspectorControl )control;
				vdic.ValueFieldControlEnabled = false;
				vdic.Index1FieldControlEnabled = false;
				vdic.Index2FieldControlEnabled = false;

				return "Not Defined";
			}

			IVectorDataType valueDataType = ( IVectorDataType )( Variable.TypedValue );
			// Indexes must lie within 1..Dimension and 1..Count. With Dimension 3, index1 = 4 is
			// out of range. Only the value field is disabled, so the indexes stay editable.
			if ( index1 <= 0 || index1 > valueDataType.Dimension || index2 <= 0 || index2 > valueDataType.Count )
			{
				VectorDataVariableInspectorControl vi = ( VectorDataVariableInspectorControl )control;
				vi.ValueFieldControlEnabled = false;
				return "Out Of Range";
			}
			// A null result means the indexes are valid and no message text is given.
			return null;
		}

		private void setIndex1( IQualifiedDouble qd )
		{
			// The cast truncates toward zero, so 2.7 becomes 2. No range check is made here, and
			// getValueScript catches values out of range.
			index1 = ( int )qd.Value;
			updateFileds();
		}

		private IQualifiedDouble getIndex1()
		{
			return new FullScaleQualifiedDouble( ( double )index1 );
		}

		private IQualifiedDouble incrementIndex1( uint step )
		{
			index1 += ( int )step;

			// Clamps to Dimension. With index1 = 3, step 5 and Dimension 4, the index becomes 8
			// and then 4.
			IVectorDataType dataType = ( IVectorDataType )( Variable.TypedValue );
			if ( index1 > dataType.Dimension )
				index1 = dataType.Dimension;

			updateFileds();
			return new FullScaleQualifiedDouble( ( double )index1 );
		}

		private IQualifiedDouble decrementIndex1( uint step )
		{
			index1 -= ( int )step;

			// Clamps to 1 from below. With index1 = 2 and step 5, the index becomes -3 and then 1.
			if ( index1 <= 0 )
				index1 = 1;

			updateFileds();
			return new FullScaleQualifiedDouble( ( double )index1 );
		}

		private void setIndex2( IQualifiedDouble qd )
		{
			index2 = ( int )qd.Value;
			updateFileds();
		}

		private IQualifiedDouble getIndex2()
		{
			return new FullScaleQualifiedDouble( ( double )index2 );
		}

		private IQualifiedDouble incrementIndex2( uint step )
		{
			index2 += ( int )step;

			// The same clamping applies as for index1, but the upper bound is Count.
			IVectorDataType dataType = ( IVectorDataType )( Variable.TypedValue );
			if ( index2 > dataType.Count )
				index2 = dataType.Count;

			updateFileds();
			return new FullScaleQualifiedDouble( ( double )index2 );
		}

		private IQualifiedDouble decrementIndex2( uint step )
		{
			index2 -= ( int )step;

			// The same lower bound of 1 applies as in decrementIndex1.
			if ( index2 <= 0 )
				index2 = 1;

			updateFileds();
			return new FullScaleQualifiedDouble( ( double )index2 );
		}

		private void updateFileds()
		{
			// The value field refreshes together with both index fields, because the element it
			// shows depends on both indexes.
			INumericProxyManip aux = valueProxy;
			aux.AssertValueChange();
			aux = index1Proxy;
			aux.AssertValueChange();
			aux = index2Proxy;
			aux.AssertValueChange();
		}

	}
}
