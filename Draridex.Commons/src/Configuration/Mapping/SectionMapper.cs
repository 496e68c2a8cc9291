using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Draridex.Commons.Extensions;

namespace Draridex.Commons.Configuration.Mapping
{
	/// <summary>
	/// Represents a specific mapper of section configuration file for this component.
	/// </summary>
	/// <typeparam name="TSection">The type of specific section.</typeparam>
	public sealed class SectionMapper<TSection> where TSection : class, IConfigurationSection
	{
		/// <summary>
		/// The XML document mapper.
		/// </summary>
		private XDocument mapper;

		/// <summary>
		/// The property map of mapping process.
		/// </summary>
		private PropertyMap[] properties;

		/// <summary>
		/// The factory of current serialization process.
		/// </summary>
		private DataSerializerFactory factory;

		/// <summary>
		/// Initialize a SectionMapper instance.
		/// </summary>
		public SectionMapper()
		{
			// The mapping is a resource named after the section type's full name plus ".xml",
			// embedded in the section's own assembly.
			mapper = GetDocument(typeof(TSection));
			properties = GetProperties(mapper.Root);
			factory = new DataSerializerFactory();
		}

		/// <summary>
		/// Load specific data from specific XML element to specific section instance.
		/// </summary>
		/// <param name="instance">The section instance to load data.</param>
		/// <param name="data">The source data to load.</param>
		public void Load(TSection instance, XElement data)
		{
			foreach (PropertyMap map in properties)
			{
				// Each mapped name must match an instance field of the section; a missing field
				// gives null and fails on FieldType.
				FieldInfo field = typeof(TSection).GetField(map.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				DataSerializer serializer = factory.CreateReaderFor(field.FieldType);
				// Every property path starts at step 0 relative to the section's data element.
				object value = serializer.Read(data, map, 0);
				field.SetValue(instance, value);
			}
		}

		/// <summary>
		/// Save specific data from specific section instance to specific XML element.
		/// </summary>
		/// <param name="instance">The section instance.</param>
		/// <param name="data">The target XML element.</param>
		public void Save(TSection instance, XElement data)
		{
			foreach (PropertyMap map in properties)
			{
				FieldInfo field = typeof(TSection).GetField(map.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				DataSerializer serializer = factory.CreateReaderFor(field.FieldType);
				object value = field.GetValue(instance);
				serializer.Write(data, map, 0, value);
			}
		}

		/// <summary>
		/// Get the document of specific type.
		/// </summary>
		/// <param name="type">The target type to get relative mapper.</param>
		/// <returns>The XDocument instance points to relative mapper.</returns>
		private static XDocument GetDocument(Type type)
		{
			Assembly assembly = type.Assembly;
			// For type A.B.Settings the resource is "A.B.Settings.xml".
			string fileName = type.Namespace + "." + type.Name + ".xml";
			// A missing resource yields a null stream and fails here.
			string content = assembly.GetManifestResourceStream(fileName).ReadStringToEnd();
			return XDocument.Parse(content, LoadOptions.PreserveWhitespace);
		}

		/// <summary>
		/// Get the properties of specific element.
		/// </summary>
		/// <param name="element">The target element.</param>
		/// <returns>The properties within current element.</returns>
		private static PropertyMap[] GetProperties(XElement element)
		{
			// Each Property element needs both name and path attributes; a missing one throws.
			var result = element.Elements("Property")
					.Select(property => new
					{
						property = property,
						name = property.Attribute("name").Value
					})
					.Select(e => new
					{
						e = e,
						path = e.property.Attribute("path").Value
					})
					.Select(e => new
					{
						property = new PropertyMap(e.e.name, e.path),
						children = SectionMapper<TSection>.GetProperties(e.e.property)
					}).ToArray();

			// Children are attached after the whole array is built because the anonymous tuples
			// only hold them apart.
			foreach (var r in result)
			{
				foreach (var child in r.children)
				{
					r.property.AddChild(child);
				}
			}

			return result.Select(x => x.property).ToArray();
		}
	}
}
