/*
 * Maps table tags to Table elements and builds their rows and cells from nested nodes. OnCreate
 * reads the presentation attributes and translates the frame, rules and align words through static
 * maps. Process works by joined path: a tr appends a row, a th or td appends a cell to the last
 * row, and a caption sets the caption text. GetCurrentElement sends content inside a cell to the
 * cell appended last.
 */
namespace Html.Engine.Serialization.Maps
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Domain;
	using Domain.Core;
	using Domain.Tables;

	internal sealed class TableElementMap
		: ElementMap
	{
		private const String AlignKey = "align";
		private const String BorderKey = "border";
		private const String BackcolorKey = "bgcolor";
		private const String CellPaddingKey = "cellpadding";
		private const String CellSpacingKey = "cellspacing";
		private const String FrameKey = "frame";
		private const String HeightKey = "height";
		private const String RulesKey = "rules";
		private const String SummaryKey = "summary";
		private const String WidthKey = "width";
		/// <summary>
		/// Word-to-value maps for the frame, rules and align attributes, filled once and read by
		/// OnCreate; a duplicate Add would fail type initialization.
		/// </summary>
		private static IDictionary<String, TableFrameType> TableFrameTypeMap;
		private static IDictionary<String, TableRulesType> TableRulesTypeMap;
		private static IDictionary<String, TableAlignment> TableAlignmentMap;

		static TableElementMap()
		{
			TableFrameTypeMap = new Dictionary<String, TableFrameType>();
			TableRulesTypeMap = new Dictionary<String, TableRulesType>();
			TableAlignmentMap = new Dictionary<String, TableAlignment>();
			TableFrameTypeMap.Add("above", TableFrameType.Top);
			TableFrameTypeMap.Add("below", TableFrameType.Bottom);
			TableFrameTypeMap.Add("border", TableFrameType.All);
			TableFrameTypeMap.Add("box", TableFrameType.All);
			// Composite words combine side flags: hsides is Top | Bottom = 0x01 | 0x02 = 0x03,
			// vsides is Left | Right = 0x0C, and border and box both give All = 0x0F.
			TableFrameTypeMap.Add("hsides", TableFrameType.Top | TableFrameType.Bottom);
			TableFrameTypeMap.Add("lhs", TableFrameType.Left);
			TableFrameTypeMap.Add("rhs", TableFrameType.Right);
			TableFrameTypeMap.Add("void", TableFrameType.None);
			TableFrameTypeMap.Add("vsides", TableFrameType.Left | TableFrameType.Right);
			TableRulesTypeMap.Add("all", TableRulesType.Both);
			TableRulesTypeMap.Add("cols", TableRulesType.Verical);
			TableRulesTypeMap.Add("rows", TableRulesType.Horizontal);
			TableRulesTypeMap.Add("groups", TableRulesType.Groups);
			TableRulesTypeMap.Add("none", TableRulesType.None);
			TableAlignmentMap.Add("center", TableAlignment.Center);
			// Default equals Left, so "left" produces the same value as an explicit Left.
			TableAlignmentMap.Add("left", TableAlignment.Default);
			TableAlignmentMap.Add("right", TableAlignment.Right);
		}

		public override String[] GetNames()
		{
			return new String[] { "table" };
		}

		protected override Element OnCreate(IDeserializationContext context)
		{
			// Border is read as a typed value with 0 as its default; the size attributes stay
			// strings until Length.Parse.
			var border = context.GetAttributeAs(BorderKey, 0);
			var backcolor = context.GetAttribute(BackcolorKey);
			var cellPadding = context.GetAttribute(CellPaddingKey);
			var cellSpacing = context.GetAttribute(CellSpacingKey);
			var summary = context.GetAttribute(SummaryKey);
			var frame = context.GetAttribute(FrameKey);
			var height = context.GetAttribute(HeightKey);
			var width = context.GetAttribute(WidthKey);
			var tableFrame = ParseFlags(TableFrameTypeMap, frame);
			var rules = context.GetAttribute(RulesKey);
			var tableRules = ParseFlags(TableRulesTypeMap, rules);
			var align = context.GetAttribute(AlignKey);
			var tableAlign = ParseFlags(TableAlignmentMap, align);

			return new Table()
			{
				Border = border,
				Backcolor = backcolor,
				CellPadding = Length.Parse(cellPadding),
				CellSpacing = Length.Parse(cellSpacing),
				Summary = summary,
				Frame = tableFrame,
				Rules = tableRules,
				Align = tableAlign,
				Height = Length.Parse(height),
				Width = Length.Parse(width),
			};
		}

		public override Element GetCurrentElement(Element element, IDeserializationContext context)
		{
			var table = (Table)element;
			// LastOrDefault gives null when no row exists yet; that value is used only on the cell
			// paths.
			var row = table.GetRows().LastOrDefault();

			switch (JoinPath(context.GetPath()))
			{
				case "tr.th":
				case "tr.td":
					// Content inside a th or td goes to the last cell of the last row, where
					// ProcessHeader and ProcessDataCell append; other paths use the base choice.
					return table.GetCells(row).Last();

				default:
					return base.GetCurrentElement(element, context);
			}
		}

		/// <summary>
		/// Each branch casts to Table; paths other than these four are ignored.
		/// </summary>
		public override void Process(Element element, IDeserializationContext context)
		{
			var path = JoinPath(context.GetPath());

			switch (path)
			{
				case "tr":
					this.ProcessRow((Table)element, context);
					break;

				case "tr.th":
					this.ProcessHeader((Table)element, context);
					break;

				case "tr.td":
					this.ProcessDataCell((Table)element, context);
					break;

				case "caption":
					this.ProcessCaption((Table)element, context);
					break;
			}
		}

		private void ProcessRow(Table table, IDeserializationContext context)
		{
			table.AddRow();
		}

		private void ProcessHeader(Table table, IDeserializationContext context)
		{
			// Assumes an earlier tr has added a row; the header and data cell handlers differ only
			// in the path that selects them.
			var row = table.GetRows().Last();
			var cell = table.AddCell(row);
			this.ProcessCoreAttributes(cell, context);

			// Only the first literal becomes a Literal child; a cell without text gets no child.
			if (context.GetLiterals().Any())
			{
				cell.AddChild(new Literal()
				{
					Content = context.GetLiterals().First(),
				});
			}
		}

		private void ProcessDataCell(Table table, IDeserializationContext context)
		{
			var row = table.GetRows().Last();
			var cell = table.AddCell(row);
			this.ProcessCoreAttributes(cell, context);

			if (context.GetLiterals().Any())
			{
				cell.AddChild(new Literal()
				{
					Content = context.GetLiterals().First(),
				});
			}
		}

		private void ProcessCaption(Table table, IDeserializationContext context)
		{
			// Unlike the page title, a caption with no text stays null.
			table.Caption = context.GetLiterals().FirstOrDefault();
		}
	}
}
