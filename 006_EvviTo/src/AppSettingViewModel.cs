using System;
using System.Data.Entity;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Controls;

namespace EvviTo
{
    /// <summary>
    /// The "Settings - App, DB, API" pane of the docking area (see DockingAdapterViewModel).
    /// Written from its callers: the notification list asks it to download the API settings.
    /// </summary>
    public class AppSettingViewModel : Workspace
    {
        private static NLogLogger Logger = new NLogLogger(typeof(AppSettingViewModel));

        /// <summary>
        /// Downloads the API settings of the active default ASP setting from the GSP (GspAPI), saves
        /// them to the MASTER database and into App.ApiSetting, and returns the outcome as the text
        /// the notification row shows.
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
                    var session = new GSTSession { ApiSetting = setting };
                    var resp = await GspAPI.DownLoadAPISettingsAsync(session);
                    if (!resp.IsSuccess)
                        return resp.TxnOutcome;
                    await db.SaveChangesAsync();
                    App.ApiSetting = setting;
                    return "API Settings Downloaded Successfully";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return "Error Downloading API Settings: " + ex.Message;
            }
        }
    }
}
