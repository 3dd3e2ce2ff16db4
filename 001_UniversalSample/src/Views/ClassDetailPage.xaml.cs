/*
 * Course detail page that keeps a DataContext already set and otherwise takes the locator's shared
 * ClassDetailPageVM.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace UniversalSample.Views
{
    public sealed partial class ClassDetailPage : Page
    {
        public ClassDetailPage()
        {
            this.InitializeComponent();
            this.DataContext = this.DataContext ?? ((App)Application.Current).Locator.ClassDetailPageVM;
        }
    }
}
