/*
 * Fills an About dialog from the executing assembly's metadata: the constructor reads each
 * attribute-backed property once and copies its value into a label or the description box.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Fenvato.QueueManager.Gui
{
    /// <summary>
    /// Shows the program's title, version, company, copyright and description.
    /// </summary>
    partial class AboutBox1 : Form
    {
        #region Constructors

        public AboutBox1()
        {
            // The designer controls exist only after InitializeComponent, so the label assignments
            // below must come after it.
            InitializeComponent();
            Text = "About " + AssemblyTitle;
            labelProductName.Text = AssemblyProduct;
            labelVersion.Text = "Version " + AssemblyVersion;
            labelCopyright.Text = AssemblyCopyright;
            labelCompanyName.Text = AssemblyCompany;
            textBoxDescription.Text = AssemblyDescription;
        }

        #endregion Constructors

        #region Assembly Attribute Accessors

        public string AssemblyTitle
        {
            // GetCustomAttribute returns null when the assembly carries no AssemblyTitleAttribute,
            // and reading Title then throws; the other attribute properties below follow the same
            // pattern.
            get { return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title; }
        }

        public string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public string AssemblyDescription
        {
            get { return ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyDescriptionAttribute))).Description; }
        }

        public string AssemblyProduct
        {
            get { return ((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute))).Product; }
        }

        public string AssemblyCopyright
        {
            get { return ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute))).Copyright; }
        }

        public string AssemblyCompany
        {
            get { return ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute))).Company; }
        }

        #endregion

        private void okButton_Click(object sender, EventArgs e)
        {
            // Closing the form ends the dialog and returns control to whoever opened it.
            Close();
        }
    }
}
