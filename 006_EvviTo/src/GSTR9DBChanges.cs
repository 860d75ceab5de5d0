/*
 * Brings the formgstr9 tables of a MySQL database up to a fixed column layout by adding each
 * listed column that a cached schema snapshot does not show. UpdateGstr9DBChanges opens one
 * connection through a CommonMethod instance, then walks a hard-coded list of table and column
 * pairs in order. For each pair it searches the shared App.dtTableSchemaInfo DataTable for a row
 * matching the given schema, table and column. Only when no row matches does it build an ALTER
 * TABLE ... ADD COLUMN statement and run it. The snapshot is read but never changed here, so every
 * check sees the same state it had when the call began.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EvviTo
{
    /// <summary>
    /// Holds only the static upgrade method and keeps no fields. Its only shared input is the
    /// App.dtTableSchemaInfo snapshot, so two calls differ only by their connection string and
    /// database name.
    /// </summary>
    public class GSTR9DBChanges
    {
        /// <summary>
        /// GSTR 9 new fields entry
        /// </summary>
        public static async Task UpdateGstr9DBChanges(string cnStr, string DBName)
        {
            // The whole body is one try block, covering the connection, every check and every
            // ALTER. A failed ALTER is swallowed inside ExecuteNonQuery. Any other exception, such
            // as a connection that does not open, skips all later columns and is passed on to the
            // caller by the catch below.
            try
            {

                // One variable serves every block. Each block assigns a complete statement just
                // before running it, so no block can run text left over from an earlier one.
                string strSql = "";

                // A single CommonMethod instance carries the connection for the whole run. Every
                // ExecuteNonQuery call below goes through this same object, so the statements
                // share one connection.
                CommonMethod SqlTool = new CommonMethod();
                // The connection has to be open before the first ALTER. The ALTERs name tables
                // without a schema prefix, so MySQL applies them to the default database of the
                // connection that cnStr opens. DBName is used only inside the cache filters, so
                // cnStr and DBName must refer to the same database, or the checks and the changes
                // will disagree.
                await SqlTool.OpenMySQLConnection(cnStr);

                // The order of the || tests matters. The null test comes first, so Rows is never
                // read through a null reference, and an empty table skips Select. In either case
                // the ALTER runs without knowing whether the column exists. Otherwise, for DBName
                // "db1" the filter reads TABLE_SCHEMA='db1' And TABLE_NAME='formgstr9table6' And
                // COLUMN_NAME='ItcPFYOtherCgst'. A result Length of 0 means the column is treated
                // as missing.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table6' And COLUMN_NAME='ItcPFYOtherCgst'", DBName)).Length == 0)
                {
                    // The template has five slots: table, column, type, and two clause slots. For
                    // numeric columns slot {3} is empty and slot {4} holds the default. This call
                    // yields Alter Table `formgstr9table6` Add Column `ItcPFYOtherCgst`
                    // double(15,2)  DEFAULT '0.00'; with a doubled space from the empty slot,
                    // which MySQL ignores. Backticks quote the identifiers.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table6`", "`ItcPFYOtherCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    // Each await finishes before the next check starts, so the statements run one
                    // at a time in the written order. MySQL commits every ALTER TABLE implicitly,
                    // so a column added here stays in place even if a later statement fails.
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Every column has its own check. Finding ItcPFYOtherCgst in the snapshot does not
                // skip this one, so a partly upgraded table receives exactly the columns the
                // snapshot lacks.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table6' And COLUMN_NAME='ItcPFYOtherSgst'", DBName)).Length == 0)
                {
                    // double(15,2) is a MySQL floating type limited to 15 digits, 2 of them after
                    // the point. The largest magnitude it holds is 9999999999999.99, and stored
                    // values are rounded to two decimals.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table6`", "`ItcPFYOtherSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The third of the four ItcPFYOther columns. ADD COLUMN without FIRST or AFTER
                // appends the new column at the end of the table, so the order of these blocks
                // sets the physical column order. Here that order is Cgst, Sgst, Igst, Cess.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table6' And COLUMN_NAME='ItcPFYOtherIgst'", DBName)).Length == 0)
                {
                    // When the column is created, the DEFAULT clause also fills every row already
                    // in the table. Existing rows therefore read 0.00 here rather than NULL.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table6`", "`ItcPFYOtherIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The last of the ItcPFYOther group. MySQL converts the quoted literal '0.00' in
                // the default to the number 0.00 for this double column.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table6' And COLUMN_NAME='ItcPFYOtherCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table6`", "`ItcPFYOtherCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // A second group of four columns on formgstr9table6, with the NetItcFY prefix.
                // These checks are independent of the first group, so either group may already be
                // present without affecting the other.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table6' And COLUMN_NAME='NetItcFYCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table6`", "`NetItcFYCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Only COLUMN_NAME changes from the previous check. TABLE_SCHEMA and TABLE_NAME
                // stay the same for all eight formgstr9table6 columns.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table6' And COLUMN_NAME='NetItcFYSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table6`", "`NetItcFYSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Igst column of the NetItcFY group follows the same suffix order as the
                // ItcPFYOther group above, so the two groups line up column for column.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table6' And COLUMN_NAME='NetItcFYIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table6`", "`NetItcFYIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The final formgstr9table6 check. Once it passes, that table has gained its eight
                // ItcPFYOther and NetItcFY columns, either now or on an earlier call.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table6' And COLUMN_NAME='NetItcFYCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table6`", "`NetItcFYCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The target switches to formgstr9table7. Because TABLE_NAME is part of the
                // filter, a column with this name in any other table would not satisfy this check.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table7' And COLUMN_NAME='Rule37ACgst'", DBName)).Length == 0)
                {
                    // For this table the result is Alter Table `formgstr9table7` Add Column
                    // `Rule37ACgst` double(15,2)  DEFAULT '0.00'; with the same doubled space as
                    // the other numeric columns.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table7`", "`Rule37ACgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Rule37A columns use the same Cgst, Sgst, Igst, Cess suffix order as
                // formgstr9table6, so both tables gain their columns in matching order.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table7' And COLUMN_NAME='Rule37ASgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table7`", "`Rule37ASgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The name in the filter and the name in the ALTER must be identical. If only one
                // is changed, the snapshot never lists the name the filter asks for, so the
                // statement runs again on every call, and MySQL rejects adding a column that
                // already exists.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table7' And COLUMN_NAME='Rule37AIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table7`", "`Rule37AIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Cess column closes the Rule37A group. Like the others it is added nullable,
                // because no NOT NULL is given, even though its default is 0.00.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table7' And COLUMN_NAME='Rule37ACess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table7`", "`Rule37ACess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // A second group of four columns on formgstr9table7, with the prefix Rule38. It
                // repeats the Rule37A suffixes and differs from that group only by prefix.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table7' And COLUMN_NAME='Rule38Cgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table7`", "`Rule38Cgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Columns in this group are checked and added one at a time. A database where only
                // some Rule38 columns exist still ends with the full set.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table7' And COLUMN_NAME='Rule38Sgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table7`", "`Rule38Sgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Igst member of the Rule38 group follows the same pattern, with the same
                // double(15,2) type and 0.00 default as every numeric column in this method.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table7' And COLUMN_NAME='Rule38Igst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table7`", "`Rule38Igst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The last formgstr9table7 check. After it the target moves to formgstr9table8.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table7' And COLUMN_NAME='Rule38Cess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table7`", "`Rule38Cess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The formgstr9table8 names are the longest here:
                // ImportOfGoodsItcAvailedNextFYCgst has 33 characters, which is within the
                // 64-character limit MySQL sets for column names.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table8' And COLUMN_NAME='ImportOfGoodsItcAvailedNextFYCgst'", DBName)).Length == 0)
                {
                    // Each ALTER alters only the one table named in slot {0}, and that table must
                    // already exist. Nothing here creates a missing table; it only adds columns to
                    // one that is there.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table8`", "`ImportOfGoodsItcAvailedNextFYCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The same prefix with the Sgst suffix. These four formgstr9table8 columns follow
                // the Cgst, Sgst, Igst, Cess order used in table6 and table7.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table8' And COLUMN_NAME='ImportOfGoodsItcAvailedNextFYSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table8`", "`ImportOfGoodsItcAvailedNextFYSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The third formgstr9table8 column. Its check finds nothing when the snapshot
                // holds rows only for other schemas, because TABLE_SCHEMA must equal DBName.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table8' And COLUMN_NAME='ImportOfGoodsItcAvailedNextFYIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table8`", "`ImportOfGoodsItcAvailedNextFYIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The last formgstr9table8 column. Afterwards the target moves to formgstr9table9,
                // which receives many more columns.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table8' And COLUMN_NAME='ImportOfGoodsItcAvailedNextFYCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table8`", "`ImportOfGoodsItcAvailedNextFYCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // formgstr9table9 receives pairs of columns, a TotalTaxPaid and a Difference for
                // each head. The heads run Igst, Cgst, Sgst, Cess, Interest, LateFees, Penalty and
                // Other, giving sixteen columns in this table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='IgstTotalTaxPaid'", DBName)).Length == 0)
                {
                    // The result is Alter Table `formgstr9table9` Add Column `IgstTotalTaxPaid`
                    // double(15,2)  DEFAULT '0.00'; so existing rows start at 0.00 paid.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`IgstTotalTaxPaid`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // This is the second half of the Igst pair. The pair is appended in this order,
                // TotalTaxPaid then Difference, and every later head keeps that order.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='IgstDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`IgstDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Cgst pair comes next. The head order here, Igst before Cgst and Sgst,
                // differs from the Cgst-first order used in formgstr9table6 to table8.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='CgstTotalTaxPaid'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`CgstTotalTaxPaid`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Cgst difference column. Like all numeric columns here it starts at 0.00 in
                // existing rows, so no row holds NULL in it unless one is written later.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='CgstDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`CgstDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Sgst pair. The column name alone would also match formgstr9table14 rows, so
                // the TABLE_NAME part of the filter is what keeps the two tables apart.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='SgstTotalTaxPaid'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`SgstTotalTaxPaid`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Sgst difference column on formgstr9table9. A column of the same name on
                // formgstr9table14 gets its own separate check further down.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='SgstDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`SgstDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Cess pair finishes the four tax heads of formgstr9table9.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='CessTotalTaxPaid'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`CessTotalTaxPaid`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Cess difference column. The double(15,2) type means it also holds negative
                // values with up to two decimals.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='CessDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`CessDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The same pair pattern continues past the tax heads, here for Interest, and then
                // for LateFees, Penalty and Other.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='InterestTotalTaxPaid'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`InterestTotalTaxPaid`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Interest difference column follows its TotalTaxPaid partner, keeping the
                // pairs together in the table's column order.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='InterestDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`InterestDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The LateFees pair. Each name is checked separately, so a database missing only
                // this pair receives only these two columns.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='LateFeesTotalTaxPaid'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`LateFeesTotalTaxPaid`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The LateFees difference column, created with the same type and default as every
                // other numeric column in this method.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='LateFeesDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`LateFeesDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Penalty pair, the seventh of the eight heads of formgstr9table9.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='PenaltyTotalTaxPaid'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`PenaltyTotalTaxPaid`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Penalty difference column, with the same double(15,2) type and 0.00 default.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='PenaltyDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`PenaltyDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Other pair is the last head of formgstr9table9.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='OtherTotalTaxPaid'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`OtherTotalTaxPaid`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The final formgstr9table9 column. Once present, the table holds all sixteen
                // TotalTaxPaid and Difference columns.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table9' And COLUMN_NAME='OtherDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table9`", "`OtherDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // formgstr9table14 reuses names already seen on formgstr9table9, such as
                // IgstDifference. The filter pins TABLE_NAME, so a match on table9 does not count
                // here.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table14' And COLUMN_NAME='IgstDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table14`", "`IgstDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Only Difference columns go to formgstr9table14, with no TotalTaxPaid partners,
                // and they follow the same head order as formgstr9table9.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table14' And COLUMN_NAME='CgstDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table14`", "`CgstDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // SgstDifference for formgstr9table14. Its ALTER names this table explicitly, so
                // it never touches the identically named column on table9.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table14' And COLUMN_NAME='SgstDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table14`", "`SgstDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // CessDifference for formgstr9table14, the fourth of its five columns.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table14' And COLUMN_NAME='CessDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table14`", "`CessDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // InterestDifference is the fifth and last formgstr9table14 column. It is also the
                // last double column before the varchar columns start.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table14' And COLUMN_NAME='InterestDifference'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table14`", "`InterestDifference`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Gstr2bPrd is added to six detail tables in turn: b2binvoices, b2bainvoices,
                // creditdebitnotes, creditdebitnotesamended, ecominvoices and ecomainvoices. Its
                // type changes to varchar(20).
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2binvoices' And COLUMN_NAME='Gstr2bPrd'", DBName)).Length == 0)
                {
                    // Text columns put their default in slot {3} and leave slot {4} empty. The
                    // result is Alter Table `formgstr9get8adetailsb2binvoices` Add Column
                    // `Gstr2bPrd` varchar(20) DEFAULT NULL ; with a space before the semicolon.
                    // Since one slot is always empty, either placement gives the same SQL.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2binvoices`", "`Gstr2bPrd`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The amended b2b table gets the same Gstr2bPrd column. The table name differs
                // from the previous one only by the letter a before invoices, so the filter and
                // the ALTER must spell it the same way.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='Gstr2bPrd'", DBName)).Length == 0)
                {
                    // Existing rows read NULL in the new column, because the default is NULL and
                    // no NOT NULL clause is given.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`Gstr2bPrd`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Gstr2bPrd for the credit and debit note table, with the same varchar(20) type
                // and NULL default.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='Gstr2bPrd'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`Gstr2bPrd`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Gstr2bPrd for the amended note table. Its table name is the longest one used
                // here, and it still fits MySQL's 64-character limit for table names.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='Gstr2bPrd'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`Gstr2bPrd`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Gstr2bPrd for the ecom invoice table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='Gstr2bPrd'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`Gstr2bPrd`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Gstr2bPrd for the amended ecom table, the last of the six tables that receive
                // it.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='Gstr2bPrd'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`Gstr2bPrd`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // TokenID is the only column added to the parent formgstr9 table. At varchar(255)
                // it is the widest text column here and holds at most 255 characters.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9' And COLUMN_NAME='TokenID'", DBName)).Length == 0)
                {
                    // The result is Alter Table `formgstr9` Add Column `TokenID` varchar(255)
                    // DEFAULT NULL ; and rows saved before the upgrade keep NULL until they are
                    // written again.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9`", "`TokenID`", "varchar(255)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // IsInvalidHsnSc is the only column added to formgstr9table17. It is stored as
                // varchar(20) rather than a numeric or boolean type, so whatever writes it must
                // supply text of at most 20 characters.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9table17' And COLUMN_NAME='IsInvalidHsnSc'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9table17`", "`IsInvalidHsnSc`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The b2b invoice table gains four ActualITC columns. Gstr2bPrd was appended to
                // this table earlier, so these land after it in column order.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2binvoices' And COLUMN_NAME='ActualITCIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2binvoices`", "`ActualITCIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The ActualITC columns here run Igst, Cgst, Sgst, Cess, an order that differs
                // from both table6 and table9. Code that reads by name is unaffected; only the
                // physical position differs.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2binvoices' And COLUMN_NAME='ActualITCCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2binvoices`", "`ActualITCCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The third ActualITC column on the b2b invoice table, with the same 0.00 default
                // as the others.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2binvoices' And COLUMN_NAME='ActualITCSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2binvoices`", "`ActualITCSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The last ActualITC column on the b2b invoice table. Unlike the next three detail
                // tables, this table gets no ItcRedReq or Decl columns here.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2binvoices' And COLUMN_NAME='ActualITCCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2binvoices`", "`ActualITCCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The amended b2b table gets nine columns: ItcRedReq as varchar(20), then four
                // Decl and four ActualITC numeric columns. The credit and debit note table and its
                // amended version receive the same nine.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    // The result is Alter Table `formgstr9get8adetailsb2bainvoices` Add Column
                    // `ItcRedReq` varchar(20) DEFAULT NULL ; with the NULL default in slot {3}.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`ItcRedReq`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The Decl columns run Igst, Sgst, Cgst, Cess, while the ActualITC columns that
                // follow run Igst, Cgst, Sgst, Cess. Keep each block's names paired with its own
                // suffix when editing, rather than relying on position.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`DeclIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclSgst comes before DeclCgst in this group. Swapping these two blocks would
                // change only where the columns sit in a newly upgraded table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`DeclSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCgst on the amended b2b table, the third column of its Decl group.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`DeclCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCess completes the Decl group on the amended b2b table before its ActualITC
                // group begins.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`DeclCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The ActualITC names here also exist on the b2b invoice table checked earlier.
                // TABLE_NAME in the filter keeps the two checks apart.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='ActualITCIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`ActualITCIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCCgst for the amended b2b table, checked against this table only.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='ActualITCCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`ActualITCCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCSgst for the amended b2b table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='ActualITCSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`ActualITCSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // This is the last of the nine amended b2b columns. Afterwards the same
                // nine-column set is applied to the note tables.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsb2bainvoices' And COLUMN_NAME='ActualITCCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsb2bainvoices`", "`ActualITCCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The credit and debit note table begins its nine columns with ItcRedReq as
                // varchar(20) and a NULL default.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`ItcRedReq`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclIgst on the note table, in the same Igst, Sgst, Cgst, Cess order used for
                // the amended b2b table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`DeclIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclSgst on the note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`DeclSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCgst on the note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`DeclCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCess ends the note table's Decl group.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`DeclCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCIgst starts the note table's ActualITC group.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='ActualITCIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`ActualITCIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCCgst on the note table, second in the Igst, Cgst, Sgst, Cess order.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='ActualITCCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`ActualITCCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCSgst on the note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='ActualITCSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`ActualITCSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCCess on the note table, the last of its nine columns.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotes' And COLUMN_NAME='ActualITCCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotes`", "`ActualITCCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The amended note table repeats the same nine-column set, starting with
                // ItcRedReq. Its checks are independent of the unamended note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`ItcRedReq`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclIgst on the amended note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`DeclIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclSgst on the amended note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`DeclSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCgst on the amended note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`DeclCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCess on the amended note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`DeclCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCIgst on the amended note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='ActualITCIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`ActualITCIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCCgst on the amended note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='ActualITCCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`ActualITCCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCSgst on the amended note table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='ActualITCSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`ActualITCSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCCess on the amended note table, after which the ecom tables follow.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailscreditdebitnotesamended' And COLUMN_NAME='ActualITCCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailscreditdebitnotesamended`", "`ActualITCCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The ecom invoice table first gets three note columns, NoteNo, NoteDate and
                // NoteType, then the nine ItcRedReq, Decl and ActualITC columns used on the note
                // tables. NoteNo is varchar(50).
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='NoteNo'", DBName)).Length == 0)
                {
                    // The result is Alter Table `formgstr9get8adetailsecominvoices` Add Column
                    // `NoteNo` varchar(50) DEFAULT NULL ; so existing ecom rows have no note
                    // number.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`NoteNo`", "varchar(50)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // NoteDate is the first datetime column here. It uses the same text-column layout,
                // with DEFAULT NULL in slot {3}.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='NoteDate'", DBName)).Length == 0)
                {
                    // A MySQL datetime declared without a precision stores whole seconds. The
                    // result is Alter Table `formgstr9get8adetailsecominvoices` Add Column
                    // `NoteDate` datetime DEFAULT NULL ;
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`NoteDate`", "datetime", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // NoteType is varchar(50), the same width as NoteNo.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='NoteType'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`NoteType`", "varchar(50)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The ItcRedReq column on the ecom invoice table starts the same nine-column set
                // given to the note tables.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`ItcRedReq`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclIgst on the ecom invoice table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`DeclIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclSgst on the ecom invoice table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`DeclSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCgst on the ecom invoice table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`DeclCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCess on the ecom invoice table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`DeclCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCIgst on the ecom invoice table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='ActualITCIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`ActualITCIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCCgst on the ecom invoice table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='ActualITCCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`ActualITCCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCSgst on the ecom invoice table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='ActualITCSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`ActualITCSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCCess is the last of the twelve columns checked for the ecom invoice
                // table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecominvoices' And COLUMN_NAME='ActualITCCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecominvoices`", "`ActualITCCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The amended ecom table gets three OrgNote columns before its own Note columns,
                // making fifteen checks for this table. OrgNoteNo is varchar(50).
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='OrgNoteNo'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`OrgNoteNo`", "varchar(50)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // OrgNoteDate is a datetime with a NULL default, matching NoteDate, so amended
                // rows can hold both the original date and the current one.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='OrgNoteDate'", DBName)).Length == 0)
                {
                    // The result is Alter Table `formgstr9get8adetailsecomainvoices` Add Column
                    // `OrgNoteDate` datetime DEFAULT NULL ;
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`OrgNoteDate`", "datetime", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // OrgNoteType is varchar(50), matching NoteType.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='OrgNoteType'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`OrgNoteType`", "varchar(50)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // NoteNo on the amended ecom table. The same name on the ecom invoice table was
                // checked separately above.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='NoteNo'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`NoteNo`", "varchar(50)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // NoteDate on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='NoteDate'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`NoteDate`", "datetime", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // NoteType on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='NoteType'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`NoteType`", "varchar(50)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ItcRedReq on the amended ecom table, again varchar(20) with a NULL default.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`ItcRedReq`", "varchar(20)", "DEFAULT NULL", "");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclIgst on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`DeclIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclSgst on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`DeclSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCgst on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`DeclCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // DeclCess on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`DeclCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCIgst on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='ActualITCIgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`ActualITCIgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCCgst on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='ActualITCCgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`ActualITCCgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // ActualITCSgst on the amended ecom table.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='ActualITCSgst'", DBName)).Length == 0)
                {
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`ActualITCSgst`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The final check. After it the try block ends and the method returns without
                // reloading App.dtTableSchemaInfo, so columns added in this call are absent from
                // the snapshot until something else refreshes it.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr9get8adetailsecomainvoices' And COLUMN_NAME='ActualITCCess'", DBName)).Length == 0)
                {
                    // The result is Alter Table `formgstr9get8adetailsecomainvoices` Add Column
                    // `ActualITCCess` double(15,2)  DEFAULT '0.00'; the last statement this method
                    // can issue.
                    strSql = string.Format("Alter Table {0} Add Column {1} {2} {3} {4};", "`formgstr9get8adetailsecomainvoices`", "`ActualITCCess`", "double(15,2)", "", "DEFAULT '0.00'");
                    await SqlTool.ExecuteNonQuery(strSql);
                }

            }
            catch (Exception ex)
            {
                // The exception is passed on, so the caller can tell the columns may be missing.
                // Columns after the failing step are attempted again only on a later call, and
                // only if the cache still does not list them then.
                string strErr = ex.Message;
                // Using throw; without an operand rethrows the same exception object and keeps its
                // original stack trace. The caller therefore sees the point inside the try where
                // the failure began.
                throw;


            }

        }
    }



}
