/*
 * Shows an about window whose text comes from the running assembly's attributes, with an XML
 * resource keyed "aboutProvider" as the fallback. Each public property reads one attribute by
 * reflection in CalculatePropertyValue. If the attribute is missing or its value is an empty
 * string, the property queries the XML document by XPath through GetLogicalResourceString. That
 * document is looked up on first use and cached in a field, and the hyperlink handler opens the
 * clicked link's absolute URI with the shell.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;
using System.Xml;

namespace MD5CHECKSUM2
{
    public partial class WPFAboutBox1 : Window
    {
        #region constant properties

        /// <summary>
        /// Each name must match a public instance property on the attribute type it is paired with,
        /// or reflection finds nothing and the XML fallback is used.
        /// </summary>
        private const string propertyNameTitle = "Title";
        private const string propertyNameDescription = "Description";
        private const string propertyNameProduct = "Product";
        private const string propertyNameCopyright = "Copyright";
        private const string propertyNameCompany = "Company";

        #endregion

        #region xpath queries

        private const string xPathRoot = "ApplicationInfo/";
        private const string xPathTitle = "ApplicationInfo/Title";
        private const string xPathVersion = "ApplicationInfo/Version";
        private const string xPathDescription = "ApplicationInfo/Description";
        private const string xPathProduct = "ApplicationInfo/Product";
        private const string xPathCopyright = "ApplicationInfo/Copyright";
        private const string xPathCompany = "ApplicationInfo/Company";
        private const string xPathLink = "ApplicationInfo/Link";
        private const string xPathLinkUri = "ApplicationInfo/Link/@Uri";

        #endregion

        /// <summary>
        /// Filled lazily by ResourceXmlDocument; if the resource is not found it stays null, so the
        /// lookup is retried on every access.
        /// </summary>
        private XmlDocument xmlDoc = null;

        protected WPFAboutBox1()
        {
            this.InitializeComponent();
        }

        public WPFAboutBox1(Window parent)
            : this()
        {
            Owner = parent;
        }

        #region hyperlink

        void hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Empty URIs are ignored, and the handler leaves them unhandled; AbsoluteUri would
            // throw for a relative Uri.
            if (e.Uri != null && !string.IsNullOrEmpty(e.Uri.OriginalString))
            {
                var uri = e.Uri.AbsoluteUri;
                Process.Start(new ProcessStartInfo(uri));
                // Marking the event handled only after the process starts tells WPF the navigation
                // has been dealt with.
                e.Handled = true;
            }
        }
        #endregion

        #region about data

        public string ProductTitle
        {
            get
            {
                var result = CalculatePropertyValue<AssemblyTitleAttribute>(propertyNameTitle, xPathTitle);

                if (string.IsNullOrEmpty(result))
                {
                    result = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
                }

                return result;
            }
        }

        public string Version
        {
            get
            {
                var result = string.Empty;
                var version = Assembly.GetExecutingAssembly().GetName().Version;

                // The XML Version entry is read only when the assembly name carries no version.
                if (version != null)
                {
                    result = version.ToString();
                }
                else
                {
                    result = GetLogicalResourceString(xPathVersion);
                }

                return result;
            }
        }

        public string Description
        {
            get { return CalculatePropertyValue<AssemblyDescriptionAttribute>(propertyNameDescription, xPathDescription); }
        }

        public string Product
        {
            get { return CalculatePropertyValue<AssemblyProductAttribute>(propertyNameProduct, xPathProduct); }
        }

        public string Copyright
        {
            get { return CalculatePropertyValue<AssemblyCopyrightAttribute>(propertyNameCopyright, xPathCopyright); }
        }

        public string Company
        {
            get { return CalculatePropertyValue<AssemblyCompanyAttribute>(propertyNameCompany, xPathCompany); }
        }

        public string LinkText
        {
            get { return GetLogicalResourceString(xPathLink); }
        }

        public string LinkUri
        {
            get { return GetLogicalResourceString(xPathLinkUri); }
        }

        private string CalculatePropertyValue<T>(string propertyName, string xpathQuery)
        {
            var result = string.Empty;

            // Only the first matching attribute is used; its named property is then read by
            // reflection rather than through the typed attribute.
            var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);

            if (attributes.Length > 0)
            {
                var appinfo = (T)attributes[0];
                var pi = appinfo.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);

                if (pi != null)
                {
                    result = pi.GetValue(attributes[0], null) as string;
                }
            }

            // This is an exact comparison with the empty string, so a null property value is
            // returned as null and does not fall back to the XML.
            if (result == string.Empty)
            {
                result = GetLogicalResourceString(xpathQuery);
            }

            return result;
        }

        protected virtual XmlDocument ResourceXmlDocument
        {
            get
            {
                if (xmlDoc == null)
                {
                    // TryFindResource returns null for a missing key instead of throwing, which
                    // leaves the cache empty.
                    var provider = TryFindResource("aboutProvider") as System.Windows.Data.XmlDataProvider;

                    if (provider != null)
                    {
                        xmlDoc = provider.Document;
                    }
                }

                return xmlDoc;
            }
        }

        protected virtual string GetLogicalResourceString(string xpathQuery)
        {
            var result = string.Empty;
            var xmlDoc = ResourceXmlDocument;

            if (xmlDoc != null)
            {
                var node = xmlDoc.SelectSingleNode(xpathQuery);

                if (node != null)
                {
                    // For an attribute node the value is returned directly; for an element,
                    // InnerText joins the text of all its descendants.
                    if (node is XmlAttribute)
                    {
                        result = node.Value;
                    }
                    else
                    {
                        result = node.InnerText;
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
