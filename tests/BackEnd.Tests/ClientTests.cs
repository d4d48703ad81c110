using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ROrganizer.Client;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// xUnit runs classes in the same collection one after another, so tests that swap the data
    /// folder here, in DialogTests and in LibraryTests never overlap.
    /// </summary>
    [Collection("data")]
    public class ClientTests
    {
        [Fact]
        public void SettingsKeepTheirFolders()
        {
            Stand.NewDataFolder();
            ApplicationSettings settings = ApplicationSettings.GetInstance();
            settings.AddFolder("/tmp/movies");
            ApplicationSettings.Persist(settings);

            // The folder is read back through a second GetInstance call after Persist, so the list
            // it returns is what the test expects to have been stored.
            Assert.Equal(new[] { "/tmp/movies" }, ApplicationSettings.GetInstance().GetFolders());
        }

        [Fact]
        public void EnumeratorFindsVideoFilesInSubfolders()
        {
            Stand.NewDataFolder();
            string folder = Stand.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            foreach (string name in new[] { "a.avi", "b.txt", "sub/c.mkv", "sub/d.mp4" })
                File.WriteAllText(Path.Combine(folder, name), name);

            // Only a.avi and sub/c.mkv count: b.txt and sub/d.mp4 are skipped, and the subfolder
            // is searched. Paths are cut to the part after the folder and its separator, then
            // sorted, because the enumeration order is not part of the check.
            Assert.Equal(new[] { "a.avi", "sub/c.mkv" }, FileEnumerator.EnumerateFiles(new[] { folder }).Select(x => x.Substring(folder.Length + 1)).OrderBy(x => x));
        }

        [Fact]
        public void HashesAreKeptUntilTheFileChanges()
        {
            Stand.NewDataFolder();
            string file = Path.Combine(Stand.NewFolder(), "a.avi");
            File.WriteAllText(file, "movie");
            HashEntry entry = new HashFacility().ComputeHash(file);
            HashRepository repository = new HashRepository();
            repository.SaveOrUpdate(entry);

            // The hash of the five bytes "movie" is pinned as a literal, so any change in how
            // ComputeHash works fails here.
            Assert.Equal("aed34b9f60ee115dfa7918b742336277", entry.Info.Hash);
            Assert.Equal(entry.Info.Hash, repository.Get(file).Info.Hash);
            File.WriteAllText(file, "other");
            // After the content changes and the write time moves an hour ahead, Get returns null
            // for the stale entry and All no longer lists it.
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddHours(1));
            Assert.Null(repository.Get(file));
            Assert.Empty(repository.All());
        }

        [Fact]
        public void MetaReadsAviAndMatroska()
        {
            Stand.NewDataFolder();
            string folder = Stand.NewFolder();
            // 150000 frames at 40000 microseconds each give 6000 seconds, which is the runtime
            // asserted below; WriteAvi always writes a height of 480.
            WriteAvi(Path.Combine(folder, "a.avi"), 640, 150000);
            // Values are written as big-endian bytes: 5,0 is 5×256 = 1280 and 2,208 is 2×256+208 =
            // 720, which are the width and height asserted for b.mkv.
            byte[] video = Ebml(0xE0, Ebml(0xB0, 5, 0), Ebml(0xBA, 2, 208));
            // The three bytes 15,66,64 form 0x0F4240 = 1,000,000. The 8-byte double is reversed
            // into big-endian order and holds 5,400,000; 5400 is the runtime the test expects for
            // this file.
            byte[] info = Ebml(0x1549A966, Ebml(0x2AD7B1, 15, 66, 64), Ebml(0x4489, Enumerable.Reverse(BitConverter.GetBytes(5400000.0)).ToArray()));
            // The file is two top-level elements in a row: one holding the ASCII doc type, then
            // one that wraps the info element and the nested video element.
            File.WriteAllBytes(Path.Combine(folder, "b.mkv"), Ebml(0x1A45DFA3, Ebml(0x4282, Encoding.ASCII.GetBytes("matroska"))).Concat(Ebml(0x18538067, info, Ebml(0x1654AE6B, Ebml(0xAE, video)))).ToArray());
            MetaFacility facility = new MetaFacility();

            MetaInfo avi = facility.AnalyzeFile(Path.Combine(folder, "a.avi")).Info, mkv = facility.AnalyzeFile(Path.Combine(folder, "b.mkv")).Info;
            Assert.Equal(new[] { 640, 480, 6000 }, new[] { avi.Width, avi.Height, avi.Runtime });
            Assert.Equal(new[] { 1280, 720, 5400 }, new[] { mkv.Width, mkv.Height, mkv.Runtime });
            // c.mp4 is never written, and AnalyzeFile returns null for it.
            Assert.Null(facility.AnalyzeFile(Path.Combine(folder, "c.mp4")));
        }

        [Fact]
        public void ImdbTitleIsReadAndKept()
        {
            Stand.NewDataFolder();
            string file = Path.Combine(Stand.NewFolder(), "a.avi");
            File.WriteAllText(file, "movie");
            ImdbEntry entry = Query(file, "0111161");
            new ImdbRepository().SaveOrUpdate(entry);

            ImdbInfo info = new ImdbRepository().Get(file).Info;
            Assert.Equal("The Shawshank Redemption (1994)", info.Title);
            Assert.Equal((short)93, info.Rating);
            Assert.Equal(new DateTime(1994, 10, 14), info.Published);
            Assert.Equal(new[] { "Crime", "Drama" }, info.Genres);
            Assert.Equal(new[] { "prison", "friendship", "hope" }, info.Keywords);
            Assert.Equal("Fear can hold you prisoner. Hope can set you free.", info.Tagline);
            Assert.StartsWith("Two men", info.Plot);

            entry.Info.Title = null;
            new ImdbRepository().SaveOrUpdate(entry);
            // A null title is saved and comes back as an empty string rather than null.
            Assert.Equal(string.Empty, new ImdbRepository().Get(file).Info.Title);
        }

        [Fact]
        public void PartialReleaseDateGivesTheMonth()
        {
            Stand.NewDataFolder();

            // This title's release date comes back as the first of its month.
            Assert.Equal(new DateTime(2004, 3, 1), Query(null, "0338013").Info.Published);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // ar-SA uses a non-Gregorian calendar by default. Under it, the same film that gave
            // 1994-10-14 in ImdbTitleIsReadAndKept is expected as 1994-10-01. The finally block
            // restores the culture so later tests are not affected.
            CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
            try { Assert.Equal(new DateTime(1994, 10, 1), Query(null, "0111161").Info.Published); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void LinksAreSharedThroughTheService()
        {
            Stand.NewDataFolder();
            HashGateway gateway = Gateway();
            HashCredentials owner = NewUser(gateway), other = NewUser(gateway);
            HashEntry entry = Entry("0111161");

            // A successful commit clears IsChanged on the entry that was sent.
            Assert.True(gateway.Commit(owner, entry));
            Assert.False(entry.IsChanged);
            // A new entry with only the hash and no link gets the owner's link from the service.
            Assert.Equal("0111161", gateway.Query(Entry(null, entry.Info.Hash)).Link);
            // A second user's commit of another link for the same hash is accepted, and it shows
            // up as a proposal for the owner. Once the owner accepts it, no proposals remain and a
            // query returns the proposed link.
            Assert.True(gateway.Commit(other, Entry("0068646", entry.Info.Hash)));
            HashProposal proposal = gateway.GetProposals(owner).Single();
            Assert.Equal(other.Username, proposal.User);
            gateway.AcceptProposal(owner, proposal);
            Assert.Empty(gateway.GetProposals(owner));
            Assert.Equal("0068646", gateway.Query(entry).Link);
        }

        [Fact]
        public void LookupWithNothingNewerGivesNull()
        {
            Stand.NewDataFolder();
            HashGateway gateway = Gateway();
            HashEntry entry = Entry("0111161");
            gateway.Commit(NewUser(gateway), entry);
            // The first query after the commit consumes the current state, so the identical second
            // query has nothing newer and returns null.
            gateway.Query(entry);

            Assert.Null(gateway.Query(entry));
        }

        [Fact]
        public void RejectedCommitKeepsTheChange()
        {
            Stand.NewDataFolder();
            HashEntry entry = Entry("0111161");

            // Unknown credentials make Commit return false, and the entry keeps IsChanged so the
            // change is still pending.
            Assert.False(Gateway().Commit(new HashCredentials("nobody", "wrong"), entry));
            Assert.True(entry.IsChanged);
        }

        private static ImdbEntry Query(string file, string link)
        {
            // The test fails here, before the gateway is built, if Stand.Address is null.
            Assert.NotNull(Stand.Address);
            return new ImdbGateway().Query(new HashEntry { File = file, Info = new HashInfo { Link = link } });
        }

        private static HashGateway Gateway()
        {
            Assert.NotNull(Stand.Address);
            return new HashGateway();
        }

        private static HashEntry Entry(string link, string hash = null)
        {
            return new HashEntry { IsChanged = true, Info = new HashInfo { Hash = hash ?? Guid.NewGuid().ToString("N"), Link = link } };
        }

        // A user created on the stand-in, with the answer the stand-in keeps for its captcha.
        internal static HashCredentials NewUser(HashGateway gateway)
        {
            HashCaptcha captcha = gateway.GetCaptcha();
            HashCredentials credentials = new HashCredentials(Guid.NewGuid().ToString("N"), "secret");
            // The captcha image must begin with these four fixed bytes.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, captcha.Image.Take(4));
            Assert.True(gateway.CreateUser(captcha, credentials.Username, credentials.Password, Services.Recaptcha.Answers[captcha.Challenge]));
            return credentials;
        }

        // An AVI of width x 480 at 25 frames a second.
        internal static void WriteAvi(string file, int width, int frames)
        {
            byte[] avih = new byte[56], strh = new byte[56];
            // Offset 0 of the main header holds 40000 microseconds per frame, which is the 25
            // frames a second. Offsets 32 and 36 hold width and height, and offset 32 of the
            // stream header holds the frame count.
            BitConverter.GetBytes(40000).CopyTo(avih, 0);
            BitConverter.GetBytes(width).CopyTo(avih, 32);
            BitConverter.GetBytes(480).CopyTo(avih, 36);
            BitConverter.GetBytes(frames).CopyTo(strh, 32);
            File.WriteAllBytes(file, Riff("RIFF", "AVI ", Riff("LIST", "hdrl", Riff("avih", "", avih), Riff("LIST", "strl", Riff("strh", "", strh)))));
        }

        private static byte[] Riff(string id, string type, params byte[][] parts)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(parts.SelectMany(x => x)).ToArray();
            // Chunk layout: the 4-character id, then the body length as 4 little-endian bytes,
            // then the body. The body is the type followed by the parts; leaf chunks pass "" as
            // type, so their body is only the data.
            return Encoding.ASCII.GetBytes(id).Concat(BitConverter.GetBytes(body.Length)).Concat(body).ToArray();
        }

        private static byte[] Ebml(long id, params byte[][] parts)
        {
            byte[] body = parts.SelectMany(x => x).ToArray();
            // The id's bytes are reversed into big-endian order (BitConverter gives little-endian
            // on such hosts) and its leading zero bytes dropped, e.g. 0xE0 becomes one byte. The
            // size is a single byte 0x80|length, which only holds lengths below 128; every element
            // built here stays that short.
            return Enumerable.Reverse(BitConverter.GetBytes(id)).SkipWhile(x => x == 0).Concat(new[] { (byte)(0x80 | body.Length) }).Concat(body).ToArray();
        }

        private static byte[] Ebml(long id, params byte[] value)
        {
            // Overload for a single raw value, so callers can write Ebml(0xB0, 5, 0). It produces
            // the same bytes as passing the value as one part.
            return Ebml(id, new[] { value });
        }
    }
}
