// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// the program model's interfaces, with only the members that the editor's files call
// (plus Run and Step, which the editor's debugger calls in the background).
using System;
using System.Collections;
using Agilent.BELDEREX.DataModels;
using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	public enum ComponentSelectionMode
	{
		Line,
		Block
	}

	public enum InitialValueType
	{
		FromTo,
		FromStep
	}

	public interface IProgramComponent
	{
		bool BreakPointOn { get; set; }
		LineInfo[] GetLineInfo();
		IProgramComponent GetNextComponentToScan();
		IProgramComponent GetSubstitutionComponent();
		bool IsSelected();
		bool IsVisible();
		bool IsExecutable();
	}

	public interface IProgramComponentProvider
	{
		string Name { get; }
		RasterImageBearer Icon { get; }
		IProgramComponent CreateProgramComponent();
	}

	public interface IProgramComponentProviderGroup
	{
		string Name { get; }
	}

	public interface IProgramComponentProviderGroupSet : IEnumerable
	{
	}

	public interface IProgramComponentProviderSet
	{
		string Category { get; }
		int Count { get; }
		void Sort();
		IProgramComponentProvider this[int index] { get; }
	}

	public interface IProgramComponentProviderSetCollection
	{
		int Count { get; }
		void Sort();
		IProgramComponentProviderSet this[int index] { get; }
	}

	public interface IProgramSequence
	{
		IProgramComponent Begin { get; }
		IProgramComponent IR { get; }
		IProgramComponent SelectedComponent { get; }
		int SelectedComponentCount { get; }
		IProgramComponent ErrorComponent { get; set; }
		bool DebugMode { set; }
		ComponentSelectionMode ComponentSelectionMode { get; set; }
		IProgramComponentProviderGroupSet ProgramComponentProviderGroupSet { get; }

		void SelectComponent(IProgramComponent component);
		void InsertComponent(IProgramComponent component);
		void InitializeComponent(IProgramComponent component);
		IProgramComponent RemoveSelectedComponent();
		void DiscardComponentList(IProgramComponent component);
		void CutSelectedComponent();
		void CopySelectedComponent();
		void PasteComponent(bool force);
		bool IsClipBoardEmpty();
		bool IsSelectedComponentRemovable();
		bool IsSelectedComponentDuplicatable();
		void CommentOutSelectedComponent();
		void UncommentSelectedComponent();
		IProgramComponentProviderSetCollection GetProviderCandidates(IProgramComponent component);
		IIdentifiableScriptObjectPool GetInstanciatedScriptObjectPool(IProgramComponent component);

		/// <summary>Runs from IR until a break point, a pause (ProgramAbortedException) or the end.</summary>
		void Run();
		/// <summary>Runs the statement at IR and stops before the next one.</summary>
		void Step();
		void Abort(bool force);
	}

	public interface ILocalVariableDefinition
	{
		string Name { get; set; }
		string Description { get; set; }
	}

	public interface INumericVariableDefinition : ILocalVariableDefinition
	{
		IQualifiedDouble Value { get; set; }
	}

	public interface IStringVariableDefinition : ILocalVariableDefinition
	{
		string Value { get; set; }
	}

	public interface IChannelVariableDefinition : ILocalVariableDefinition
	{
	}

	public interface IVectorDataVariableDefinition : ILocalVariableDefinition
	{
		InitialValueType Type { get; set; }
		IQualifiedDouble Count { get; set; }
		IQualifiedDouble FromToFromValue { get; set; }
		IQualifiedDouble FromToToValue { get; set; }
		IQualifiedDouble FromStepFromValue { get; set; }
		IQualifiedDouble FromStepStepValue { get; set; }
	}

	public interface ILocalVariablesDefinitionSubblock : IProgramComponent
	{
		ILocalVariableDefinition[] LocalVariableDefinitions { get; }
		ILocalVariableDefinition CreateNumericVariableDefinition();
		ILocalVariableDefinition CreateVectorDataVariableDefinition();
		ILocalVariableDefinition CreateStringVariableDefinition();
		ILocalVariableDefinition CreateChannelVariableDefinition();
		void Add(ILocalVariableDefinition definition);
		void Remove(ILocalVariableDefinition definition);
		void MoveBefore(ILocalVariableDefinition definition, ILocalVariableDefinition reference);
		void MoveAdter(ILocalVariableDefinition definition, ILocalVariableDefinition reference);
	}

	public interface IForSubblock : IProgramComponent
	{
		string Variable { get; set; }
		string From { get; set; }
		string To { get; set; }
		string Step { get; set; }
		IIdentifiableScriptObjectPool VariableCandidatePool { get; }
		string[] QueryFunctions();
		string[] QueryVariables();
	}

	public interface IIfSubblock : IProgramComponent
	{
		string Expression { get; set; }
		string[] QueryFunctions();
		string[] QueryVariables();
	}

	public interface IElseIfSubblock : IProgramComponent
	{
		string Expression { get; set; }
		string[] QueryFunctions();
		string[] QueryVariables();
	}

	public interface IAssignLine : IProgramComponent
	{
		string Variable { get; set; }
		string Expression { get; set; }
		IIdentifiableScriptObjectPool VariableCandidatePool { get; }
		string[] QueryFunctions();
		string[] QueryVariables();
	}

	public interface ICommentLine : IProgramComponent
	{
		string Comment { get; set; }
	}

	public interface ITrySubblock : IProgramComponent { }
	public interface IOnErrorSubblock : IProgramComponent { }
	public interface IFinallySubblock : IProgramComponent { }
	public interface IEndTrySubblock : IProgramComponent { }
	public interface IElseSubblock : IProgramComponent { }
	public interface IEndIfSubblock : IProgramComponent { }
	public interface ILoopSubblock : IProgramComponent { }
	public interface IEndLoopSubblock : IProgramComponent { }
	public interface IExitLoopLine : IProgramComponent { }
	public interface INextSubblock : IProgramComponent { }
	public interface IExitForLine : IProgramComponent { }
	public interface IErrorLine : IProgramComponent { }
	public interface IEndLine : IProgramComponent { }
}
