namespace EvviTo.Core
{
    public partial class GSTR4A
    {
        public partial class Cdnr
        {
            /// <summary>
            /// Detail amounts of the note, read by the GSTR-4 annual B2BR / B2BOR totals; nothing
            /// in the program fills them yet, so they stay null and count as 0 there.
            /// </summary>
            public double? DtlTaxableValue { get; set; }
            public double? DtlIgst { get; set; }
            public double? DtlCgst { get; set; }
            public double? DtlSgst { get; set; }
            public double? DtlCess { get; set; }
        }

        public partial class Cdnra
        {
            /// <summary>
            /// Detail amounts of the amended note, read by the GSTR-4 annual B2BR / B2BOR totals;
            /// nothing in the program fills them yet, so they stay null and count as 0 there.
            /// </summary>
            public double? DtlTaxableValue { get; set; }
            public double? DtlIgst { get; set; }
            public double? DtlCgst { get; set; }
            public double? DtlSgst { get; set; }
            public double? DtlCess { get; set; }
        }
    }
}
