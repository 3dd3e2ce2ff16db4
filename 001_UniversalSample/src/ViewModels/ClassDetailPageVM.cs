/*
 * View model for the class detail page. It seeds ClassList with one class, shows design data in
 * the designer, and at run time registers itself with the memory viewer. The displayed class
 * arrives as the navigation parameter in OnNavigated, while navigating and size-change callbacks
 * do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UniversalSample.Commons;
using UniversalSample.Design;
using UniversalSample.Models;
using Windows.ApplicationModel;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Navigation;


namespace UniversalSample.ViewModels
{
    public class ClassDetailPageVM : ViewModelBase
    {
        private IList<ClassM> _classList;
        private ClassM _currentClass;

        private string _selectedValue;

        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                SetProperty(ref _selectedValue, value);
            }
        }

        public object TestList { get; set; }

        public ClassDetailPageVM()
        {
            Title = "Class detail page";
            ClassList = new List<ClassM>();

            ClassList.Add(new ClassM()
            {
                Name = "Windows PHone 8.1",
                Description = "Windows Phone Study",
            });

            // In the designer CurrentClass comes from the first design-data class; at run time it
            // stays null until a navigation supplies one.
            if (DesignMode.DesignModeEnabled == true)
            {

                CurrentClass = DesignDatas.GetClassList().First();
            }
            else
            {
                // TestList is typed as object and refers to the same list instance as ClassList.
                TestList = ClassList;
                ViewModelLocator.MemoryViewer.AddObject(this);
            }

        }

        public IList<ClassM> ClassList
        {
            get { return _classList; }
            set
            {
                SetProperty(ref _classList, value);
            }
        }

        public ClassM CurrentClass
        {
            get { return _currentClass; }
            set
            {
                // Assigns and raises the notification directly instead of going through
                // SetProperty.
                _currentClass = value;
                OnPropertyChanged("CurrentClass");
            }
        }

        protected override void OnNavigating(NavigatingCancelEventArgs e)
        {

        }

        protected override void OnNavigated(NavigationEventArgs e)
        {
            // Only a New navigation reads the parameter; back or forward returns keep the current
            // class. A parameter that is not a ClassM sets CurrentClass to null.
            if (e.NavigationMode == NavigationMode.New)
            {
                CurrentClass = e.Parameter as ClassM;
            }
        }

        protected override void OnSizeChanged(object args)
        {
        }
    }
}
