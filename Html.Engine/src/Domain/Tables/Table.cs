/*
 * Models a table element with presentation attributes and flat lists of rows and cells. AddRow
 * numbers rows in the order they are created, and AddCell gives each new cell the next column in
 * its row, so a row's cells are numbered 0, 1, 2 in the order they are added. Cells become child
 * elements and are also tracked here; rows are not elements. The Backcolor attribute answers
 * background colour style requests before the base lookup runs.
 */
using System.Linq;
using System.Collections.Generic;

using Html.Engine.Domain.Styling;

namespace Html.Engine.Domain.Tables
{
    public sealed class Table : Element
    {
        /// <summary>
        /// Rows and cells are kept apart; a cell refers to its row by reference, and GetCells
        /// filters on that reference.
        /// </summary>
        private List<Row> rows = new List<Row>();

        private List<Cell> cells = new List<Cell>();

        public string Backcolor { get; set; }

        public int Border { get; set; }

        public string Caption { get; set; }

        public string Summary { get; set; }

        public TableAlignment Align { get; set; }

        public TableFrameType Frame { get; set; }

        public TableRulesType Rules { get; set; }

        public Core.Length CellPadding { get; set; }

        public Core.Length CellSpacing { get; set; }

        public Core.Length Height { get; set; }

        public Core.Length Width { get; set; }


        public override ElementType Type { get { return ElementType.Table; } }


        public int RowsCount { get { return rows.Count; } }


        public Row AddRow()
        {
            var row = new Row { Index = RowsCount };

            rows.Add(row);

            return row;
        }

        public Cell AddCell(Row row)
        {
            // Column is the count of cells already in this row, so a row holding two cells gives
            // the third cell column 2.
            var columns = GetCells(row).Count();
            var cell = new Cell { Row = row, Column = columns };

            AddChild(cell);
            cells.Add(cell);

            return cell;
        }

        public Row[] GetRows()
        {
            var filtered = rows.OrderBy(row => row.Index);

            return filtered.ToArray();
        }

        public Cell[] GetCells(Row row)
        {
            var filtered = cells
                .Where(cell => cell.Row == row)
                .OrderBy(cell => cell.Column);

            return filtered.ToArray();
        }

        protected override void OnAddChild(Element child)
        {
            base.OnAddChild(child);
        }

        protected override Style OnStyleRequest(IStylable target, StylePointcut pointcut)
        {
            // A non-empty Backcolor takes precedence over the base result for background colour.
            // Other pointcuts, and an empty Backcolor, fall through to the base.
            if(pointcut == Element.BackgroundColor && !string.IsNullOrEmpty(Backcolor))
            {
                return new Style(pointcut.Code, Backcolor);
            }
            
            return base.OnStyleRequest(target, pointcut);
        }
    }
}
