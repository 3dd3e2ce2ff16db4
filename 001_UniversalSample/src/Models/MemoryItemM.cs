/*
 * Tracks live instances of a single runtime type through weak references, so tracking them does
 * not keep them alive. The object constructor records the type's full name along with the first
 * instance. AddObject accepts only objects of exactly that type, IsAliveWeakReferences prunes
 * collected entries and reports whether any remain, and IsExist checks for one given instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UniversalSample.Commons;

namespace UniversalSample.Models
{
    public class MemoryItemM : BindableBase
    {
        private string _className;
        private IList<WeakReference> _weakReferences;

        public MemoryItemM()
        {
        }

        public MemoryItemM(object obj)
        {
            // A null object leaves ClassName empty, so AddObject then rejects every later object.
            if (obj == null)
                return;

            ClassName = obj.GetType().FullName;
            AddObject(obj);
        }

        public string ClassName
        {
            get { return _className; }
            private set { SetProperty(ref _className, value); }
        }

        public IList<WeakReference> WeakReferences
        {
            get
            {
                return _weakReferences
                    ?? (_weakReferences = new ObservableCollection<WeakReference>());
            }
        }

        public void AddObject(object obj)
        {
            // The full names must match exactly: subclass instances are ignored, as is everything
            // added to an item built with the parameterless constructor.
            if (string.IsNullOrEmpty(ClassName) ||
                !ClassName.Equals(obj.GetType().FullName))
                return;
            WeakReferences.Add(new WeakReference(obj));
        }

        public bool IsAliveWeakReferences()
        {
            // Dead entries are first gathered into a separate list, because removing from
            // WeakReferences while enumerating it would throw.
            var removeList = (from p in WeakReferences
                where p.IsAlive.Equals(false)
                select p).ToList();
            if (removeList.Any() == true)
            {
                foreach (var p in removeList)
                {
                    WeakReferences.Remove(p);
                }
            }

            return WeakReferences.Any();
        }

        public bool IsExist(object obj)
        {
            var member = WeakReferences.FirstOrDefault(p => p.Target != null && p.Target.Equals(obj));
            return member != null;
        }
    }
}
