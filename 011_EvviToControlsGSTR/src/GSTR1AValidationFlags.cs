namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Values the schedules' *ValidationFlag columns hold, as the other validation pieces set them
    /// as numbers: 0 not checked, 1 valid, 2 invalid.
    /// </summary>
    public static class ValidateFlag
    {
        public const int None = 0;
        public const int Valid = 1;
        public const int Invalid = 2;
    }

    /// <summary>
    /// Status shown for a validated cell; its number is what a *ValidationFlag column holds
    /// (2 invalid, as the other validation pieces set it).
    /// </summary>
    public enum StatusIcon
    {
        Error = 2
    }
}
