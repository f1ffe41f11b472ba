using System.IO;
using Xunit;

public class TabFileTests
{
    [Fact]
    public void FindsARowByKeyAndAColumnByHeaderAndGivesTheDefaultForAMissingCell()
    {
        string data = GameHost.Boot();
        GH_UpdateCkeck.USE_PACKAGE_RES = false;
        try
        {
            string dir = Path.Combine(data, GH_Application.mVersionBufferFolderName);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "tab_test.txt"), "id\tname\tprice\nint\tstring\tint\n-\t-\t-\n-\t-\t-\n7\tapple\t30\n9\tpear\n");
            TabFile t = new TabFile();
            t.Load("", "tab_test");
            string value;
            Assert.Equal(3, t.NRowLength);
            t.GetString(t.GetRowID("7"), t.GetColID("name"), "", out value);
            Assert.Equal("apple", value);
            t.GetString(t.GetRowID("9"), t.GetColID("price"), "0", out value);
            Assert.Equal("0", value);
            t.GetString(t.GetRowID("8"), t.GetColID("name"), "none", out value);
            Assert.Equal("none", value);
        }
        finally
        {
            GH_UpdateCkeck.USE_PACKAGE_RES = true;
        }
    }
}
