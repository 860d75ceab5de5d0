// Stand-in for FarPoint Spread (Windows Forms): the cell types. A cell type decides how a stored
// value reads back as text (FpSpread's SheetView uses FormatText/ParseText).
using System;
using System.Drawing;

namespace FarPoint.Win.Spread.CellType
{
    public enum EditorValue { String, ItemData }

    public abstract class BaseCellType
    {
        /// <summary>Text shown for a stored value.</summary>
        internal virtual string FormatText(object value)
        {
            return value == null ? "" : Convert.ToString(value);
        }

        /// <summary>Value stored for typed text.</summary>
        internal virtual object ParseText(string text)
        {
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }

    public class TextCellType : BaseCellType
    {
        public int MaxLength { get; set; } = 255;
        public bool Multiline { get; set; }
        public bool WordWrap { get; set; }
    }

    public class NumberCellType : BaseCellType
    {
        public int DecimalPlaces { get; set; } = 2;
        public double MaximumValue { get; set; } = 99999999999999D;
        public double MinimumValue { get; set; } = -99999999999999D;
        public bool FixedPoint { get; set; } = true;
    }

    public class MaskCellType : BaseCellType
    {
        public string Mask { get; set; }
    }

    public class ButtonCellType : BaseCellType
    {
        public string Text { get; set; }
        public Color ButtonColor2 { get; set; }
    }

    public class CheckBoxCellType : BaseCellType
    {
        internal override string FormatText(object value)
        {
            if (value == null) return "";
            if (value is bool b) return b ? "True" : "False";
            return Convert.ToString(value);
        }

        internal override object ParseText(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            bool b;
            return bool.TryParse(text, out b) ? (object)b : text;
        }
    }

    /// <summary>
    /// With EditorValue.ItemData the cell stores the ItemData entry and shows the Items entry at
    /// the same position (a state code "07" shows as "Delhi").
    /// </summary>
    public class ComboBoxCellType : BaseCellType
    {
        public string[] Items { get; set; } = new string[0];
        public string[] ItemData { get; set; }
        public EditorValue EditorValue { get; set; } = EditorValue.String;
        public ButtonAlign ButtonAlign { get; set; }
        public int MaxDrop { get; set; } = 8;
        public int ListOffset { get; set; }
        public int ListWidth { get; set; }
        public bool Editable { get; set; }

        internal override string FormatText(object value)
        {
            if (value == null) return "";
            if (EditorValue == EditorValue.ItemData && ItemData != null)
            {
                int i = IndexOfData(Convert.ToString(value));
                return i >= 0 && i < Items.Length ? Items[i] : Convert.ToString(value);
            }
            return Convert.ToString(value);
        }

        internal override object ParseText(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            int i = Array.IndexOf(Items, text);
            if (EditorValue == EditorValue.ItemData && ItemData != null && i >= 0 && i < ItemData.Length)
                return ItemData[i];
            return text;
        }

        // Codes are matched as text, and as numbers when both read as whole numbers ("04" and 4).
        private int IndexOfData(string data)
        {
            int i = Array.IndexOf(ItemData, data);
            if (i >= 0) return i;
            long n;
            if (!long.TryParse(data, out n)) return -1;
            for (int k = 0; k < ItemData.Length; k++)
            {
                long m;
                if (long.TryParse(ItemData[k], out m) && m == n) return k;
            }
            return -1;
        }
    }
}
