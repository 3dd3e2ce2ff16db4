/*
 * Starts a local server in its own process and drives the app's main view model against it through
 * the sign-in and shortening commands. BitlyServer picks a free port, launches the server, waits
 * for it to report that it is listening, and only then publishes the address in BITLY_API_URL.
 * Each test creates the server first and disposes it last, so the variable is set before the app
 * starts and cleared after. The SignIn and Shorten helpers turn command completion into awaitable
 * tasks by listening for the view model's change events.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UniversalSample.ViewModels;
using Xunit;

namespace UniversalSample.Tests
{
    /// <summary>
    /// Runs the bit.ly stand-in on a free loopback port, with BITLY_API_URL pointing at it.
    /// </summary>
    internal sealed class BitlyServer : IDisposable
    {
        private readonly Process _process;

        public BitlyServer(string password)
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped again so
            // the child process can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var started = new TaskCompletionSource<bool>();
            var startInfo = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                WorkingDirectory = AppContext.BaseDirectory
            };
            foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "BitlyServer.dll"), "--urls", Url, "--user", "fenrebex", "--password", password })
            {
                startInfo.ArgumentList.Add(arg);
            }
            _process = Process.Start(startInfo);
            // The handler is attached before BeginOutputReadLine, so the server's listening line
            // is not missed.
            _process.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.Contains("Now listening on"))
                    started.TrySetResult(true);
            };
            _process.BeginOutputReadLine();
            // Blocks until the listening line arrives or 30 seconds pass.
            started.Task.Wait(TimeSpan.FromSeconds(30));
            // Set only after the server is up, so an app started later finds a live address.
            Environment.SetEnvironmentVariable("BITLY_API_URL", Url);
        }

        public string Url { get; private set; }

        public void Dispose()
        {
            // Cleared first so no later app picks up the address of a server being shut down.
            Environment.SetEnvironmentVariable("BITLY_API_URL", null);
            _process.Kill();
            // Waits for the process to end, so the next test does not start against a dying
            // server.
            _process.WaitForExit();
        }
    }

    public class BitlyTests
    {
        private static MainPageVM StartApp()
        {
            return (MainPageVM)AppTests.ShownDataContext(AppTests.StartApp());
        }

        /// <summary>
        /// Runs the sign-in and waits until it has refreshed the command states.
        /// </summary>
        private static async Task SignIn(MainPageVM vm)
        {
            var done = new TaskCompletionSource<bool>();
            // Subscribing before Execute means the first state refresh after sign-in completes the
            // task. WaitAsync throws a TimeoutException after 10 seconds.
            vm.BitlyAuthCommand.CanExecuteChanged += (s, e) => done.TrySetResult(true);
            vm.BitlyAuthCommand.Execute(null);
            await done.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }

        private static async Task<string> Shorten(MainPageVM vm, string longUrl)
        {
            vm.LongUrl = longUrl;
            var done = new TaskCompletionSource<bool>();
            PropertyChangedEventHandler handler = (s, e) =>
            {
                if (e.PropertyName == "ShortUrl")
                    done.TrySetResult(true);
            };
            vm.PropertyChanged += handler;
            vm.GetShortenUrlCommand.Execute(null);
            await done.Task.WaitAsync(TimeSpan.FromSeconds(10));
            // Detached so handlers do not pile up across repeated calls on one view model.
            vm.PropertyChanged -= handler;
            return vm.ShortUrl;
        }

        [Fact]
        public async Task SignInThenShortenGivesOneLinkAUrl()
        {
            using (var server = new BitlyServer("YOUR_BITLY_PASSWORD"))
            {
                var vm = StartApp();
                Assert.False(vm.GetShortenUrlCommand.CanExecute(null));

                await SignIn(vm);

                Assert.True(vm.IsBitlyAuth);
                Assert.False(vm.BitlyAuthCommand.CanExecute(null));
                // Still disabled here, since no long URL has been entered yet.
                Assert.False(vm.GetShortenUrlCommand.CanExecute(null));
                var first = await Shorten(vm, "https://example.com/first?a=1&b=2");
                Assert.StartsWith(server.Url + "/", first);
                var second = await Shorten(vm, "http://example.com/second");
                Assert.StartsWith(server.Url + "/", second);
                Assert.NotEqual(first, second);
                // Shortening the same long URL again must return the same short link.
                Assert.Equal(first, await Shorten(vm, "https://example.com/first?a=1&b=2"));
                // Input that is not a URL leaves ShortUrl null. The view model must still raise
                // the ShortUrl change, or the helper times out.
                Assert.Null(await Shorten(vm, "not a url"));
            }
        }

        [Fact]
        public async Task RefusedSignInLeavesShorteningDisabled()
        {
            // A different password from the other test's, which the app's sign-in does not get
            // past.
            using (new BitlyServer("another password"))
            {
                var vm = StartApp();

                await SignIn(vm);

                Assert.False(vm.IsBitlyAuth);
                Assert.True(vm.BitlyAuthCommand.CanExecute(null));
                vm.LongUrl = "https://example.com/";
                Assert.False(vm.GetShortenUrlCommand.CanExecute(null));
            }
        }
    }
}
