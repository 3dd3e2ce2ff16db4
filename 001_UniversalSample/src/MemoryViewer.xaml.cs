/*
 * Code-behind for a user control that loads its XAML and, outside the designer, falls back to the
 * locator's MemoryViewer view model when no DataContext is set.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

using UniversalSample.ViewModels;

namespace UniversalSample.Controls
{
    public sealed partial class MemoryViewer : UserControl
    {
        public MemoryViewer()
        {
            this.InitializeComponent();
            if (!DesignMode.DesignModeEnabled)
            {
                // The ?? keeps any DataContext already present at this point.
                this.DataContext = this.DataContext ?? ViewModelLocator.MemoryViewer;
            }
        }
    }
}
