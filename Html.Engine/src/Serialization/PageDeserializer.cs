namespace Html.Engine.Serialization
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Xml.Linq;

	using Domain;
	using Domain.Core;
	using Optimalizators;

	/// <summary>
	/// Turns markup into elements: the converter gives an XML tree, and each node the element
	/// factory knows becomes an element placed under its nearest created ancestor, while every
	/// other node is handed to that ancestor's map with its path from there.
	/// </summary>
	public sealed class PageDeserializer
		: IPageDeserializer
	{
		private const String ElementKey = "element";
		private const String LiteralKey = "literal";
		private const String AttributeKey = "attribute";
		private const String NameKey = "name";
		private const String ValueKey = "value";

		/// <summary>
		/// Tags that never hold content, so their body is not searched for children.
		/// </summary>
		private static readonly String[] Leaves = { "meta", "link", "img", "input", "br", "hr", "frame" };

		public T Deserialize<T>(Stream data)
			where T : Element
		{
			using (var reader = new StreamReader(data))
			{
				return Deserialize<T>(reader.ReadToEnd());
			}
		}

		public T Deserialize<T>(String data)
			where T : Element
		{
			var converter = new HtmlToXmlConverter();
			converter.AddOptimalizator(new TableOptimalizator());
			converter.AddOptimalizator(new TableRowOptimalizator());
			converter.AddOptimalizator(new TableDataOptimalizator());
			converter.AddOptimalizator(new FormOptimalizator());
			foreach (var leaf in Leaves)
			{
				converter.AddOptimalizator(new LeafNodeOptimalizator(leaf));
			}

			var document = converter.Convert(data);
			var factory = new ElementFactory();
			var builder = new PageBuilder();
			Element root = null;
			this.Walk(document.Root, null, new String[0], factory, builder, ref root);

			return root as T;
		}

		private void Walk(XElement node, Element owner, String[] path, IElementFactory factory, IPageBuilder builder, ref Element root)
		{
			foreach (var child in node.Elements())
			{
				if (child.Name == LiteralKey)
				{
					// Text directly inside a created element becomes its child; text deeper down
					// reaches the maps through the context's literals.
					if (owner != null && path.Length == 0 && child.Value.Length > 0)
					{
						builder.AddChild(owner, new Literal { Content = child.Value });
					}
					continue;
				}

				if (child.Name != ElementKey)
				{
					continue;
				}

				var name = (String)child.Attribute(NameKey);
				var attributes = child.Elements(AttributeKey)
					.GroupBy(attribute => (String)attribute.Attribute(NameKey))
					.ToDictionary(group => group.Key, group => (String)group.First().Attribute(ValueKey));
				var literals = child.Elements(LiteralKey)
					.Select(literal => literal.Value)
					.Where(literal => literal.Length > 0)
					.ToArray();

				if (factory.CanCreate(name))
				{
					var element = factory.Create(name, new DeserializationContext(name, builder, attributes, literals));
					if (owner != null)
					{
						var place = factory.GetCurrentElement(owner, new DeserializationContext(name, builder, attributes, literals, path));
						builder.AddChild(place ?? owner, element);
					}
					else if (root != null)
					{
						builder.AddChild(root, element);
					}
					else
					{
						root = element;
					}
					this.Walk(child, element, new String[0], factory, builder, ref root);
				}
				else
				{
					var inner = path.Concat(new[] { name }).ToArray();
					if (owner != null)
					{
						factory.Process(owner, new DeserializationContext(name, builder, attributes, literals, inner));
					}
					this.Walk(child, owner, owner == null ? path : inner, factory, builder, ref root);
				}
			}
		}
	}
}
