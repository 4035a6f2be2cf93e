/*
 * Writes small subtitle files to temporary paths and checks which cue ReadSrt returns for a
 * position, and that loading a second file discards the first one's cues.
 */
using System;
using System.IO;
using Xunit;

namespace StoreDemo.Tests
{
    // ReadSrt keeps its cues in a static list.
    [Collection("global state")]
    public class ReadSrtTests
    {
        private static string Subtitles(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text.Replace("\n", "\r\n"));
            return path;
        }

        [Fact]
        public void The_cue_that_covers_a_position_is_shown_and_none_outside_any_cue()
        {
            var srt = new ReadSrt();
            srt.setFilePath(Subtitles("1\n00:00:01,000 --> 00:00:04,000\nHello\nthere\n\n2\n00:00:05,500 --> 00:00:06,000\nBye\n\n"));
            // A cue covers its start inclusively and its end exclusively: 999 ms and 4000 ms give
            // null, while 1000 and 3999 give the first cue; the lines of one cue are joined with
            // nothing between.
            Assert.Null(srt.GetSubTitle(TimeSpan.FromMilliseconds(999)));
            Assert.Equal("Hellothere", srt.GetSubTitle(TimeSpan.FromSeconds(1)));
            Assert.Equal("Hellothere", srt.GetSubTitle(TimeSpan.FromMilliseconds(3999)));
            Assert.Null(srt.GetSubTitle(TimeSpan.FromSeconds(4)));
            Assert.Equal("Bye", srt.GetSubTitle(TimeSpan.FromMilliseconds(5500)));
            Assert.Null(srt.GetSubTitle(TimeSpan.FromSeconds(6)));
        }

        [Fact]
        public void Loading_another_file_replaces_the_cues()
        {
            var srt = new ReadSrt();
            srt.setFilePath(Subtitles("1\n00:00:01,000 --> 00:00:02,000\nFirst\n\n"));
            srt.setFilePath(Subtitles("1\n00:00:03,000 --> 00:00:04,000\nSecond\n\n"));
            // 1500 ms lay in the first file's cue, so null shows that cue is gone.
            Assert.Null(srt.GetSubTitle(TimeSpan.FromMilliseconds(1500)));
            Assert.Equal("Second", srt.GetSubTitle(TimeSpan.FromMilliseconds(3500)));
        }
    }
}
