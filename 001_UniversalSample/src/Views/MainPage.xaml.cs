/*
 * Main page that keeps a DataContext already set and otherwise takes the locator's shared
 * MainPageVM.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace UniversalSample.Views
{
    public sealed partial class MainPage : Page
    {
        public MainPage()
        {
            this.InitializeComponent();
            this.DataContext = this.DataContext ?? ((App)Application.Current).Locator.MainPageVM;
        }
    }
}
