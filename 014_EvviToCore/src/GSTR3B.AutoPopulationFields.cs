/*
 * Defines an entity class, mapped by its Table attribute to a database table and nested in the
 * partial GSTR3B class, that holds one auto-population record: an integer key, a parent id, gstin
 * and return-period strings, three nullable timestamps and a set of ObservableCollection fields,
 * each typed to its own detail-row class. It implements INotifyPropertyChanged, and its key setter
 * compares the incoming value with the backing field and calls OnPropertyChanged only when the
 * value differs.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EvviTo.Core
{
    public partial class GSTR3B
    {

        [Table("FormGstr3bAutoPopulationDetails")]
        public partial class Gstr3BAutoPopulationDtls : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for Gstr3BAutoPopulationId; its name does not match the property, so
            /// look up the property to find where it is read or set.
            /// </summary>
            private int gstR3BAutoPopulatn;
            private int gstr3BId;
            private string gstin;
            private string returnPeriod;
            private DateTime? createdDate;
            private DateTime? modifiedDate;
            private DateTime? generatedDate;
            /// <summary>
            /// Each collection is typed to a different detail-row class, so rows of one kind cannot
            /// be placed in another kind's collection.
            /// </summary>
            private ObservableCollection<Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge> outSupplyAndInSupplyLiableToRevCharge;
            private ObservableCollection<Gstr3BAutoInterStateSupplyUnReg> interStateSupplyUnReg;
            private ObservableCollection<Gstr3BAutoInterStateSupplyComposition> interStateSupplyComposition;
            private ObservableCollection<Gstr3BAutoInterStateSupplyUIN> interStateSupplyUin;
            private ObservableCollection<Gstr3BAutoEligibleITC> eligibleItc;
            private ObservableCollection<Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt> detailsOfOutSupplyOtherThanZeroNilExempt;
            private ObservableCollection<Gstr3BAutoDetailsOfZeroRated> detailsOfZeroRated;
            private ObservableCollection<Gstr3BAutoDetailsOfNilRatedExempted> detailsOfNilRatedExempted;
            private ObservableCollection<Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge> detailsOfInwardSupplyLiableToRevCharge;
            private ObservableCollection<Gstr3BAutoDetailsOfNonGstOutSupply> detailsOfNonGstOutSupply;
            private ObservableCollection<Gstr3BAutoDetailsOfInterStateSupplyUnReg> detailsOfInterStateSupplyUnReg;
            private ObservableCollection<Gstr3BAutoDetailsOfInterStateSupplyComposition> detailsOfInterStateSupplyComposition;
            private ObservableCollection<Gstr3BAutoDetailsOfInterStateSupplyUIN> detailsOfInterStateSupplyUin;
            private ObservableCollection<Gstr3BAutoDetailsEligibleItcImportOfGoods> detailsEligibleItcImportOfGoods;
            private ObservableCollection<Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge> detailsEligibleItcInSupplyLiableToRevCharge;
            private ObservableCollection<Gstr3BAutoDetailsEligibleItcInSupplyISD> detailsEligibleItcInSupplyIsd;
            private ObservableCollection<Gstr3BAutoDetailsEligibleItcAllOtherItc> detailsEligibleItcAllOtherItc;
            private ObservableCollection<Gstr3BAutoDetailsEligibleItcReversedOther> detailsEligibleItcReversedOther;
            /// <summary>
            /// NonSerialized keeps the handler delegate, and any subscribers it references, out of
            /// binary serialization of the entity.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Key marks this property as the primary key for the entity mapping.
            /// </summary>
            [Key]
            public int Gstr3BAutoPopulationId
            {
                get { return gstR3BAutoPopulatn; }
                set
                {
                    // Assigning the value already held, for example 7 when the field is 7, returns
                    // here and raises no notification.
                    if (gstR3BAutoPopulatn == value) return;
                    gstR3BAutoPopulatn = value;
                    // The literal must match the property name; renaming the property without
                    // updating it would notify listeners under a name that no longer exists.
                    OnPropertyChanged("Gstr3BAutoPopulationId");
                }
            }
        }
    }
}
