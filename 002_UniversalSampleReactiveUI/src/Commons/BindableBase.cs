/*
 * Base for view models that raise PropertyChanged only when a property's backing field actually
 * changes; SetProperty compares, stores and notifies, using the calling property's name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace UniversalSample.ReactiveUI.Commons
{
    public abstract class BindableBase : System.ComponentModel.INotifyPropertyChanged
    {
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        [SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values, including two nulls, return false and raise no event, so reassigning
            // the same SelectedPerson notifies nobody.
            if (Equals(storage, value)) return false;
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        [SuppressMessage("ReSharper", "RedundantCast")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(
            [CallerMemberName] string propertyName = null
            )
        {
            // With no subscribers the local copy is null and nothing is invoked.
            var changed = PropertyChanged;
            changed?.Invoke(this,
                new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
