/*
 * Bindable model for a person with a name, an age and a boolean sex flag; each setter stores the
 * value and raises PropertyChanged with the property's name, even when the value is unchanged.
 */
using UniversalSample.Commons;

namespace UniversalSample.Models
{
    public class PersonM : BindableBase
    {
        private int _age;
        private string _name;
        private bool _sex;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public int Age
        {
            get { return _age; }
            set
            {
                // Any int is accepted; no range is checked.
                _age = value;
                OnPropertyChanged("Age");
            }
        }

        public bool Sex
        {
            get { return _sex; }
            set
            {
                _sex = value;
                OnPropertyChanged("Sex");
            }
        }
    }
}
