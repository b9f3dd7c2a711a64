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
            string key = "Software\\ProgramTests\\MRU" + System.Guid.NewGuid().ToString("N");
            try
            {
                MRUManager m = new MRUManager();
                m.maxNumberOfFiles = 3;
                m.Initialize(null, null, key);
                m.Add("a.fgn");
                m.Add("b.acq");
                m.Add("c.edi");
                m.Add("A.FGN");
                m.Add("d.fgn");
                Assert.Equal(new[] { "d.fgn", "A.FGN", "c.edi" }, m.mruList.ToArray());
                m.OnOwnerClosing(null, null);

                MRUManager next = new MRUManager();
                next.Initialize(null, null, key);
                Assert.Equal(new[] { "d.fgn", "A.FGN", "c.edi" }, next.mruList.ToArray());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }
    }
}
