/*
 * Tests GroupManager, which ties menu items to ObjectListView grouping by column, and Formatter's
 * size and resolution buckets. The first test binds two menu items to the size and quality
 * columns, each with a group key, a cell format and a group title. It then checks that checking
 * one item groups by its column, that checking the other unchecks the first, and that unchecking
 * removes the groups. The callback given to GroupManager reports the column now grouped by, or
 * null.
 */
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ROrganizer.Forms.Core;
using ROrganizer.Models;
using Xunit;

namespace BackEnd.Tests
{
    public class GroupingTests
    {
        public class Film
        {
            public string Name { get; set; }
            public long Size { get; set; }
            public Resolution Resolution { get; set; }
        }

        /// <summary>
        /// Each group becomes "Header:item texts" in display order, so the checks cover the order
        /// of the groups and the order of the items inside them.
        /// </summary>
        private static string[] Groups(ListView list)
        {
            return list.Groups.Cast<ListViewGroup>().Select(g => g.Header + ":" + string.Join(",", g.Items.Cast<ListViewItem>().Select(x => x.Text))).ToArray();
        }

        [Fact]
        public void CheckedItemGroupsByItsColumnUncheckedUngroups()
        {
            var name = new OLVColumn { AspectName = "Name" };
            var size = new OLVColumn { AspectName = "Size" };
            var quality = new OLVColumn { AspectName = "Resolution" };
            var list = new ObjectListView();
            list.Columns.AddRange(new[] { name, size, quality });
            var bySize = new ToolStripMenuItem();
            var byQuality = new ToolStripMenuItem();
            OLVColumn regrouped = name;
            // The callback records the current grouping column. It starts as name so the later
            // Same and Null checks see real changes.
            var groups = new GroupManager<Film, object>(list, x => regrouped = x);
            groups.Bind(bySize, size, null, SortOrder.Ascending);
            groups.SetKey(size, x => Formatter.GetSizeGroup(x.Size));
            groups.SetFormat<long>(size, Formatter.FormatSize);
            groups.SetTitle<long>(size, Formatter.FormatSizeGroup);
            groups.Bind(byQuality, quality, null, SortOrder.Descending);
            groups.SetKey(quality, x => Formatter.GetResolutionGroup(x.Resolution));
            groups.SetFormat<Resolution>(quality, Formatter.FormatResolution);
            groups.SetTitle<int?>(quality, Formatter.FormatResolutionGroup);
            // c has no Resolution and falls under Unknown. Sizes are 900, 3000 and 700 MB; 3000 MB
            // is about 2.93 GB and lands in "2 - 3 GB".
            list.Objects = new[] {
                new Film { Name = "c", Size = 900L << 20 },
                new Film { Name = "b", Size = 3000L << 20, Resolution = new Resolution(1920, 1080) },
                new Film { Name = "a", Size = 700L << 20, Resolution = new Resolution(1280, 720) } };
            // Sorting by name puts a before c inside the "Under 1 GB" group.
            list.Sort(name, SortOrder.Ascending);

            bySize.Checked = true;
            Assert.Equal(new[] { "Under 1 GB:a,c", "2 - 3 GB:b" }, Groups(list));
            // The first row's cells use the column formats: 700<<20 bytes shows as "700 MB", and
            // the resolution shows as "1280x720".
            Assert.Equal(new[] { "a", "700 MB", "1280x720" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text));

            byQuality.Checked = true;
            Assert.False(bySize.Checked);
            Assert.Same(quality, regrouped);
            // Quality was bound with Descending order, so HD 1080 comes before HD 720, with
            // Unknown last.
            Assert.Equal(new[] { "HD 1080:b", "HD 720:a", "Unknown:c" }, Groups(list));

            byQuality.Checked = false;
            // Unchecking the active item passes null to the callback and leaves the list with no
            // groups.
            Assert.Null(regrouped);
            Assert.Empty(list.Groups);
        }

        [Theory]
        [InlineData(1920, 800, 700, "HD 1080", "Under 1 GB")]
        [InlineData(1280, 544, 1024, "HD 720", "1 - 2 GB")]
        [InlineData(720, 576, 4500, "SD", "4 - 5 GB")]
        [InlineData(0, 0, 1023, "Unknown", "Under 1 GB")]
        public void FilesFallInQualityAndSizeGroups(int width, int height, long megabytes, string quality, string size)
        {
            // A width of 0 in the data means no resolution at all, passed as null.
            var resolution = width == 0 ? null : new Resolution(width, height);
            Assert.Equal(quality, Formatter.FormatResolutionGroup(Formatter.GetResolutionGroup(resolution)));
            Assert.Equal(size, Formatter.FormatSizeGroup(Formatter.GetSizeGroup(megabytes << 20)));
        }
    }
}
