/*
 * Backs a settings page. At construction it loads stored preferences from an XML file into a
 * PageSZModel and exposes commands that the view binds to. Each command writes its change back to
 * that file under a fixed key. Turning start-up on or off adds or removes a shortcut in the user's
 * Startup folder; the shortcut points at the running executable and is found and created through a
 * COM shell object. Switching language relabels both the main window and this page, and sends a
 * language byte to the device when one is connected. Manual update checks run on a background
 * task, then show a result dialog in the current language.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Panuon.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SoldeRo.AutoUpdater;

namespace SoldeRo.ViewModel
{
    public class PageSZViewModel : ViewModelBase
    {
        /// <summary>
        /// 开机启动 - 快捷方式名
        /// </summary>
        private const string QuickName = "KL-Center";
        /// <summary>
        /// Path of the XML file that every setter below writes to with XmlHelper.WriteInfo.
        /// </summary>
        string strUrl = AppDomain.CurrentDomain.BaseDirectory + "\\Xml\\SysInfo.xml";
        /// <summary>
        /// 应用程序绝对路径
        /// </summary>
        private readonly string strExe = AppDomain.CurrentDomain.BaseDirectory + AppDomain.CurrentDomain.FriendlyName;
        public Model.PageSZModel pageSZModel { get; set; }
        public ICommand IsOpenCommand { get; set; }
        public ICommand IsMinOrCloseCommand { get; set; }
        public ICommand LanguageSelectCommand { get; set; }
        public ICommand TemperatureUnitSelectCommand { get; set; }
        public ICommand UpdateWaySelectCommand { get; set; }
        public ICommand CheckUpdateClickCommand { get; set; }
        public ICommand MainLoadCommand { get; set; }
        /// <summary>
        /// The non-generic RelayCommand resolves to the class in this namespace, ahead of the
        /// imported one. LoadConfig runs last, so the model exists before it is filled. MainLoad is
        /// not called here; it runs through MainLoadCommand or LanguageSelect.
        /// </summary>
        public PageSZViewModel()
        {
            pageSZModel = new Model.PageSZModel();
            IsOpenCommand = new RelayCommand(IsOpenStart);
            IsMinOrCloseCommand = new RelayCommand(IsMinOrClose);
            LanguageSelectCommand = new RelayCommand<PUComboBox>(LanguageSelect);
            TemperatureUnitSelectCommand = new RelayCommand<PUComboBox>(TemperatureUnitSelect);
            UpdateWaySelectCommand = new RelayCommand<PUComboBox>(UpdateWaySelect);
            CheckUpdateClickCommand = new RelayCommand<PUButton>(CheckUpdateClick);
            MainLoadCommand = new RelayCommand(MainLoad);
            LoadConfig();//加载配置文件xml
        }
        /// <summary>
        /// 开机启动
        /// </summary>
        public void IsOpenStart()
        {
            try
            {
                string value = "0";
                // The flag comes from the model rather than from a command parameter, so whatever
                // value the view has bound into pageSZModel decides.
                if (pageSZModel.IsOpenStart == true)
                {
                    value = "1";
                    // If SetAutoRun throws, the WriteInfo call below is skipped, so the stored
                    // "IsOpenStart" value keeps its previous state.
                    SetAutoRun(strExe, true);
                }
                else
                {
                    value = "0";
                    SetAutoRun(strExe, false);
                }
                XmlHelper.WriteInfo(strUrl, "IsOpenStart", value);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-97:" + ex.Message);
            }
        }
        /// <summary>
        /// 关闭 - 设置程序关闭后是最小化到底部还是退出[最小化：1;直接关闭：0]
        /// </summary>
        public void IsMinOrClose()
        {
            try
            {
                string value = "0";
                // Stored as "1" for minimize and "0" for close; LoadConfig maps "1" back to true
                // and every other value to false.
                if (pageSZModel.IsMinOrClose == true)
                {
                    value = "1";//最小化
                }
                else
                {
                    value = "0";//直接关闭
                }
                XmlHelper.WriteInfo(strUrl, "IsMinOrClose", value);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-118:" + ex.Message);
            }
        }
        /// <summary>
        /// 语言切换
        /// </summary>
        public void LanguageSelect(PUComboBox PUCom)
        {
            try
            {
                //1.写入本地存储
                string val = PUCom.SelectedValue.ToString();
                // The displayed text is stored as it is, so either language's label can end up in
                // the file. LoadConfig and MainLoad both accept the Chinese label and its English
                // spelling.
                XmlHelper.WriteInfo(strUrl, "Language", val);
                //2.调用切换语言界面方法
                if (val == "简体中文" || val == "Simplifiled Chinese")
                {
                    ((MainViewModel)Application.Current.MainWindow.DataContext).ZhongWen();
                    if (App.IsConnection)//已经连接
                    {
                        // The last argument tells the two languages apart: 0x00 in this branch,
                        // 0x01 in the English one. The bytes go to the device only while
                        // App.IsConnection is true.
                        byte[] mcux_Le_Language = ADBFileHelper.SetOpenOrClose(0x00, 0x30, 0x00);
                        ADBFileHelper.sendOperationData(mcux_Le_Language);
                    }
                }
                else
                {
                    ((MainViewModel)Application.Current.MainWindow.DataContext).YingWen();
                    if (App.IsConnection)//已经连接
                    {
                        byte[] mcux_Le_Language = ADBFileHelper.SetOpenOrClose(0x00, 0x30, 0x01);
                        ADBFileHelper.sendOperationData(mcux_Le_Language);
                    }
                }
                // Re-reads the language just written to the XML, which updates App.Language and
                // this page's labels to match the main window.
                MainLoad();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-155:" + ex.Message);
            }
        }
        /// <summary>
        /// 温度单位切换
        /// </summary>
        public void TemperatureUnitSelect(PUComboBox PUCom)
        {
            try
            {
                //1.写入本地存储
                string val = PUCom.SelectedValue.ToString();
                // The selected label is stored in either language, e.g. "Centigrade/℃".
                XmlHelper.WriteInfo(strUrl, "TemperatureUnit", val);
                //2.调用全局静态：摄氏度/℃，华氏度/℉
                if (val == "摄氏度/℃" || val == "Centigrade/℃")
                {
                    // App.Temperature is always set to one of the two Chinese labels, whichever
                    // spelling was chosen. For example, "Centigrade/℃" becomes "摄氏度/℃", so other
                    // code only has to compare against one form.
                    App.Temperature = "摄氏度/℃";
                }
                else
                {
                    App.Temperature = "华氏度/℉";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-178:" + ex.Message);
            }
        }
        /// <summary>
        /// 更新方式切换
        /// </summary>
        public void UpdateWaySelect(PUComboBox PUCom)
        {
            try
            {
                //1.写入本地存储
                string val = PUCom.SelectedValue.ToString();
                // Only stored; nothing else reacts to the update mode here.
                XmlHelper.WriteInfo(strUrl, "SoftwareUpdate", val);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-193:" + ex.Message);
            }
        }
        /// <summary>
        /// 点击手动检查更新
        /// </summary>
        public async void CheckUpdateClick(PUButton bt)
        {
            try
            {
                // Chooses the dialog language from App.Language, which MainLoad sets. The two
                // branches differ only in their text.
                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    string strResult = "";
                    Panuon.UI.Silver.IPendingHandler handler = Panuon.UI.Silver.PendingBox.Show("请稍后，正在检查更新......", "检查更新");
                    // The task is created cold and started on the thread pool. Awaiting it from
                    // the UI thread brings control back to that thread, so handler.Close and the
                    // message boxes run there. Exceptions from CheckUpdate come out at the await
                    // and reach the catch below.
                    Task ts = new Task(() =>
                    {
                        strResult = Updater.CheckUpdate(); //检查更新
                    });
                    ts.Start();
                    await ts;
                    handler.Close();
                    // CheckUpdate's result is read as: "" means failure, "0" means already
                    // current, and anything else is a version string shown to the user. For
                    // example, "2.1" gives "发现新版本2.1,是否现在更新？".
                    if (strResult != "" && strResult != "0")  //有新版本
                    {
                        if (AduSkin.Controls.Metro.AduMessageBox.ShowYesNo("发现新版本" + strResult + ",是否现在更新？", "检查更新", "是", "否") == MessageBoxResult.Yes)
                        {
                            // Download and installation start only when the user answers Yes.
                            Updater.CheckUpdateStatus(); //执行下载更新
                        }
                    }
                    else if (strResult == "0")
                    {
                        AduSkin.Controls.Metro.AduMessageBox.Show("已经是最新版本，无需更新！", "检查更新", MessageBoxButton.OK);
                    }
                    else
                    {
                        AduSkin.Controls.Metro.AduMessageBox.Show("获取更新配置文件失败，请稍后再试！", "检查更新", MessageBoxButton.OK);
                    }
                }
                else
                {
                    string strResult = "";
                    Panuon.UI.Silver.IPendingHandler handler = Panuon.UI.Silver.PendingBox.Show("Please wait，Checking the update......", "Check Update");
                    Task ts = new Task(() =>
                    {
                        strResult = Updater.CheckUpdate(); //检查更新
                    });
                    ts.Start();
                    await ts;
                    handler.Close();
                    if (strResult != "" && strResult != "0")  //有新版本
                    {
                        if (AduSkin.Controls.Metro.AduMessageBox.ShowYesNo("Found the new version" + strResult + ",Want to update now ?", "Check Update", "Yes", "No") == MessageBoxResult.Yes)
                        {
                            Updater.CheckUpdateStatus(); //执行下载更新
                        }
                    }
                    else if (strResult == "0")
                    {
                        AduSkin.Controls.Metro.AduMessageBox.Show("Is the latest version, no need to update!", "Check Update", MessageBoxButton.OK);
                    }
                    else
                    {
                        AduSkin.Controls.Metro.AduMessageBox.Show("Failed to update the configuration file, please try again later!", "Check Update", MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-254:" + ex.Message);
            }
        }
        /// <summary>
        /// 开机启动
        /// </summary>
        /// <param name="fileName">路径</param>
        /// <param name="isAutoRun">true 开机启动，false取消开机启动</param>
        public static void SetAutoRun(string fileName, bool isAutoRun)
        {
            // Hands off to SetMeAutoStart. A failure is logged, then rethrown with the original
            // exception's full text as its message, so IsOpenStart's catch skips the XML write.
            try
            {
                try
                {
                    if (isAutoRun)//添加指定应用程序开机启动
                    {
                        // 创建快捷方式
                        SetMeAutoStart(true);
                    }
                    else//取消开机启动
                    {
                        // 取消应用程序安装文件夹下快捷方式
                        SetMeAutoStart(false);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("Error:PageSZViewModel-284:" + ex.Message);
                    throw new Exception(ex.ToString());
                }
            }
            finally { }
        }
        /// <summary>
        /// 系统开机启动文件夹路径
        /// </summary>
        private static string systemStartPath
        {
            // The current user's Startup folder; .lnk files here are the ones SetMeAutoStart looks
            // at and changes.
            get => Environment.GetFolderPath(Environment.SpecialFolder.Startup);
        }
        /// <summary>
        /// 返回应用程序绝对路径
        /// </summary>
        private static string appAllPath { get => Process.GetCurrentProcess().MainModule.FileName; }
        /// <summary>
        /// 用户桌面地址
        /// </summary>
        private string desktopPath { get => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory); }
        /// <summary>
        /// 添加开机启动
        /// </summary>
        /// <param name="onOff">true 添加开机启动，false 取消开机启动</param>
        public static void SetMeAutoStart(bool onOff = true)
        {
            // Only shortcuts whose target equals appAllPath are looked at, and others in the
            // folder are never touched. When turning on with two or more matches, every match
            // after the first is deleted, leaving exactly one; with three matches, indices 1 and 2
            // go. With none, one is created, and a failed creation throws. With exactly one,
            // nothing changes. When turning off, every match is deleted.
            if (onOff)
            {
                List<string> quickPath = GetQuickFromFolder(systemStartPath, appAllPath);
                if (quickPath.Count >= 2)
                {
                    for (int i = 1; i < quickPath.Count; i++)
                    {
                        //删除
                        DeleteFile(quickPath[i]);
                    }
                }
                else if (quickPath.Count < 1)
                {
                    //创建
                    if (!CreateShortcut(systemStartPath, QuickName, appAllPath, QuickName))
                    {
                        throw new Exception("创建开机启动快捷方式失败");
                    }
                }
            }
            else
            {
                List<string> quickPath = GetQuickFromFolder(systemStartPath, appAllPath);
                if (quickPath.Count > 0)
                {
                    for (int i = 0; i < quickPath.Count; i++)
                    {
                        DeleteFile(quickPath[i]);
                    }
                }
            }
        }
        /// <summary>
        /// 创建快捷方式
        /// </summary>
        /// <param name="directory">创建路径</param>
        /// <param name="shortcutName">名称</param>
        /// <param name="targetPath">快捷方式的应用程序的路径，输可执行的入文件路径</param>
        /// <param name="description">快捷方式的描述</param>
        /// <param name="iconLocation">快捷方式的图标路径</param>
        static bool CreateShortcut(string directory, string shortcutName, string targetPath, string description = null, string iconLocation = null)
        {
            try
            {
                // The directory is created if missing, so the Save below has a folder to write
                // into.
                if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
                string shortcutPath = Path.Combine(directory, string.Format("{0}.lnk", shortcutName));
                // The shell COM object is created from its CLSID and used late-bound through
                // dynamic. CreateShortcut returns a shortcut object for the given .lnk path, and
                // the object is cast to IWshShortcut.
                dynamic shell = Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));//得到shell,准备下面创建快捷方式
                var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);

                shortcut.TargetPath = targetPath;
                shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
                shortcut.WindowStyle = 1;
                shortcut.Description = description;
                // Without an icon path, the target executable serves as the icon source.
                shortcut.IconLocation = string.IsNullOrWhiteSpace(iconLocation) ? targetPath : iconLocation;
                shortcut.Save();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-CreateShortcut:" + ex.Message);
            }
            // Reached only through the catch, so every failure is logged and reported as false,
            // never thrown.
            return false;
        }
        /// <summary>
        /// 获取快捷方式地址 当前有用
        /// </summary>
        /// <returns>快捷方式地址</returns>
        static List<string> GetQuickFromFolder(string directory, string targetPath)
        {
            List<string> quickPath = new List<string>();
            quickPath.Clear();
            string targetPathTemp = null;
            // Searches only the top level of the directory. A directory that does not exist makes
            // GetFiles throw, and that exception is not caught here.
            string[] filesPath = Directory.GetFiles(directory, "*.lnk");
            if (filesPath == null || filesPath.Length < 1)
            {
                return quickPath;
            }
            for (int i = 0; i < filesPath.Length; i++)
            {
                targetPathTemp = GetAppPathFromQuick(filesPath[i]);
                // Exact, case-sensitive string comparison, so a shortcut whose target differs only
                // in letter case is not counted as a match.
                if (targetPathTemp == targetPath)
                {
                    quickPath.Add(filesPath[i]);
                }
            }
            return quickPath;
        }
        /// <summary>
        /// 获取快捷方式的目标路径 当前有用
        /// </summary>
        /// <returns>快捷方式的目标路径 ,一般为可执行文件路径</returns>
        static string GetAppPathFromQuick(string shortcutPath)
        {
            // A missing file gives "", which never equals a real target path, so
            // GetQuickFromFolder skips it.
            if (File.Exists(shortcutPath))
            {
                // Opening an existing .lnk path reads the saved shortcut, so TargetPath returns
                // the path stored in it.
                dynamic shell = Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));//得到shell,准备下面获取快捷方式的应用程序绝对路径
                var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
                return shortcut.TargetPath;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 删除文件夹或文件
        /// </summary>
        /// <param name="path">文件或文件夹的路径</param>
        static void DeleteFile(string path)
        {
            FileAttributes attr = File.GetAttributes(path);
            // Treated as a directory only when Directory is the sole attribute set; otherwise the
            // path is deleted as a file.
            if (attr == FileAttributes.Directory)
            {
                Directory.Delete(path, true);
            }
            else
            {
                File.Delete(path);
            }
        }
        /// <summary>
        ///创建桌面快捷方式
        /// </summary>
        /// <param name="desktopPath">桌面路径</param>
        /// <param name="quickName">快捷方式名称</param>
        /// <param name="appPath">应用程序绝对路径</param>
        public void CreateDesktopQuick(string desktopPath = "", string quickName = "", string appPath = "")
        {
            // Creates a desktop shortcut only if none in desktopPath already points at appPath;
            // CreateShortcut's result is not checked. The empty defaults cannot be used as they
            // are, because GetFiles throws on an empty path, so callers must pass real values.
            List<string> quickPath = GetQuickFromFolder(desktopPath, appPath);
            if (quickPath.Count < 1)
            {
                CreateShortcut(desktopPath, quickName, appPath, "软件描述");
            }
        }
        /// <summary>
        /// 加载配置信息
        /// </summary>
        private void LoadConfig()
        {
            try
            {
                // All values are read first and then applied in order. An exception at any step
                // stops the rest, and fields not yet set keep their model defaults.
                string IsMinOrClose = XmlHelper.IsMinOrClose();
                string IsOpenStart = XmlHelper.IsOpenStart();
                string TemperatureUnit = XmlHelper.TemperatureUnit();
                string Language = XmlHelper.Language();
                string SoftwareUpdate = XmlHelper.SoftwareUpdate();
                // ProductVersion of the entry assembly's file. If the version resource is missing
                // this can be null, and the exception ends LoadConfig early.
                string SoftwareVersion = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion.ToString();
                string WebSiteUrl = XmlHelper.WebSiteUrl();
                string QualityAssurance = XmlHelper.QualityAssurance();
                string Telphone = XmlHelper.Telphone();
                string QrCode = XmlHelper.QrCode();
                // Only "1" after trimming counts as on; an empty or any other value gives false.
                if (IsMinOrClose.Trim() == "1")
                {
                    pageSZModel.IsMinOrClose = true;
                }
                else
                {
                    pageSZModel.IsMinOrClose = false;
                }
                if (IsOpenStart.Trim() == "1")
                {
                    pageSZModel.IsOpenStart = true;
                }
                else
                {
                    pageSZModel.IsOpenStart = false;
                }
                // An empty stored value leaves the model's unit and index untouched. Index 0 is
                // the Celsius label in either language, and any other non-empty text selects index
                // 1.
                if (TemperatureUnit.Trim() != "")
                {
                    pageSZModel.TemperatureUnit = TemperatureUnit;
                    if (TemperatureUnit.Trim() == "摄氏度/℃" || TemperatureUnit.Trim() == "Centigrade/℃")
                    {
                        pageSZModel.TemperatureUnitIndex = 0;
                    }
                    else
                    {
                        pageSZModel.TemperatureUnitIndex = 1;
                    }

                }
                if (Language.Trim() != "")
                {
                    pageSZModel.Language = Language;
                    // ToString on the enum member gives its name, e.g. "简体中文", which is compared
                    // alongside the English spelling. Anything else maps to index 1.
                    if (Language.Trim() == Model.PageSZModel.LanguageValue.简体中文.ToString() || Language.Trim() == "Simplifiled Chinese")
                    {
                        pageSZModel.LanguageIndex = 0;
                    }
                    else
                    {
                        pageSZModel.LanguageIndex = 1;
                    }
                }
                if (SoftwareUpdate.Trim() != "")
                {
                    pageSZModel.SoftwareUpdate = SoftwareUpdate;
                    // Same pattern as language: the manual-update label in either language gives
                    // index 0, and any other non-empty value gives 1.
                    if (SoftwareUpdate.Trim() == Model.PageSZModel.SoftwareUpdateValue.手动更新.ToString() || SoftwareUpdate.Trim() == "Manual Update")
                    {
                        pageSZModel.UpdateIndex = 0;
                    }
                    else
                    {
                        pageSZModel.UpdateIndex = 1;
                    }
                }
                if (SoftwareVersion.Trim() != "")
                {
                    pageSZModel.SoftwareVersion = SoftwareVersion;
                }
                if (WebSiteUrl.Trim() != "")
                {
                    // new Uri throws for a relative or malformed value. That skips the remaining
                    // fields, QualityAssurance, Telphone and QrCode.
                    pageSZModel.WebSiteUri = new Uri(WebSiteUrl);
                    pageSZModel.WebSiteUrl = WebSiteUrl;
                }
                if (QualityAssurance.Trim() != "")
                {
                    pageSZModel.QualityAssurance = QualityAssurance;
                }
                if (Telphone.Trim() != "")
                {
                    pageSZModel.Telphone = Telphone;
                }
                if (QrCode.Trim() != "")
                {
                    pageSZModel.QrCode = new BitmapImage(new Uri("Pack://application:,,," + QrCode, UriKind.RelativeOrAbsolute));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-396:" + ex.Message);
            }
        }
        /// <summary>
        /// 控制界面显示效果加载方法
        /// </summary>
        public void MainLoad()
        {
            try
            {
                // Sets the global App.Language from the XML, which CheckUpdateClick relies on.
                // Only the two Chinese spellings select Chinese; any other value, including empty,
                // selects English.
                App.Language = XmlHelper.Language();
                if (App.Language.Trim() == "简体中文" || App.Language.Trim() == "Simplifiled Chinese")
                {
                    ZhongWen();
                }
                else
                {
                    YingWen();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-418:" + ex.Message);
            }
        }
        /// <summary>
        /// 中文
        /// </summary>
        public void ZhongWen()
        {
            // ZhongWen and YingWen set the same label properties. A label added to one needs its
            // counterpart in the other, or it keeps stale text after a switch.
            pageSZModel.Lb1 = "关闭时最小化到系统托盘";
            pageSZModel.Lb2 = "开机启动";
            pageSZModel.Lb3 = "温度显示方式";
            pageSZModel.Lb4 = "语言版本";
            pageSZModel.Lb5 = "软件版本信息：";
            pageSZModel.Lb6 = "官网地址：";
            pageSZModel.Lb7 = "产品质保：";
            pageSZModel.Lb8 = "5年质保";
            pageSZModel.Lb9 = "个人送保全国售后服务电话：";
            pageSZModel.Lb10 = "鑫谷微信公众号";
            pageSZModel.Lb11 = "摄氏度/℃";
            pageSZModel.Lb12 = "华氏度/℉";
            // Left untranslated in both languages, so each option in the language selector shows
            // its own name.
            pageSZModel.Lb13 = "简体中文";
            pageSZModel.Lb14 = "English";
            pageSZModel.Lb15 = "更新方式";
            pageSZModel.Lb16 = "手动更新";
            pageSZModel.Lb17 = "自动更新";
            pageSZModel.Lb18 = "检查更新";
            pageSZModel.Open = "开";
            pageSZModel.Off = "关";
        }
        /// <summary>
        /// 英文
        /// </summary>
        public void YingWen()
        {
            pageSZModel.Lb1 = "Minimize To System Tray When Closed";
            pageSZModel.Lb2 = "Start Up";
            pageSZModel.Lb3 = "Temperature Display Mode";
            pageSZModel.Lb4 = "Language Version：";
            pageSZModel.Lb5 = "Software Version：";
            pageSZModel.Lb6 = "Official Website：";
            pageSZModel.Lb7 = "Warranly：";
            pageSZModel.Lb8 = "Warranly 5 years";
            pageSZModel.Lb9 = "After-sales service(China)：";
            pageSZModel.Lb10 = "Ralmerel Wechat official account";
            pageSZModel.Lb11 = "Centigrade/℃";
            pageSZModel.Lb12 = "Fahrenheit/℉";
            pageSZModel.Lb13 = "简体中文";
            pageSZModel.Lb14 = "English";
            pageSZModel.Lb15 = "Update Way:";
            pageSZModel.Lb16 = "Manual Update";
            pageSZModel.Lb17 = "Automatic Update";
            pageSZModel.Lb18 = "Check Update";
            pageSZModel.Open = "On";
            pageSZModel.Off = "OFF";
        }
    }
}
