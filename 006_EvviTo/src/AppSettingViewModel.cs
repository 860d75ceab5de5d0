using System;
using System.Data.Entity;
using System.Threading.Tasks;
using EvviTo.Controls;

namespace EvviTo
{
    /// <summary>
    /// The "Settings - App, DB, API" pane of the docking area (see DockingAdapterViewModel).
    /// Written from its callers: the notification list asks it for the API settings.
    /// </summary>
    public class AppSettingViewModel : Workspace
    {
        private static NLogLogger Logger = new NLogLogger(typeof(AppSettingViewModel));

        /// <summary>
        /// Reads the active default API setting from the MASTER database into App.ApiSetting and
        /// returns the outcome as the text the notification row shows.
        /// </summary>
        public async Task<string> GetApiSetting()
        {
            try
            {
                using (var db = new MainContext())
                {
                    var setting = await db.dbApiSetting.FirstOrDefaultAsync(p => p.IsActive == true && p.IsDefault == true);
                    if (setting == null)
                        return "No active API Settings found";
                    App.ApiSetting = setting;
                    return "API Settings Loaded Successfully";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return "Error Loading API Settings: " + ex.Message;
            }
        }
    }
}
