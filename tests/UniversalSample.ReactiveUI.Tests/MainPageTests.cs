/*
 * xUnit tests that start the ReactiveUI app the way Program does and drive the shown MainPage's
 * view model through its commands. Each test calls StartApp, which builds a new window and app,
 * and each expects a list of five people at the start. The Splat locator's registrations are
 * process-wide, so the tests run one at a time. The dialog test captures standard output, because
 * the stub MessageDialog prints there.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Splat;
using UniversalSample.ReactiveUI.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

// The app's window and the Splat locator are per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UniversalSample.ReactiveUI.Tests
{
    public class MainPageTests
    {
        /// <summary>
        /// Starts the app as Program does and answers the view model of the page it shows.
        /// </summary>
        private static MainPageVM StartApp()
        {
            Application.Start((p) => new App());
            // The stub frame holds the page instance it created, so the cast reaches the MainPage
            // and its ViewModel.
            var page = (MainPage)((Frame)Window.Current.Content).Content;
            return page.ViewModel;
        }

        [Fact]
        public void StartShowsFivePeopleAndRegistersTestVM()
        {
            var vm = StartApp();

            // The page's view model must be the very instance the app registered with Splat.
            Assert.Same(Locator.Current.GetService<MainPageVM>(), vm);
            Assert.Equal(5, vm.People.Count);
            Assert.Equal("Test Parameter", Locator.Current.GetService<TestVM>().TestProperty);
        }

        [Fact]
        public void AddAddsAnEmptyPersonAndSelectsIt()
        {
            var vm = StartApp();

            vm.AddCommand.Execute(null);

            Assert.Equal(6, vm.People.Count);
            Assert.Same(vm.People.Last(), vm.SelectedPerson);
            Assert.Null(vm.SelectedPerson.Name);
        }

        [Fact]
        public void RemoveTakesOutTheSelectedPersonOnlyWhileOneIsSelected()
        {
            var vm = StartApp();
            // Nothing is selected after start, so Remove starts disabled.
            Assert.False(vm.RemoveCommand.CanExecute(null));

            var person = vm.People.First();
            vm.SelectedPerson = person;
            Assert.True(vm.RemoveCommand.CanExecute(null));
            vm.RemoveCommand.Execute(null);

            Assert.DoesNotContain(person, vm.People);
            Assert.Equal(4, vm.People.Count);
            // Removing clears the selection and disables Remove again: five people minus one
            // leaves four.
            Assert.Null(vm.SelectedPerson);
            Assert.False(vm.RemoveCommand.CanExecute(null));
        }

        [Fact]
        public async Task LongtimeShowsItsDialogAboutThreeSecondsLater()
        {
            var vm = StartApp();
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                vm.LongtimeCommand.Execute(null);
                // The two waits bracket a delay of about three seconds: at 2.5 s the message must
                // be absent, and by 4 s in total it must be present.
                await Task.Delay(2500);
                Assert.DoesNotContain("Longtime process complete!", output.ToString());
                await Task.Delay(1500);
                Assert.Contains("Longtime process complete!", output.ToString());
            }
            finally
            {
                // Standard output is restored even when an assertion fails, so later tests print
                // to the console again.
                Console.SetOut(console);
            }
        }
    }
}
