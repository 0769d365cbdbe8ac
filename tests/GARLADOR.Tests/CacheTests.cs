// Tests of 003 Cache.
using System;
using System.Data;
using System.Web;
using GARLADOR.Cache;
using Xunit;

namespace GARLADOR.Tests
{
    public class CacheTests
    {
        /// <summary>
        /// Under Mono, starting HttpRuntime hands the AppDomain's configuration to System.Web, which
        /// hides the tests' App.config from the other tests; so the cache runs in a domain of its own.
        /// </summary>
        [Fact]
        public void LoadKeepsTheTableUnderItsKeyAndANullTableLeavesItInPlace()
        {
            AppDomain domain = AppDomain.CreateDomain("Cache", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(LoadTwiceAndReadBack);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void LoadTwiceAndReadBack()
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
