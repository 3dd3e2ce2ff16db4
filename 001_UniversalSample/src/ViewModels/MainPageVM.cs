/*
 * View model for the main page. It exposes the class and people lists plus commands for
 * navigation, image picking, URL shortening through a helper, and two popups. Each command is
 * built on the first read of its property and reused after that. The two Bitly commands gate each
 * other through IsBitlyAuth and LongUrl, and CheckCommands refreshes their enabled state whenever
 * either changes. Both lists are filled with design data in the designer and again on every
 * navigation.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using UniversalSample.Commons;
using UniversalSample.Design;
using UniversalSample.Models;
using UniversalSample.Views;
using ItemClickEventArgs = Windows.UI.Xaml.Controls.ItemClickEventArgs;

namespace UniversalSample.ViewModels
{
    public class MainPageVM : ViewModelBase
    {
        #region 멤버 변수

        private RelayCommand _bitlyAuthCommand;
        private IList<ClassM> _classList;

        private RelayCommand _getShortenUrlCommand;
        private bool _isBitlyAuth;
        private RelayCommand _itemClickCommand;
        private string _longUrl;
        private RelayCommand _memoryViewCommand;
        /// <summary>
        /// Built on the first MemoryViewCommand run and kept, so every toggle shows the same
        /// MemoryViewer control.
        /// </summary>
        private Popup _memoryViewPopup;
        private RelayCommand _openImageCommand;
        private RelayCommand _openPopupCommand;
        private IList<PersonM> _people;

        private ImageSource _selectedImageSource;
        private string _shortUrl;
        private RelayCommand _testCommand;

        private string _testText;

        #endregion

        public MainPageVM()
        {
            Title = "Contoso education center";
            ClassList = new List<ClassM>();
            People = new List<PersonM>();



            if (Windows.ApplicationModel.DesignMode.DesignModeEnabled == true)
            {
                ClassList = DesignDatas.GetClassList();
                People = DesignDatas.GetPeople();
            }
            else
            {
                ViewModelLocator.MemoryViewer.AddObject(this);

                // Only LongUrl changes re-evaluate the commands here; after authentication,
                // BitlyAuthCommand calls CheckCommands itself.
                PropertyChanged += (s, e) =>
                {
                    switch (e.PropertyName)
                    {
                        case "LongUrl":
                            CheckCommands();
                            break;
                    }
                };
            }
        }

        public IList<ClassM> ClassList
        {
            get { return _classList; }
            set
            {
                _classList = value;
                OnPropertyChanged("ClassList");
            }
        }

        public IList<PersonM> People
        {
            get { return _people; }
            set
            {
                _people = value;
                OnPropertyChanged("People");
            }
        }

        public RelayCommand ItemClickCommand
        {
            get
            {
                // The first get builds and stores the command, and later gets return the same
                // instance, so bindings and RaiseCanExecuteChanged act on one object.
                return _itemClickCommand
                    ??
                    (_itemClickCommand = new RelayCommand(
                        (args) =>
                        {
                            // The parameter is expected to be the ItemClick event args. Any other
                            // argument, or a clicked item that is not a ClassM, is ignored.
                            var eventArgs = args as ItemClickEventArgs;
                            if (eventArgs != null)
                            {
                                var whichClicked = eventArgs.ClickedItem as ClassM;
                                if (whichClicked != null)
                                {
                                    // The clicked class becomes the navigation parameter, which
                                    // ClassDetailPageVM reads in OnNavigated for New navigations.
                                    FrameHelper.Instance.Navigation(typeof(ClassDetailPage), whichClicked);

                                }
                            }
                        }
                        ));
            }
        }

        public RelayCommand TestCommand
        {
            get
            {
                return _testCommand
                    ??
                    (_testCommand = new RelayCommand(
                        (obj) =>
                        {
                            FrameHelper.Instance.Navigation(typeof(BlankPage1), null);
                        }));
            }
        }

        public ImageSource SelectedImageSource
        {
            get { return _selectedImageSource; }
            set
            {
                SetProperty(ref _selectedImageSource, value);
            }
        }

        public string TestText
        {
            get { return _testText; }
            set
            {
                _testText = value;
                OnPropertyChanged("TestText");
            }
        }


        public RelayCommand OpenImageCommand
        {
            get
            {
                return _openImageCommand ??
                    (_openImageCommand = new RelayCommand(
                    async (args) =>
                    {
                        var fp = new Windows.Storage.Pickers.FileOpenPicker();
                        fp.ViewMode = Windows.Storage.Pickers.PickerViewMode.Thumbnail;
                        fp.SuggestedStartLocation = Windows.Storage.Pickers.PickerLocationId.PicturesLibrary;
                        fp.FileTypeFilter.Add(".jpg");
                        fp.FileTypeFilter.Add(".jpeg");
                        fp.FileTypeFilter.Add(".png");

                        // TestText marks progress. If the picker returns null, the text stays at
                        // the start message.
                        TestText = "FileOpen Start";
                        var file = await StorageHelper.Instance.PickSingleFileAsync(fp);

                        if (file != null)
                        {
                            var bitmapImage = new BitmapImage();
                            // The stream is disposed once SetSourceAsync has completed.
                            using (var stream = await file.OpenAsync(Windows.Storage.FileAccessMode.Read))
                            {
                                var imgProp = await file.Properties.GetImagePropertiesAsync();
                                // Decode size matches the file's reported dimensions, e.g. a
                                // 4000x3000 image decodes at the full 4000x3000 rather than at a
                                // reduced size.
                                bitmapImage.DecodePixelHeight = (int)imgProp.Height;
                                bitmapImage.DecodePixelWidth = (int)imgProp.Width;
                                await bitmapImage.SetSourceAsync(stream);
                            }
                            SelectedImageSource = bitmapImage;
                            // Every successful pick registers a new bitmap with the memory viewer.
                            ViewModelLocator.MemoryViewer.AddObject(bitmapImage);
                            TestText = "FileOpen End";
                        }
                    })
                    );
            }
        }

        public bool IsBitlyAuth
        {
            get { return _isBitlyAuth; }
            set
            {
                SetProperty(ref _isBitlyAuth, value);
            }
        }

        public string LongUrl
        {
            get { return _longUrl; }
            set
            {
                SetProperty(ref _longUrl, value);
            }
        }

        public string ShortUrl
        {
            get { return _shortUrl; }
            set
            {
                SetProperty(ref _shortUrl, value);
            }
        }

        public RelayCommand BitlyAuthCommand
        {
            get
            {
                // Enabled only while not authenticated. After the await, CheckCommands disables
                // this command and may enable GetShortenUrlCommand.
                return _bitlyAuthCommand ??
                            (_bitlyAuthCommand = new RelayCommand(
                                async (args) =>
                                {
                                    // The awaited result replaces IsBitlyAuth, so a failed attempt
                                    // leaves it false and the command stays enabled.
                                    IsBitlyAuth = await BitlyHelper.Instance.BitlyAuthAsync("fenrebex", "YOUR_BITLY_PASSWORD");
                                    CheckCommands();
                                }
                                , () => !IsBitlyAuth
                                ));
            }
        }

        public RelayCommand GetShortenUrlCommand
        {
            get
            {
                // Enabled only when authenticated and LongUrl is non-empty. For example, after a
                // successful login with an empty LongUrl it stays disabled until LongUrl is set,
                // which triggers CheckCommands through the PropertyChanged handler.
                return _getShortenUrlCommand ??
                            (_getShortenUrlCommand = new RelayCommand(
                                async (args) =>
                                {
                                    ShortUrl = await BitlyHelper.Instance.GetShortenUrl(LongUrl);
                                }
                                , () => IsBitlyAuth && !string.IsNullOrEmpty(LongUrl)
                                ));
            }
        }

        public RelayCommand MemoryViewCommand
        {
            get
            {
                return _memoryViewCommand ?? (_memoryViewCommand = new RelayCommand((obj) =>
                {
                    // The popup and its MemoryViewer child are built once and reused across
                    // toggles.
                    if (_memoryViewPopup == null)
                    {
                        _memoryViewPopup = new Popup();
                        _memoryViewPopup.Child = new Controls.MemoryViewer();

                    }
                    // The popup is placed just below the focused element, using that element's
                    // position relative to the window root. An element at (20, 100) that is 40
                    // high puts the popup at (20, 140).
                    var focusedElement = FocusManager.GetFocusedElement() as FrameworkElement;
                    if (focusedElement != null)
                    {
                        var transform = focusedElement.TransformToVisual(null);
                        var point = transform.TransformPoint(new Windows.Foundation.Point());

                        _memoryViewPopup.VerticalOffset = point.Y + focusedElement.ActualHeight;
                        _memoryViewPopup.HorizontalOffset = point.X;
                    }
                    // Each run flips the popup's state, so a second run closes it. If the focused
                    // element is not a FrameworkElement, the previous offsets are kept.
                    _memoryViewPopup.IsOpen = !_memoryViewPopup.IsOpen;
                }));
            }
        }

        public RelayCommand OpenPopupCommand
        {
            get
            {
                return _openPopupCommand ?? (_openPopupCommand = new RelayCommand((obj) =>
                {
                    // Each run builds a new popup and TestPopup. Light dismiss closes the popup
                    // when the user taps outside it.
                    var popup = new Popup() { IsLightDismissEnabled = true };
                    // The child receives its hosting popup, which it stores as ParentPopup.
                    var child = new TestPopup(popup) { Width = 300, Height = 200 };
                    popup.Child = child;
                    // Every popup opened this way is registered with the memory viewer.
                    ViewModelLocator.MemoryViewer.AddObject(popup);
                    popup.Closed += (s, e) =>
                    {

                    };
                    popup.IsOpen = true;
                }));
            }
        }

        #region methods


        /// <summary>
        /// Makes both Bitly commands re-query their can-execute conditions. It is called after
        /// authentication and on every LongUrl change.
        /// </summary>
        private void CheckCommands()
        {
            BitlyAuthCommand.RaiseCanExecuteChanged();
            GetShortenUrlCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region override methods

        /// <summary>
        /// Each navigation, in any mode, replaces both lists with fresh design data, discarding the
        /// empty lists set in the constructor.
        /// </summary>
        protected override void OnNavigated(NavigationEventArgs e)
        {
            ClassList = DesignDatas.GetClassList();
            People = DesignDatas.GetPeople();
        }

        #endregion
    }
}
