using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml.Linq;

namespace SoldeRo.AutoUpdater
{
    /// <summary>
    /// The update configuration, at the address in the UpdateUrl setting, is
    /// &lt;Update&gt;&lt;Version&gt;1.2.0&lt;/Version&gt;&lt;Url&gt;installer address&lt;/Url&gt;&lt;/Update&gt;.
    /// </summary>
    public static class Updater
    {
        /// <summary>
        /// "0" when the configured version is not newer than this program, the newer version when
        /// it is, "" when the configuration cannot be read.
        /// </summary>
        public static string CheckUpdate()
        {
            try
            {
                Version latest = new Version(ReadConfig().Element("Version").Value.Trim());
                return latest > Assembly.GetExecutingAssembly().GetName().Version ? latest.ToString() : "0";
            }
            catch (Exception ex)
            {
                LogHelper.Error("Updater.CheckUpdate:" + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Downloads the installer into Temp and starts it.
        /// </summary>
        public static void CheckUpdateStatus()
        {
            try
            {
                Uri installer = new Uri(ReadConfig().Element("Url").Value.Trim());
                string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(installer.LocalPath));
                using (var client = new WebClient())
                {
                    client.DownloadFile(installer, file);
                }
                Process.Start(file);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Updater.CheckUpdateStatus:" + ex.Message);
            }
        }

        private static XElement ReadConfig()
        {
            using (var client = new WebClient())
            {
                return XDocument.Parse(client.DownloadString(XmlHelper.ReadInfo("UpdateUrl").Trim())).Root;
            }
        }
    }
}
