/*
 * Starts the app by putting a root frame in the window and showing MainPage in it. The frame is
 * created only when the window's content is not already a frame, and is then handed to FrameHelper
 * so the view models can navigate and watch navigation without a page. Each page takes its view
 * model from the shared Locator. On suspension the deferral is completed at once, so no state is
 * saved.
 */
using System;
using UniversalSample.Commons;
using UniversalSample.ViewModels;
using UniversalSample.Views;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace UniversalSample
{
    public sealed partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            this.Suspending += OnSuspending;
        }

        /// <summary>
        /// The one locator that the pages take their view models from.
        /// </summary>
        public ViewModelLocator Locator { get; } = new ViewModelLocator();

        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            // Null when the window holds no frame, as on a first launch, which leads to creating
            // one below.
            Frame rootFrame = Window.Current.Content as Frame;

            if (rootFrame == null)
            {
                rootFrame = new Frame();
                rootFrame.CacheSize = 1;

                // The view models navigate and follow navigation through FrameHelper.
                FrameHelper.Instance.Frame = rootFrame;
                Window.Current.Content = rootFrame;
            }

            // A frame that already shows a page keeps it; only an empty frame navigates to
            // MainPage, passing the launch arguments as the parameter.
            if (rootFrame.Content == null)
            {
                if (!rootFrame.Navigate(typeof(MainPage), e.Arguments))
                {
                    throw new Exception("Failed to create initial page");
                }
            }

            Window.Current.Activate();
        }

        private void OnSuspending(object sender, SuspendingEventArgs e)
        {
            SuspendingDeferral deferral = e.SuspendingOperation.GetDeferral();
            deferral.Complete();
        }
    }
}
