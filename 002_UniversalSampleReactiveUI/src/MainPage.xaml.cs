/*
 * Code-behind for the main page that sets its DataContext to the MainPageVM registered in the
 * Splat locator, so the XAML bindings read that shared instance.
 */
using UniversalSample.ReactiveUI.ViewModels;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Splat;
using System.Diagnostics.CodeAnalysis;

namespace UniversalSample.ReactiveUI
{
    ///
    /// 자체적으로 또는 프레임 내에서 사용할 수 있는 빈 페이지입니다.
    ///
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed partial class MainPage : Page
    {
        public MainPageVM ViewModel
        {
            // Returns null if DataContext holds anything other than a MainPageVM.
            get { return DataContext as MainPageVM; }
            private set { DataContext = value; }
        }

        public MainPage()
        {
            this.InitializeComponent();
            // 생성자 에서 페이지에 바인딩 하는 가장쉬운 방법
            this.ViewModel = Locator.Current.GetService<MainPageVM>();

            // Resolving TestVM runs the lazy factory registered in App on the first call, and the
            // returned instance is not kept.
            Locator.Current.GetService<TestVM>();
        }
    }
}
