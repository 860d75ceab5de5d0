#pragma warning disable 1591

namespace EvviTo.Controls
{
    using System.Collections.Generic;

    public class ViewModel
    {
        public ViewModel()
        {
            // Fixed sample values: the chart shows these three amounts until Expenditure is
            // replaced.
            this.Expenditure = new List<Model>();
            this.Expenditure.Add(new Model { Expense = "IGST", Amount = 10000 });
            this.Expenditure.Add(new Model { Expense = "CGST", Amount = 15000 });
            this.Expenditure.Add(new Model { Expense = "SGST", Amount = 20000 });
        }

        /// <summary>
        /// Gets or sets the expenditure.
        /// </summary>
        /// <value>
        /// The expenditure.
        /// </value>
        public IList<Model> Expenditure
        {
            get;
            set;
        }
    }

    public class Model
    {
        /// <summary>
        /// Gets or sets the expense.
        /// </summary>
        /// <value>
        /// The expense.
        /// </value>
        public string Expense
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public double Amount
        {
            get;
            set;
        }
    }
}
#pragma warning restore 1591
