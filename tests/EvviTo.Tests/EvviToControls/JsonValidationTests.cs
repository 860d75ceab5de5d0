/*
 * Tests Shared.ValidateJson, which checks a return JSON against the schema file for the named form
 * and reports Valid with a list of error texts. The constructor first makes sure the schema folder
 * sits where the validator builds its path. The cases cover a malformed GSTR-3B, a GSTR-9C JSON
 * produced by the program's own mapping, and input that is not JSON.
 */
using System;
using System.IO;
using System.Linq;
using EvviTo.Controls;
using Xunit;

namespace EvviTo.Tests.EvviToControls
{
    /// <summary>
    /// Validation of a return JSON against Schema\&lt;form&gt;.json beside the program.
    /// </summary>
    public class JsonValidationTests
    {
        public JsonValidationTests()
        {
            PutSchemaWhereTheCodeReadsIt();
        }

        /// <summary>
        /// Internal and static so other test classes can run the same setup before validating.
        /// </summary>
        internal static void PutSchemaWhereTheCodeReadsIt()
        {
            // The code reads BaseDirectory + "Schema\\"; under the Mono test host BaseDirectory has no
            // trailing separator, so the schema folder copied beside the tests is also put where
            // that concatenation points.
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var wanted = baseDir + "Schema";
            var copied = Path.Combine(baseDir, "Schema");
            // The two paths differ only when BaseDirectory lacks a trailing separator; otherwise
            // the copied folder already sits where the code reads it.
            if (wanted != copied)
            {
                Directory.CreateDirectory(wanted);
                // Overwrite is true so a later test run can copy over files left by an earlier
                // one.
                foreach (var file in Directory.GetFiles(copied))
                    File.Copy(file, Path.Combine(wanted, Path.GetFileName(file)), true);
            }
        }

        [Fact]
        public void InvalidReturnJson_FailsWithLineAndPathOfEachError()
        {
            var result = Shared.ValidateJson("GSTR3B", "{\"gstin\":\"27-BAD\"}");
            Assert.False(result.Valid);
            Assert.Contains(result.ErrorList, e => e.Contains("ret_period"));
            // Each error is expected to start with its line number and name its JSON path, e.g.
            // "Line Number : 1" and "Path : gstin".
            Assert.Contains(result.ErrorList, e => e.Contains("Path : gstin") && e.StartsWith("Line Number : 1"));
        }

        [Fact]
        public void Gstr9CStatementJson_PassesWithItsGstinAndPeriod_AndOneWithoutGstinIsStopped()
        {
            var gstr9C = new EvviTo.Core.Gstr9C { GSTIN = "27AAACB1234C1Z5", FilingPeriod = "032024" };
            var jGstr9C = new EvviTo.JsonModels.GSTR9CJson();
            EvviTo.Core.GSTR9CTools.AssignDetailstoJson(gstr9C, jGstr9C, false);
            var valid = Shared.ValidateJson("GSTR9CNew", Newtonsoft.Json.JsonConvert.SerializeObject(jGstr9C, EvviTo.API.APITools.jsonSettingsWithDoubleConverter));
            gstr9C.GSTIN = null;
            // The same JSON object is filled again after GSTIN is cleared, so the second result
            // depends on the mapping overwriting the earlier gstin.
            EvviTo.Core.GSTR9CTools.AssignDetailstoJson(gstr9C, jGstr9C, false);
            var invalid = Shared.ValidateJson("GSTR9CNew", Newtonsoft.Json.JsonConvert.SerializeObject(jGstr9C, EvviTo.API.APITools.jsonSettingsWithDoubleConverter));

            Assert.True(valid.Valid, string.Join("; ", valid.ErrorList));
            Assert.Empty(valid.ErrorList);
            Assert.False(invalid.Valid);
            // The missing GSTIN is expected to be reported under gstr9cdata.audited_data.gstin,
            // where the mapping places it.
            Assert.Contains(invalid.ErrorList, e => e.Contains("gstr9cdata.audited_data.gstin"));
        }

        [Fact]
        public void UnreadableInput_IsInvalidWithNoErrorList()
        {
            var result = Shared.ValidateJson("GSTR3B", "not json");
            Assert.False(result.Valid);
            // Unparsable input gives a null ErrorList rather than an empty one, so callers must
            // check for null before reading it.
            Assert.Null(result.ErrorList);
        }
    }
}
