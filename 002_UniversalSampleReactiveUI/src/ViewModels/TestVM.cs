/*
 * Holds one string given at construction, and App builds it as a lazy singleton with a fixed
 * value.
 */
using UniversalSample.ReactiveUI.Commons;
using UniversalSample.ReactiveUI.Models;
using Windows.UI.Popups;

namespace UniversalSample.ReactiveUI.ViewModels
{
    public class TestVM : BindableBase
    {
        private string _testProperty;

        public string TestProperty
        {
            get => _testProperty;
            // This is a plain assignment without OnPropertyChanged, so bindings are not told of
            // later changes.
            set => _testProperty = value;
        }

        public TestVM(string s)
        {
            TestProperty = s;
        }

    }
}
