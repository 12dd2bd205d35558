// Stand-in for the maker's library licence state (ObroVik.AddIns.Common.AdxThreadInfo and
// AdxThreadInfoProperties). The stand-in always refuses: the copy is not registered, not
// activated and has no trial days left; any activation code is refused. Nothing passes it.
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
        public Type ThreadClass { get; private set; }
        public ResourceManager Resources { get; private set; }
        public Image ProductImage { get; private set; }
        public Assembly ProductAssembly { get; private set; }

        public void Init(Type threadClass, ResourceManager resources, Image productImage, Assembly productAssembly)
        {
            ThreadClass = threadClass;
            Resources = resources;
            ProductImage = productImage;
            ProductAssembly = productAssembly;
        }

        /// <summary>The product's "ProductName" string, or the assembly name.</summary>
        public string ProductName
        {
            get
            {
                string name = Resources != null ? Resources.GetString("ProductName") : null;
                return string.IsNullOrEmpty(name) ? ProductAssembly.GetName().Name : name;
            }
        }

        public Version ProductVersion
        {
            get { return ProductAssembly.GetName().Version; }
        }
    }

    public class AdxThreadInfo : IDisposable
    {
        private const string SupportAddress = "support@vendor.example";

        public AdxThreadInfo(AdxThreadInfoProperties properties)
        {
            Properties = properties;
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

        /// <summary>Checks an activation code: every code is refused.</summary>
        public bool Activate(string code)
        {
            return false;
        }

        /// <summary>Shows the about box with the licence state and the activation box.</summary>
        public DialogResult ShowAboutForm(bool firstStart)
        {
            LicenseForm form = new LicenseForm(this, false);
            return AdxHelper.FormsManager.ShowDialog(form, null);
        }

        /// <summary>Shows the product's refusal: the trial has expired, buy or activate.</summary>
        public DialogResult ShowTrialForm()
        {
            LicenseForm form = new LicenseForm(this, true);
            return AdxHelper.FormsManager.ShowDialog(form, null);
        }

        /// <summary>A mailto link to the support address with the product and version.</summary>
        public string GenerateSupportMail(string body)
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
}
