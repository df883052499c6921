/*
 * Runs the adb.exe found in the application's ADB folder to manage one attached device.
 * ConnectDevice lists the devices, keeps the serial of the one whose name contains "selbetra", and
 * forwards the local server port to the device's client port. That forward is what the TCP helpers
 * rely on. PushFile, PushUpdate, PushOTA, UnLoad and ReBootDevice all target the stored serial
 * with -s, so ConnectDevice must succeed before they are used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace SoldeRo
{
    public class ADBHelper
    {
        /// <summary>
        /// Holds the serial of the matched device and stays empty until ConnectDevice finds one.
        /// </summary>
        private static string strDevices = "";
        private static int ServerPort = Convert.ToInt32(XmlHelper.GetServerPort());
        private static int ClientPort = Convert.ToInt32(XmlHelper.GetClientPort());
        /// <summary>
        /// adb's exit code from the last SendAdbCmd: 0 when the command succeeded.
        /// </summary>
        private static int ExitCode;
        /// <summary>
        /// Runs adb synchronously and returns only its standard output; standard error is not
        /// redirected, so any error text adb prints there is not in the result. Output is read to
        /// the end before WaitForExit so that a full output pipe cannot block adb while this method
        /// waits.
        /// </summary>
        public static string SendAdbCmd(string cmd)
        {
            string strOutput = "";
            string exePath = System.Windows.Forms.Application.StartupPath + @"\ADB\adb.exe";

            Process process = new Process();
            process.StartInfo.FileName = exePath;
            process.StartInfo.Arguments = cmd;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = false;
            process.StartInfo.CreateNoWindow = true;
            process.Start();//启动程序      

            string str = process.StandardOutput.ReadToEnd();

            if (str != null)
            {
                strOutput = str;
            }
            process.WaitForExit();
            ExitCode = process.ExitCode;
            process.Close();
            process.Dispose();
            return strOutput;
        }

        /// <summary>
        /// Strips double quotes so the value cannot end the quoted argument it is placed in; null
        /// becomes an empty string.
        /// </summary>
        private static string QuoteSafe(string value)
        {
            return value == null ? "" : value.Replace("\"", "");
        }

        /// <summary>
        /// 连接设备
        /// </summary>
        public static bool ConnectDevice()
        {
            bool flag = false;
            string SN = SendAdbCmd("devices");
            // Output of 29 characters or fewer is treated as listing no device.
            if (SN.Length > 29)
            {
                using (var reader = new System.IO.StringReader(SN))
                {
                    while (reader.Peek() != -1)
                    {
                        var strLine = reader.ReadLine();

                        if (strLine.StartsWith("List") || strLine.StartsWith("\r\n") || strLine.Trim() == "")
                        {
                            continue;
                        }

                        if (strLine.IndexOf('\t') == -1)
                        {
                            continue;
                        }

                        // Each device line has the form "serial<TAB>state", and only the part
                        // before the tab is matched, ignoring case; if several devices match, the
                        // last one wins and the forward is repeated for each match.
                        strLine = strLine.Substring(0, strLine.IndexOf('\t'));
                        if (strLine.ToLower().Contains("selbetra"))
                        {
                            strDevices = strLine;
                            // The result of the forward command is not checked; flag becomes true
                            // once the name matches.
                            string cmdporttoport = "forward " + "tcp:" + ServerPort + " tcp:" + ClientPort;
                            SendAdbCmd(cmdporttoport);
                            flag = true;
                        }

                    }
                }
            }
            return flag;
           
        }

        /// <summary>
        /// 上传全自动生成的文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        public static string PushFile(string filePath, string fileName)
        {
            string command = " -s " + strDevices + " push \"" + QuoteSafe(filePath) + "\" \"/storage/emulated/0/" + QuoteSafe(fileName) + "\"";
            string str = SendAdbCmd(command);
            LogHelper.Info("上传文件，命令：" + command);
            LogHelper.Info(str);
            return str;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool PushUpdate(string filePath)
        {
            string command = " -s " + strDevices + " install -r "+ " \"" + QuoteSafe(filePath) + "\"";
            string str = SendAdbCmd(command);
            // Success is judged from the text alone: the output must contain "success" or
            // "pushed", ignoring case.
            if (str.ToLower().Contains("success") || str.ToLower().Contains("pushed"))
            {
                return true;
            }
            else
            {
                LogHelper.Info("安装APK文件失败，命令：" + command);
                LogHelper.Info(str);
                return false;
            }
        }

        /// <summary>
        /// 上传OTA包
        /// </summary>
        /// <param name="filePath"></param>
        public static bool PushOTA(string filePath)
        {
            string command = " -s " + strDevices + " push \""+ QuoteSafe(filePath) + "\" \"/storage/emulated/0/ota_package/update.zip\"";
            string str = SendAdbCmd(command);
            if (str.ToLower().Contains("success") || str.ToLower().Contains("pushed"))
            {
                return true;
            }
            else
            {
                LogHelper.Info("OTA升级失败，命令：" + command);
                LogHelper.Info(str);
                return false;
            }
        }

        /// <summary>
        /// 卸载程序
        /// </summary>
        public static bool UnLoad()
        {
            string command = " -s " + strDevices + " uninstall " + "com.bririvik.funcpuapplication";
            string str = SendAdbCmd(command);
            // An uninstall that fails returns false without logging, unlike the other commands.
            if (str.ToLower().Contains("success") || str.ToLower().Contains("pushed"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 重启设备
        /// </summary>
        public static bool ReBootDevice()
        {
            string command = " -s " + strDevices + " reboot";
            string str = SendAdbCmd(command);
            // adb reboot prints nothing on success, so its exit code tells.
            if (ExitCode == 0)
            {
                return true;
            }
            else
            {
                LogHelper.Info("重启设备失败，命令：" + command);
                LogHelper.Info(str);
                return false;
            }
        }
    }
}
