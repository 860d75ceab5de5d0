/*
 * Represents one return row in the FormGSTR2X table and owns five collections of detail rows. Four
 * of these hold the TDS, TDSA, TCS and TCSA classes nested in this same partial class. Scalar
 * setters store a value and raise PropertyChanged only when it differs. Collection setters compare
 * with Object.Equals, which for these collections means reference identity. Every collection field
 * stays null after the empty constructor, so a caller must assign one before adding items.
 */
using System;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.Core;
using System.Collections.ObjectModel;

namespace EvviTo.Core
{
    [Table("FormGSTR2X")]
    public partial class Gstr2x : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Primary key; child rows hold this same number in their own Gstr2xId.
        /// </summary>
        private int gstr2xId;
        private int clientId;
        private string gSTIN;
        private string viewMode;

        private string filingPeriod;
        private string checkSum;
        /// <summary>
        /// The time is kept as a string, and nothing parses it.
        /// </summary>
        private string requestTime;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private ObservableCollection<TdsCreditReceived> tDS;
        private ObservableCollection<TdsaCreditReceived> tDSA;
        private ObservableCollection<TcsCreditReceived> tCS;
        private ObservableCollection<TcsaCreditReceived> tCSA;

        private ObservableCollection<GSTR2XSummary> gstr2xSummary;


        /// <summary>
        /// invoke when property changes
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // invokes the handler with a new PropertyChangedEventArgs instance when the value of a property changes 
        /// <summary>
        /// invoke property changed... 
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is called; otherwise the handlers run synchronously.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        [Key]

        public int Gstr2xId
        {
            get { return gstr2xId; }
            set
            {

                if (gstr2xId != value)
                {
                    gstr2xId = value;

                    OnPropertyChanged("Gstr2xId");
                }
            }
        }

        public int ClientId
        {
            get { return clientId; }
            set
            {

                if (clientId != value)
                {
                    clientId = value;

                    OnPropertyChanged("ClientId");
                }
            }
        }

        /// <summary>
        /// Ordinal comparison: a value differing only by letter case counts as a change.
        /// </summary>
        public string GSTIN
        {
            get { return gSTIN; }
            set
            {

                if (!string.Equals(gSTIN, value, StringComparison.Ordinal))
                {
                    gSTIN = value;

                    OnPropertyChanged("GSTIN");
                }
            }
        }

        public string ViewMode
        {
            get { return viewMode; }
            set
            {

                if (!string.Equals(viewMode, value, StringComparison.Ordinal))
                {
                    viewMode = value;

                    OnPropertyChanged("ViewMode");
                }
            }
        }

        public string FilingPeriod
        {
            get { return filingPeriod; }
            set
            {

                if (!string.Equals(filingPeriod, value, StringComparison.Ordinal))
                {
                    filingPeriod = value;

                    OnPropertyChanged("FilingPeriod");
                }
            }
        }

        public string CheckSum
        {
            get { return checkSum; }
            set
            {

                if (!string.Equals(checkSum, value, StringComparison.Ordinal))
                {
                    checkSum = value;

                    OnPropertyChanged("CheckSum");
                }
            }
        }

        public string RequestTime
        {
            get { return requestTime; }
            set
            {

                if (!string.Equals(requestTime, value, StringComparison.Ordinal))
                {
                    requestTime = value;

                    OnPropertyChanged("RequestTime");
                }
            }
        }
        /// <summary>
        /// ForeignKey("Gstr2xId") names the Gstr2xId of each TdsCreditReceived as the key linking
        /// it to this row. Replacing the collection raises PropertyChanged for "TDS", but adding or
        /// removing items only raises the collection's own CollectionChanged. Assigning the same
        /// instance again raises nothing, while a new collection with identical items does raise
        /// it.
        /// </summary>
        [ForeignKey("Gstr2xId")]
        public virtual ObservableCollection<TdsCreditReceived> TDS
        {
            get { return tDS; }
            set
            {

                if (Object.Equals(tDS, value))
                {
                    return;
                }

                tDS = value;

                OnPropertyChanged("TDS");
            }
        }
        /// <summary>
        /// Has no ForeignKey attribute, unlike TDS.
        /// </summary>
        public virtual ObservableCollection<TdsaCreditReceived> TDSA
        {
            get { return tDSA; }
            set
            {

                if (Object.Equals(tDSA, value))
                {
                    return;
                }

                tDSA = value;

                OnPropertyChanged("TDSA");
            }
        }
        public virtual ObservableCollection<TcsCreditReceived> TCS
        {
            get { return tCS; }
            set
            {

                if (Object.Equals(tCS, value))
                {
                    return;
                }

                tCS = value;

                OnPropertyChanged("TCS");
            }
        }
        public virtual ObservableCollection<TcsaCreditReceived> TCSA
        {
            get { return tCSA; }
            set
            {

                if (Object.Equals(tCSA, value))
                {
                    return;
                }

                tCSA = value;

                OnPropertyChanged("TCSA");
            }
        }
        /// <summary>
        /// Same rules as the other collections: replacement notifies, but item changes do not reach
        /// the PropertyChanged event of Gstr2x.
        /// </summary>
        public virtual ObservableCollection<GSTR2XSummary> Gstr2xSummary
        {
            get { return gstr2xSummary; }
            set
            {

                if (Object.Equals(gstr2xSummary, value))
                {
                    return;
                }

                gstr2xSummary = value;

                OnPropertyChanged("Gstr2xSummary");
            }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public Gstr2x()
        {
        }        
    }
}
