/*
 * Wraps a delegate as an ICommand for XAML bindings, with an optional parameterless predicate that
 * decides whether the command may run.
 */
using System;
using System.Windows.Input;

namespace UniversalSample.ReactiveUI.Commons
{
    public class RelayCommand : ICommand
    {
        readonly Action<object> _execute;
        readonly Func<bool> _canExecute = null;
        
        public RelayCommand(Action<object> execute) : this(execute, null) { }
        public RelayCommand(Action<object> execute, Func<bool> canExecute)
        {
            if (execute == null) throw new ArgumentNullException("execute");
            _execute = execute;            
            _canExecute = canExecute;
        }
        
        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled, and the command parameter is
            // ignored here.
            return _canExecute == null || _canExecute();
        }
        
        public event EventHandler CanExecuteChanged;
        
        public void Execute(object parameter)
        {   
            _execute(parameter);            
        }
        
        /// <summary>
        /// CanExecuteChanged fires only when this method is called, so callers must call it after
        /// the predicate's inputs change.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
