/*
 * Keeps an observable list of entries, one per runtime type name, that track objects passed to
 * AddObject. Entries whose IsAliveWeakReferences returns false are removed before and after each
 * add, and every five seconds by a timer. At design time the list is filled with sample entries
 * and no timer runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel;
using Windows.UI.Xaml;
using UniversalSample.Commons;
using UniversalSample.Models;

namespace UniversalSample.ViewModels
{
    public class MemoryViewerVM: BindableBase
    {
        private ICollection<MemoryItemM> _memoryItems;
        public ICollection<MemoryItemM> MemoryItems
        {
            get { return _memoryItems; }
            private set { SetProperty(ref _memoryItems, value); }
        }
        public MemoryViewerVM()
        {
            // An observable collection lets bound views see each add and removal.
            MemoryItems = new System.Collections.ObjectModel.ObservableCollection<MemoryItemM>();
            if (DesignMode.DesignModeEnabled)
            {
                this.MemoryItems.Add(new MemoryItemM("Test1"));
                this.MemoryItems.Add(new MemoryItemM("Test2"));
                this.MemoryItems.Add(new MemoryItemM("Test3"));
                this.MemoryItems.Add(new MemoryItemM("Test4"));
                this.MemoryItems.Add(new MemoryItemM("Test5"));
            }
            else
            {
                var timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(5);
                // The dispatcher timer ticks on the UI thread, so pruning the bound collection
                // happens there.
                timer.Tick += (s, e) => CheckMemoryItems();
                timer.Start();
            }
        }

        private void CheckMemoryItems()
        {
            // ToList copies the matches first, because removing items while still enumerating the
            // Where query over the same collection would throw.
            var deads = this.MemoryItems.Where(p => p.IsAliveWeakReferences().Equals(false)).ToList();
            if (deads.Any())
            {
                foreach (var dead in deads)
                {
                    this.MemoryItems.Remove(dead);
                }
            }
        }

        public void AddObject(object obj)
        {
            this.CheckMemoryItems();
            var item = this.MemoryItems.FirstOrDefault(p => p.IsExist(obj));
            if (item != null) return;
            // Objects of the same class share one entry: a second instance with an equal full type
            // name is added to the existing entry.
            var itemType = this.MemoryItems.FirstOrDefault(p => p.ClassName.Equals(obj.GetType().FullName));
            if (itemType != null)
            {
                itemType.AddObject(obj);
            }
            else
            {
                this.MemoryItems.Add(new MemoryItemM(obj));
            }
            this.CheckMemoryItems();
        }
    }
}
