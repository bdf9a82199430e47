using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// The licence registration window (Help > Register): it hosts the licence screen,
    /// <see cref="LicenseGridViewControl"/>, which lists the installed licences, applies a licence
    /// file and sets the licensed scope.
    /// </summary>
    public partial class LicenseRegister : Form
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LicenseRegister()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            Tracer.LogExit();
        }
    }
}
