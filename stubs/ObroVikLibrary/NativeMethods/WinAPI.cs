// Stand-in for the maker's library window functions (ObroVik.NativeMethods.WinAPI and
// ObroVik.AddIns.Common.Windows.WinAPI). Mono has no user32, so each function does the managed
// equivalent on the process's own WinForms windows; messages, focus and enabling go through the
// WinForms driver (Mono's XplatUI), as the modal dialogs do.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ObroVik.NativeMethods
{
    public class WinAPI
    {
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>Window messages.</summary>
        public enum Messages
        {
        }

        private static readonly Dictionary<string, uint> registeredMessages = new Dictionary<string, uint>();

        /// <summary>The handle of the active form of this process, or zero when none is active.</summary>
        public static IntPtr GetActiveWindow()
        {
            Form form = Form.ActiveForm;
            return form != null ? form.Handle : IntPtr.Zero;
        }

        /// <summary>The active window of the desktop as far as this process knows it: its active
        /// form. With no window manager (Xvfb) no form is ever active and X gives the keyboard to
        /// the window under the mouse pointer: then the latest shown form of this process under
        /// the pointer. Zero when there is none.</summary>
        public static IntPtr GetForegroundWindow()
        {
            IntPtr active = GetActiveWindow();
            if (active != IntPtr.Zero)
                return active;
            Point pointer = Control.MousePosition;
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form form = Application.OpenForms[i];
                if (form.Visible && form.Bounds.Contains(pointer))
                    return form.Handle;
            }
            return IntPtr.Zero;
        }

        /// <summary>WinForms windows have no class names: Excel's main window is "XLMAIN", any
        /// other window of this process is known by its control's Name (its type name when the
        /// Name is empty); a handle that is no window of this process gives "".</summary>
        public static string GetClassName(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
                return string.Empty;
            ObroVik.AddIns.Common.XL.adxExcelApplication excel = ObroVik.AddIns.Common.XL.adxExcelUtils.Application;
            if (excel != null && excel.MainWindowHandle == hWnd)
                return "XLMAIN";
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return string.Empty;
            return string.IsNullOrEmpty(control.Name) ? control.GetType().Name : control.Name;
        }

        /// <summary>The next child window of parent, after childAfter, whose class name (see
        /// GetClassName) is className; zero when there is none.</summary>
        public static IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, IntPtr windowName)
        {
            Control container = Control.FromHandle(parent);
            if (container == null)
                return IntPtr.Zero;
            bool after = childAfter == IntPtr.Zero;
            foreach (Control child in container.Controls)
            {
                if (!after)
                {
                    after = child.IsHandleCreated && child.Handle == childAfter;
                    continue;
                }
                if (string.Equals(GetClassName(child.Handle), className, StringComparison.OrdinalIgnoreCase))
                    return child.Handle;
            }
            return IntPtr.Zero;
        }

        /// <summary>The window that has the keyboard focus; zero when none has.</summary>
        public static IntPtr GetFocus()
        {
            object focus = CallDriver("GetFocus", null);
            return focus != null ? (IntPtr)focus : IntPtr.Zero;
        }

        /// <summary>Gives the window the keyboard focus and returns the window that had it.</summary>
        public static IntPtr SetFocus(IntPtr hWnd)
        {
            IntPtr previous = GetFocus();
            Control control = Control.FromHandle(hWnd);
            if (control != null)
                control.Focus();
            return previous;
        }

        /// <summary>Enables or disables the window for input, as a modal dialog does with its
        /// owner; returns whether the window was disabled before.</summary>
        public static bool EnableWindow(IntPtr hWnd, bool enable)
        {
            object enabled = CallDriver("IsEnabled", new object[] { hWnd });
            CallDriver("EnableWindow", new object[] { hWnd, enable });
            return enabled != null && !(bool)enabled;
        }

        /// <summary>The screen DPI.</summary>
        public static int GetSystemDpi
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    return (int)Math.Round(g.DpiX);
            }
        }

        /// <summary>Gives the same message number for the same name, from 0xC000 up.</summary>
        public static uint RegisterWindowMessage(string name)
        {
            lock (registeredMessages)
            {
                uint id;
                if (!registeredMessages.TryGetValue(name, out id))
                {
                    id = 0xC000u + (uint)registeredMessages.Count;
                    registeredMessages.Add(name, id);
                }
                return id;
            }
        }

        /// <summary>Queues the message for the window; it reaches the window's WndProc on the
        /// window's thread. Returns false when there is no message queue to post to.</summary>
        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            MethodInfo post = QueueMethod("PostMessage");
            if (post == null || hWnd == IntPtr.Zero)
                return false;
            return (bool)post.Invoke(null, new object[] { hWnd, MessageNumber(post, msg), wParam, lParam });
        }

        /// <summary>Hands the message to the window's WndProc and returns its result.</summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            MethodInfo send = QueueMethod("SendMessage");
            if (send == null || hWnd == IntPtr.Zero)
                return IntPtr.Zero;
            return (IntPtr)send.Invoke(null, new object[] { hWnd, MessageNumber(send, msg), wParam, lParam });
        }

        /// <summary>The window's bounds on the screen; false when the handle is not a window of
        /// this process.</summary>
        public static bool GetWindowRect(IntPtr hWnd, out RECT rect)
        {
            rect = new RECT();
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            Rectangle bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            rect.Left = bounds.Left;
            rect.Top = bounds.Top;
            rect.Right = bounds.Right;
            rect.Bottom = bounds.Bottom;
            return true;
        }

        /// <summary>Activates the form that holds the window.</summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            Form form = control != null ? control.FindForm() : null;
            if (form == null)
                return false;
            form.Activate();
            return true;
        }

        /// <summary>Puts the open dialogs on top. WinForms windows have no class names, so every
        /// modal form counts as a dialog of the given class.</summary>
        public static void ChildWindowTopMost(string className)
        {
            List<Form> dialogs = new List<Form>();
            foreach (Form form in Application.OpenForms)
                if (form.Modal && !form.TopMost)
                    dialogs.Add(form);
            foreach (Form dialog in dialogs)
            {
                Form f = dialog;
                f.BeginInvoke((MethodInvoker)delegate { f.TopMost = true; });
            }
        }

        // The WinForms window functions for any window handle (Mono's XplatUI driver); null where
        // the runtime has none.
        private static MethodInfo QueueMethod(string name)
        {
            return DriverMethod(name, 4);
        }

        private static MethodInfo DriverMethod(string name, int parameterCount)
        {
            Type xplat = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
            if (xplat == null)
                return null;
            foreach (MethodInfo method in xplat.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (method.Name == name && method.GetParameters().Length == parameterCount)
                    return method;
            return null;
        }

        private static object CallDriver(string name, object[] args)
        {
            MethodInfo method = DriverMethod(name, args != null ? args.Length : 0);
            return method != null ? method.Invoke(null, args) : null;
        }

        private static object MessageNumber(MethodInfo method, int msg)
        {
            return Enum.ToObject(method.GetParameters()[1].ParameterType, msg);
        }
    }
}

namespace ObroVik.AddIns.Common.Windows
{
    /// <summary>The same functions under the library's other namespace.</summary>
    public class WinAPI : ObroVik.NativeMethods.WinAPI
    {
    }
}
