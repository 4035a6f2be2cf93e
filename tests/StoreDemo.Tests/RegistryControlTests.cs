/*
 * Checks Registry_Control against the current user's registry. Screen-saver settings read back
 * what was written, and deleting the video list clears every numbered path and the count. With the
 * whole screen-saver key gone, each getter returns its own fallback.
 */
using Microsoft.Win32;
using Xunit;

namespace StoreDemo.Tests
{
    // Under Mono the registry is Mono's own emulation, kept under the user's home.
    [Collection("global state")]
    public class RegistryControlTests
    {
        [Fact]
        public void Screen_saver_values_round_trip()
        {
            Assert.True(Registry_Control.set_SSName_registry(@"C:\Windows\System32\BRIVERIA.scr"));
            Assert.Equal(@"C:\Windows\System32\BRIVERIA.scr", Registry_Control.get_SSName_registry());
            Registry_Control.set_ScreenSaver_state(1);
            Assert.Equal(1, Registry_Control.get_ScreenSaver_state());
            Registry_Control.set_scrVideoNumber_registry("2");
            Registry_Control.set_scrVideoPath_registry("2", "/data/videos/2.mp4");
            Assert.Equal("2", Registry_Control.get_scrVideoNumber_registry());
            Assert.Equal("/data/videos/2.mp4", Registry_Control.get_scrVideoPath_registry("2"));
        }

        [Fact]
        public void Deleting_the_video_list_removes_the_numbered_paths()
        {
            Registry_Control.set_scrVideoNumber_registry("2");
            Registry_Control.set_scrVideoPath_registry("1", "/data/videos/1.mp4");
            Registry_Control.set_scrVideoPath_registry("2", "/data/videos/2.mp4");

            // Paths were written for 1 and 2 and the count was 2; after the delete all three read
            // as absent.
            Registry_Control.delete_scrVideoPath_registry();

            // An absent value reads as the getters' default, 54088.
            Assert.Equal("54088", Registry_Control.get_scrVideoPath_registry("1"));
            Assert.Equal("54088", Registry_Control.get_scrVideoPath_registry("2"));
            Assert.Equal("54088", Registry_Control.get_scrVideoNumber_registry());
        }

        [Fact]
        public void A_missing_key_gives_each_getters_fallback()
        {
            // Passing false keeps the delete quiet when the key is already missing. With the key
            // gone, the fallbacks differ from the absent-value default above: -1, "null" or 0,
            // depending on the getter.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\BRIVERIA\ScreenSaver", false);
            Assert.Equal(-1, Registry_Control.get_ScreenSaver_state());
            Assert.Equal("null", Registry_Control.get_scrVideoNumber_registry());
            Assert.Equal("null", Registry_Control.get_scrVideoPath_registry());
            Assert.Equal("null", Registry_Control.get_Product_state());
            Assert.Equal(0, Registry_Control.get_ram_size());
        }
    }
}
