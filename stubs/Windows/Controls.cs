// Stand-in for the Windows Runtime: frame, pages and popup of Windows.UI.Xaml.Controls.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public class Page : FrameworkElement
    {
    }

    public class UserControl : FrameworkElement
    {
    }

    public class ItemClickEventArgs : EventArgs
    {
        /// <summary>
        /// Settable here so tests can build click arguments; in Windows, ClickedItem is read-only
        /// and the list sets it.
        /// </summary>
        public object ClickedItem { get; set; }
    }

    /// <summary>
    /// Creates a new page for each navigation, back navigation included, and keeps the page types
    /// and parameters left behind on its back stack.
    /// </summary>
    public class Frame : FrameworkElement
    {
        private readonly Stack<KeyValuePair<Type, object>> _backStack = new Stack<KeyValuePair<Type, object>>();
        private KeyValuePair<Type, object> _current;

        public object Content { get; private set; }

        /// <summary>
        /// Stored but unused in this stub, where every navigation creates a new page, whereas the
        /// Windows frame can reuse cached pages whose NavigationCacheMode allows it.
        /// </summary>
        public int CacheSize { get; set; }

        public bool CanGoBack
        {
            get { return _backStack.Count > 0; }
        }

        public event NavigatingCancelEventHandler Navigating;

        public event NavigatedEventHandler Navigated;

        public bool Navigate(Type sourcePageType, object parameter)
        {
            if (Content != null)
            {
                _backStack.Push(_current);
            }
            Show(new KeyValuePair<Type, object>(sourcePageType, parameter), NavigationMode.New);
            return true;
        }

        public void GoBack()
        {
            Show(_backStack.Pop(), NavigationMode.Back);
        }

        private void Show(KeyValuePair<Type, object> entry, NavigationMode mode)
        {
            Navigating?.Invoke(this, new NavigatingCancelEventArgs());
            _current = entry;
            Content = Activator.CreateInstance(entry.Key);
            Navigated?.Invoke(this, new NavigationEventArgs(Content, entry.Value, mode));
        }
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public class Popup
    {
        private bool _isOpen;

        public FrameworkElement Child { get; set; }

        public bool IsLightDismissEnabled { get; set; }

        public double HorizontalOffset { get; set; }

        public double VerticalOffset { get; set; }

        public event EventHandler<object> Closed;

        /// <summary>
        /// Opening puts the popup on the current window; closing takes it off and raises Closed.
        /// </summary>
        public bool IsOpen
        {
            get { return _isOpen; }
            set
            {
                if (_isOpen == value)
                    return;
                _isOpen = value;
                if (value)
                {
                    Window.Current.OpenPopups.Add(this);
                }
                else
                {
                    Window.Current.OpenPopups.Remove(this);
                    Closed?.Invoke(this, null);
                }
            }
        }
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public enum NavigationMode
    {
        New,
        Back
    }

    public delegate void NavigatingCancelEventHandler(object sender, NavigatingCancelEventArgs e);

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    /// <summary>
    /// Empty in this stub, so a Navigating handler can neither cancel nor see the target, unlike
    /// the Windows class, which has Cancel, SourcePageType and NavigationMode.
    /// </summary>
    public class NavigatingCancelEventArgs : EventArgs
    {
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, object parameter, NavigationMode navigationMode)
        {
            Content = content;
            Parameter = parameter;
            NavigationMode = navigationMode;
        }

        public object Content { get; private set; }

        public object Parameter { get; private set; }

        public NavigationMode NavigationMode { get; private set; }
    }
}
