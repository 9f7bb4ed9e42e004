// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.ServiceInterface:
// the script objects (variables) of a running program, with only the members the editor calls.
using System;
using Agilent.BELDEREX.DataModels;

namespace Agilent.BELDEREX.Scripting.ServiceInterface
{
	public interface IIdentifiableScriptObject
	{
		string Label { get; }
	}

	public interface IIdentifiableScriptObjectPool
	{
		int Count { get; }
		IIdentifiableScriptObjectPool Parent { get; }
		IIdentifiableScriptObject this[int index] { get; }
		IIdentifiableScriptObject QueryObject(string name);
		IIdentifiableScriptObjectPool QueryObjectsByIDAndTypedEvaluationType(Type idType, Type evaluationType);
	}

	public interface IVariable : IIdentifiableScriptObject
	{
		object Obj { get; set; }
		object TypedValue { get; }
	}

	public interface IVectorDataType
	{
		int Count { get; }
		int Dimension { get; }
		IQualifiedDouble this[int dimension, int index] { get; set; }
	}

	public interface INumericType { }
	public interface IStringType { }
	public interface IDescriptorType { }
}
