/*
 * Checks that SysParam and SortStatusParam settings persist through the settings file via
 * AppConfigHelper. Each test sets a property, reads the raw key with GetValueByKey, and then
 * writes unexpected text with SetValueByKey to see how the getter parses it. The last test checks
 * that SqlHelperFactory.GetHelper reaches the database and reuses its first helper.
 */
using System;
using Com.Common;
using Com.Sorting.Param;
using Xunit;

// Every test reads and writes the one settings file of this run, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Com.Sorting.Tests
{
    /// <summary>
    /// Settings are read from and written to this test run's own copy of the shipped App.config.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void RunModeReadsEachTextAndStoresNoneAsDev()
        {
            // Each mode has one fixed stored text. The loop checks both the text written and the
            // mode read back.
            var texts = new[] { ("开发", EmSysRunModel.Dev), ("测试", EmSysRunModel.Test), ("生产", EmSysRunModel.Prod) };
            foreach (var (text, mode) in texts)
            {
                SysParam.RunMode = mode;
                Assert.Equal(text, AppConfigHelper.GetValueByKey("sysrunmodel"));
                Assert.Equal(mode, SysParam.RunMode);
            }

            // Text that matches no mode reads back as None.
            AppConfigHelper.SetValueByKey("sysrunmodel", "unknown");
            Assert.Equal(EmSysRunModel.None, SysParam.RunMode);

            // Writing None stores the Dev text, so None does not survive a round trip.
            SysParam.RunMode = EmSysRunModel.None;
            Assert.Equal("开发", AppConfigHelper.GetValueByKey("sysrunmodel"));
        }

        [Fact]
        public void TagModeReadsBothTextsAndUnknownAsNeedScan()
        {
            SysParam.TagModel = EmTagModel.DontNeedScan;
            Assert.Equal("不需要扫码", AppConfigHelper.GetValueByKey("TagModel"));
            Assert.Equal(EmTagModel.DontNeedScan, SysParam.TagModel);

            SysParam.TagModel = EmTagModel.NeedScan;
            Assert.Equal("需要扫码", AppConfigHelper.GetValueByKey("TagModel"));
            Assert.Equal(EmTagModel.NeedScan, SysParam.TagModel);

            // Unknown text falls back to NeedScan, whereas an unknown run mode falls back to None.
            AppConfigHelper.SetValueByKey("TagModel", "unknown");
            Assert.Equal(EmTagModel.NeedScan, SysParam.TagModel);
        }

        [Fact]
        public void NumbersAndAddressesRoundTripAndNonNumericTextThrows()
        {
            SysParam.LineCode = 7;
            SysParam.PlcQueryInterval = 250;
            SysParam.UpdateUrl = "http://127.0.0.1:9000/update/";
            SysParam.ImsUrl = "http://127.0.0.1:9000/ims/";
            SysParam.LedStartIp = "127.0.0.2";

            Assert.Equal(7, SysParam.LineCode);
            Assert.Equal(250, SysParam.PlcQueryInterval);
            Assert.Equal("http://127.0.0.1:9000/update/", SysParam.UpdateUrl);
            Assert.Equal("http://127.0.0.1:9000/ims/", SysParam.ImsUrl);
            Assert.Equal("127.0.0.2", SysParam.LedStartIp);

            // Numeric settings are parsed on every read, so text that is not a number surfaces as
            // a FormatException from the getter.
            AppConfigHelper.SetValueByKey("LineCode", "line");
            AppConfigHelper.SetValueByKey("PlcQueryInterval", "fast");
            Assert.Throws<FormatException>(() => SysParam.LineCode);
            Assert.Throws<FormatException>(() => SysParam.PlcQueryInterval);
        }

        [Fact]
        public void PauseIsStoredAsOneAndOtherTextIsNotPaused()
        {
            SortStatusParam.IsPauseSort = true;
            Assert.Equal("1", AppConfigHelper.GetValueByKey("PauseStatus"));
            Assert.True(SortStatusParam.IsPauseSort);

            // Only the exact text "1" counts as paused, so even "true" reads as not paused.
            AppConfigHelper.SetValueByKey("PauseStatus", "true");
            Assert.False(SortStatusParam.IsPauseSort);
        }

        [Fact]
        public void GetHelperReachesTheDatabaseAndKeepsItsFirstHelper()
        {
            SysParam.RunMode = EmSysRunModel.Dev;
            var helper = SqlHelperFactory.GetHelper();
            // "select 1" returns a single cell holding 1.
            Assert.Equal(1, Convert.ToInt32(helper.ExecuteDataSet("select 1").Tables[0].Rows[0][0]));
            // A query the server rejects gives no data set.
            Assert.Null(helper.ExecuteDataSet("select * from no_such_table"));

            // GetHelper keeps the first helper it created, so changing RunMode afterwards still
            // returns that same instance.
            SysParam.RunMode = EmSysRunModel.Prod;
            Assert.Same(helper, SqlHelperFactory.GetHelper());
            // The empty name that every other run mode asks for resolves too.
            Assert.NotNull(SqlHelper.Create("").ExecuteDataSet("select 1"));
        }
    }
}
