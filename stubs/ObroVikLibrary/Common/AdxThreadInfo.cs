// Stand-in for the maker's library licence state (ObroVik.AddIns.AdxThreadInfo and
// ObroVik.AddIns.Common.AdxThreadInfoProperties). The stand-in always refuses: the copy is not
// registered, not activated and has no trial days left; any activation code is refused. Nothing
// passes it.
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
    /// <summary>What identifies the product to the licence code.</summary>
    public class AdxThreadInfoProperties
    {
        private ResourceManager resources;
        private Assembly productAssembly;

        /// <summary>The product's loader class, string resources, picture and assembly.</summary>
        public void Init(Type threadClass, ResourceManager resources, Image productImage, Assembly productAssembly)
        {
            this.resources = resources;
            this.productAssembly = productAssembly;
        }

        /// <summary>The product's "ProductName" string, or the assembly name.</summary>
        public string ProductName
        {
            get
            {
                string name = resources != null ? resources.GetString("ProductName") : DefaultName;
                return string.IsNullOrEmpty(name) ? productAssembly.GetName().Name : name;
            }
        }

        /// <summary>The name used when there are no product resources.</summary>
        internal string DefaultName { get; set; }

        public Version ProductVersion
        {
            get { return productAssembly.GetName().Version; }
        }
    }
}

namespace ObroVik.AddIns
{
    using ObroVik.AddIns.Common;

    public class AdxThreadInfo : IDisposable
    {
        private const string SupportAddress = "support@vendor.example";

        public AdxThreadInfo(AdxThreadInfoProperties properties)
        {
            Properties = properties;
        }

        /// <summary>The licence state of the add-in module that Excel loaded.</summary>
        public AdxThreadInfo()
        {
            ObroVik.MSO.ADXAddinModule module = ObroVik.MSO.ADXAddinModule.CurrentInstance;
            Properties = new AdxThreadInfoProperties();
            Properties.Init(module.GetType(), null, null, module.GetType().Assembly);
            Properties.DefaultName = module.AddinName;
        }

        public AdxThreadInfoProperties Properties { get; private set; }

        /// <summary>Never registered.</summary>
        public bool RegisteredVersion
        {
            get { return false; }
        }

        /// <summary>Never activated.</summary>
        public bool ActivatedVersion
        {
            get { return false; }
        }

        /// <summary>No trial days left.</summary>
        public int TrialDays
        {
            get { return 0; }
        }

        /// <summary>The licence record: there is none.</summary>
        public string InfRec
        {
            get { return string.Empty; }
        }

        /// <summary>The licence data: there is none.</summary>
        public string DataPtr
        {
            get { return string.Empty; }
        }

        /// <summary>The licence code's own entry points (activation dialog).</summary>
        public AdxAppObject AppObject
        {
            get { return new AdxAppObject(this); }
        }

        /// <summary>Checks an activation code: every code is refused.</summary>
        public bool Activate(string code)
        {
            return false;
        }

        /// <summary>Shows the about box with the licence state and the activation box.</summary>
        public DialogResult ShowAboutForm(bool firstStart)
        {
            return ShowAboutForm(firstStart, null);
        }

        /// <summary>The about box, owned by the given window.</summary>
        public DialogResult ShowAboutForm(bool firstStart, Control owner)
        {
            LicenseForm form = new LicenseForm(this, false);
            return AdxHelper.FormsManager.ShowDialog(form, owner);
        }

        /// <summary>Shows the product's refusal: the trial has expired, buy or activate.</summary>
        public DialogResult ShowTrialForm()
        {
            LicenseForm form = new LicenseForm(this, true);
            return AdxHelper.FormsManager.ShowDialog(form, null);
        }

        /// <summary>A mailto link to the support address with the product and version.</summary>
        public string GenerateSupportMail(string body = null)
        {
            string subject = Properties.ProductName + " " + Properties.ProductVersion;
            string link = "mailto:" + SupportAddress + "?subject=" + Uri.EscapeDataString(subject);
            if (!string.IsNullOrEmpty(body))
                link += "&body=" + Uri.EscapeDataString(body);
            return link;
        }

        public void Dispose()
        {
        }
    }

    public class AdxAppObject
    {
        private readonly AdxThreadInfo info;

        internal AdxAppObject(AdxThreadInfo info)
        {
            this.info = info;
        }

        /// <summary>Shows the activation dialog for the product; any code typed in is refused.</summary>
        public void Method2(string productName, string helpFile, string hostName)
        {
            info.ShowAboutForm(false);
        }
    }
}
