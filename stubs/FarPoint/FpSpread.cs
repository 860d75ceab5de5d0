// Stand-in for FarPoint Spread (Windows Forms): the FpSpread control. It holds sheets, draws the
// active sheet as a plain grid (button cells as buttons) with scroll bars where it does not fit
// (ScrollBarPolicy.AsNeeded), makes the clicked cell active, edits cells in place (a text box over
// text, number and mask cells, a drop-down list over combo cells, a click toggles a check box),
// raises the events the callers handle, and reads Excel files (OpenExcel) through ExcelDataReader.
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelDataReader;
using FarPoint.Excel;
using FarPoint.Win.Spread.CellType;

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
        public new void AddRange(IEnumerable<SheetView> sheets) { foreach (SheetView sheet in sheets) Add(sheet); }
        public new void Add(SheetView sheet) { base.Add(sheet); sheet.Owner = owner; owner.Invalidate(); }
    }

    public class FpSpread : Control, ISupportInitialize
    {
        private SheetView activeSheet;
        private const int HeaderHeight = 22;
        private const int RowHeaderWidth = 34;
        private int activeColumn;
        private int leftColumn, topRow;
        private readonly HScrollBar hScroll = new HBar { Visible = false, LargeChange = 1 };
        private readonly VScrollBar vScroll = new VBar { Visible = false, LargeChange = 1 };
        private MaskedTextBox textEditor;
        private ComboBox comboEditor;
        private Control editor;
        private int editRow, editColumn;
        private string editText;

        public FpSpread()
        {
            Sheets = new SheetViewCollection(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            DoubleBuffered = true;
            hScroll.Scroll += (s, e) => ScrollTo(e.NewValue, topRow);
            vScroll.Scroll += (s, e) => ScrollTo(leftColumn, e.NewValue);
            Controls.Add(hScroll);
            Controls.Add(vScroll);
        }

        /// <summary>Scroll bars that leave the focus in the grid or its editor when clicked.</summary>
        private class HBar : HScrollBar { public HBar() { SetStyle(ControlStyles.Selectable, false); } }
        private class VBar : VScrollBar { public VBar() { SetStyle(ControlStyles.Selectable, false); } }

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
            for (int r = topRow; r < sheet.RowCount && y <= p.Y; r++)
            {
                int h = (int)sheet.Rows.Get(r).Height;
                if (p.Y < y + h) { row = r; break; }
                y += h;
            }
            int x = RowHeaderWidth;
            for (int c = leftColumn; c < sheet.ColumnCount; c++)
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
            EndEdit(true, true);
            Focus();
            int row, column;
            if (HitTest(e.Location, out row, out column))
            {
                SheetView sheet = ActiveSheet;
                sheet.ActiveRowIndex = row;
                activeColumn = column;
                OnEnterCell(new EnterCellEventArgs(row, column));
                BaseCellType type = TypeAt(sheet, row, column);
                if (type is ButtonCellType)
                    OnButtonClicked(new EditorNotifyEventArgs(row, column));
                else if (type is CheckBoxCellType && !IsLocked(sheet, row, column))
                    sheet.Cells[row, column].Value = !(sheet.Cells[row, column].Value is bool b && b);
                else if (type is ComboBoxCellType)
                {
                    StartEdit(null);
                    // The button's release goes to the editor, which then grabs the mouse for its list, as a click on a ComboBox does under Mono.
                    if (editor == comboEditor) comboEditor.Capture = true;
                }
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            int row, column;
            if (HitTest(e.Location, out row, out column))
            {
                OnCellDoubleClick(new CellClickEventArgs(row, column));
                StartEdit(null);
            }
            base.OnMouseDoubleClick(e);
        }

        /// <summary>A double click on a cell raises CellDoubleClick alone; DoubleClick is raised off the cells.</summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            int row, column;
            if (!HitTest(PointToClient(MousePosition), out row, out column)) base.OnDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2) StartEdit(null);
            base.OnKeyDown(e);
        }

        /// <summary>Typed characters are the grid's input, not mnemonics of the form's buttons (those take Alt).</summary>
        protected override bool IsInputChar(char charCode)
        {
            return !char.IsControl(charCode) || base.IsInputChar(charCode);
        }

        /// <summary>Typing on the active cell starts its editor with the typed text (EditModeReplace).</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (editor == null && !char.IsControl(e.KeyChar))
            {
                StartEdit(e.KeyChar.ToString());
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Enter and Tab commit the edit and move down or right (Shift+Tab left); moving past the
        /// last row raises Advance, and the move follows when the handler added a row. Escape drops
        /// the edit. The keys reach here from the grid and from its editors.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            SheetView sheet = ActiveSheet;
            if (sheet == null || sheet.RowCount == 0 || (comboEditor != null && comboEditor.DroppedDown))
                return base.ProcessDialogKey(keyData);
            if (keyData == Keys.Escape && editor != null) { EndEdit(false, true); return true; }
            if (keyData != Keys.Enter && keyData != Keys.Tab && keyData != (Keys.Tab | Keys.Shift))
                return base.ProcessDialogKey(keyData);
            EndEdit(true, true);
            int row = sheet.ActiveRowIndex, column = activeColumn;
            if (keyData == Keys.Enter) row++;
            else
            {
                int step = keyData == Keys.Tab ? 1 : -1;
                do column += step; while (column >= 0 && column < sheet.ColumnCount && !IsTabStop(sheet, column));
                if (column < 0 || column >= sheet.ColumnCount)
                {
                    row += step;
                    column = step > 0 ? -1 : sheet.ColumnCount;
                    do column += step; while (column >= 0 && column < sheet.ColumnCount && !IsTabStop(sheet, column));
                }
            }
            if (row >= sheet.RowCount) OnAdvance(new AdvanceEventArgs(true));
            if (row >= 0 && row < sheet.RowCount && column >= 0 && column < sheet.ColumnCount)
            {
                sheet.ActiveRowIndex = row;
                activeColumn = column;
                // Scrolls so the new active cell is in view.
                if (leftColumn > column) leftColumn = column;
                while (leftColumn < column && CellBounds(sheet, row, column).Right > ViewSize.Width) leftColumn++;
                if (topRow > row) topRow = row;
                while (topRow < row && CellBounds(sheet, row, column).Bottom > ViewSize.Height) topRow++;
                OnEnterCell(new EnterCellEventArgs(row, column));
            }
            Invalidate();
            return true;
        }

        private static BaseCellType TypeAt(SheetView sheet, int row, int column)
        {
            return sheet.Cells[row, column].CellType ?? sheet.Columns.Get(column).CellType;
        }

        private static bool IsLocked(SheetView sheet, int row, int column)
        {
            return sheet.Cells[row, column].Locked || sheet.Columns.Get(column).Locked;
        }

        private static bool IsTabStop(SheetView sheet, int column)
        {
            return sheet.Columns.Get(column).Visible && sheet.Columns.Get(column).TabStop;
        }

        private Rectangle CellBounds(SheetView sheet, int row, int column)
        {
            int x = RowHeaderWidth, y = HeaderHeight;
            for (int c = leftColumn; c < column; c++)
                if (sheet.Columns.Get(c).Visible) x += (int)sheet.Columns.Get(c).Width;
            for (int r = topRow; r < row; r++) y += (int)sheet.Rows.Get(r).Height;
            return new Rectangle(x, y, (int)sheet.Columns.Get(column).Width, (int)sheet.Rows.Get(row).Height);
        }

        /// <summary>
        /// Opens the editor over the active cell: a text box holding the typed text (or the cell's
        /// text), or for a combo cell a list of its Items, dropped down. Button, check box and locked
        /// cells have no editor.
        /// </summary>
        private void StartEdit(string typed)
        {
            SheetView sheet = ActiveSheet;
            if (editor != null || sheet == null || sheet.ActiveRowIndex >= sheet.RowCount || activeColumn >= sheet.ColumnCount) return;
            editRow = sheet.ActiveRowIndex;
            editColumn = activeColumn;
            BaseCellType type = TypeAt(sheet, editRow, editColumn);
            if (type is ButtonCellType || type is CheckBoxCellType || IsLocked(sheet, editRow, editColumn)) return;
            Cell cell = sheet.Cells[editRow, editColumn];
            ComboBoxCellType combo = type as ComboBoxCellType;
            if (combo != null)
            {
                if (comboEditor == null)
                {
                    comboEditor = new ComboBox { Visible = false };
                    comboEditor.Leave += (s, e) => EndEdit(true, false);
                    comboEditor.DropDownClosed += (s, e) => ComboClosed();
                    Controls.Add(comboEditor);
                }
                comboEditor.DropDownStyle = combo.Editable ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                comboEditor.MaxDropDownItems = Math.Max(1, combo.MaxDrop);
                comboEditor.Items.Clear();
                comboEditor.Items.AddRange(combo.Items);
                comboEditor.SelectedIndex = Array.IndexOf(combo.Items, cell.Text);
                if (combo.Editable) comboEditor.Text = cell.Text;
                editText = comboEditor.Text;
                editor = comboEditor;
            }
            else
            {
                if (textEditor == null)
                {
                    textEditor = new MaskedTextBox { Visible = false, BorderStyle = BorderStyle.None };
                    textEditor.Leave += (s, e) => EndEdit(true, false);
                    Controls.Add(textEditor);
                }
                // A digit mask (012's dates, "##-##-####") puts its literals in as the user types.
                string mask = (type as MaskCellType)?.Mask ?? "";
                textEditor.Mask = mask.Any(char.IsLetter) ? "" : mask;
                textEditor.Text = typed ?? cell.Text;
                textEditor.SelectionStart = (typed ?? textEditor.Text).Length;
                editText = cell.Text;
                editor = textEditor;
            }
            editor.Bounds = CellBounds(sheet, editRow, editColumn);
            editor.Visible = true;
            editor.Focus();
            if (combo != null) comboEditor.DroppedDown = true;
        }

        /// <summary>The picked item is stored in the cell before ComboCloseUp is raised.</summary>
        private void ComboClosed()
        {
            if (editor != comboEditor) return;
            if (comboEditor.Text != editText) ActiveSheet.Cells[editRow, editColumn].Text = editText = comboEditor.Text;
            OnComboCloseUp(new EditorNotifyEventArgs(editRow, editColumn));
            Invalidate();
        }

        /// <summary>
        /// Closes the editor, storing changed text through the cell type when commit is set. The
        /// grid takes the focus back unless the editor closes because the focus went elsewhere.
        /// </summary>
        private void EndEdit(bool commit, bool refocus)
        {
            Control ed = editor;
            if (ed == null) return;
            editor = null;
            // A mask left with nothing typed leaves the cell empty, not its literals.
            string text = ed == textEditor && textEditor.MaskedTextProvider?.AssignedEditPositionCount == 0 ? "" : ed.Text;
            if (commit && text != editText && editRow < ActiveSheet.RowCount) ActiveSheet.Cells[editRow, editColumn].Text = text;
            if (refocus) Focus();
            ed.Visible = false;
            Invalidate();
        }

        /// <summary>The area cells are drawn in: the control less its shown scroll bars.</summary>
        private Size ViewSize
        {
            get
            {
                return new Size(ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0),
                    ClientSize.Height - (hScroll.Visible ? hScroll.Height : 0));
            }
        }

        /// <summary>
        /// Shows a scroll bar where the columns (rows) do not fit. It runs from the first shown column
        /// (row) to the one from which the last is in full view, and sets the first one drawn.
        /// </summary>
        private void UpdateScrollBars(SheetView sheet)
        {
            int width = ClientSize.Width - RowHeaderWidth, height = ClientSize.Height - HeaderHeight, sumW = 0, sumH = 0;
            for (int c = 0; c < sheet.ColumnCount; c++) sumW += ColumnWidth(sheet, c);
            for (int r = 0; r < sheet.RowCount; r++) sumH += (int)sheet.Rows.Get(r).Height;
            bool h = sumW > width, v = sumH > height - (h ? hScroll.Height : 0);
            h = sumW > width - (v ? vScroll.Width : 0);
            if (h) height -= hScroll.Height;
            if (v) width -= vScroll.Width;
            int maxLeft = sheet.ColumnCount, maxTop = sheet.RowCount;
            while (maxLeft > 0 && ColumnWidth(sheet, maxLeft - 1) <= width) width -= ColumnWidth(sheet, --maxLeft);
            while (maxTop > 0 && (int)sheet.Rows.Get(maxTop - 1).Height <= height) height -= (int)sheet.Rows.Get(--maxTop).Height;
            maxLeft = Math.Max(0, Math.Min(maxLeft, sheet.ColumnCount - 1));
            maxTop = Math.Max(0, Math.Min(maxTop, sheet.RowCount - 1));
            int first = 0;
            while (first < maxLeft && !sheet.Columns.Get(first).Visible) first++;
            leftColumn = h ? Math.Max(first, Math.Min(leftColumn, maxLeft)) : 0;
            topRow = v ? Math.Min(topRow, maxTop) : 0;
            hScroll.SetBounds(0, ClientSize.Height - hScroll.Height, ClientSize.Width - (v ? vScroll.Width : 0), hScroll.Height);
            vScroll.SetBounds(ClientSize.Width - vScroll.Width, 0, vScroll.Width, ClientSize.Height - (h ? hScroll.Height : 0));
            hScroll.Maximum = maxLeft;
            hScroll.Minimum = first;
            vScroll.Maximum = maxTop;
            hScroll.Value = leftColumn;
            vScroll.Value = topRow;
            hScroll.Visible = h;
            vScroll.Visible = v;
        }

        private static int ColumnWidth(SheetView sheet, int column)
        {
            return sheet.Columns.Get(column).Visible ? (int)sheet.Columns.Get(column).Width : 0;
        }

        /// <summary>An open editor moves with its cell, and closes (keeping its text) when the cell scrolls out of view.</summary>
        private void ScrollTo(int left, int top)
        {
            leftColumn = left;
            topRow = top;
            if (editor != null)
            {
                Rectangle bounds = CellBounds(ActiveSheet, editRow, editColumn);
                if (editRow < topRow || editColumn < leftColumn || bounds.X >= ViewSize.Width || bounds.Y >= ViewSize.Height) EndEdit(true, true);
                else editor.Bounds = bounds;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SheetView sheet = ActiveSheet;
            if (sheet == null) return;
            UpdateScrollBars(sheet);
            Graphics g = e.Graphics;
            Font font = Font;
            int x = RowHeaderWidth;
            for (int c = leftColumn; c < sheet.ColumnCount && x < Width; c++)
            {
                Column col = sheet.Columns.Get(c);
                if (!col.Visible) continue;
                int w = (int)col.Width;
                Rectangle rh = new Rectangle(x, 0, w, HeaderHeight);
                g.FillRectangle(SystemBrushes.Control, rh);
                g.DrawRectangle(SystemPens.ControlDark, rh);
                g.DrawString(col.Label ?? "", font, SystemBrushes.ControlText, rh);
                int y = HeaderHeight;
                for (int r = topRow; r < sheet.RowCount && y < Height; r++)
                {
                    int h = (int)sheet.Rows.Get(r).Height;
                    Rectangle rc = new Rectangle(x, y, w, h);
                    if (r == sheet.ActiveRowIndex) g.FillRectangle(SystemBrushes.Info, rc);
                    g.DrawRectangle(r == sheet.ActiveRowIndex && c == activeColumn ? SystemPens.Highlight : SystemPens.ControlLight, rc);
                    ButtonCellType button = TypeAt(sheet, r, c) as ButtonCellType;
                    if (button != null) ControlPaint.DrawButton(g, rc, ButtonState.Normal);
                    g.DrawString(button != null ? button.Text : sheet.Cells[r, c].Text, font, SystemBrushes.WindowText, rc);
                    y += h;
                }
                x += w;
            }
        }
    }
}
