using System.Linq;
using ObsaRex;
using ObsaRex.App_Code.Fetch;
using Xunit;

namespace Tests
{
    public class ObsaRexStartTests
    {
        [Fact]
        public void MainWindowHasItsThreeTabs()
        {
            TestEnv.Start();
            Assert.Same(TestEnv.Form, MainForm.BrivaviaMainForm);
            Assert.Equal(new[] { "Files to group", "Upload queue", "History" }, TestEnv.Form.tabControl.TabPages.Cast<System.Windows.Forms.TabPage>().Select(t => t.Text));
        }

        [Fact]
        public void FetchItemListDropsRepeatsButKeepsFileAndFolder()
        {
            var list = new FetchItemList();
            list.AddFile(@"C:\A.txt");
            list.AddFile(@"c:\a.TXT");
            list.AddFolder(@"C:\A.txt");
            Assert.Equal(new[] { FetchItem.FetchItemType.File, FetchItem.FetchItemType.Folder }, list.Select(i => i.ItemType).ToArray());
        }
    }
}
