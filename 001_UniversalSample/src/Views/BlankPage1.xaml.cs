using Windows.UI.Xaml.Controls;

namespace UniversalSample.Views
{
    /// <summary>
    /// A blank page with no view model.
    /// </summary>
    public sealed partial class BlankPage1 : Page
    {
        public BlankPage1()
        {
            this.InitializeComponent();
        }
    }
}
