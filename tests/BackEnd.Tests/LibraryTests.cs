/*
 * Tests the library manager controller and form, and two helpers: FastObservableCollection and
 * AsyncWorker. The library test configures a folder holding two synthetic AVIs, one already hashed
 * with a link, plus a text file. It waits for the controller to load its entries in the
 * background, then checks their fields and the HideLinkedFiles filter. The other tests check a
 * form column's formats, the collection's change events, and that the worker reports exceptions
 * and can be stopped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using BrightIdeasSoftware;
using System.Threading;
using ROrganizer.Client;
using ROrganizer.Controllers;
using ROrganizer.Controllers.Core;
using ROrganizer.Forms;
using ROrganizer.Models;
using Xunit;

namespace BackEnd.Tests
{
    [Collection("data")]
    public class LibraryTests
    {
        [Fact]
        public void LibraryListsHashedVideosAndHidesLinkedOnes()
        {
            Stand.NewDataFolder();
            string folder = Stand.NewFolder();
            // 2500 frames at 25 a second give the 100-second runtime asserted for a.
            ClientTests.WriteAvi(Path.Combine(folder, "a.avi"), 640, 2500);
            ClientTests.WriteAvi(Path.Combine(folder, "b.avi"), 1280, 2500);
            File.WriteAllText(Path.Combine(folder, "c.txt"), "text");
            // b is stored in advance with a link and marked changed; a is left unhashed.
            HashEntry linked = new HashFacility().ComputeHash(Path.Combine(folder, "b.avi"));
            linked.Info.Link = "0111161";
            linked.IsChanged = true;
            new HashRepository().SaveOrUpdate(linked);
            ApplicationSettings settings = ApplicationSettings.GetInstance();
            settings.AddFolder(folder);
            ApplicationSettings.Persist(settings);

            var controller = new LibraryManagerFormController();
            // Entries load in the background. The test waits up to 10 seconds for exactly the two
            // videos, since c.txt is never listed.
            Assert.True(SpinWait.SpinUntil(() => controller.Entries.Count == 2, 10000));
            var a = controller.Entries.Single(x => x.Name == "a");
            Assert.Equal(new object[] { "avi", folder, 640, 480, 100, new FileInfo(a.File).Length }, new object[] { a.Type, a.Path, a.Resolution.Width, a.Resolution.Height, a.Runtime, a.Size });
            // a had no stored hash before, so the controller itself hashed it and saved the
            // result.
            Assert.NotNull(new HashRepository().Get(a.File));
            // The assert expects that changes can be committed here, with b's stored entry marked
            // changed.
            Assert.True(controller.CanCommitChanges());
            controller.HideLinkedFiles = true;
            // With HideLinkedFiles on, b (which has a link) is filtered out, leaving only a.
            Assert.Equal(new[] { "a" }, controller.Entries.Where(controller.Filter).Select(x => x.Name));
            controller.HideLinkedFiles = false;
            Assert.Equal(2, controller.Entries.Count(controller.Filter));
        }

        [Fact]
        public void QualityColumnFormatsResolutionsAndGroupTitles()
        {
            Stand.NewDataFolder();
            using (var form = new LibraryManagerForm())
            {
                // The private chResolution column is read by reflection to test the formats the
                // form gives it.
                var column = (OLVColumn)typeof(LibraryManagerForm).GetField("chResolution", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // A null resolution shows as an empty cell but is titled "Unknown"; 720 as a group
                // key is titled "HD 720".
                Assert.Equal(new[] { "1280x720", "", "HD 720", "Unknown" }, new[] { column.ToText(new Resolution(1280, 720)), column.ToText(null), column.ToTitle(720), column.ToTitle(null) });
            }
        }

        [Fact]
        public void CollectionAddsRangeInOneEventAndClearResets()
        {
            var collection = new FastObservableCollection<int> { 1 };
            var events = new List<NotifyCollectionChangedEventArgs>();
            collection.CollectionChanged += (sender, e) => events.Add(e);
            collection.AddRange(new[] { 2, 3 });
            collection.Clear();

            // AddRange of two items raises one Add event, not two, and Clear raises Reset.
            Assert.Equal("Add Reset", string.Join(" ", events.Select(x => x.Action)));
            Assert.Equal(new[] { 2, 3 }, events[0].NewItems.Cast<int>());
            // The starting index is 1 because one item was already in the collection.
            Assert.Equal(1, events[0].NewStartingIndex);
        }

        [Fact]
        public void WorkerHandsOnExceptionsAndStops()
        {
            Exception error = null;
            int changes = 0;
            var running = new ManualResetEventSlim();
            var stopped = new ManualResetEventSlim();
            // The callbacks are: change (counted), stop (signals the stopped event) and error
            // (keeps the exception).
            var worker = new AsyncWorker(() => changes++, stopped.Set, e => error = e);

            worker.Execute<string>(x => { throw new InvalidOperationException(x); }, "boom");
            // A task that throws triggers the change callback exactly twice, and its exception
            // reaches the error callback.
            Assert.True(SpinWait.SpinUntil(() => changes == 2, 5000));
            Assert.Equal("boom", error.Message);
            Assert.False(worker.IsWorking);

            // This task never ends on its own. The running event ensures it has started before
            // Stop is called, and the stop callback must then fire.
            worker.Execute<int>(x => { running.Set(); while (true) Thread.Sleep(x); }, 10);
            running.Wait(5000);
            Assert.True(worker.CanStop);
            worker.Stop();
            Assert.True(stopped.Wait(5000));
            Assert.False(worker.IsWorking);
        }
    }
}
