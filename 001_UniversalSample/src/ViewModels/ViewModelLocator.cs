/*
 * Each view model is created on first access and cached; MemoryViewer is static, so every locator
 * instance returns the same MemoryViewerVM.
 */
using Windows.ApplicationModel;

namespace UniversalSample.ViewModels
{
    public class ViewModelLocator
    {
        private ClassDetailPageVM _classDetailPageVM;

        public MainPageVM MainPageVM
        {
            get { return this._mainPageVM ?? (this._mainPageVM = new MainPageVM()); }
        }

        public ClassDetailPageVM ClassDetailPageVM
        {
            get { return _classDetailPageVM ?? (_classDetailPageVM = new ClassDetailPageVM()); }
        }

        private MainPageVM _mainPageVM;

        private static MemoryViewerVM _memoryViewer;

        public static MemoryViewerVM MemoryViewer  => _memoryViewer ?? (_memoryViewer = new MemoryViewerVM());
    }
}
