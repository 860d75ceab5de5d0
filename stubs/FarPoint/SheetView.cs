// Stand-in for FarPoint Spread (Windows Forms): one sheet of cells. Values are stored per row, so
// rows can be added, removed and read back; Text reads and writes through the cell's type. A
// changed value or row count redraws the grid showing the sheet.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public class StyleInfo
    {
        public Color BackColor { get; set; }
        public string Parent { get; set; }
        public VisualStyles VisualStyles { get; set; }
    }

    public class Cell
    {
        private readonly SheetView sheet;
        private readonly int column;
        private object value;

        internal Cell(SheetView sheet, int column)
        {
            this.sheet = sheet;
            this.column = column;
        }

        public BaseCellType CellType { get; set; }
        public Font Font { get; set; }
        public bool Locked { get; set; }
        public Color BackColor { get; set; }
        public VisualStyles VisualStyles { get; set; }

        public object Value
        {
            get { return value; }
            set { this.value = value is DBNull ? null : value; sheet?.Owner?.Invalidate(); }
        }

        public string Text
        {
            get { return EffectiveType.FormatText(value); }
            set { this.value = EffectiveType.ParseText(value); sheet?.Owner?.Invalidate(); }
        }

        internal bool IsEmpty
        {
            get { return value == null || (value is string s && s.Length == 0); }
        }

        private BaseCellType EffectiveType
        {
            get
            {
                if (CellType != null) return CellType;
                if (sheet != null && column < sheet.Columns.Count && sheet.Columns.Get(column).CellType != null)
                    return sheet.Columns.Get(column).CellType;
                return new GeneralType();
            }
        }

        private class GeneralType : BaseCellType { }
    }

    public class Row
    {
        internal readonly Dictionary<int, Cell> cells = new Dictionary<int, Cell>();
        internal readonly SheetView sheet;
        private float height = -1;

        internal Row(SheetView sheet) { this.sheet = sheet; }

        public float Height
        {
            get { return height >= 0 ? height : (sheet != null && sheet.Rows.Default != this ? sheet.Rows.Default.Height : 20F); }
            set { height = value; }
        }
        public Color BackColor { get; set; }
        public bool Visible { get; set; } = true;
        public bool Locked { get; set; }
        public bool Resizable { get; set; } = true;
        public VisualStyles VisualStyles { get; set; }
        public string Label { get; set; }

        /// <summary>Height that shows the tallest text of the row (one line per 17 pixels).</summary>
        public float GetPreferredHeight()
        {
            int lines = 1;
            foreach (Cell c in cells.Values)
            {
                string t = c.Text;
                if (t.Length == 0) continue;
                int n = t.Split('\n').Length;
                if (n > lines) lines = n;
            }
            return Math.Max(Height, lines * 17F + 4F);
        }
    }

    public class Column
    {
        public BaseCellType CellType { get; set; }
        public string Label { get; set; }
        public float Width { get; set; } = 60F;
        public bool Locked { get; set; }
        public bool Visible { get; set; } = true;
        public bool Resizable { get; set; } = true;
        public bool AllowAutoFilter { get; set; }
        public bool TabStop { get; set; } = true;
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public VisualStyles VisualStyles { get; set; }
    }

    public class Cells
    {
        private readonly SheetView sheet;
        internal Cells(SheetView sheet) { this.sheet = sheet; }

        /// <summary>A cell past RowCount is a loose cell: what is set on it is not kept.</summary>
        public Cell this[int row, int column]
        {
            get { return Get(row, column); }
        }

        public Cell Get(int row, int column)
        {
            if (row < 0 || column < 0) throw new ArgumentOutOfRangeException();
            if (row >= sheet.RowCount) return new Cell(sheet, column);
            Row r = sheet.Rows.Get(row);
            Cell c;
            if (!r.cells.TryGetValue(column, out c))
            {
                c = new Cell(sheet, column);
                r.cells[column] = c;
            }
            return c;
        }
    }

    public class Rows
    {
        internal readonly List<Row> list = new List<Row>();
        private readonly SheetView sheet;
        internal Rows(SheetView sheet) { this.sheet = sheet; Default = new Row(sheet); }

        public Row Default { get; }
        public int Count { get { return list.Count; } set { sheet.RowCount = value; } }
        public Row this[int index] { get { return Get(index); } }

        public Row Get(int index)
        {
            while (index >= list.Count) list.Add(new Row(sheet));
            return list[index];
        }
    }

    public class Columns
    {
        internal readonly List<Column> list = new List<Column>();
        public Column Default { get; } = new Column();
        public int Count
        {
            get { return list.Count; }
            set
            {
                while (list.Count < value) list.Add(new Column());
                if (list.Count > value) list.RemoveRange(value, list.Count - value);
            }
        }
        public Column this[int index] { get { return Get(index); } }

        public Column Get(int index)
        {
            while (index >= list.Count) list.Add(new Column());
            return list[index];
        }
    }

    /// <summary>Column or row header: header cells, header rows/columns and their style.</summary>
    public class Header
    {
        private readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        public Header()
        {
            Cells = new HeaderCells(this);
            Rows = new Rows(null);
        }
        public HeaderCells Cells { get; }
        public Rows Rows { get; }
        public Columns Columns { get; } = new Columns();
        public StyleInfo DefaultStyle { get; } = new StyleInfo();

        public class HeaderCells
        {
            private readonly Header header;
            internal HeaderCells(Header header) { this.header = header; }
            public Cell this[int row, int column] { get { return Get(row, column); } }
            public Cell Get(int row, int column)
            {
                long key = ((long)row << 32) | (uint)column;
                Cell c;
                if (!header.cells.TryGetValue(key, out c))
                {
                    c = new Cell(null, column);
                    header.cells[key] = c;
                }
                return c;
            }
        }
    }

    public class SheetView : ISupportInitialize
    {
        private int rowCount;
        private object dataSource;

        public SheetView() { Reset(); }

        public string SheetName { get; set; }
        public ReferenceStyle ReferenceStyle { get; set; }
        public Cells Cells { get; private set; }
        public Rows Rows { get; private set; }
        public Columns Columns { get; private set; }
        public Header ColumnHeader { get; private set; }
        public Header RowHeader { get; private set; }
        public StyleInfo SheetCornerStyle { get; private set; }
        public VisualStyles VisualStyles { get; set; }
        public Color GrayAreaBackColor { get; set; }
        public int FrozenColumnCount { get; set; }
        /// <summary>
        /// DataAutoCellTypes is stored but never read in this stub, so the DataSource setter gives
        /// cells no types from the field types, unlike Spread, which sets cell types from the bound
        /// columns' data types when this is true.
        /// </summary>
        public bool DataAutoCellTypes { get; set; } = true;
        /// <summary>
        /// DataAutoSizeColumns is stored but never read in this stub, so columns keep their widths
        /// after data is loaded, unlike Spread, which sizes bound columns to fit their data when
        /// this is true.
        /// </summary>
        public bool DataAutoSizeColumns { get; set; } = true;
        public bool DataAutoHeadings { get; set; } = true;
        public int ActiveRowIndex { get; set; }
        /// <summary>The grid that shows this sheet, redrawn when the sheet changes.</summary>
        internal System.Windows.Forms.Control Owner { get; set; }

        /// <summary>Clears every cell, row, column and setting.</summary>
        public void Reset()
        {
            Cells = new Cells(this);
            Rows = new Rows(this);
            Columns = new Columns();
            ColumnHeader = new Header();
            RowHeader = new Header();
            SheetCornerStyle = new StyleInfo();
            rowCount = 0;
            dataSource = null;
            ActiveRowIndex = 0;
        }

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                if (value < 0) value = 0;
                List<Row> list = Rows.list;
                if (list.Count > value) list.RemoveRange(value, list.Count - value);
                rowCount = value;
                Owner?.Invalidate();
            }
        }

        public int ColumnCount
        {
            get { return Columns.Count; }
            set { Columns.Count = value; }
        }

        /// <summary>Rows up to the last one holding a value.</summary>
        public int NonEmptyRowCount
        {
            get
            {
                List<Row> list = Rows.list;
                for (int r = Math.Min(list.Count, rowCount) - 1; r >= 0; r--)
                    foreach (Cell c in list[r].cells.Values)
                        if (!c.IsEmpty) return r + 1;
                return 0;
            }
        }

        /// <summary>Columns up to the last one holding a value.</summary>
        public int NonEmptyColumnCount
        {
            get
            {
                int last = -1;
                List<Row> list = Rows.list;
                for (int r = 0; r < Math.Min(list.Count, rowCount); r++)
                    foreach (KeyValuePair<int, Cell> kv in list[r].cells)
                        if (!kv.Value.IsEmpty && kv.Key > last) last = kv.Key;
                return last + 1;
            }
        }

        public void RemoveRows(int row, int count)
        {
            if (row < 0 || row >= rowCount) return;
            count = Math.Min(count, rowCount - row);
            List<Row> list = Rows.list;
            if (row < list.Count) list.RemoveRange(row, Math.Min(count, list.Count - row));
            rowCount -= count;
            if (ActiveRowIndex >= rowCount) ActiveRowIndex = Math.Max(0, rowCount - 1);
            Owner?.Invalidate();
        }

        /// <summary>
        /// A DataTable (or a DataSet's first table, or a DataView) is copied in: one row per record
        /// and one column per field, in order.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                // Spread binds the sheet to the source, so edits in cells reach the data. This
                // stub copies the values once instead, so later changes on either side are not
                // seen by the other.
                dataSource = value;
                DataTable dt = value as DataTable;
                if (value is DataSet ds && ds.Tables.Count > 0) dt = ds.Tables[0];
                DataView view = value as DataView;
                if (view != null) dt = view.ToTable();
                RowCount = 0;
                if (dt == null) return;
                ColumnCount = dt.Columns.Count;
                RowCount = dt.Rows.Count;
                for (int c = 0; c < dt.Columns.Count; c++)
                    if (DataAutoHeadings) Columns.Get(c).Label = dt.Columns[c].ColumnName;
                for (int r = 0; r < dt.Rows.Count; r++)
                    for (int c = 0; c < dt.Columns.Count; c++)
                        Cells[r, c].Value = dt.Rows[r][c];
            }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
