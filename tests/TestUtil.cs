using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Mono's libgdiplus can crash when two threads draw text at once, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garveren.Fenvazo.Tests
{
    static class TestUtil
    {
        /// <summary>A new path in a new temporary folder.</summary>
        public static string TempFile(string name = "test.log")
        {
            string dir = Path.Combine(Path.GetTempPath(), "fenvazo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>Pumps the message loop until the condition holds; fails after the timeout.</summary>
        public static void Until(Func<bool> done, int timeoutMs = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>The file's text, read while the logger keeps it open.</summary>
        public static string Read(string path)
        {
            if (!File.Exists(path)) return "";
            using (var sr = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return sr.ReadToEnd();
        }

        /// <summary>Waits until the logger's writer thread has put the text into the file.</summary>
        public static void WaitFor(string path, string text)
        {
            Until(() => Read(path).Contains(text));
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
