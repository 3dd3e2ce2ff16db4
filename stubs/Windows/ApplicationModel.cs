// Stand-in for the Windows Runtime: design mode, suspension and activation of Windows.ApplicationModel.
using System;

namespace Windows.ApplicationModel
{
    public static class DesignMode
    {
        /// <summary>
        /// No designer hosts these apps, so design mode is always off.
        /// </summary>
        public static bool DesignModeEnabled
        {
            get { return false; }
        }
    }

    public class SuspendingEventArgs : EventArgs
    {
        public SuspendingOperation SuspendingOperation { get; } = new SuspendingOperation();
    }

    public class SuspendingOperation
    {
        public SuspendingDeferral GetDeferral()
        {
            return new SuspendingDeferral();
        }
    }

    public class SuspendingDeferral
    {
        public void Complete()
        {
        }
    }
}

namespace Windows.ApplicationModel.Activation
{
    public class LaunchActivatedEventArgs
    {
        /// <summary>
        /// A plain start from the command line carries no arguments.
        /// </summary>
        public string Arguments
        {
            get { return string.Empty; }
        }
    }
}
