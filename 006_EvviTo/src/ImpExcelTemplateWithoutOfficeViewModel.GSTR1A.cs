namespace EvviTo
{
    // The GSTR-1A B2B and EXPA layouts that ImpGSTR1Ab2b and ImpGSTR1Aexpa choose between: their
    // GSTR-1 siblings' imports, with the rows hung off the GSTR1A header as the other GSTR1A imports do.
    public partial class ImpExcelTemplateWithoutOfficeViewModel
    {
        public bool ImpGSTR1Ab2bWithDP(System.Data.DataTable b2bMainTable) => ImpGSTR1b2bWithDP(b2bMainTable, "GSTR1A");

        public bool ImpGSTR1Ab2bNew(System.Data.DataTable b2bMainTable) => ImpGSTR1b2bNew(b2bMainTable, "GSTR1A");

        public bool ImpGSTR1AexpaWithoutDP(System.Data.DataTable expaMainTable) => ImpGSTR1expaWithoutDP(expaMainTable, "GSTR1A");

        public bool ImpGSTR1AexpaOld(System.Data.DataTable expaMainTable) => ImpGSTR1expaOld(expaMainTable, "GSTR1A");

        public bool ImpGSTR1AexpaWithDP(System.Data.DataTable expaMainTable) => ImpGSTR1expaWithDP(expaMainTable, "GSTR1A");
    }
}
