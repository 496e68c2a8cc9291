using System.Xml.Linq;

namespace Draridex.Commons.Configuration
{
	/// <summary>
	/// A part of the configuration that loads and saves its own data, with its subsections.
	/// </summary>
	public interface IConfigurationSection
	{
		string Code { get; }
		IConfigurationSection[] GetSubsections();
		bool HasSubsections();
		void Load(XElement data);
		void Save(XElement data);
	}
}
