// Stand-in for the maker's data models, Agilent.BELDEREX.DataModels: interfaces.
namespace Agilent.BELDEREX.DataModels
{
	public interface IQualifiedDouble
	{
		double Value { get; set; }
		IQualifiedDouble Add(IQualifiedDouble value);
		IQualifiedDouble Sub(IQualifiedDouble value);
		IQualifiedDouble Mul(IQualifiedDouble value);
		IQualifiedDouble Div(IQualifiedDouble value);
	}

	public interface IDescriptor
	{
		string Name { get; }
	}
}
