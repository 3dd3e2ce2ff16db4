// Stand-in for the Windows Runtime: application, window, elements and timer of Windows.UI.Xaml.
using System;
using System.Collections.Generic;
using System.Threading;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml
{
    public class Application
    {
        public Application()
        {
            Current = this;
            this.DebugSettings = new DebugSettings();
        }

        public static Application Current { get; private set; }

        public DebugSettings DebugSettings { get; private set; }

        /// <summary>
        /// Raised only by a host that suspends the app; this stand-in never does.
        /// </summary>
        public event EventHandler<SuspendingEventArgs> Suspending;

        /// <summary>
        /// Each start gets a new window, creates the app and launches it, then returns.
        /// </summary>
        public static void Start(Action<object> callback)
        {
            Window.Current = new Window();
            callback(null);
            Current.OnLaunched(new LaunchActivatedEventArgs());
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        protected void InitializeComponent()
        {
        }
    }

    public class DebugSettings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class Window
    {
        internal readonly List<Popup> OpenPopups = new List<Popup>();

        public static Window Current { get; internal set; }

        public object Content { get; set; }

        /// <summary>
        /// Prints the type of the page shown: the frame's content, or the content itself.
        /// </summary>
        public void Activate()
        {
            var shown = Content is Frame ? ((Frame)Content).Content : Content;
            Console.WriteLine("Window shows " + (shown == null ? "nothing" : shown.GetType().FullName));
        }
    }

    public class FrameworkElement
    {
        public object DataContext { get; set; }

        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        /// <summary>
        /// Nothing is laid out, so an element's rendered height is 0.
        /// </summary>
        public double ActualHeight
        {
            get { return 0; }
        }

        /// <summary>
        /// Nothing is laid out, so every element stands at the origin and the transform is the
        /// identity.
        /// </summary>
        public GeneralTransform TransformToVisual(FrameworkElement visual)
        {
            return new GeneralTransform();
        }

        protected void InitializeComponent()
        {
        }
    }

    public class DispatcherTimer
    {
        private Timer _timer;

        public TimeSpan Interval { get; set; }

        public event EventHandler<object> Tick;

        public void Start()
        {
            _timer = new Timer(s => Tick?.Invoke(this, null), null, Interval, Interval);
        }
    }
}
