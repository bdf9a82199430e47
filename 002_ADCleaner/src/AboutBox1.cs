/*
 * Fills the about box's fixed dialog at construction, with the title as both window caption and
 * heading, the version from Settings and the other texts from resources.
 */
using System.Windows.Forms;
using ADCleaner.Properties;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// The about box: the program's title, description, copyright and version.
    /// </summary>
    public partial class AboutBox1 : Form
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AboutBox1()
        {
            Tracer.LogEntrace();
            // Must run first, because it creates the labels written below; before it they are
            // still null.
            InitializeComponent();
            this.Text = Resources.ADCleanerTitle;
            this.lbTitle.Text = Resources.ADCleanerTitle;
            this.lbVersion.Text = Settings.GetProductVersion();
            this.lbCopyright.Text = Resources.CopyRight;
            this.tbDescription.Text = Resources.ADCleanerDescriptoin;
            Tracer.LogExit();
        }
    }
}
