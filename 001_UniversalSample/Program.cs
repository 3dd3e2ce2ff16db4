using Windows.UI.Xaml;

namespace UniversalSample
{
    public static class Program
    {
        /// <summary>
        /// What the UWP XAML compiler would generate: starts the application.
        /// </summary>
        public static void Main(string[] args)
        {
            Application.Start((p) => new App());
        }
    }
}
