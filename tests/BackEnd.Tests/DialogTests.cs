using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ROrganizer.Client;
using ROrganizer.Controllers;
using Xunit;

namespace BackEnd.Tests
{
    [Collection("data")]
    public class DialogTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CommitSendsTheChosenChanges(bool known)
        {
            Stand.NewDataFolder();
            HashEntry entry = Hashed(Stand.NewFolder(), "0111161");
            entry.IsChanged = true;
            new HashRepository().SaveOrUpdate(entry);
            new ImdbRepository().SaveOrUpdate(new ImdbGateway().Query(entry));
            CommitFormController controller = new CommitFormController();

            Assert.Equal("The Shawshank Redemption (1994)", controller.Changes.Single().Title);
            // The private credentials field is set directly, so no sign-in dialog is needed; the
            // unknown user makes the commit fail.
            typeof(CommitFormController).GetField("credentials", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, known ? ClientTests.NewUser(new HashGateway()) : new HashCredentials("nobody", "wrong"));
            controller.Commit(null);
            // Commit works in the background, so the test polls IsWorking until it finishes.
            while (controller.IsWorking)
                Thread.Sleep(10);

            // A known user's commit empties the change list and clears IsChanged in the store. A
            // rejected commit keeps both as they were.
            Assert.Equal(known ? 0 : 1, controller.Changes.Count);
            Assert.Equal(!known, new HashRepository().All().Single().IsChanged);
        }

        [Fact]
        public void UpdateBringsTheLinkAndTitleOfAHashedFile()
        {
            Stand.NewDataFolder();
            string folder = Stand.NewFolder();
            HashEntry entry = Hashed(folder, "0111161");
            Assert.True(new HashGateway().Commit(ClientTests.NewUser(new HashGateway()), entry));

            // A fresh data folder empties the local hash store while the file stays on disk, so
            // the link found later must come from the service.
            Stand.NewDataFolder();
            ApplicationSettings settings = ApplicationSettings.GetInstance();
            settings.AddFolder(folder);
            ApplicationSettings.Persist(settings);
            // The title store is seeded with another film's title for the same file. After the
            // update only the committed link's title remains.
            new ImdbRepository().SaveOrUpdate(new ImdbGateway().Query(new HashEntry { File = entry.File, Info = new HashInfo { Link = "0068646" } }));
            UpdateFormController controller = new UpdateFormController();
            // These steps run in this order: hash the files, query their links, then download
            // titles for those links.
            controller.HashFiles();
            controller.QueryLinks();
            controller.DownloadTitles();

            Assert.True(controller.IsChanged);
            Assert.Equal("0111161", new HashRepository().All().Single().Info.Link);
            Assert.Equal("The Shawshank Redemption (1994)", new ImdbRepository().All().Single().Info.Title);
        }

        private static HashEntry Hashed(string folder, string link)
        {
            Assert.NotNull(Stand.Address);
            string file = Path.Combine(folder, "a.avi");
            File.WriteAllText(file, Guid.NewGuid().ToString());
            HashEntry entry = new HashFacility().ComputeHash(file);
            entry.Info.Link = link;
            return entry;
        }
    }
}
