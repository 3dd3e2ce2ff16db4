/*
 * Base view model that hooks into a shared frame helper's navigation events and exposes lazily
 * created commands for page lifecycle and back navigation. The constructor subscribes to
 * Navigating and Navigated on FrameHelper.Instance. Each handler checks whether the page's
 * DataContext equals this instance, and only then calls the matching virtual hook. Derived view
 * models override OnLoaded, OnUnloaded, OnSizeChanged, OnNavigating and OnNavigated, which do
 * nothing here.
 */
using System;
using System.Diagnostics;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace UniversalSample.Commons
{
    public class ViewModelBase : BindableBase
    {
        private RelayCommand _goBackCommand;
        private bool _isBusy;

        private RelayCommand _loadedCommand;

        private RelayCommand _sizeChangedCommand;

        private string _title;

        private RelayCommand _unloadedCommand;

        public ViewModelBase()
        {
            FrameHelper.Instance.Navigating += Instance_Navigating;
            FrameHelper.Instance.Navigated += Instance_Navigated;
        }

        private void Instance_Navigated(object sender, NavigationEventArgs e)
        {
            if (e == null || e.Content == null)
                return;

            // The navigated content is expected to be a FrameworkElement; any other content type
            // fails this cast with an InvalidCastException.
            var dataContext = ((FrameworkElement)e.Content).DataContext;
            if (dataContext != null &&
                dataContext.Equals(this))
            {
                Debug.WriteLine(Title + " Navigated");
                // The back stack has just changed, so CanExecute is queried again for the page now
                // shown.
                GoBackCommand.RaiseCanExecuteChanged();
                OnNavigated(e);
            }
        }

        private void Instance_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (!(sender is Frame))
                return;

            var frame = (Frame)sender;
            // Navigating fires before the frame switches pages, so frame.Content is still the
            // outgoing page; this view model reacts only when it backs that page.
            var content = (FrameworkElement)frame.Content;
            if (content == null)
                return;

            var dataContext = content.DataContext;
            if (dataContext != null &&
                dataContext.Equals(this))
            {
                Debug.WriteLine(Title + " Navigating");
                OnNavigating(e);
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // PropertyChanged is raised on every assignment, without comparing against the old
                // value.
                _isBusy = value;

                OnPropertyChanged("IsBusy");
            }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public RelayCommand LoadedCommand
        {
            get
            {
                // Each command is created on first access and cached, so bindings and callers
                // share one instance.
                return _loadedCommand
                       ?? (_loadedCommand = new RelayCommand(OnLoaded));
            }
        }

        public RelayCommand UnloadedCommand
        {
            get { return _unloadedCommand ?? (_unloadedCommand = new RelayCommand(OnUnloaded)); }
        }

        public RelayCommand SizeChangedCommand
        {
            get
            {
                return _sizeChangedCommand ?? (_sizeChangedCommand = new RelayCommand(OnSizeChanged));
            }
        }

        public RelayCommand GoBackCommand
        {
            get
            {
                // Execute ignores its argument and delegates to FrameHelper; CanExecute mirrors
                // FrameHelper.CanGoBack and is refreshed after each navigation to this view model.
                return _goBackCommand ?? (_goBackCommand = new RelayCommand((args) =>
               {
                   FrameHelper.Instance.GoBack();
               },
               () =>
               {
                   return FrameHelper.Instance.CanGoBack();
               }));
            }
        }

        protected virtual void OnLoaded(object args)
        {
        }

        protected virtual void OnUnloaded(object args)
        {
        }

        protected virtual void OnSizeChanged(object args)
        {
        }

        protected virtual void OnNavigating(NavigatingCancelEventArgs e)
        {
        }

        protected virtual void OnNavigated(NavigationEventArgs e)
        {
        }
    }
}
