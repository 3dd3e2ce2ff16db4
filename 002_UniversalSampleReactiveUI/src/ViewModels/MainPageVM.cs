/*
 * Main page view model that seeds an observable list of five people and tracks which one is
 * selected. AddCommand appends a blank person and selects it. RemoveCommand deletes the selection
 * and is enabled only while something is selected. LongtimeCommand shows a dialog after a
 * three-second wait.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ReactiveUI;
using UniversalSample.ReactiveUI.Commons;
using UniversalSample.ReactiveUI.Models;

using System.Reactive;
using System.Threading.Tasks;
using System.IO;
using Windows.Storage;
using Windows.UI.Popups;

namespace UniversalSample.ReactiveUI.ViewModels
{
    public class MainPageVM : BindableBase
    {
        private PersonModel _selectedPerson;
        private ICollection<PersonModel> _people;
        private ICommand _addCommand;

        public ICollection<PersonModel> People
        {
            get { return _people; }
            set { SetProperty(ref _people, value); }
        }

        public PersonModel SelectedPerson
        {
            get { return _selectedPerson; }
            set { SetProperty(ref _selectedPerson, value); }
        }

        public MainPageVM()
        {            
            var dataList = new ObservableCollection<PersonModel>();
            dataList.Add(new PersonModel { Name = "member104", Age = 11, Sex = true });
            dataList.Add(new PersonModel { Name = "member105", Age = 22, Sex = false });
            dataList.Add(new PersonModel { Name = "member106", Age = 33, Sex = true });
            dataList.Add(new PersonModel { Name = "member107", Age = 44, Sex = false });
            dataList.Add(new PersonModel { Name = "member108", Age = 55, Sex = true });

            // The ObservableCollection behind the ICollection lets bound lists see later Add and
            // Remove calls.
            this.People = dataList;

            // The command only echoes its parameter, and its enabled state follows SelectedPerson,
            // turning false whenever SelectedPerson is null.
            RemoveCommand = ReactiveCommand.Create<object, object>(p => p,
                this.WhenAny(vm => vm.SelectedPerson, p => p.Value != null));            
            ((IObservable<object>)RemoveCommand)
                .Subscribe(obj =>
                {
                    // Removal runs in this subscription to the command's results, and clearing
                    // SelectedPerson afterwards disables the command until something new is
                    // selected.
                    if (SelectedPerson == null)
                        return;
                    People.Remove(SelectedPerson);
                    SelectedPerson = null;
                });            
            
            // ReactiveCommand stays disabled while the task runs, so repeated taps during the 3000
            // ms delay do not start a second run.
            LongtimeCommand = ReactiveCommand.CreateFromTask<object>(async obj => {
                await Task.Delay( 3000);
                var dialog = new MessageDialog("Longtime process complete!");
                // The ShowAsync operation is discarded, so the command completes without waiting
                // for the dialog to close.
                _ = dialog.ShowAsync();
            });
        }

        /// <summary>
        /// Created on first access and then cached; the new person has a null Name, Age 0 and Sex
        /// false, and selecting that person enables RemoveCommand.
        /// </summary>
        public ICommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(obj =>
                                          {
                                              // Business Logic..
                                              var newPerson = new PersonModel();
                                              People.Add(newPerson);
                                              SelectedPerson = newPerson;
                                          }));

        public ICommand RemoveCommand{get; private set;}

        public ICommand LongtimeCommand{get; private set;}

    }
}
