using System;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace UniversalSample.Commons
{
    /// <summary>
    /// Holds the app's root frame, so that view models navigate without a page, and passes on the
    /// frame's navigation events with the frame as sender.
    /// </summary>
    public class FrameHelper
    {
        private static FrameHelper _instance;
        private Frame _frame;

        public static FrameHelper Instance
        {
            get { return _instance ?? (_instance = new FrameHelper()); }
        }

        public event NavigatingCancelEventHandler Navigating;

        public event NavigatedEventHandler Navigated;

        /// <summary>
        /// Set by App to its root frame; a new frame replaces the old one as the events' source.
        /// </summary>
        public Frame Frame
        {
            get { return _frame; }
            set
            {
                if (_frame != null)
                {
                    _frame.Navigating -= Frame_Navigating;
                    _frame.Navigated -= Frame_Navigated;
                }
                _frame = value;
                _frame.Navigating += Frame_Navigating;
                _frame.Navigated += Frame_Navigated;
            }
        }

        private void Frame_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            Navigating?.Invoke(sender, e);
        }

        private void Frame_Navigated(object sender, NavigationEventArgs e)
        {
            Navigated?.Invoke(sender, e);
        }

        public void Navigation(Type sourcePageType, object parameter)
        {
            _frame.Navigate(sourcePageType, parameter);
        }

        public void GoBack()
        {
            if (CanGoBack())
            {
                _frame.GoBack();
            }
        }

        public bool CanGoBack()
        {
            return _frame != null && _frame.CanGoBack;
        }
    }
}
