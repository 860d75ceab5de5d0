// Stand-in for FarPoint Spread (Windows Forms): the FpSpread control. It holds sheets, draws the
// active sheet as a plain grid, makes the clicked row active, raises the events the callers
// handle, and reads Excel files (OpenExcel) through ExcelDataReader.
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ExcelDataReader;
using FarPoint.Excel;

namespace FarPoint.Win.Spread
{
    public class AdvanceEventArgs : EventArgs
    {
        public AdvanceEventArgs(bool advanceNext) { AdvanceNext = advanceNext; }
        public bool AdvanceNext { get; }
    }

    public class EnterCellEventArgs : EventArgs
    {
        public EnterCellEventArgs(int row, int column) { Row = row; Column = column; }
        public int Row { get; }
        public int Column { get; }
    }

    public class EditorNotifyEventArgs : EventArgs
    {
        public EditorNotifyEventArgs(int row, int column) { Row = row; Column = column; }
        public int Row { get; }
        public int Column { get; }
    }

    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(int row, int column) { Row = row; Column = column; }
        public int Row { get; }
        public int Column { get; }
    }

    public delegate void AdvanceEventHandler(object sender, AdvanceEventArgs e);
    public delegate void EnterCellEventHandler(object sender, EnterCellEventArgs e);
    public delegate void EditorNotifyEventHandler(object sender, EditorNotifyEventArgs e);
    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    public class SheetViewCollection : List<SheetView>
    {
        private readonly FpSpread owner;
        internal SheetViewCollection(FpSpread owner) { this.owner = owner; }
        public new void AddRange(IEnumerable<SheetView> sheets) { base.AddRange(sheets); owner.Invalidate(); }
        public new void Add(SheetView sheet) { base.Add(sheet); owner.Invalidate(); }
    }

    public class FpSpread : Control, ISupportInitialize
    {
        private SheetView activeSheet;
        private const int HeaderHeight = 22;
        private const int RowHeaderWidth = 34;

        public FpSpread()
        {
            Sheets = new SheetViewCollection(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
        }

        public SheetViewCollection Sheets { get; }

        public SheetView ActiveSheet
        {
            get { return activeSheet ?? (Sheets.Count > 0 ? Sheets[0] : null); }
            set { activeSheet = value; Invalidate(); }
        }

        public string About { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public ClipboardOptions ClipboardOptions { get; set; }
        public bool EditModeReplace { get; set; }
        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; }
        public ScrollBarPolicy VerticalScrollBarPolicy { get; set; }
        public SelectionBlockOptions SelectionBlockOptions { get; set; }
        public TipAppearance TextTipAppearance { get; set; }
        public VisualStyles VisualStyles { get; set; }

        public event AdvanceEventHandler Advance;
        public event EnterCellEventHandler EnterCell;
        public event EditorNotifyEventHandler ButtonClicked;
        public event EditorNotifyEventHandler ComboCloseUp;
        public event CellClickEventHandler CellDoubleClick;

        public void SetViewportLeftColumn(int rowViewportIndex, int columnViewportIndex, int column) { }
        public void SetActiveViewport(int rowViewportIndex, int columnViewportIndex, int column) { }
        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        /// <summary>
        /// Loads every worksheet of an Excel file (.xls or .xlsx) into the sheets, one sheet per
        /// worksheet, cell values only. Sheets are added when the file has more than the control.
        /// </summary>
        public bool OpenExcel(string fileName, ExcelOpenFlags flags)
        {
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                int sheetIndex = 0;
                do
                {
                    if (sheetIndex >= Sheets.Count) Sheets.Add(new SheetView());
                    SheetView sheet = Sheets[sheetIndex];
                    sheet.RowCount = 0;
                    sheet.SheetName = reader.Name;
                    sheet.ColumnCount = Math.Max(sheet.ColumnCount, reader.FieldCount);
                    int row = 0;
                    while (reader.Read())
                    {
                        sheet.RowCount = row + 1;
                        if (reader.FieldCount > sheet.ColumnCount) sheet.ColumnCount = reader.FieldCount;
                        for (int c = 0; c < reader.FieldCount; c++)
                            sheet.Cells[row, c].Value = reader.GetValue(c);
                        row++;
                    }
                    sheetIndex++;
                } while (reader.NextResult());
            }
            Invalidate();
            return true;
        }

        protected virtual void OnAdvance(AdvanceEventArgs e) { Advance?.Invoke(this, e); }
        protected virtual void OnEnterCell(EnterCellEventArgs e) { EnterCell?.Invoke(this, e); }
        protected virtual void OnButtonClicked(EditorNotifyEventArgs e) { ButtonClicked?.Invoke(this, e); }
        protected virtual void OnComboCloseUp(EditorNotifyEventArgs e) { ComboCloseUp?.Invoke(this, e); }
        protected virtual void OnCellDoubleClick(CellClickEventArgs e) { CellDoubleClick?.Invoke(this, e); }

        private bool HitTest(Point p, out int row, out int column)
        {
            row = column = -1;
            SheetView sheet = ActiveSheet;
            if (sheet == null || p.Y < HeaderHeight || p.X < RowHeaderWidth) return false;
            int y = HeaderHeight;
            for (int r = 0; r < sheet.RowCount && y <= p.Y; r++)
            {
                int h = (int)sheet.Rows.Get(r).Height;
                if (p.Y < y + h) { row = r; break; }
                y += h;
            }
            int x = RowHeaderWidth;
            for (int c = 0; c < sheet.ColumnCount; c++)
            {
                Column col = sheet.Columns.Get(c);
                if (!col.Visible) continue;
                if (p.X < x + (int)col.Width) { column = c; break; }
                x += (int)col.Width;
            }
            return row >= 0 && column >= 0;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            int row, column;
            if (HitTest(e.Location, out row, out column))
            {
                SheetView sheet = ActiveSheet;
                sheet.ActiveRowIndex = row;
                OnEnterCell(new EnterCellEventArgs(row, column));
                if (sheet.Cells[row, column].CellType is CellType.ButtonCellType
                    || sheet.Columns.Get(column).CellType is CellType.ButtonCellType)
                    OnButtonClicked(new EditorNotifyEventArgs(row, column));
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            int row, column;
            if (HitTest(e.Location, out row, out column))
                OnCellDoubleClick(new CellClickEventArgs(row, column));
            base.OnMouseDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            SheetView sheet = ActiveSheet;
            if (sheet != null && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
                && sheet.ActiveRowIndex >= sheet.RowCount - 1)
                OnAdvance(new AdvanceEventArgs(true));
            base.OnKeyDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SheetView sheet = ActiveSheet;
            if (sheet == null) return;
            Graphics g = e.Graphics;
            Font font = Font;
            int x = RowHeaderWidth;
            for (int c = 0; c < sheet.ColumnCount && x < Width; c++)
            {
                Column col = sheet.Columns.Get(c);
                if (!col.Visible) continue;
                int w = (int)col.Width;
                Rectangle rh = new Rectangle(x, 0, w, HeaderHeight);
                g.FillRectangle(SystemBrushes.Control, rh);
                g.DrawRectangle(SystemPens.ControlDark, rh);
                g.DrawString(col.Label ?? "", font, SystemBrushes.ControlText, rh);
                int y = HeaderHeight;
                for (int r = 0; r < sheet.RowCount && y < Height; r++)
                {
                    int h = (int)sheet.Rows.Get(r).Height;
                    Rectangle rc = new Rectangle(x, y, w, h);
                    if (r == sheet.ActiveRowIndex) g.FillRectangle(SystemBrushes.Info, rc);
                    g.DrawRectangle(SystemPens.ControlLight, rc);
                    g.DrawString(sheet.Cells[r, c].Text, font, SystemBrushes.WindowText, rc);
                    y += h;
                }
                x += w;
            }
        }
    }
}
