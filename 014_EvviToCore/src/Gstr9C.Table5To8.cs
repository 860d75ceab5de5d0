/*
 * Holds the values of parts of the Gstr9C form as objects that report their own changes: a partial
 * nested class with table 5 amounts, and three classes mapped to database tables 6, 7 and 8. Every
 * property setter follows one pattern. It compares the incoming value with its backing field and
 * returns early when they match. Otherwise it stores the value and calls OnPropertyChanged with
 * the property's name, which invokes whatever handlers are subscribed at that moment. Handlers
 * subscribe through custom add/remove accessors that swap the delegate field with a
 * compare-exchange loop, and the table 6, 7 and 8 rows point to their parent through Gstr9CId.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;

namespace EvviTo.Core
{
	public partial class Gstr9C : INotifyPropertyChanged
	{
		public partial class Table5ReconciliationOfGrossTurnover : INotifyPropertyChanged
		{
			[DefaultValue(0)]
			public double? UnadjustedAdvancesAtEndFY
			{
				get { return _unadjustedAdvancesAtEndFY; }
				set
				{
					// Nullable.Equals treats two nulls as equal but null and 0 as different, so
					// setting 0 over null raises a notification and setting 0 again returns early;
					// NaN equals NaN here, so repeating NaN also stays silent.
					if (Nullable.Equals(_unadjustedAdvancesAtEndFY, value)) return;
					_unadjustedAdvancesAtEndFY = value;
					OnPropertyChanged(nameof(UnadjustedAdvancesAtEndFY));
				}
			}

			[DefaultValue(0)]
			public double? DeemedSupply
			{
				get { return _deemedSupply; }
				set
				{
					if (Nullable.Equals(_deemedSupply, value)) return;
					_deemedSupply = value;
					OnPropertyChanged(nameof(DeemedSupply));
				}
			}

			[DefaultValue(0)]
			public double? CreditNotesIssuedAfterEndOfFY
			{
				get { return _creditNotesIssuedAfterEndOfFY; }
				set
				{
					if (Nullable.Equals(_creditNotesIssuedAfterEndOfFY, value)) return;
					_creditNotesIssuedAfterEndOfFY = value;
					OnPropertyChanged(nameof(CreditNotesIssuedAfterEndOfFY));
				}
			}

			[DefaultValue(0)]
			public double? TradeDiscountsAccounted
			{
				get { return _tradeDiscountsAccounted; }
				set
				{
					if (Nullable.Equals(_tradeDiscountsAccounted, value)) return;
					_tradeDiscountsAccounted = value;
					OnPropertyChanged(nameof(TradeDiscountsAccounted));
				}
			}

			[DefaultValue(0)]
			public double? TurnoverAprToJun2017
			{
				get { return _turnoverAprToJun2017; }
				set
				{
					if (Nullable.Equals(_turnoverAprToJun2017, value)) return;
					_turnoverAprToJun2017 = value;
					OnPropertyChanged(nameof(TurnoverAprToJun2017));
				}
			}

			[DefaultValue(0)]
			public double? UnbilledRevAtEndFY
			{
				get { return _unbilledRevAtEndFY; }
				set
				{
					if (Nullable.Equals(_unbilledRevAtEndFY, value)) return;
					_unbilledRevAtEndFY = value;
					OnPropertyChanged(nameof(UnbilledRevAtEndFY));
				}
			}

			[DefaultValue(0)]
			public double? UnadjustedAdvancesAtBegFY
			{
				get { return _unadjustedAdvancesAtBegFY; }
				set
				{
					if (Nullable.Equals(_unadjustedAdvancesAtBegFY, value)) return;
					_unadjustedAdvancesAtBegFY = value;
					OnPropertyChanged(nameof(UnadjustedAdvancesAtBegFY));
				}
			}

			[DefaultValue(0)]
			public double? CreditNotesAccounted
			{
				get { return _creditNotesAccounted; }
				set
				{
					if (Nullable.Equals(_creditNotesAccounted, value)) return;
					_creditNotesAccounted = value;
					OnPropertyChanged(nameof(CreditNotesAccounted));
				}
			}

			[DefaultValue(0)]
			public double? AdjustmentOnSupplySezToDtaUnit
			{
				get { return _adjustmentOnSupplySezToDtaUnit; }
				set
				{
					if (Nullable.Equals(_adjustmentOnSupplySezToDtaUnit, value)) return;
					_adjustmentOnSupplySezToDtaUnit = value;
					OnPropertyChanged(nameof(AdjustmentOnSupplySezToDtaUnit));
				}
			}

			[DefaultValue(0)]
			public double? TurnoverForCompositionSchemePeriod
			{
				get { return _turnoverForCompositionSchemePeriod; }
				set
				{
					if (Nullable.Equals(_turnoverForCompositionSchemePeriod, value)) return;
					_turnoverForCompositionSchemePeriod = value;
					OnPropertyChanged(nameof(TurnoverForCompositionSchemePeriod));
				}
			}

			[DefaultValue(0)]
			public double? AdjustmentInTurnoverSec15
			{
				get { return _adjustmentInTurnoverSec15; }
				set
				{
					if (Nullable.Equals(_adjustmentInTurnoverSec15, value)) return;
					_adjustmentInTurnoverSec15 = value;
					OnPropertyChanged(nameof(AdjustmentInTurnoverSec15));
				}
			}

			[DefaultValue(0)]
			public double? AdjustmentInTurnoverDueToForeignExchangeFluctuation
			{
				get { return _adjustmentInTurnoverDueToForeignExchangeFluctuation; }
				set
				{
					if (Nullable.Equals(_adjustmentInTurnoverDueToForeignExchangeFluctuation, value)) return;
					_adjustmentInTurnoverDueToForeignExchangeFluctuation = value;
					OnPropertyChanged(nameof(AdjustmentInTurnoverDueToForeignExchangeFluctuation));
				}
			}

			[DefaultValue(0)]
			public double? AdjustmentInTurnoverDueToOtherReason
			{
				get { return _adjustmentInTurnoverDueToOtherReason; }
				set
				{
					if (Nullable.Equals(_adjustmentInTurnoverDueToOtherReason, value)) return;
					_adjustmentInTurnoverDueToOtherReason = value;
					OnPropertyChanged(nameof(AdjustmentInTurnoverDueToOtherReason));
				}
			}

			/// <summary>
			/// Stored as given; nothing in this setter derives it from the adjustment amounts
			/// above, so a caller must keep it consistent with them.
			/// </summary>
			[DefaultValue(0)]
			public double? AnnualTurnoverAfterAdjustment
			{
				get { return _annualTurnoverAfterAdjustment; }
				set
				{
					if (Nullable.Equals(_annualTurnoverAfterAdjustment, value)) return;
					_annualTurnoverAfterAdjustment = value;
					OnPropertyChanged(nameof(AnnualTurnoverAfterAdjustment));
				}
			}

			[DefaultValue(0)]
			public double? AnnualTurnoverDeclaredInGstr9
			{
				get { return _annualTurnoverDeclaredInGstr9; }
				set
				{
					if (Nullable.Equals(_annualTurnoverDeclaredInGstr9, value)) return;
					_annualTurnoverDeclaredInGstr9 = value;
					OnPropertyChanged(nameof(AnnualTurnoverDeclaredInGstr9));
				}
			}

			/// <summary>
			/// Like the adjusted total, this is only stored, never computed from the declared and
			/// adjusted turnover in this class.
			/// </summary>
			[DefaultValue(0)]
			public double? UnReconciledTurnover
			{
				get { return _unReconciledTurnover; }
				set
				{
					if (Nullable.Equals(_unReconciledTurnover, value)) return;
					_unReconciledTurnover = value;
					OnPropertyChanged(nameof(UnReconciledTurnover));
				}
			}

			public string ErrorMessage
			{
				get { return _errorMessage; }
				set
				{
					// Ordinal comparison: null and null match, but null and an empty string do
					// not, so switching between them raises a notification.
					if (string.Equals(_errorMessage, value, StringComparison.Ordinal)) return;
					_errorMessage = value;
					OnPropertyChanged(nameof(ErrorMessage));
				}
			}

			public string ErrorCode
			{
				get { return _errorCode; }
				set
				{
					if (string.Equals(_errorCode, value, StringComparison.Ordinal)) return;
					_errorCode = value;
					OnPropertyChanged(nameof(ErrorCode));
				}
			}

			/// <summary>
			/// Lock-free subscription: snapshot the delegate, build the combined list, and install
			/// it only if the field still holds the snapshot; CompareExchange returns what it
			/// found, and when another thread changed the field in between, the loop retries from
			/// that newer value so neither update is lost.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged
			{
				add
				{
					PropertyChangedEventHandler obj;
					PropertyChangedEventHandler tmp = _propertyChanged;
					do
					{
						obj = tmp;
						// Combining with a null handler returns the snapshot itself, so adding
						// null leaves the subscriber list unchanged.
						var tmp2 = (PropertyChangedEventHandler)Delegate.Combine(obj, value);
						tmp = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, tmp2, obj);
					} while (tmp != (object)obj);
				}
				remove
				{
					PropertyChangedEventHandler obj;
					PropertyChangedEventHandler tmp = _propertyChanged;
					do
					{
						obj = tmp;
						// Delegate.Remove drops the last matching occurrence; removing a handler
						// that was never added changes nothing, and removing the only handler
						// leaves the field null.
						var tmp2 = (PropertyChangedEventHandler)Delegate.Remove(obj, value);
						tmp = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, tmp2, obj);
					} while (tmp != (object)obj);
				}
			}

			/// <summary>
			/// Raises the event for any name passed in, which need not be a property of this class;
			/// virtual so a subclass can change how notifications go out.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				// Reading the field into a local first means a concurrent unsubscribe that nulls
				// the field cannot cause a null dereference between the check and the call.
				PropertyChangedEventHandler obj = _propertyChanged;
				obj?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// One row per reconciliation reason, stored in the named table; several rows may share the
		/// same Gstr9CId.
		/// </summary>
		[Table("FormGstr9CTable6ReasonsForReconcile")]
		public class Table6ReasonsForReconcile : INotifyPropertyChanged
		{
			private int idVal;

			private int gstr9CIdVal;

			private string reasonNoVal;
			private string reasonsDescriptionVal;

			/// <summary>
			/// Keeps the subscriber list out of formatter-based serialization so handlers are not
			/// written out with the row's data.
			/// </summary>
			[NonSerialized]
			private PropertyChangedEventHandler PropertyChangedEvent;

			/// <summary>
			/// Primary key of the row; changing it notifies like any other property.
			/// </summary>
			[Key]
			public int Id
			{
				get { return idVal; }
				set
				{
					if (idVal == value) return;
					idVal = value;
					OnPropertyChanged(nameof(Id));
				}
			}

			/// <summary>
			/// Links the row to its parent form record; because int cannot be null, Required always
			/// passes for it, including the value 0.
			/// </summary>
			[Required]
			public int Gstr9CId
			{
				get { return gstr9CIdVal; }
				set
				{
					if (gstr9CIdVal == value) return;
					gstr9CIdVal = value;
					OnPropertyChanged(nameof(Gstr9CId));
				}
			}

			public string ReasonNo
			{
				get { return reasonNoVal; }
				set
				{
					// String equality here is ordinal, matching the ordinal check used for the
					// error fields in the other classes.
					if (reasonNoVal == value) return;
					reasonNoVal = value;
					OnPropertyChanged(nameof(ReasonNo));
				}
			}

			public string ReasonsDescription
			{
				get { return reasonsDescriptionVal; }
				set
				{
					if (reasonsDescriptionVal == value) return;
					reasonsDescriptionVal = value;
					OnPropertyChanged(nameof(ReasonsDescription));
				}
			}

			/// <summary>
			/// Same compare-exchange subscription loop as table 5, over this class's own handler
			/// field.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged
			{
				add
				{
					PropertyChangedEventHandler obj;
					PropertyChangedEventHandler tmp = PropertyChangedEvent;
					do
					{
						obj = tmp;
						var tmp2 = (PropertyChangedEventHandler)Delegate.Combine(obj, value);
						tmp = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, tmp2, obj);
					} while (tmp != (object)obj);
				}
				remove
				{
					PropertyChangedEventHandler obj;
					PropertyChangedEventHandler tmp = PropertyChangedEvent;
					do
					{
						obj = tmp;
						var tmp2 = (PropertyChangedEventHandler)Delegate.Remove(obj, value);
						tmp = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, tmp2, obj);
					} while (tmp != (object)obj);
				}
			}

			/// <summary>
			/// Copies the handler field before invoking for the same reason as in table 5.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler obj = PropertyChangedEvent;
				obj?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Taxable turnover amounts and error fields for one parent form record, all stored in the
		/// named table.
		/// </summary>
		[Table("FormGstr9CTable7ReconciliationOfTaxableTurnover")]
		public class Table7ReconciliationOfTaxableTurnover : INotifyPropertyChanged
		{
			private int idVal;

			private int gstr9CIdVal;

			/// <summary>
			/// Each amount field starts as null; the DefaultValue(0) on the matching property does
			/// not change that.
			/// </summary>
			private double? annualTurnoverAfterAdjustmentsVal;

			private double? otherTurnoverExemptedNilRatedNonGstNoSupplyVal;

			/// <summary>
			/// Backing fields keep the casing they were declared with; each property reads and
			/// writes exactly the field named after it.
			/// </summary>
			private double? ZeroRatedSuppliesWithoutPaymentOfTaxVal;

			private double? ReverseChargeSupplyVal;

			private double? rev_Sup_EcomVal;

			private double? TaxableTurnoverAsPerAdjustmentVal;

			private double? TaxableTurnoverDeclaredInGstr9Val;

			/// <summary>
			/// Holds a stored figure only; this class never subtracts or compares the declared and
			/// adjusted taxable turnover.
			/// </summary>
			private double? UnreconciledTaxableTurnoverVal;

			private string errorMessageVal;

			private string errorCodeVal;

			[NonSerialized]
			private PropertyChangedEventHandler PropertyChangedEvent;

			/// <summary>
			/// Primary key of the row in the mapped table.
			/// </summary>
			[Key]
			public int Id
			{
				get { return idVal; }
				set
				{
					if (idVal == value) return;
					idVal = value;
					OnPropertyChanged(nameof(Id));
				}
			}

			/// <summary>
			/// Required cannot reject a missing parent id here, since the default int value 0 is
			/// present and valid.
			/// </summary>
			[Required]
			public int Gstr9CId
			{
				get { return gstr9CIdVal; }
				set
				{
					if (gstr9CIdVal == value) return;
					gstr9CIdVal = value;
					OnPropertyChanged(nameof(Gstr9CId));
				}
			}

			/// <summary>
			/// Set independently of table 5's annual turnover figure; nothing here copies one into
			/// the other.
			/// </summary>
			[DefaultValue(0)]
			public double? AnnualTurnoverAfterAdjustments
			{
				get { return annualTurnoverAfterAdjustmentsVal; }
				set
				{
					if (Nullable.Equals(annualTurnoverAfterAdjustmentsVal, value)) return;
					annualTurnoverAfterAdjustmentsVal = value;
					OnPropertyChanged(nameof(AnnualTurnoverAfterAdjustments));
				}
			}

			[DefaultValue(0)]
			public double? OtherTurnoverExemptedNilRatedNonGstNoSupply
			{
				get { return otherTurnoverExemptedNilRatedNonGstNoSupplyVal; }
				set
				{
					if (Nullable.Equals(otherTurnoverExemptedNilRatedNonGstNoSupplyVal, value)) return;
					otherTurnoverExemptedNilRatedNonGstNoSupplyVal = value;
					OnPropertyChanged(nameof(OtherTurnoverExemptedNilRatedNonGstNoSupply));
				}
			}

			[DefaultValue(0)]
			public double? ZeroRatedSuppliesWithoutPaymentOfTax
			{
				get { return ZeroRatedSuppliesWithoutPaymentOfTaxVal; }
				set
				{
					if (Nullable.Equals(ZeroRatedSuppliesWithoutPaymentOfTaxVal, value)) return;
					ZeroRatedSuppliesWithoutPaymentOfTaxVal = value;
					OnPropertyChanged(nameof(ZeroRatedSuppliesWithoutPaymentOfTax));
				}
			}

			[DefaultValue(0)]
			public double? ReverseChargeSupply
			{
				get { return ReverseChargeSupplyVal; }
				set
				{
					if (Nullable.Equals(ReverseChargeSupplyVal, value)) return;
					ReverseChargeSupplyVal = value;
					OnPropertyChanged(nameof(ReverseChargeSupply));
				}
			}

			/// <summary>
			/// Stored as given, not computed from the exclusions above.
			/// </summary>
			[DefaultValue(0)]
			public double? TaxableTurnoverAsPerAdjustment
			{
				get { return TaxableTurnoverAsPerAdjustmentVal; }
				set
				{
					if (Nullable.Equals(TaxableTurnoverAsPerAdjustmentVal, value)) return;
					TaxableTurnoverAsPerAdjustmentVal = value;
					OnPropertyChanged(nameof(TaxableTurnoverAsPerAdjustment));
				}
			}

			[DefaultValue(0)]
			public double? TaxableTurnoverDeclaredInGstr9
			{
				get { return TaxableTurnoverDeclaredInGstr9Val; }
				set
				{
					if (Nullable.Equals(TaxableTurnoverDeclaredInGstr9Val, value)) return;
					TaxableTurnoverDeclaredInGstr9Val = value;
					OnPropertyChanged(nameof(TaxableTurnoverDeclaredInGstr9));
				}
			}

			[DefaultValue(0)]
			public double? UnreconciledTaxableTurnover
			{
				get { return UnreconciledTaxableTurnoverVal; }
				set
				{
					if (Nullable.Equals(UnreconciledTaxableTurnoverVal, value)) return;
					UnreconciledTaxableTurnoverVal = value;
					OnPropertyChanged(nameof(UnreconciledTaxableTurnover));
				}
			}

			/// <summary>
			/// Same setter pattern; declared last among the amounts though its backing field sits
			/// earlier, which has no effect on behavior.
			/// </summary>
			[DefaultValue(0)]
			public double? Rev_Sup_Ecom
			{
				get { return rev_Sup_EcomVal; }
				set
				{
					if (Nullable.Equals(rev_Sup_EcomVal, value)) return;
					rev_Sup_EcomVal = value;
					OnPropertyChanged(nameof(Rev_Sup_Ecom));
				}
			}

			public string ErrorMessage
			{
				get { return errorMessageVal; }
				set
				{
					// Null and empty error messages are distinct under this ordinal check, so
					// clearing with "" after null still notifies.
					if (string.Equals(errorMessageVal, value, StringComparison.Ordinal)) return;
					errorMessageVal = value;
					OnPropertyChanged(nameof(ErrorMessage));
				}
			}

			public string ErrorCode
			{
				get { return errorCodeVal; }
				set
				{
					// Same ordinal rule as the message: an exact character match is required to
					// skip the notification.
					if (string.Equals(errorCodeVal, value, StringComparison.Ordinal)) return;
					errorCodeVal = value;
					OnPropertyChanged(nameof(ErrorCode));
				}
			}


			/// <summary>
			/// Identical lock-free add/remove loop; a retry happens only when another thread
			/// swapped the field between the snapshot and the exchange.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged
			{
				add
				{
					PropertyChangedEventHandler obj;
					PropertyChangedEventHandler tmp = PropertyChangedEvent;
					do
					{
						obj = tmp;
						var tmp2 = (PropertyChangedEventHandler)Delegate.Combine(obj, value);
						tmp = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, tmp2, obj);
					} while (tmp != (object)obj);
				}
				remove
				{
					PropertyChangedEventHandler obj;
					PropertyChangedEventHandler tmp = PropertyChangedEvent;
					do
					{
						obj = tmp;
						var tmp2 = (PropertyChangedEventHandler)Delegate.Remove(obj, value);
						tmp = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, tmp2, obj);
					} while (tmp != (object)obj);
				}
			}

			/// <summary>
			/// Invokes the handlers that were subscribed when the field was read; ones added during
			/// the call are not run for this change.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler obj = PropertyChangedEvent;
				obj?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Same shape as table 6 but stored in a separate table, so table 6 and table 8 reasons
		/// never mix in one row set.
		/// </summary>
		[Table("FormGstr9CTable8ReasonsForReconcile")]
		public class Table8ReasonsForReconcile : INotifyPropertyChanged
		{
			private int idVal;

			private int gstr9CIdVal;

			private string reasonNoVal;

			private string reasonsDescriptionVal;

			/// <summary>
			/// Excluded from serialization like the handler fields of the other tables.
			/// </summary>
			[NonSerialized]
			private PropertyChangedEventHandler PropertyChangedEvent;

			[Key]
			public int Id
			{
				get { return idVal; }
				set
				{
					if (idVal == value) return;
					idVal = value;
					OnPropertyChanged(nameof(Id));
				}
			}

			/// <summary>
			/// Parent link; 0 passes Required just as in table 6.
			/// </summary>
			[Required]
			public int Gstr9CId
			{
				get { return gstr9CIdVal; }
				set
				{
					if (gstr9CIdVal == value) return;
					gstr9CIdVal = value;
					OnPropertyChanged(nameof(Gstr9CId));
				}
			}

			public string ReasonNo
			{
				get { return reasonNoVal; }
				set
				{
					// Ordinal string equality; assigning an equal string raises nothing.
					if (reasonNoVal == value) return;
					reasonNoVal = value;
					OnPropertyChanged(nameof(ReasonNo));
				}
			}

			public string ReasonsDescription
			{
				get { return reasonsDescriptionVal; }
				set
				{
					if (reasonsDescriptionVal == value) return;
					reasonsDescriptionVal = value;
					OnPropertyChanged(nameof(ReasonsDescription));
				}
			}

			/// <summary>
			/// Same compare-exchange subscription as the other tables.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged
			{
				add
				{
					PropertyChangedEventHandler obj;
					PropertyChangedEventHandler tmp = PropertyChangedEvent;
					do
					{
						obj = tmp;
						var tmp2 = (PropertyChangedEventHandler)Delegate.Combine(obj, value);
						tmp = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, tmp2, obj);
					} while (tmp != (object)obj);
				}
				remove
				{
					PropertyChangedEventHandler obj;
					PropertyChangedEventHandler tmp = PropertyChangedEvent;
					do
					{
						obj = tmp;
						var tmp2 = (PropertyChangedEventHandler)Delegate.Remove(obj, value);
						tmp = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, tmp2, obj);
					} while (tmp != (object)obj);
				}
			}

			/// <summary>
			/// Takes a local snapshot of the handler field before invoking, as in the other tables.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler obj = PropertyChangedEvent;
				obj?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
