namespace Draridex.Commons.Configuration
{
	/// <summary>
	/// Marks a component that works with a configuration of type T.
	/// </summary>
	public interface IConfigurable<T>
	{
	}
}
