// Stand-in for DevExpress.LookAndFeel (UserLookAndFeel, DefaultLookAndFeel), DevExpress.Skins.SkinManager
// and the skin marker classes of DevExpress.UserSkins: skin name and style are kept, handed back and
// reported through StyleChanged, but there are no skins, so nothing is drawn differently.
using System;
using System.ComponentModel;
using System.Reflection;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, Skin }

    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();
        private string skinName = "Default";
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;

        public UserLookAndFeel()
        {
            UseDefaultLookAndFeel = true;
        }

        /// <summary>The application-wide look and feel.</summary>
        public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }

        public event EventHandler StyleChanged;

        public string SkinName
        {
            get { return skinName; }
            set
            {
                if (skinName == value)
                    return;
                skinName = value;
                OnStyleChanged();
            }
        }

        public LookAndFeelStyle Style
        {
            get { return style; }
            set
            {
                if (style == value)
                    return;
                style = value;
                OnStyleChanged();
            }
        }

        public bool UseDefaultLookAndFeel { get; set; }

        private void OnStyleChanged()
        {
            if (StyleChanged != null)
                StyleChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>Component whose LookAndFeel is the application-wide UserLookAndFeel.Default.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}

namespace DevExpress.Skins
{
    /// <summary>Takes skin assemblies; there are no skins, so registering does nothing.</summary>
    public class SkinManager
    {
        private static readonly SkinManager defaultManager = new SkinManager();

        public static SkinManager Default { get { return defaultManager; } }

        public void RegisterAssembly(Assembly assembly)
        {
        }
    }
}

namespace DevExpress.UserSkins
{
    // Marker of the skin assembly the add-ins register (typeof(X).Assembly); it carries no skins.
    public class IxnenexSP
    {
    }
}
