using GenerateUDIN;
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2 Annual
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        #region Constructor
        #endregion

        #region Credit/Debit Note Matching

        private sealed class ajm
        {
            public int AmountDifferenceAllowed;
        }

        #endregion
    }
}
