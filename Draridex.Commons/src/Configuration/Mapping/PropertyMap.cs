using System;
using System.Collections.Generic;
using System.Linq;

namespace Draridex.Commons.Configuration.Mapping
{
	/// <summary>
	/// Represents the mapping of one field to its place in the section's XML data.
	/// </summary>
	internal sealed class PropertyMap
	{
		/// <summary>
		/// The separator of the steps in a path, such as "Items/*/Item/name".
		/// </summary>
		private const char Separator = '/';

		private string name;
		private PathElement[] path;
		private List<PropertyMap> children = new List<PropertyMap>();

		/// <summary>
		/// Initialize a PropertyMap instance.
		/// </summary>
		/// <param name="name">The name of the mapped field.</param>
		/// <param name="path">The steps from the data element to the value.</param>
		public PropertyMap(string name, string path)
		{
			this.name = name;
			this.path = path.Split(new char[] { Separator }, StringSplitOptions.RemoveEmptyEntries)
					.Select(step => new PathElement(step.Trim()))
					.ToArray();
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public PathElement[] GetPath()
		{
			return this.path;
		}

		public void AddChild(PropertyMap child)
		{
			this.children.Add(child);
		}

		public PropertyMap[] GetChildren()
		{
			return this.children.ToArray();
		}
	}
}
