// Tests of 003 Cache.
using System.Data;
using System.Web;
using GARLADOR.Cache;
using Xunit;

namespace GARLADOR.Tests
{
    public class CacheTests
    {
        [Fact]
        public void LoadKeepsTheTableUnderItsKeyAndANullTableLeavesItInPlace()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Rows.Add("Aspirin");

            CacheData.Load(CacheType.Drug.ToString(), dt);
            CacheData.Load(CacheType.Drug.ToString(), null);

            DataTable cached = (DataTable)HttpRuntime.Cache[CacheType.Drug.ToString()];
            Assert.Same(dt, cached);
            Assert.Equal("Aspirin", cached.Rows[0]["Name"]);
        }
    }
}
