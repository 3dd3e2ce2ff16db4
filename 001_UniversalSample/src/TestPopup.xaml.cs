/*
 * A user control meant to sit inside a Popup. Each instance created outside the designer registers
 * itself with the memory viewer. The second constructor also stores the Popup that hosts the
 * control.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using UniversalSample;
using UniversalSample.ViewModels;

namespace UniversalSample
{
    public sealed partial class TestPopup : UserControl
    {
        public Popup ParentPopup;
        public TestPopup()
        {
            this.InitializeComponent();
            // Registration runs only at run time, not when the designer creates the control.
            if (!DesignMode.DesignModeEnabled)
            {
                ViewModelLocator.MemoryViewer.AddObject(this);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so initialization and registration finish
        /// before ParentPopup is set.
        /// </summary>
        public TestPopup(Popup parent) : this()
        {
            this.ParentPopup = parent;
        }
    }
}
