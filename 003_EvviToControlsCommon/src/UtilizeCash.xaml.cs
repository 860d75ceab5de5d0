/*
 * A user control that builds its layout and registers the Syncfusion license, ignoring
 * registration errors.
 */
using Syncfusion.Licensing;

namespace EvviTo.Controls.Common
{
	public partial class UtilizeCash : ApiUCBase
	{
		public UtilizeCash()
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
	}
}
