/*
 * Parses a subtitle file of numbered blocks into time ranges with their text, and looks up the
 * text for a given time. The path constructor and setFilePath read the whole file with the
 * encoding from GetFileEncoding. Each then matches every block with one regex and adds each entry
 * whose times parse and whose text is non-empty to a dictionary. That dictionary is static, so all
 * instances share it; setFilePath clears it first, but the constructor does not. GetSubTitle scans
 * it for a range that contains the time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Globalization;


namespace StoreDemo
{
    class ReadSrt
    {

        /// <summary>
        /// Only the time of day of start and end matters, because ParseExact supplies a date and
        /// Between compares TimeOfDay alone.
        /// </summary>
        private class TimeSpanGap
        {
            private DateTime _startTime;
            private DateTime _endTime;

            public TimeSpanGap(String startTime, String endTime)
            {
                _startTime = DateTime.ParseExact(startTime, "hh:mm:ss,fff", CultureInfo.InvariantCulture);
                _endTime = DateTime.ParseExact(endTime, "hh:mm:ss,fff", CultureInfo.InvariantCulture);
            }

            public Boolean Between(TimeSpan wantCheck)
            {
                int ans1 = TimeSpan.Compare(_startTime.TimeOfDay, wantCheck);
                int ans2 = TimeSpan.Compare(_endTime.TimeOfDay, wantCheck);
                // Start is inclusive and end exclusive: for 00:00:01,500 --> 00:00:03,000, a check
                // of 1.5 s matches and 3.0 s does not.
                return (ans1 == -1 || ans1 == 0) && (ans2 == 1);
            }
        }

        private string _filePath = "";
        /// <summary>
        /// TimeSpanGap does not override Equals, so keys compare by reference and two identical
        /// ranges never collide on Add.
        /// </summary>
        private static Dictionary<TimeSpanGap, String> _list = new Dictionary<TimeSpanGap, String>();
        
        /// <summary>
        /// Blocks must use CRLF line endings, and the text is taken lazily up to the first blank
        /// line, so a final block with no trailing blank line is not matched.
        /// </summary>
        private Regex unit = new Regex(@"(?<sequence>\d+)\r\n(?<start>\d{2}\:\d{2}\:\d{2},\d{3}) --\> (?<end>\d{2}\:\d{2}\:\d{2},\d{3})\r\n(?<text>[\s\S]*?\r\n\r\n)", RegexOptions.Compiled | RegexOptions.ECMAScript);
        public ReadSrt() { }
        public ReadSrt(string filePath)
        {
            _filePath = filePath;

            Encoding fileEncoding = GetFileEncoding(filePath);
            StreamReader sr = new StreamReader(filePath, fileEncoding);
            string contents = sr.ReadToEnd();
            sr.Close();
            MatchCollection mc = unit.Matches(contents);
            foreach (Match m in mc)
            {
                TimeSpanGap timeSpanGap = null;
                String text = null;
                try
                {
                    String startTime = m.Groups["start"].Value;
                    String endTime = m.Groups["end"].Value;
                    // Line breaks inside the text are removed with no separator, so multi-line
                    // text runs together.
                    text = m.Groups["text"].Value.Replace("\r\n", "");
                    if ((!String.IsNullOrEmpty(startTime)) && (!String.IsNullOrEmpty(endTime)))
                    {
                        timeSpanGap = new TimeSpanGap(startTime, endTime);
                    }
                }
                catch
                {
                    // A time that ParseExact rejects throws, and only that block is dropped, not
                    // the whole file.
                    timeSpanGap = null;
                }
                if (timeSpanGap != null && !String.IsNullOrEmpty(text))
                {
                    _list.Add(timeSpanGap, text);
                }
            }
        }

        public string getFilePath()
        {
            return _filePath;
        }

        public void setFilePath(string filePath)
        {
            // Clearing first leaves only the new file's entries.
            _list.Clear();
            _filePath = filePath;

            Encoding fileEncoding = GetFileEncoding(filePath);
            StreamReader sr = new StreamReader(filePath, fileEncoding);
            string contents = sr.ReadToEnd();
            sr.Close();
            MatchCollection mc = unit.Matches(contents);
            foreach (Match m in mc)
            {
                TimeSpanGap timeSpanGap = null;
                String text = null;
                try
                {
                    String startTime = m.Groups["start"].Value;
                    String endTime = m.Groups["end"].Value;
                    text = m.Groups["text"].Value.Replace("\r\n", "");
                    if ((!String.IsNullOrEmpty(startTime)) && (!String.IsNullOrEmpty(endTime)))
                    {
                        timeSpanGap = new TimeSpanGap(startTime, endTime);
                    }
                }
                catch
                {
                    timeSpanGap = null;
                }
                if (timeSpanGap != null && !String.IsNullOrEmpty(text))
                {
                    _list.Add(timeSpanGap, text);
                }
            }

        }

        public Encoding GetFileEncoding(string srtFile)
        {
            // Always returns Encoding.Default; the path is not examined.
            return Encoding.Default;
        }

        /// <summary>
        /// 依據時間返回字幕
        /// </summary>
        /// <param name="checkTime"></param>
        /// <returns></returns>
        public string GetSubTitle(TimeSpan checkTime)
        {            
            // Returns the first containing range met in dictionary enumeration order, or null when
            // none contains checkTime or nothing is loaded.
            string result = null;
            foreach (KeyValuePair<TimeSpanGap, String> kvp in _list)
            {
                if (kvp.Key.Between(checkTime))
                {
                    result = kvp.Value;
                    break;
                }
            }            
            return result;
        }
    }
}
