/*
 * Checks how MemoryViewerVM groups tracked objects: one entry per type, each instance counted
 * once, and entries dropped once their objects are collected. GC.KeepAlive keeps the tracked
 * objects alive until the assertions have run, so their weak references stay valid.
 */
using System;
using System.Runtime.CompilerServices;
using UniversalSample.ViewModels;
using Xunit;

namespace UniversalSample.Tests
{
    public class MemoryViewerVMTests
    {
        /// <summary>
        /// Separate empty types give separate entries, which lets the tests tell them apart by
        /// ClassName.
        /// </summary>
        private class Tracked
        {
        }

        private class Collected
        {
        }

        [Fact]
        public void KeepsOneEntryATypeAndCountsAnInstanceOnce()
        {
            var viewer = new MemoryViewerVM();
            var first = new Tracked();
            var second = new Tracked();

            viewer.AddObject(first);
            viewer.AddObject(second);
            viewer.AddObject(first);

            var item = Assert.Single(viewer.MemoryItems);
            Assert.Equal(typeof(Tracked).FullName, item.ClassName);
            // Two weak references, not three: adding first a second time is not counted.
            Assert.Equal(2, item.WeakReferences.Count);
            GC.KeepAlive(first);
            GC.KeepAlive(second);
        }

        [Fact]
        public void DropsTheEntryOfACollectedObjectOnTheNextAdd()
        {
            var viewer = new MemoryViewerVM();
            // NoInlining keeps the new object out of this method's locals, so nothing here keeps
            // it alive when the collection runs.
            AddCollected(viewer);
            Assert.Equal(typeof(Collected).FullName, Assert.Single(viewer.MemoryItems).ClassName);
            GC.Collect();
            GC.WaitForPendingFinalizers();

            var kept = new Tracked();
            // This add prunes the entry whose only object has been collected, leaving just
            // Tracked.
            viewer.AddObject(kept);

            Assert.Equal(typeof(Tracked).FullName, Assert.Single(viewer.MemoryItems).ClassName);
            GC.KeepAlive(kept);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddCollected(MemoryViewerVM viewer)
        {
            viewer.AddObject(new Collected());
        }
    }
}
