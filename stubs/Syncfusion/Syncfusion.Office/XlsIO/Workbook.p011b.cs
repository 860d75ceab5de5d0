// Stand-in for Syncfusion.XlsIO: a new worksheet by name (IWorksheets.Create) and a list written
// onto a sheet (IWorksheet.ImportData: one column per public property, an optional header row of
// the property names, one row per item), handing on to the ClosedXML workbook.
using System;
using System.Collections;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public partial interface IWorksheets
    {
        /// <summary>Adds a worksheet of the given name at the end and returns it.</summary>
        IWorksheet Create(string name);
    }

    public partial interface IWorksheet
    {
        /// <summary>Writes the items from the given 1-based cell on; returns the rows written.</summary>
        int ImportData(IEnumerable items, int firstRow, int firstColumn, bool includeHeader);
    }

    internal partial class Workbook
    {
        public IWorksheet Create(string name)
        {
            return new Worksheet(xl.Worksheets.Add(name));
        }
    }

    internal partial class Worksheet
    {
        public int ImportData(IEnumerable items, int firstRow, int firstColumn, bool includeHeader)
        {
            var list = items.Cast<object>().ToList();
            var type = items.GetType().GetInterfaces().Concat(new[] { items.GetType() })
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
                .Select(t => t.GetGenericArguments()[0]).FirstOrDefault()
                ?? list.FirstOrDefault(x => x != null)?.GetType();
            if (type == null)
                return 0;
            var properties = type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            int row = firstRow;
            if (includeHeader)
            {
                for (int c = 0; c < properties.Count; c++)
                    sheet.Cell(row, firstColumn + c).Value = properties[c].Name;
                row++;
            }
            foreach (var item in list)
            {
                for (int c = 0; c < properties.Count && item != null; c++)
                {
                    var value = properties[c].GetValue(item);
                    if (value == null)
                        continue;
                    var cell = sheet.Cell(row, firstColumn + c);
                    if (value is DateTime || value is bool || value is string || value.GetType().IsPrimitive || value is decimal)
                        cell.Value = XLCellValue.FromObject(value);
                    else if (!(value is IEnumerable))
                        cell.Value = value.ToString();
                }
                row++;
            }
            return row - firstRow;
        }
    }
}
