/*
 * xUnit tests that start the plain UniversalSample app on the stub runtime, run MainPageVM and
 * ClassDetailPageVM commands, and check the page the root frame shows and that page's DataContext.
 * StartApp builds a new window and app on each call, while FrameHelper and
 * ViewModelLocator.MemoryViewer stay shared across tests, which is why the tests run one at a
 * time. The image tests point HOME at a temporary folder, so the stub picker, which takes the
 * first matching file in the Pictures folder, sees only the files the test writes. The popup tests
 * read the open popups that the stub window keeps.
 */
using System;
using System.IO;
using SkiaSharp;
using UniversalSample.ViewModels;
using UniversalSample.Views;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Xunit;

// The app's window, FrameHelper and the memory viewer are per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UniversalSample.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Starts the app as Program does and answers its root frame.
        /// </summary>
        internal static Frame StartApp()
        {
            Application.Start((p) => new App());
            return (Frame)Window.Current.Content;
        }

        /// <summary>
        /// MainPage and ClassDetailPage set this in their constructors; BlankPage1 leaves it null.
        /// </summary>
        internal static object ShownDataContext(Frame frame)
        {
            return ((FrameworkElement)frame.Content).DataContext;
        }

        [Fact]
        public void StartShowsMainPageWithCoursesAndPeople()
        {
            var frame = StartApp();

            Assert.IsType<MainPage>(frame.Content);
            var vm = Assert.IsType<MainPageVM>(ShownDataContext(frame));
            Assert.Equal(5, vm.ClassList.Count);
            Assert.Equal(5, vm.People.Count);
        }

        [Fact]
        public void CourseClickShowsThatCourseOnDetailPage()
        {
            var frame = StartApp();
            var vm = (MainPageVM)ShownDataContext(frame);
            // Any course but the first shows that the detail page receives the clicked course
            // itself.
            var course = vm.ClassList[2];

            // The command takes the arguments of a list click, and their ClickedItem decides where
            // to go.
            vm.ItemClickCommand.Execute(new ItemClickEventArgs { ClickedItem = course });

            Assert.IsType<ClassDetailPage>(frame.Content);
            Assert.Same(course, ((ClassDetailPageVM)ShownDataContext(frame)).CurrentClass);
        }

        [Fact]
        public void ClickOnAnythingButACourseStaysOnMainPage()
        {
            var frame = StartApp();
            var page = frame.Content;
            var vm = (MainPageVM)ShownDataContext(frame);

            // Both a person inside click arguments and a bare course without them must be ignored,
            // so the frame keeps the same page instance.
            vm.ItemClickCommand.Execute(new ItemClickEventArgs { ClickedItem = vm.People[0] });
            vm.ItemClickCommand.Execute(vm.ClassList[0]);

            Assert.Same(page, frame.Content);
        }

        [Fact]
        public void BackReturnsToMainPageOnlyWhenThereIsAPageToGoBackTo()
        {
            var frame = StartApp();
            var vm = (MainPageVM)ShownDataContext(frame);
            var firstList = vm.ClassList;
            // The back stack is empty right after start, so Back is disabled.
            Assert.False(vm.GoBackCommand.CanExecute(null));
            var course = firstList[0];
            vm.ItemClickCommand.Execute(new ItemClickEventArgs { ClickedItem = course });
            var detail = (ClassDetailPageVM)ShownDataContext(frame);
            Assert.True(detail.GoBackCommand.CanExecute(null));

            // Going back makes the stub frame create a new MainPage, which takes the same shared
            // MainPageVM from the locator.
            detail.GoBackCommand.Execute(null);

            Assert.IsType<MainPage>(frame.Content);
            Assert.Same(vm, ShownDataContext(frame));
            // After the return the view model holds a new list of five courses, while the detail
            // view model still holds the clicked course.
            Assert.NotSame(firstList, vm.ClassList);
            Assert.Equal(5, vm.ClassList.Count);
            Assert.Same(course, detail.CurrentClass);
            // The one back entry has been used, so Back is disabled again.
            Assert.False(vm.GoBackCommand.CanExecute(null));
        }

        [Fact]
        public void TestShowsBlankPage1()
        {
            var frame = StartApp();

            ((MainPageVM)ShownDataContext(frame)).TestCommand.Execute(null);

            Assert.IsType<BlankPage1>(frame.Content);
        }

        [Fact]
        public void OpenImageDecodesThePictureAtItsStoredSize()
        {
            WithPictures(pictures =>
            {
                // A 40×30 PNG is the only picture, so the picker takes it, and the decode size
                // must equal the size stored in its header.
                using (var bitmap = new SKBitmap(40, 30))
                using (var file = File.Create(Path.Combine(pictures, "photo.png")))
                {
                    bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
                }
                var vm = (MainPageVM)ShownDataContext(StartApp());

                vm.OpenImageCommand.Execute(null);

                // FileOpen End shows that the whole open step ran; the decoded image must also be
                // tracked by the memory viewer.
                Assert.Equal("FileOpen End", vm.TestText);
                var image = Assert.IsType<BitmapImage>(vm.SelectedImageSource);
                Assert.Equal(40, image.DecodePixelWidth);
                Assert.Equal(30, image.DecodePixelHeight);
                Assert.Contains(ViewModelLocator.MemoryViewer.MemoryItems, p => p.IsExist(image));
            });
        }

        [Fact]
        public void OpenImageWithNoPictureToPickStopsAtStart()
        {
            WithPictures(pictures =>
            {
                // The test expects the picker's filter to reject a .txt file, so the picker
                // answers null and the view model stops at its first status text with no image.
                File.WriteAllText(Path.Combine(pictures, "notes.txt"), "not a picture");
                var vm = (MainPageVM)ShownDataContext(StartApp());

                vm.OpenImageCommand.Execute(null);

                Assert.Equal("FileOpen Start", vm.TestText);
                Assert.Null(vm.SelectedImageSource);
            });
        }

        /// <summary>
        /// Runs the action with HOME in a new temporary folder whose Pictures folder it fills.
        /// </summary>
        private static void WithPictures(Action<string> action)
        {
            // A new temporary HOME means the Pictures folder holds only the files the test writes.
            var home = Directory.CreateTempSubdirectory().FullName;
            var oldHome = Environment.GetEnvironmentVariable("HOME");
            Environment.SetEnvironmentVariable("HOME", home);
            try
            {
                action(Directory.CreateDirectory(Path.Combine(home, "Pictures")).FullName);
            }
            finally
            {
                // HOME is restored and the folder removed even when the action fails; a null old
                // value removes the variable again.
                Environment.SetEnvironmentVariable("HOME", oldHome);
                Directory.Delete(home, true);
            }
        }

        [Fact]
        public void MemoryViewTogglesOnePopupShowingTheTrackedTypes()
        {
            var vm = (MainPageVM)ShownDataContext(StartApp());

            // The first call opens the memory viewer popup, the second closes it, and the third
            // must reopen the same popup instead of creating a new one.
            vm.MemoryViewCommand.Execute(null);

            var popup = Assert.Single(VisualTreeHelper.GetOpenPopups(Window.Current));
            var viewer = Assert.IsType<Controls.MemoryViewer>(popup.Child);
            // The viewer's DataContext is the shared MemoryViewer, which must already track
            // MainPageVM by its full type name.
            Assert.Same(ViewModelLocator.MemoryViewer, viewer.DataContext);
            Assert.Contains(ViewModelLocator.MemoryViewer.MemoryItems, p => p.ClassName == typeof(MainPageVM).FullName);
            vm.MemoryViewCommand.Execute(null);
            Assert.Empty(VisualTreeHelper.GetOpenPopups(Window.Current));
            vm.MemoryViewCommand.Execute(null);
            Assert.Same(popup, Assert.Single(VisualTreeHelper.GetOpenPopups(Window.Current)));
        }

        [Fact]
        public void OpenPopupShowsATrackedTestPopupThatKnowsItsPopup()
        {
            var vm = (MainPageVM)ShownDataContext(StartApp());

            vm.OpenPopupCommand.Execute(null);

            var popup = Assert.Single(VisualTreeHelper.GetOpenPopups(Window.Current));
            var child = Assert.IsType<TestPopup>(popup.Child);
            Assert.True(popup.IsLightDismissEnabled);
            Assert.Same(popup, child.ParentPopup);
            Assert.Equal(300, child.Width);
            Assert.Equal(200, child.Height);
            // The memory viewer must track the popup and its child as separate items, each found
            // through IsExist.
            var items = ViewModelLocator.MemoryViewer.MemoryItems;
            Assert.Contains(items, p => p.IsExist(popup));
            Assert.Contains(items, p => p.IsExist(child));
        }
    }
}
