/*
 * Checks that XMLControler writes attribute values into a settings file and reads them back by
 * XPath and attribute name. It also checks that a missing file, node or attribute reads as an
 * empty string. Each test starts from a fresh temp file seeded with known nodes.
 */
using System.IO;
using Xunit;

namespace StoreDemo.Tests
{
    public class XMLControlerTests
    {
        private static string SettingsFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<setting><store_demo price=\"10\" /><price_info en-us=\"Price\" /></setting>");
            return path;
        }

        [Fact]
        public void A_written_value_is_read_back_from_the_file()
        {
            string path = SettingsFile();
            XMLControler.writeXML(path, "//store_demo", "price", "25");
            // The unit attribute is not in the seed, so reading it back shows that writing can add
            // a new attribute.
            XMLControler.writeXML(path, "//store_demo", "unit", "TRY");
            Assert.Equal("25", XMLControler.readXML(path, "//store_demo", "price"));
            Assert.Equal("TRY", XMLControler.readXML(path, "//store_demo", "unit"));
            // A node that was never written keeps its seeded value.
            Assert.Equal("Price", XMLControler.readXML(path, "//price_info", "en-us"));
            // The new value must be saved to disk, not only held in memory.
            Assert.Contains("price=\"25\"", File.ReadAllText(path));
        }

        [Fact]
        public void A_missing_file_node_or_attribute_reads_as_empty()
        {
            string path = SettingsFile();
            // A file that does not exist reads as empty instead of throwing.
            Assert.Equal("", XMLControler.readXML(path + ".missing", "//store_demo", "price"));
            Assert.Equal("", XMLControler.readXML(path, "//features_image_title1", "en-us"));
            Assert.Equal("", XMLControler.readXML(path, "//store_demo", "ispromotion"));
        }
    }
}
