/*
 * Checks that the recent-files list puts the newest name first, replaces a repeat even when its
 * case differs, keeps at most ten names, and is written on closing to the given registry key so
 * that a new manager reads the same list back.
 */
using melnoMex;
using Microsoft.Win32;
using Xunit;

namespace tests
{
    public class MRUManagerTests
    {
        [Fact]
        public void Recent_models_newest_first_without_repeats_kept_across_sessions()
        {
            // A fresh GUID in the key keeps each run's list apart, and the finally block deletes
            // the key even when an assertion fails.
            string key = "Software\\ProgramTests\\MRU" + System.Guid.NewGuid().ToString("N");
            try
            {
                MRUManager m = new MRUManager();
                m.Initialize(null, null, key);
                for (int i = 1; i <= 11; i++) m.Add("m" + i + ".fgn");
                // Eleven names push m1 out. Adding m3 again in capitals moves it to the front and
                // drops the lowercase entry, so ten names remain.
                m.Add("M3.FGN");
                string[] attesi = { "M3.FGN", "m11.fgn", "m10.fgn", "m9.fgn", "m8.fgn", "m7.fgn", "m6.fgn", "m5.fgn", "m4.fgn", "m2.fgn" };
                Assert.Equal(attesi, m.mruList.ToArray());
                m.OnOwnerClosing(null, null);

                MRUManager next = new MRUManager();
                next.Initialize(null, null, key);
                Assert.Equal(attesi, next.mruList.ToArray());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }
    }
}
