/*
 * Shared helpers for the Excel add-in's WinForms and DevExpress UI: DPI scaling and DPI-specific
 * images, GDI text measurement, tooltips, control tree walking, add-in and user-data folders,
 * typed registry reads and line wrapping. AsyncDispatcher runs a callback on the thread that owns
 * its hidden window after a delay: a background thread sleeps, then posts a registered message
 * whose WParam carries the callback's id. Options is a process-wide singleton that fills in
 * defaults, overrides them from a per-user registry key when it is built, and writes them back in
 * its finalizer. Extensions reach non-public members through reflection and send or post WinAPI
 * messages, while StringWrapper and PreSettings hold small pieces of state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ObroVik.AddIns.Common.Windows;
using Microsoft.Win32;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLMergeTables
{
    internal class Utils
    {
        /// <summary>
        /// GDI call that measures a string in the font selected into the device context, returning
        /// its width and height in logical units.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "GetTextExtentPoint32")]
        static extern bool GetTextExtentPoint32(IntPtr hdc, string lpString, int cbString, out Size lpSize);

        /// <summary>
        /// Zero means not read yet. The first access to DPI caches the system value here for the
        /// rest of the process.
        /// </summary>
        private static int dpi;
        internal static int DPI 
        { 
            get 
            {
                if (dpi == 0)
                    dpi = WinAPI.GetSystemDpi;
                return dpi; 
            } 
        }

        /// <summary>
        /// Scales a 96-DPI pixel size to the current DPI and rounds the result. For example, 16 at
        /// 144 DPI gives 16 * 1.5 = 24, and 10 at 120 DPI gives 12.5, which Math.Round turns into
        /// 12. At exactly 96 the input is returned unchanged.
        /// </summary>
        internal static int GetDPISize(int source)
        {
            if (Utils.DPI == 96)
                return source;
            return (int)Math.Round((float)source * ((float)Utils.DPI / 96f));
        }

        /// <summary>
        /// Measures with the font currently selected into the Graphics object's HDC, not with a
        /// WinForms Font. The HDC must be released before the Graphics object is used again, which
        /// is why ReleaseHdc follows the call directly. The same size is returned and also written
        /// to textSize.
        /// </summary>
        internal static Size TextExtent(string text, Graphics graphics, out Size textSize)
        {
            Size result = Size.Empty;
            IntPtr hdc = graphics.GetHdc();
            GetTextExtentPoint32(hdc, text, text.Length, out result);
            graphics.ReleaseHdc(hdc);
            textSize = result;
            return result;
        }

        /// <summary>
        /// Calls callback for each direct child. It moves into a child's own children only when
        /// callback returned true for that child, so returning false prunes that branch. A null
        /// callback visits only the first level.
        /// </summary>
        internal static void EnumControls(Control container, Func<Control, bool> callback)
        {
            bool done = false;
            foreach (Control control in container.Controls)
            {
                done = false;
                if (callback != null)
                    done = callback(control);

                if (done)
                    if (control.HasChildren)
                       EnumControls(control, callback);

            }
        }

        internal static void SetImageToolTip(BaseControl control, Image image)
        {
            // A non-null image replaces the control's SuperTip with a new one holding a single
            // image item and no spacing between items.
            if (image != null)
            {
                ToolTipItem item = new ToolTipItem();
                item.Appearance.Image = image;
                item.Appearance.Options.UseImage = true;
                item.Image = image;

                SuperToolTip tips = new SuperToolTip();
                tips.DistanceBetweenItems = 0;
                tips.Items.Add(item);

                control.SuperTip = tips;
            }
            else
                if (control.SuperTip != null)
                {
                    if (control.SuperTip.Items != null)
                    {
                    	foreach (ToolTipItem item in control.SuperTip.Items)
                        {
                            item.Dispose();
                        }
                    	control.SuperTip.Items.Clear();
                    }
                    control.SuperTip.Dispose();
                    control.SuperTip = null;
                }
        }

        internal static void ShowToolTip(BaseControl control, Point pt)
        {
            if (control != null)
            {
                ToolTipController controller = ToolTipController.DefaultController;
                // Nothing is shown unless the control already has a SuperTip, for example one set
                // by SetImageToolTip. The hint appears at pt using the shared default controller.
                if (controller != null && control.SuperTip != null)
                {
                    ToolTipControllerShowEventArgs args = new ToolTipControllerShowEventArgs();
                    args.SuperTip = control.SuperTip;
                    args.ToolTipType = ToolTipType.SuperTip;
                    controller.ShowHint(args, pt);
                }
            }
        }

        internal static string GetAddinLocation()
        {
            // CodeBase is a file URI, and LocalPath turns it into a file system path. The returned
            // folder always ends with a directory separator so that file names can be appended
            // directly.
            Uri uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(uri.LocalPath) + Path.DirectorySeparatorChar;
        }

        internal static string GetUserDataLocation()
        {
            // A per-user folder named after the company string, placed under roaming application
            // data and created on first use. The result ends with a separator.
            string result = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                Path.DirectorySeparatorChar + Localization.strings.ProductCompanyName;
            if (!Directory.Exists(result))
                Directory.CreateDirectory(result);
            return result + Path.DirectorySeparatorChar;
        }

        internal static void ReleaseMemory()
        {
            // Pending finalizers run first, so objects they release can be reclaimed by the forced
            // collection that follows. The generation passed is capped at GC.MaxGeneration.
            GC.WaitForPendingFinalizers();
            int maxGeneration = 3;
            if (GC.MaxGeneration < maxGeneration)
                maxGeneration = GC.MaxGeneration;
            GC.Collect(maxGeneration, GCCollectionMode.Forced);
        }

        internal static Image GetImageByDPI(AddinImagesKind kind)
        {
            return GetImageByDPI(kind, DPI);
        }

        /// <summary>
        /// The DPI thresholds choose an image set: above 140 uses the 144 variants, above 110 up to
        /// 140 uses the 120 variants, and anything else uses the base images. For example, 120 DPI
        /// gets btn_help_120. A kind not listed in the switch gives null.
        /// </summary>
        internal static Image GetImageByDPI(AddinImagesKind kind, int dpi)
        {
            Image image = null;
            if (dpi > 140)
                switch (kind)
                {
                    case AddinImagesKind.Help:
                        return AddinImages.btn_help_144;
                    case AddinImagesKind.Info:
                        return AddinImages.btn_info_144;
                    case AddinImagesKind.Mail:
                        return AddinImages.btn_mail_144;
                    case AddinImagesKind.Key:
                        return AddinImages.btn_key_144;
                    case AddinImagesKind.HelpBigOrange:
                        return AddinImages.help_big_orange_144;
                    case AddinImagesKind.HelpSmallOrange:
                        return AddinImages.help_small_orange_144;
                    case AddinImagesKind.TipSmallGray:
                        return AddinImages.tip_small_gray_144;
                    case AddinImagesKind.TipSmallOrange:
                        return AddinImages.tip_small_orange_144;
                    case AddinImagesKind.Equal:
                        return AddinImages.equal_144;
                    case AddinImagesKind.Update:
                        return AddinImages.left_arrow_144;
                    case AddinImagesKind.Grip:
                        return AddinImages.grip_144;
                    case AddinImagesKind.Informer:
                        return AddinImages.informer_144;
                }
            else if (dpi > 110)
                switch (kind)
                {
                    case AddinImagesKind.Help:
                        return AddinImages.btn_help_120;
                    case AddinImagesKind.Info:
                        return AddinImages.btn_info_120;
                    case AddinImagesKind.Mail:
                        return AddinImages.btn_mail_120;
                    case AddinImagesKind.Key:
                        return AddinImages.btn_key_120;
                    case AddinImagesKind.HelpBigOrange:
                        return AddinImages.help_big_orange_120;
                    case AddinImagesKind.HelpSmallOrange:
                        return AddinImages.help_small_orange_120;
                    case AddinImagesKind.TipSmallGray:
                        return AddinImages.tip_small_gray_120;
                    case AddinImagesKind.TipSmallOrange:
                        return AddinImages.tip_small_orange_120;
                    case AddinImagesKind.Equal:
                        return AddinImages.equal_120;
                    case AddinImagesKind.Update:
                        return AddinImages.left_arrow_120;
                    case AddinImagesKind.Grip:
                        return AddinImages.grip_120;
                    case AddinImagesKind.Informer:
                        return AddinImages.informer_120;
                }
            else
                switch (kind)
                {
                    case AddinImagesKind.Help:
                        return AddinImages.btn_help;
                    case AddinImagesKind.Info:
                        return AddinImages.btn_info;
                    case AddinImagesKind.Mail:
                        return AddinImages.btn_mail;
                    case AddinImagesKind.Key:
                        return AddinImages.btn_key;
                    case AddinImagesKind.HelpBigOrange:
                        return AddinImages.help_big_orange;
                    case AddinImagesKind.HelpSmallOrange:
                        return AddinImages.help_small_orange;
                    case AddinImagesKind.TipSmallGray:
                        return AddinImages.tip_small_gray;
                    case AddinImagesKind.TipSmallOrange:
                        return AddinImages.tip_small_orange;
                    case AddinImagesKind.Equal:
                        return AddinImages.equal;
                    case AddinImagesKind.Update:
                        return AddinImages.left_arrow;
                    case AddinImagesKind.Grip:
                        return AddinImages.grip;
                    case AddinImagesKind.Informer:
                        return AddinImages.informer;
                }
            return image;
        }

        /// <summary>
        /// Compares case-insensitively after ToLower, which uses the current culture. A null
        /// argument is replaced by a different placeholder on each side, so two nulls compare
        /// unequal.
        /// </summary>
        internal static bool CompareInsensitive(string text1, string text2)
        {
            string s1 = (text1 != null) ? text1.ToLower() : "1";
            string s2 = (text2 != null) ? text2.ToLower() : "2";
            bool result = (s1 == s2);
            return result;
        }

        /// <summary>
        /// Only a DWORD value counts: any value above zero is true. A missing value or a value of
        /// another registry type gives defValue.
        /// </summary>
        internal static bool RegGetValue(Microsoft.Win32.RegistryKey key, string valueName, bool defValue)
        {
            bool value = defValue;
            object obj = key.GetValue(valueName);
            if (obj is int)
                value = ((int)obj > 0);
            return value;
        }

        internal static int RegGetValue(Microsoft.Win32.RegistryKey key, string valueName, int defValue)
        {
            int value = defValue;
            object obj = key.GetValue(valueName);
            if (obj is int)
                value = (int)obj;
            return value;
        }

        /// <summary>
        /// A missing value, or one that converts to an empty string, gives defValue. Any other type
        /// is turned into text with Convert.ToString.
        /// </summary>
        internal static string RegGetValue(Microsoft.Win32.RegistryKey key, string valueName, string defValue)
        {
            object obj = key.GetValue(valueName);
            if (obj == null)
                return defValue;

            string result = Convert.ToString(obj);
            if (result.Length == 0)
                result = defValue;
            return result;
        }

        /// <summary>
        /// Wraps a line by cutting at the first space at or after position maxLen, so each piece is
        /// at least maxLen characters unless it is the last. For example, "aaa bbb ccc" with maxLen
        /// 5 cuts at index 7, giving "aaa bbb", then the remainder "ccc". Pieces are joined with
        /// Environment.NewLine.
        /// </summary>
        internal static string LineToText(string line, int maxLen)
        {
            string result = string.Empty;
            string cutter = line;
            string str = string.Empty;
            
            if (cutter.Length > maxLen)
            {
                while (maxLen < cutter.Length)
                {
                    int i = cutter.IndexOf(" ", maxLen);

                    // No space after maxLen (IndexOf returns -1), or one at position 0, stops the
                    // loop. The remaining text is then added unbroken as the last piece.
                    if (i <= 0)
                        break;

                    str = cutter.Substring(0, i);
                    cutter = cutter.Remove(0, i).Trim();

                    if (string.IsNullOrEmpty(result))
                        result = str;
                    else
                        result = string.Format("{0}{1}{2}", result, Environment.NewLine, str);
                }

                if (cutter.Length > 0)
                    if (string.IsNullOrEmpty(result))
                        result = cutter;
                    else
                        result = string.Format("{0}{1}{2}", result, Environment.NewLine, cutter);

            }
            else
                result = line;

            return result;
        }
    }

    /// <summary>
    /// One pending delayed callback: its delegate, its argument and the id that travels in the
    /// posted message's WParam.
    /// </summary>
    internal class AsyncProc
    {
        internal string Name { get; private set; }
        internal AsyncHandler Action { get; private set; }
        internal object Param { get; private set; }
        internal int ID { get; private set; }

        internal AsyncProc(string name, AsyncHandler action, object param, int id)
        {
            Name = name;
            ID = id;
            Action = action;
            Param = param;
        }  
    }

    /// <summary>
    /// A hidden native window whose message loop runs posted callbacks on the thread that created
    /// it.
    /// </summary>
    internal class AsyncDispatcher : System.Windows.Forms.NativeWindow
    {
        private List<AsyncProc> asyncCallBacks;
        private uint messageID;
        private IntPtr thisHandle = IntPtr.Zero;
        private int procID = 1;

        internal AsyncDispatcher()
        {
            System.Windows.Forms.CreateParams cp = new System.Windows.Forms.CreateParams();
            // Mono's window driver cannot create a window whose caption is null.
            cp.Caption = string.Empty;
            // The handle has to exist before the worker threads in PostCallback post to it, which
            // is why it is created and stored in the constructor.
            CreateHandle(cp);

            thisHandle = this.Handle;
            asyncCallBacks = new List<AsyncProc>();
            // Registering the message by name gives a process-wide message id. WndProc tells
            // callback messages apart from all others by this id.
            messageID = WinAPI.RegisterWindowMessage("WM_MTWASYNCCOMMAND");
        }

        internal void Dispose()
        {
            try
            {
                DestroyHandle();
            }
            catch (InvalidCastException)
            {
                // Mono's window driver cannot destroy a window that belongs to no Control: the
                // handle is let go instead.
                ReleaseHandle();
            }
        }

        /// <summary>
        /// Runs a callback at most once: the entry is removed after its action returns. An id with
        /// no entry is ignored.
        /// </summary>
        private void ExecuteCallback(int id)
        {
            AsyncProc proc = asyncCallBacks.FirstOrDefault(ap => ap.ID == id);
            if (proc != null)
            {
                proc.Action(proc.Param);
                asyncCallBacks.Remove(proc);
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // The base handler runs first for every message. The registered message is then
            // handled here as well.
            base.WndProc(ref m);
            if (m.Msg == messageID)
            {
                ExecuteCallback(m.WParam.ToInt32());
            }
        }

        /// <summary>
        /// The callback is stored under the current procID, and a new thread sleeps for delay
        /// milliseconds before posting that id to the window. Passing procID through Start captures
        /// the value before the increment below. The id goes back to 1 when it reaches
        /// int.MaxValue.
        /// </summary>
        internal void PostCallback(string name, AsyncHandler callback, object param, int delay)
        {
            AsyncProc proc = new AsyncProc(name, callback, param, procID);
            asyncCallBacks.Add(proc);

            new Thread((p) =>
            {
                Thread.Sleep(delay);
                int id = (int)p;
                WinAPI.PostMessage(thisHandle, (int)messageID, (IntPtr)id, IntPtr.Zero);
            }).Start(procID);
            procID++;
            if (procID >= int.MaxValue)
                procID = 1;
        }
    }

    internal static class Extensions
    {
        /// <summary>
        /// Looks up a non-public instance field by name on the object's runtime type. If no such
        /// field exists, GetField returns null and the call throws NullReferenceException.
        /// </summary>
        public static void SetField(this object obj, string fieldName, object value)
        {
            obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value);
        }

        public static object GetField(this object obj, string fieldName)
        {
            return obj.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        public static object GetProperty(this object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj, null);
        }

        public static void SetProperty(this object obj, string propertyName, object value)
        {
            obj.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obj, value, null);
        }

        /// <summary>
        /// Calls a non-public instance method through InvokeMember, and args must match one of its
        /// overloads. The method's return value is passed back as an object.
        /// </summary>
        public static object InvokeMethod(this object obj, string methodName, params object[] args)
        {
            return  obj.GetType().InvokeMember(methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, obj, args);
        }

        /// <summary>
        /// Sends synchronously and returns the result cast to int, while Post queues the message
        /// and returns at once.
        /// </summary>
        public static int Send(this WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            return (int)WinAPI.SendMessage(hwnd, (int)msg, wParam, lParam);
        }

        public static void Post(this WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            WinAPI.PostMessage(hwnd, (int)msg, wParam, lParam);
        }
    }

    /// <summary>
    /// Delays building a string: the delegate runs again on each ToString call, so the text
    /// reflects values at the time it is shown.
    /// </summary>
    internal class StringWrapper
    {
        private Func<string> result;
        internal StringWrapper(Func<string> getValue)
        {
            result = getValue;
        }

        public override string ToString()
        {
            if (result != null)
                return result();
            else
                return null;
        }
    }

    internal class Options
    {
        /// <summary>
        /// Created during type initialisation, which also runs Load through the private
        /// constructor.
        /// </summary>
        private static Options instance = new Options();
        internal bool CreateBackup { get; set; }
        internal bool MasterTableHasHeader { get; set; }
        internal bool LookupTableHasHeader { get; set; }
        internal bool AddNewRowsToTheEnd { get; set; }
        internal bool AddDuplicateRows { get; set; }
        internal bool AddDuplicateRowsToTheEnd { get; set; }
        internal bool AddStatusColumn { get; set; }
        internal bool UpdateOnlyEmptyCells { get; set; }
        internal bool UpdateIfLookupContainsData { get; set; }
        internal bool SetColorOfUpdatedCells { get; set; }
        internal bool AllUpdatingColumnsWarning { get; set; }
        internal bool CaseSensitiveMatch { get; set; }
        internal bool FirstStart { get; set; }
        internal bool BackupWarning { get; set; }
        internal bool CheckForUpdatesAtStartup { get; set; }
        internal bool UpdateWhenOkClicked { get; set; }
        internal bool CheckOnlyRelease { get; set; }
        internal string CultureName { get; set; }

        internal Color UpdatedValuesColor { get; set; }

        internal static Options Instance
        {
            get { return instance; }
        }

        private Options()
        {
            Load();
        }

        /// <summary>
        /// The settings are written back to the registry when the garbage collector finalises the
        /// singleton.
        /// </summary>
        ~Options()
        {
            Save();
        }

        /// <summary>
        /// Each property first gets its default. When the registry key exists, every listed value
        /// overrides its default, and a value that is missing or has the wrong type keeps the
        /// default through RegGetValue.
        /// </summary>
        public void Load()
        {
            CreateBackup = true;
            MasterTableHasHeader = true;
            LookupTableHasHeader = true;
            AddNewRowsToTheEnd = true;
            AddDuplicateRows = false;
            AddDuplicateRowsToTheEnd = false;
            AddStatusColumn = true;
            UpdateOnlyEmptyCells = false;
            UpdateIfLookupContainsData = false;
            SetColorOfUpdatedCells = true;
            AllUpdatingColumnsWarning = true;
            CaseSensitiveMatch = false;
            BackupWarning = true;
            FirstStart = true;
            CheckForUpdatesAtStartup = true;
            UpdateWhenOkClicked = false;
            UpdatedValuesColor = Color.SkyBlue;
            CultureName = "en-US";

            Microsoft.Win32.RegistryKey key = null;
            try
            {
                Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.CurrentUser;
                key = rkey.OpenSubKey(Localization.strings.OptionsKey, false);
                if (key != null)
                {
                    CreateBackup = Utils.RegGetValue(key, "CreateBackup", CreateBackup);
                    AddNewRowsToTheEnd = Utils.RegGetValue(key, "AddNewRowsToTheEnd", AddNewRowsToTheEnd);
                    AddDuplicateRows = Utils.RegGetValue(key, "AddDuplicateRows", AddDuplicateRows);
                    AddDuplicateRowsToTheEnd = Utils.RegGetValue(key, "AddDuplicateRowsToTheEnd", AddDuplicateRowsToTheEnd);
                    AddStatusColumn = Utils.RegGetValue(key, "AddStatusColumn", AddStatusColumn);
                    UpdateOnlyEmptyCells = Utils.RegGetValue(key, "UpdateOnlyEmptyCells", UpdateOnlyEmptyCells);
                    UpdateIfLookupContainsData = Utils.RegGetValue(key, "UpdateIfLookupContainsData", UpdateIfLookupContainsData);
                    SetColorOfUpdatedCells = Utils.RegGetValue(key, "SetColorOfUpdatedCells", SetColorOfUpdatedCells);
                    AllUpdatingColumnsWarning = Utils.RegGetValue(key, "AllUpdatingColumnsWarning", AllUpdatingColumnsWarning);
                    CaseSensitiveMatch = Utils.RegGetValue(key, "CaseSensitiveMatch", CaseSensitiveMatch);
                    BackupWarning = Utils.RegGetValue(key, "BackupWarning", BackupWarning);
                    FirstStart = Utils.RegGetValue(key, "FirstStart", FirstStart);
                    // The color is stored as a 32-bit ARGB integer, so ToArgb and FromArgb convert
                    // it in both directions.
                    UpdatedValuesColor = Color.FromArgb(Utils.RegGetValue(key, "UpdatedValuesColor", UpdatedValuesColor.ToArgb()));
                    CheckForUpdatesAtStartup = Utils.RegGetValue(key, "CheckForUpdatesAtStartup", CheckForUpdatesAtStartup);
                    UpdateWhenOkClicked = Utils.RegGetValue(key, "UpdateWhenOkClicked", UpdateWhenOkClicked);
                    CheckOnlyRelease = Utils.RegGetValue(key, "CheckOnlyRelease", CheckOnlyRelease);
                    CultureName = Utils.RegGetValue(key, "CultureName", CultureName);
                }
            }
            finally
            {
                if (key != null)
                    key.Close();
            }

        }

        public void Save()
        {
            RegistryKey key = null;
            try
            {
                RegistryKey rkey = Microsoft.Win32.Registry.CurrentUser;
                // CreateSubKey opens the key, or creates it when it is missing. Booleans are
                // written as DWORD values, which the bool overload of RegGetValue reads back as
                // true when the value is above zero.
                key = rkey.CreateSubKey(Localization.strings.OptionsKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (key != null)
                {
                    key.SetValue("CreateBackup", CreateBackup, RegistryValueKind.DWord);
                    key.SetValue("AddNewRowsToTheEnd", AddNewRowsToTheEnd, RegistryValueKind.DWord);
                    key.SetValue("AddDuplicateRows", AddDuplicateRows, RegistryValueKind.DWord);
                    key.SetValue("AddDuplicateRowsToTheEnd", AddDuplicateRowsToTheEnd, RegistryValueKind.DWord);
                    key.SetValue("AddStatusColumn", AddStatusColumn, RegistryValueKind.DWord);
                    key.SetValue("UpdateOnlyEmptyCells", UpdateOnlyEmptyCells, RegistryValueKind.DWord);
                    key.SetValue("UpdateIfLookupContainsData", UpdateIfLookupContainsData, RegistryValueKind.DWord);
                    key.SetValue("SetColorOfUpdatedCells", SetColorOfUpdatedCells, RegistryValueKind.DWord);
                    key.SetValue("AllUpdatingColumnsWarning", AllUpdatingColumnsWarning, RegistryValueKind.DWord);
                    key.SetValue("CaseSensitiveMatch", CaseSensitiveMatch, RegistryValueKind.DWord);
                    key.SetValue("BackupWarning", BackupWarning, RegistryValueKind.DWord);
                    key.SetValue("FirstStart", FirstStart, RegistryValueKind.DWord);
                    key.SetValue("UpdatedValuesColor", UpdatedValuesColor.ToArgb(), RegistryValueKind.DWord);
                    key.SetValue("CheckForUpdatesAtStartup", CheckForUpdatesAtStartup, RegistryValueKind.DWord);
                    key.SetValue("UpdateWhenOkClicked", UpdateWhenOkClicked, RegistryValueKind.DWord);
                    key.SetValue("CheckOnlyRelease", CheckOnlyRelease, RegistryValueKind.DWord);
                    key.SetValue("CultureName", CultureName, RegistryValueKind.String);
                }
            }
            finally
            {
                if (key != null)
                    key.Close();
            }
      
        }
    }

    internal class PreSettings
    {
        private string fileName = null;

        /// <summary>
        /// Built lazily as the add-in folder plus Consts.SettingsFileName, and cached once it has
        /// been computed.
        /// </summary>
        internal string FileName
        {
            get
            {
                if (string.IsNullOrEmpty(fileName))
                    fileName = Utils.GetAddinLocation() + Consts.SettingsFileName;
                return fileName;
            }
        }

        internal PreSettings()
        {
            MatchColumns = new List<MasterLookup>();
            UpdateColumns = new List<MasterLookup>();
            AddColumns = new List<string>();
        }

        internal string LookupBook { get; set; }
        internal string LookupSheet { get; set; }
        internal List<MasterLookup> MatchColumns { get; private set; }
        internal List<MasterLookup> UpdateColumns { get; private set; }
        internal List<string> AddColumns { get; private set; }

        internal class MasterLookup 
        {
            internal string Master { get; set; }
            internal string Lookup { get; set; }
        }

        /// <summary>
        /// Reads every line and discards it. No property is set from the file.
        /// </summary>
        internal void Load()
        {
            if (File.Exists(FileName))
            {
                using (StreamReader sr = new StreamReader(FileName))
                {
                    while (sr.ReadLine() != null)
                    {
                    }
                    sr.Close();
                }
            }
        }

        internal void Save()
        {
            // Opening with append set to false truncates an existing file, and no content is
            // written, so the file ends up empty.
            using (StreamWriter sw = new StreamWriter(FileName, false))
            {
                sw.Flush();
                sw.Close();
            };
        }
    }
}
