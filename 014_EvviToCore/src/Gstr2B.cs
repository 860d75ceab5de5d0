/*
 * Holds one record identified by Gstr2BId. It carries scalar header values (client id, GSTIN,
 * filing period, checksum, version, file count, generation date) and a large set of
 * ObservableCollection lists of summary and document rows. Every property setter follows the same
 * pattern: compare the incoming value with its backing field using an equality suited to the type,
 * return early when they are equal, otherwise store the value and call OnPropertyChanged with the
 * property's name. INotifyPropertyChanged listeners such as data bindings therefore hear only
 * about real changes. DataAnnotations attributes mark the primary key and one foreign-key link for
 * a mapper, and the collection properties are virtual so a derived type can override them.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        /// <summary>
        /// Each backing field is read and written by exactly one property below. Only the setter
        /// path raises notifications, so code inside the class that writes a field directly skips
        /// OnPropertyChanged and leaves bound listeners showing the old value.
        /// </summary>
        private int _gstr2BId;
        private int _clientId;
        /// <summary>
        /// The string fields are compared ordinally in their setters, so case matters: changing
        /// "ab" to "AB" counts as a change and notifies.
        /// </summary>
        private string _gstin;
        private string _filingPeriod;
        private string _checksum;
        private string _version;
        private int _filecount;
        /// <summary>
        /// The field is nullable, so a record can exist with no generation date. In the setter,
        /// null against a value compares unequal, and two nulls compare equal.
        /// </summary>
        private DateTime? _generationDate;
        /// <summary>
        /// The collection fields are compared by reference in their setters. ObservableCollection
        /// does not override Equals, so two distinct collections holding identical items still
        /// count as different values.
        /// </summary>
        private ObservableCollection<ItcAvailableSumry> _itcAvailableSummary;
        private ObservableCollection<ItcNotAvailableSumry> _itcUnAvailableSummary;
        private ObservableCollection<CpB2bSummy> _cpB2bSummary;
        private ObservableCollection<CpB2baSummy> _cpB2baSummary;
        private ObservableCollection<CpCdnrSummy> _cpCdnrSummary;
        private ObservableCollection<CpCdnraSummy> _cpCdnraSummary;
        private ObservableCollection<CpIsdSummy> _cpIsdSummary;
        private ObservableCollection<CpIsdaSummy> _cpIsdaSummary;
        private ObservableCollection<CpImpgSezSummy> _cpImpgSezSummary;
        private ObservableCollection<CpEcomSummy> _cpEcomSummary;
        private ObservableCollection<CpEcomaSummy> _cpEcomaSummary;
        private ObservableCollection<DocB2bData> _docB2b;
        private ObservableCollection<DocB2baData> _docB2ba;
        private ObservableCollection<DocCdnrData> _docCdnr;
        private ObservableCollection<DocCdnraData> _docCdnra;
        private ObservableCollection<DocIsdData> _docIsd;
        private ObservableCollection<DocIsdaData> _docIsda;
        private ObservableCollection<DocImpgData> _docImpg;
        private ObservableCollection<DocImpgSezData> _docImpgSez;
        private ObservableCollection<DocEcomData> _docEcom;
        private ObservableCollection<DocEcomaData> _docEcoma;
        private ObservableCollection<ItcReverseSumry> _itcReverseSummary;
        private ObservableCollection<ItcRejectedSumry> _itcRejectedSummary;
        private ObservableCollection<CpItcReversalB2bSummy> _cpItcReversalB2bSummary;
        private ObservableCollection<CpItcReversalB2baSummy> _cpItcReversalB2baSummary;
        private ObservableCollection<CpItcReversalCdnrSummy> _cpItcReversalCdnrSummary;
        private ObservableCollection<CpItcReversalCdnraSummy> _cpItcReversalCdnraSummary;
        private ObservableCollection<CpB2bRejSummy> _cpB2bRejectedSummary;
        private ObservableCollection<CpB2baRejSummy> _cpB2baRejectedSummary;
        private ObservableCollection<CpCdnrRejSummy> _cpCdnrRejectedSummary;
        private ObservableCollection<CpCdnraRejSummy> _cpCdnraRejectedSummary;
        private ObservableCollection<CpIsdRejSummy> _cpIsdRejectedSummary;
        private ObservableCollection<CpIsdaRejSummy> _cpIsdaRejectedSummary;
        private ObservableCollection<CpImpgSezRejSummy> _cpImpgSezRejectedSummary;
        private ObservableCollection<CpEcomRejSummy> _cpEcomRejectedSummary;
        private ObservableCollection<CpEcomaRejSummy> _cpEcomaRejectedSummary;
        private ObservableCollection<CpItcReversalB2bRejSummy> _cpItcReversalB2bRejectedSummary;
        private ObservableCollection<CpItcReversalB2baRejSummy> _cpItcReversalB2baRejectedSummary;
        private ObservableCollection<CpItcReversalCdnrRejSummy> _cpItcReversalCdnrRejectedSummary;
        private ObservableCollection<CpItcReversalCdnraRejSummy> _cpItcReversalCdnraRejectedSummary;
        private ObservableCollection<DocItcReversalB2bData> _docItcReversalB2b;
        private ObservableCollection<DocItcReversalB2baData> _docItcReversalB2ba;
        private ObservableCollection<DocItcReversalCdnrData> _docItcReversalCdnr;
        private ObservableCollection<DocItcReversalCdnraData> _docItcReversalCdnra;
        private ObservableCollection<DocB2bRejData> _docB2bRejected;
        private ObservableCollection<DocB2baRejData> _docB2baRejected;
        private ObservableCollection<DocCdnrRejData> _docCdnrRejected;
        private ObservableCollection<DocCdnraRejData> _docCdnraRejected;
        private ObservableCollection<DocIsdRejData> _docIsdRejected;
        private ObservableCollection<DocIsdaRejData> _docIsdaRejected;
        private ObservableCollection<DocImpgRejData> _docImpgRejected;
        private ObservableCollection<DocImpgSezRejData> _docImpgSezRejected;
        private ObservableCollection<DocEcomRejData> _docEcomRejected;
        private ObservableCollection<DocEcomaRejData> _docEcomaRejected;
        private ObservableCollection<DocItcReversalB2bRejData> _docItcReversalB2bRejected;
        private ObservableCollection<DocItcReversalB2baRejData> _docItcReversalB2baRejected;
        private ObservableCollection<DocItcReversalCdnrRejData> _docItcReversalCdnrRejected;
        private ObservableCollection<DocItcReversalCdnraRejData> _docItcReversalCdnraRejected;

        /// <summary>
        /// Key marks Gstr2BId as the primary key for DataAnnotations-aware mappers such as Entity
        /// Framework. The ForeignKey attribute further down refers to this same property by name.
        /// </summary>
        [Key]
        public int Gstr2BId
        {
            get => _gstr2BId;
            set
            {
                // The early return when the value is unchanged stops PropertyChanged from firing
                // on no-op assignments. This avoids redundant refreshes and feedback loops when a
                // two-way binding writes back the value it just read.
                if (_gstr2BId == value)
                    return;
                // The field is assigned before OnPropertyChanged so any handler reading Gstr2BId
                // sees the new value. Swapping these two lines would hand listeners the old value.
                _gstr2BId = value;
                OnPropertyChanged(nameof(Gstr2BId));
            }
        }

        public int ClientId
        {
            get => _clientId;
            set
            {
                // This is a plain integer comparison. Setting ClientId from 5 to 5 returns here
                // silently, while setting it from 5 to 6 stores 6 and notifies once.
                if (_clientId == value)
                    return;
                _clientId = value;
                OnPropertyChanged(nameof(ClientId));
            }
        }

        public string GSTIN
        {
            get => _gstin;
            set
            {
                // String.Equals with Ordinal compares code units without culture rules. Null
                // against null is equal and returns, null against "" is unequal and notifies, and
                // "27abc" against "27ABC" notifies because no case folding is done.
                if (String.Equals(_gstin, value, StringComparison.Ordinal))
                    return;
                _gstin = value;
                OnPropertyChanged(nameof(GSTIN));
            }
        }

        public string FilingPeriod
        {
            get => _filingPeriod;
            set
            {
                // The same ordinal rule as GSTIN applies, and no trimming or normalisation
                // happens. A period with a trailing space is stored as a distinct value and raises
                // a change.
                if (String.Equals(_filingPeriod, value, StringComparison.Ordinal))
                    return;
                _filingPeriod = value;
                OnPropertyChanged(nameof(FilingPeriod));
            }
        }

        public string Checksum
        {
            get => _checksum;
            set
            {
                // The checksum text is stored exactly as given. The setter does not verify it
                // against any content; it only suppresses notification when the new string is
                // ordinally identical.
                if (String.Equals(_checksum, value, StringComparison.Ordinal))
                    return;
                _checksum = value;
                OnPropertyChanged(nameof(Checksum));
            }
        }

        public string Version
        {
            get => _version;
            set
            {
                // Version is kept as a string, so "1.0" and "1.00" are different values here and
                // switching between them raises a change.
                if (String.Equals(_version, value, StringComparison.Ordinal))
                    return;
                _version = value;
                OnPropertyChanged(nameof(Version));
            }
        }

        public int FileCount
        {
            get => _filecount;
            set
            {
                // No range check is applied, so zero or negative counts are accepted and stored
                // like any other int.
                if (_filecount == value)
                    return;
                _filecount = value;
                OnPropertyChanged(nameof(FileCount));
            }
        }

        public DateTime? GenerationDate
        {
            get => _generationDate;
            set
            {
                // The static object.Equals boxes both nullables. Two nulls are equal, null against
                // a value is not, and two values compare through DateTime.Equals, which looks at
                // ticks only. A value with the same tick count but a different DateTimeKind is
                // therefore treated as unchanged, and the new Kind is not stored.
                if (Equals(_generationDate, value))
                    return;
                _generationDate = value;
                OnPropertyChanged(nameof(GenerationDate));
            }
        }

        /// <summary>
        /// ForeignKey names Gstr2BId as the key tying this navigation collection to the record.
        /// Among the collections here, only this one carries the attribute.
        /// </summary>
        [ForeignKey(nameof(Gstr2BId))]
        public virtual ObservableCollection<ItcAvailableSumry> ItcAvailableSummary
        {
            get => _itcAvailableSummary;
            set
            {
                // Because the comparison is by reference, replacing the collection with a new
                // instance always notifies. Add or Remove on the existing instance never reaches
                // this setter, so listeners that want item-level changes must subscribe to the
                // collection's own CollectionChanged event.
                if (Equals(_itcAvailableSummary, value))
                    return;
                _itcAvailableSummary = value;
                OnPropertyChanged(nameof(ItcAvailableSummary));
            }
        }

        /// <summary>
        /// Virtual lets a derived type, such as a lazy-loading proxy generated by Entity Framework,
        /// override this getter and setter.
        /// </summary>
        public virtual ObservableCollection<ItcNotAvailableSumry> ItcUnAvailableSummary
        {
            get => _itcUnAvailableSummary;
            set
            {
                // Assigning null when the field is already null returns here. Assigning null over
                // an existing collection stores null and notifies, so readers of this property
                // then get null back.
                if (Equals(_itcUnAvailableSummary, value))
                    return;
                _itcUnAvailableSummary = value;
                OnPropertyChanged(nameof(ItcUnAvailableSummary));
            }
        }

        public virtual ObservableCollection<CpB2bSummy> CpB2bSummary
        {
            get => _cpB2bSummary;
            set
            {
                // Example: assigning the same CpB2bSummary instance twice notifies only on the
                // first assignment. Assigning a copy made with new
                // ObservableCollection<CpB2bSummy>(old) notifies again, because the copy is a
                // different reference even with the same items.
                if (Equals(_cpB2bSummary, value))
                    return;
                _cpB2bSummary = value;
                OnPropertyChanged(nameof(CpB2bSummary));
            }
        }

        public virtual ObservableCollection<CpB2baSummy> CpB2baSummary
        {
            get => _cpB2baSummary;
            set
            {
                if (Equals(_cpB2baSummary, value))
                    return;
                _cpB2baSummary = value;
                OnPropertyChanged(nameof(CpB2baSummary));
            }
        }

        public virtual ObservableCollection<CpCdnrSummy> CpCdnrSummary
        {
            get => _cpCdnrSummary;
            set
            {
                // The setter does no validation of the items, so a collection containing null
                // entries or duplicate rows is stored as given.
                if (Equals(_cpCdnrSummary, value))
                    return;
                _cpCdnrSummary = value;
                OnPropertyChanged(nameof(CpCdnrSummary));
            }
        }

        public virtual ObservableCollection<CpCdnraSummy> CpCdnraSummary
        {
            get => _cpCdnraSummary;
            set
            {
                // The notification carries only the property name and no old value. A handler that
                // needs the previous collection must have kept its own reference to it before the
                // assignment.
                if (Equals(_cpCdnraSummary, value))
                    return;
                _cpCdnraSummary = value;
                OnPropertyChanged(nameof(CpCdnraSummary));
            }
        }

        public virtual ObservableCollection<CpIsdSummy> CpIsdSummary
        {
            get => _cpIsdSummary;
            set
            {
                // The getter returns the field itself rather than a copy, so callers that modify
                // the returned collection change this record's data directly.
                if (Equals(_cpIsdSummary, value))
                    return;
                _cpIsdSummary = value;
                OnPropertyChanged(nameof(CpIsdSummary));
            }
        }

        public virtual ObservableCollection<CpIsdaSummy> CpIsdaSummary
        {
            get => _cpIsdaSummary;
            set
            {
                if (Equals(_cpIsdaSummary, value))
                    return;
                _cpIsdaSummary = value;
                OnPropertyChanged(nameof(CpIsdaSummary));
            }
        }

        public virtual ObservableCollection<CpImpgSezSummy> CpImpgSezSummary
        {
            get => _cpImpgSezSummary;
            set
            {
                // Like the other collection properties, the getter creates nothing on demand; it
                // returns whatever was last stored in the field.
                if (Equals(_cpImpgSezSummary, value))
                    return;
                _cpImpgSezSummary = value;
                OnPropertyChanged(nameof(CpImpgSezSummary));
            }
        }

        public virtual ObservableCollection<CpEcomSummy> CpEcomSummary
        {
            get => _cpEcomSummary;
            set
            {
                // Nothing stops one collection instance from being assigned to two properties or
                // two records. They then share that instance, and edits made through either are
                // visible through both.
                if (Equals(_cpEcomSummary, value))
                    return;
                _cpEcomSummary = value;
                OnPropertyChanged(nameof(CpEcomSummary));
            }
        }

        public virtual ObservableCollection<CpEcomaSummy> CpEcomaSummary
        {
            get => _cpEcomaSummary;
            set
            {
                if (Equals(_cpEcomaSummary, value))
                    return;
                _cpEcomaSummary = value;
                OnPropertyChanged(nameof(CpEcomaSummary));
            }
        }

        public virtual ObservableCollection<DocB2bData> DocB2b
        {
            get => _docB2b;
            set
            {
                // The document-level collections follow the same sequence as the summary
                // collections above: reference guard, store, then notify with the matching
                // property name.
                if (Equals(_docB2b, value))
                    return;
                _docB2b = value;
                OnPropertyChanged(nameof(DocB2b));
            }
        }

        public virtual ObservableCollection<DocB2baData> DocB2ba
        {
            get => _docB2ba;
            set
            {
                if (Equals(_docB2ba, value))
                    return;
                _docB2ba = value;
                OnPropertyChanged(nameof(DocB2ba));
            }
        }

        public virtual ObservableCollection<DocCdnrData> DocCdnr
        {
            get => _docCdnr;
            set
            {
                // Because the type is ObservableCollection, a view listening for CollectionChanged
                // sees items added to DocCdnr after assignment, even though this property raises
                // nothing for those additions.
                if (Equals(_docCdnr, value))
                    return;
                _docCdnr = value;
                OnPropertyChanged(nameof(DocCdnr));
            }
        }

        public virtual ObservableCollection<DocCdnraData> DocCdnra
        {
            get => _docCdnra;
            set
            {
                if (Equals(_docCdnra, value))
                    return;
                _docCdnra = value;
                OnPropertyChanged(nameof(DocCdnra));
            }
        }

        public virtual ObservableCollection<DocIsdData> DocIsd
        {
            get => _docIsd;
            set
            {
                if (Equals(_docIsd, value))
                    return;
                _docIsd = value;
                OnPropertyChanged(nameof(DocIsd));
            }
        }

        public virtual ObservableCollection<DocIsdaData> DocIsda
        {
            get => _docIsda;
            set
            {
                if (Equals(_docIsda, value))
                    return;
                _docIsda = value;
                OnPropertyChanged(nameof(DocIsda));
            }
        }

        public virtual ObservableCollection<DocImpgData> DocImpg
        {
            get => _docImpg;
            set
            {
                // Each setter notifies only under its own name. Changing one collection raises no
                // event for any other property, so nothing here keeps related summary and document
                // lists in step.
                if (Equals(_docImpg, value))
                    return;
                _docImpg = value;
                OnPropertyChanged(nameof(DocImpg));
            }
        }

        public virtual ObservableCollection<DocImpgSezData> DocImpgSez
        {
            get => _docImpgSez;
            set
            {
                if (Equals(_docImpgSez, value))
                    return;
                _docImpgSez = value;
                OnPropertyChanged(nameof(DocImpgSez));
            }
        }

        public virtual ObservableCollection<DocEcomData> DocEcom
        {
            get => _docEcom;
            set
            {
                if (Equals(_docEcom, value))
                    return;
                _docEcom = value;
                OnPropertyChanged(nameof(DocEcom));
            }
        }

        public virtual ObservableCollection<DocEcomaData> DocEcoma
        {
            get => _docEcoma;
            set
            {
                if (Equals(_docEcoma, value))
                    return;
                _docEcoma = value;
                OnPropertyChanged(nameof(DocEcoma));
            }
        }

        public virtual ObservableCollection<ItcReverseSumry> ItcReverseSummary
        {
            get => _itcReverseSummary;
            set
            {
                if (Equals(_itcReverseSummary, value))
                    return;
                _itcReverseSummary = value;
                OnPropertyChanged(nameof(ItcReverseSummary));
            }
        }

        public virtual ObservableCollection<ItcRejectedSumry> ItcRejectedSummary
        {
            get => _itcRejectedSummary;
            set
            {
                if (Equals(_itcRejectedSummary, value))
                    return;
                _itcRejectedSummary = value;
                OnPropertyChanged(nameof(ItcRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpItcReversalB2bSummy> CpItcReversalB2bSummary
        {
            get => _cpItcReversalB2bSummary;
            set
            {
                // Setting this collection does not touch ItcReverseSummary or any other list.
                // Callers that need related lists filled must assign each one themselves.
                if (Equals(_cpItcReversalB2bSummary, value))
                    return;
                _cpItcReversalB2bSummary = value;
                OnPropertyChanged(nameof(CpItcReversalB2bSummary));
            }
        }

        public virtual ObservableCollection<CpItcReversalB2baSummy> CpItcReversalB2baSummary
        {
            get => _cpItcReversalB2baSummary;
            set
            {
                if (Equals(_cpItcReversalB2baSummary, value))
                    return;
                _cpItcReversalB2baSummary = value;
                OnPropertyChanged(nameof(CpItcReversalB2baSummary));
            }
        }

        public virtual ObservableCollection<CpItcReversalCdnrSummy> CpItcReversalCdnrSummary
        {
            get => _cpItcReversalCdnrSummary;
            set
            {
                if (Equals(_cpItcReversalCdnrSummary, value))
                    return;
                _cpItcReversalCdnrSummary = value;
                OnPropertyChanged(nameof(CpItcReversalCdnrSummary));
            }
        }

        public virtual ObservableCollection<CpItcReversalCdnraSummy> CpItcReversalCdnraSummary
        {
            get => _cpItcReversalCdnraSummary;
            set
            {
                if (Equals(_cpItcReversalCdnraSummary, value))
                    return;
                _cpItcReversalCdnraSummary = value;
                OnPropertyChanged(nameof(CpItcReversalCdnraSummary));
            }
        }

        public virtual ObservableCollection<CpB2bRejSummy> CpB2bRejectedSummary
        {
            get => _cpB2bRejectedSummary;
            set
            {
                // Rejected summaries are held in their own lists, separate from the lists above. A
                // row placed here does not appear in CpB2bSummary unless a caller adds it there as
                // well.
                if (Equals(_cpB2bRejectedSummary, value))
                    return;
                _cpB2bRejectedSummary = value;
                OnPropertyChanged(nameof(CpB2bRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpB2baRejSummy> CpB2baRejectedSummary
        {
            get => _cpB2baRejectedSummary;
            set
            {
                if (Equals(_cpB2baRejectedSummary, value))
                    return;
                _cpB2baRejectedSummary = value;
                OnPropertyChanged(nameof(CpB2baRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpCdnrRejSummy> CpCdnrRejectedSummary
        {
            get => _cpCdnrRejectedSummary;
            set
            {
                if (Equals(_cpCdnrRejectedSummary, value))
                    return;
                _cpCdnrRejectedSummary = value;
                OnPropertyChanged(nameof(CpCdnrRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpCdnraRejSummy> CpCdnraRejectedSummary
        {
            get => _cpCdnraRejectedSummary;
            set
            {
                if (Equals(_cpCdnraRejectedSummary, value))
                    return;
                _cpCdnraRejectedSummary = value;
                OnPropertyChanged(nameof(CpCdnraRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpIsdRejSummy> CpIsdRejectedSummary
        {
            get => _cpIsdRejectedSummary;
            set
            {
                // An assignment rejected by the guard leaves the field untouched and raises no
                // event. A caller therefore cannot force listeners to reread the list by
                // re-assigning the same instance; it must assign a new instance.
                if (Equals(_cpIsdRejectedSummary, value))
                    return;
                _cpIsdRejectedSummary = value;
                OnPropertyChanged(nameof(CpIsdRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpIsdaRejSummy> CpIsdaRejectedSummary
        {
            get => _cpIsdaRejectedSummary;
            set
            {
                if (Equals(_cpIsdaRejectedSummary, value))
                    return;
                _cpIsdaRejectedSummary = value;
                OnPropertyChanged(nameof(CpIsdaRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpImpgSezRejSummy> CpImpgSezRejectedSummary
        {
            get => _cpImpgSezRejectedSummary;
            set
            {
                if (Equals(_cpImpgSezRejectedSummary, value))
                    return;
                _cpImpgSezRejectedSummary = value;
                OnPropertyChanged(nameof(CpImpgSezRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpEcomRejSummy> CpEcomRejectedSummary
        {
            get => _cpEcomRejectedSummary;
            set
            {
                if (Equals(_cpEcomRejectedSummary, value))
                    return;
                _cpEcomRejectedSummary = value;
                OnPropertyChanged(nameof(CpEcomRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpEcomaRejSummy> CpEcomaRejectedSummary
        {
            get => _cpEcomaRejectedSummary;
            set
            {
                // nameof ties the notification string to the property name at compile time, so
                // renaming the property keeps the event name in step, which a hand-typed literal
                // would not.
                if (Equals(_cpEcomaRejectedSummary, value))
                    return;
                _cpEcomaRejectedSummary = value;
                OnPropertyChanged(nameof(CpEcomaRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpItcReversalB2bRejSummy> CpItcReversalB2bRejectedSummary
        {
            get => _cpItcReversalB2bRejectedSummary;
            set
            {
                if (Equals(_cpItcReversalB2bRejectedSummary, value))
                    return;
                _cpItcReversalB2bRejectedSummary = value;
                OnPropertyChanged(nameof(CpItcReversalB2bRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpItcReversalB2baRejSummy> CpItcReversalB2baRejectedSummary
        {
            get => _cpItcReversalB2baRejectedSummary;
            set
            {
                // The last property follows the same guard, store, then notify order as every
                // other setter in this class.
                if (Equals(_cpItcReversalB2baRejectedSummary, value))
                    return;
                _cpItcReversalB2baRejectedSummary = value;
                OnPropertyChanged(nameof(CpItcReversalB2baRejectedSummary));
            }
        }

    }
}
