/*
 * Tests that GSTINValidator.validGstinWithCheckDigit accepts a GSTIN only when its last character
 * matches the computed check character.
 */
using EvviTo.Controls.GSTR;
using Xunit;

namespace EvviTo.Tests.EvviToControlsGSTR
{
    public class GSTINValidatorTests
    {
        [Fact]
        public void AcceptsOnlyGstinsWhoseCheckCharacterMatches()
        {
            Assert.True(GSTINValidator.validGstinWithCheckDigit("27AAPFU0939F1ZV"));
            // Same GSTIN with only the check character changed is rejected.
            Assert.False(GSTINValidator.validGstinWithCheckDigit("27AAPFU0939F1ZW"));
            // Lower-case letters are rejected rather than upper-cased first, and null returns
            // false instead of throwing.
            Assert.False(GSTINValidator.validGstinWithCheckDigit("27aapfu0939f1zv"));
            Assert.False(GSTINValidator.validGstinWithCheckDigit(null));
        }
    }
}
