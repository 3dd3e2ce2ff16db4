// Stand-in for the Windows Runtime: points, focus, dialogs, and the namespaces the apps only name.
using System;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public struct Point
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}

namespace Windows.UI.Xaml.Input
{
    public static class FocusManager
    {
        /// <summary>
        /// Nothing takes focus without input, so no element has it.
        /// </summary>
        public static object GetFocusedElement()
        {
            return null;
        }
    }
}

namespace Windows.UI.Popups
{
    public class MessageDialog
    {
        private readonly string _content;

        public MessageDialog(string content)
        {
            _content = content;
        }

        /// <summary>
        /// Shows the dialog on standard output.
        /// </summary>
        public Task ShowAsync()
        {
            Console.WriteLine(_content);
            return Task.CompletedTask;
        }
    }
}

namespace Windows.Foundation.Collections
{
    public class PropertySet
    {
    }
}

namespace Windows.UI.Core
{
    public class CoreDispatcher
    {
    }
}

namespace Windows.UI.Xaml.Data
{
    public class Binding
    {
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
    }
}
