using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Draridex.Commons.Configuration
{
	/// <summary>
	/// Saves its registered sections, each with its subsections, to one XML document and loads
	/// them back. A section is stored in a Section element whose code attribute holds its Code.
	/// </summary>
	public abstract class ConfigurationBase
	{
		private const string RootKey = "Configuration";
		private const string SectionKey = "Section";
		private const string CodeKey = "code";

		private List<IConfigurationSection> sections = new List<IConfigurationSection>();

		protected void RegisterSection(IConfigurationSection section)
		{
			this.sections.Add(section);
		}

		/// <summary>
		/// A section missing from the file keeps its current values.
		/// </summary>
		public void Load(string fileName)
		{
			Load(XDocument.Load(fileName).Root, this.sections);
		}

		public void Save(string fileName)
		{
			XElement root = new XElement(RootKey);
			Save(root, this.sections);
			new XDocument(root).Save(fileName);
		}

		private static void Load(XElement parent, IEnumerable<IConfigurationSection> sections)
		{
			foreach (IConfigurationSection section in sections)
			{
				XElement data = parent.Elements(SectionKey)
						.FirstOrDefault(element => (string)element.Attribute(CodeKey) == section.Code);
				if (data == null)
				{
					continue;
				}
				section.Load(data);
				if (section.HasSubsections())
				{
					Load(data, section.GetSubsections());
				}
			}
		}

		private static void Save(XElement parent, IEnumerable<IConfigurationSection> sections)
		{
			foreach (IConfigurationSection section in sections)
			{
				XElement data = new XElement(SectionKey, new XAttribute(CodeKey, section.Code));
				section.Save(data);
				if (section.HasSubsections())
				{
					Save(data, section.GetSubsections());
				}
				parent.Add(data);
			}
		}
	}
}
