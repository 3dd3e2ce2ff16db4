/*
 * Person record whose Name, Age and Sex raise ReactiveUI change notifications, so list items
 * update in place when they are edited.
 */
using ReactiveUI;

namespace UniversalSample.ReactiveUI.Models
{
    public class PersonModel : ReactiveObject
    {
        private string _name;
        private int _age;
        private bool _sex;

        public string Name
        {
            get { return _name; }
            // RaiseAndSetIfChanged stores the value and notifies only when it differs from the
            // current value.
            set { this.RaiseAndSetIfChanged(ref _name, value); }
        }

        public int Age
        {
            get { return _age; }
            set { this.RaiseAndSetIfChanged(ref _age, value); }
        }

        public bool Sex
        {
            get { return _sex; }
            set { this.RaiseAndSetIfChanged(ref _sex, value); }
        }
    }
}
