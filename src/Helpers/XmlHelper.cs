using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SoldeRo
{
    /// <summary>
    /// Reads and writes the settings (Xml/SysInfo.xml, one element per key) and the play list
    /// (Xml/PlayFiles.xml, one File element per entry under its node) beside the executable.
    /// </summary>
    public static class XmlHelper
    {
        private static readonly object Gate = new object();

        private static string SysInfoPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xml", "SysInfo.xml");

        private static string PlayFilesPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xml", "PlayFiles.xml");

        public static string GetServerPort() => ReadInfo("ServerPort");
        public static string GetClientPort() => ReadInfo("ClientPort");
        public static string GetCurveTime() => ReadInfo("CurveTime");
        public static string IsMinOrClose() => ReadInfo("IsMinOrClose");
        public static string IsOpenStart() => ReadInfo("IsOpenStart");
        public static string TemperatureUnit() => ReadInfo("TemperatureUnit");
        public static string Language() => ReadInfo("Language");
        public static string SoftwareUpdate() => ReadInfo("SoftwareUpdate");
        public static string WebSiteUrl() => ReadInfo("WebSiteUrl");
        public static string QualityAssurance() => ReadInfo("QualityAssurance");
        public static string Telphone() => ReadInfo("Telphone");
        public static string QrCode() => ReadInfo("QrCode");
        public static string IsCloseOrShow() => ReadInfo("IsCloseOrShow");
        public static string PlayType() => ReadInfo("PlayType");
        public static string PlayMode() => ReadInfo("PlayMode");
        public static string PlayModeFile() => ReadInfo("PlayModeFile");

        /// <summary>
        /// A key that is missing reads as "".
        /// </summary>
        public static string ReadInfo(string key)
        {
            lock (Gate)
            {
                return XDocument.Load(SysInfoPath).Root.Element(key)?.Value ?? "";
            }
        }

        public static void WriteInfo(string xmlPath, string key, string value)
        {
            lock (Gate)
            {
                XDocument doc = XDocument.Load(xmlPath);
                doc.Root.SetElementValue(key, value);
                doc.Save(xmlPath);
            }
        }

        public static List<string> GetPlayFiles()
        {
            lock (Gate)
            {
                return XDocument.Load(PlayFilesPath).Root.Element("sys").Elements("File").Select(e => e.Value).ToList();
            }
        }

        /// <summary>
        /// Adds the file to the end of the list under node, unless it is there already.
        /// </summary>
        public static void WritePlayFileInfo(string xmlPath, string node, string fileUrl)
        {
            lock (Gate)
            {
                XDocument doc = XDocument.Load(xmlPath);
                XElement list = doc.Root.Element(node);
                if (!list.Elements("File").Any(e => e.Value == fileUrl))
                {
                    list.Add(new XElement("File", fileUrl));
                    doc.Save(xmlPath);
                }
            }
        }

        public static void DeletePlayFileInfo(string xmlPath, string node, string fileUrl)
        {
            lock (Gate)
            {
                XDocument doc = XDocument.Load(xmlPath);
                doc.Root.Element(node).Elements("File").Where(e => e.Value == fileUrl).Remove();
                doc.Save(xmlPath);
            }
        }
    }
}
