/*
 * A user control that builds its layout and registers the Syncfusion license, ignoring
 * registration errors.
 */
using Syncfusion.Licensing;

namespace EvviTo.Controls.Common
{
	public partial class UtilizeITC : ApiUCBase
	{
		public UtilizeITC()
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
