/*
 * Bindable model for a class with a name, a description and a list of people; Name and Description
 * raise change notifications, but People does not.
 */
using System.Collections.Generic;
using UniversalSample.Commons;

namespace UniversalSample.Models
{
    public class ClassM : BindableBase
    {
        private string _description;
        private string _name;

        public ClassM()
        {
            // People starts as an empty list instead of null.
            People = new List<PersonM>();
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public IList<PersonM> People { get; set; }
    }
}
