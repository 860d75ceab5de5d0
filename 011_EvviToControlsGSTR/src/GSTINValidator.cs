using System.Text.RegularExpressions;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// GSTIN check used by the upload screens before a party GSTIN is accepted: 15 characters
    /// (state code, PAN, entity number, 'Z' or another character, check character) whose last
    /// character is the check character computed from the first 14.
    /// </summary>
    public static class GSTINValidator
    {
        private const string CodePoints = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public static bool validGstinWithCheckDigit(string gstin)
        {
            if (string.IsNullOrEmpty(gstin))
                return false;
            gstin = gstin.Trim().ToUpperInvariant();
            if (!Regex.IsMatch(gstin, "^[0-9]{2}[A-Z0-9]{13}$"))
                return false;

            int factor = 2;
            int sum = 0;
            int mod = CodePoints.Length;
            for (int i = gstin.Length - 2; i >= 0; i--)
            {
                int addend = factor * CodePoints.IndexOf(gstin[i]);
                factor = factor == 2 ? 1 : 2;
                addend = addend / mod + addend % mod;
                sum += addend;
            }
            int checkCodePoint = (mod - sum % mod) % mod;
            return gstin[gstin.Length - 1] == CodePoints[checkCodePoint];
        }
    }
}
