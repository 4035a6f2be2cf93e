/*
 * Checks that Setfiles lists numbered files starting at 1 and stops at the first missing number,
 * replacing whatever the list held.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace StoreDemo.Tests
{
    public class SetfilesTests
    {
        [Fact]
        public void Numbered_files_are_listed_up_to_the_first_gap()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
            Directory.CreateDirectory(folder);
            foreach (string name in new[] { "1.png", "2.png", "4.png", "1.mp4", "3.mp4" })
            {
                File.WriteAllText(folder + name, "");
            }

            var images = new List<string> { "stale" };
            Setfiles.setImageList(images, folder);
            // 3.png is missing, so 4.png is left out; among the videos 2.mp4 is missing, so 3.mp4
            // is left out too.
            Assert.Equal(new[] { folder + "1.png", folder + "2.png" }, images);

            var videos = new List<string> { "stale" };
            Setfiles.setVideoList(videos, folder);
            Assert.Equal(new[] { folder + "1.mp4" }, videos);
        }
    }
}
