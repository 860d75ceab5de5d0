/*
 * A user control that builds its layout and registers the Syncfusion license, ignoring any
 * failure. It exposes UseAmount as a bindable long that starts at zero.
 */
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Licensing;

namespace EvviTo.Controls.Common
{
	public partial class UtilizeCredit : UserControl
	{
		/// <summary>
		/// The default is 0L, because a boxed int would not match the registered long type.
		/// </summary>
		public static readonly DependencyProperty UseAmountProperty = DependencyProperty.Register("UseAmount", typeof(long), typeof(UtilizeCredit), new PropertyMetadata(0L));

		public UtilizeCredit()
		{
			this.InitializeComponent();
			try
			{
				SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
			}
			catch
			{
			}
		}

		public long UseAmount
		{
			get
			{
				return (long)this.GetValue(UseAmountProperty);
			}
			set
			{
				this.SetValue(UseAmountProperty, value);
			}
		}
	}
}
