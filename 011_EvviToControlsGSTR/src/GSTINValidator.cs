// Written from its callers (the upload controls' GSTIN checks, called as
// GSTINValidator.validGstinWithCheckDigit(gstin) and gstin.validGstinWithCheckDigit()): a GSTIN is
// valid when it has the 15-character form (two-digit state code, then digits and capital letters)
// and its last character is the check character of the first fourteen.
using System.Text.RegularExpressions;

namespace EvviTo.Controls.GSTR
{
    public static class GSTINValidator
    {
        private const string CodePoints = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public static bool validGstinWithCheckDigit(this string gstin)
        {
            if (gstin == null || !Regex.IsMatch(gstin, "^[0-9]{2}[0-9A-Z]{13}$"))
                return false;
            return gstin[14] == CheckCharacter(gstin.Substring(0, 14));
        }

        /// <summary>
        /// The check character: each character's code point (0-9, A-Z = 0..35) is multiplied by 1 and 2
        /// alternately; the quotient and remainder of each product by 36 are added up, and the check
        /// character is the one whose code point brings the sum to a multiple of 36.
        /// </summary>
        private static char CheckCharacter(string first14)
        {
            int sum = 0;
            for (int i = 0; i < first14.Length; i++)
            {
                int product = CodePoints.IndexOf(first14[i]) * (i % 2 == 0 ? 1 : 2);
                sum += product / 36 + product % 36;
            }
            return CodePoints[(36 - sum % 36) % 36];
        }
    }
}
