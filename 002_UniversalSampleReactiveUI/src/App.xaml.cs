using System;
using UniversalSample.ReactiveUI.ViewModels;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Splat;

namespace UniversalSample.ReactiveUI
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            
            AppBootstrapper();

            this.Suspending += OnSuspending;
        }

        private void AppBootstrapper()
        {
            Locator.CurrentMutable.RegisterConstant(new MainPageVM(), typeof(MainPageVM));
            Locator.CurrentMutable.RegisterLazySingleton(GetTestVM, typeof(TestVM));
        }

        private TestVM GetTestVM()
        {
            return new TestVM("Test Parameter");
        }

        /// 응용 프로그램이 일반 실행 시작 시에 표시됩니다.
        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
#if DEBUG
            if (System.Diagnostics.Debugger.IsAttached)
            {
                this.DebugSettings.EnableFrameRateCounter = true;
            }
#endif
            Frame rootFrame = Window.Current.Content as Frame;

            // 창에 이미 콘텐츠가 있는 경우 창이 활성화되어 있는지 확인합니다.
            if (rootFrame == null)
            {
                // 탐색 컨텍스트로 사용할 프레임 만들기
                rootFrame = new Frame();
                rootFrame.CacheSize = 1;

                // 프레임을 현재 창에 배치
                Window.Current.Content = rootFrame;
            }

            if (rootFrame.Content == null)
            {
                // 탐색 스택이 복원되지 않는 경우 첫 번째 페이지로 돌아가
                // 필요한 정보를 탐색 매개 변수로 전달하여
                // 새 페이지를 구성합니다.
                if (!rootFrame.Navigate(typeof(MainPage), e.Arguments))
                {
                    throw new Exception("Failed to create initial page");
                }
            }

            // 현재 창이 활성화되어 있는지 확인합니다.
            Window.Current.Activate();
        }

        /// 응용 프로그램 실행이 일시 중단될 때 호출됩니다. 비슷하게
        /// 응용 프로그램 종료 또는 응용 프로그램을 변경 하 여 여부를 결정할 수도 기본 방식으로 메모리 상태
        /// 수정 되지 않은 채 메모리를 채웁니다.
        private void OnSuspending(object sender, SuspendingEventArgs e)
        {
            SuspendingDeferral deferral = e.SuspendingOperation.GetDeferral();
            deferral.Complete();
        }
    }
}
