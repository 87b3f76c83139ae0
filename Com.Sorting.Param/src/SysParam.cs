/*
 * Exposes the application settings as static properties. Each access reads or writes a string
 * config value under a fixed key, with no caching. Enum settings pass through EmHelper's label
 * conversions, and integer settings go through Convert.ToInt32 and ToString. The two PLC index
 * fields are plain writable in-memory values that are never stored in config.
 */
using System;
using Com.Common;

namespace Com.Sorting.Param
{
    public static class SysParam
    {
        private const string SysRunModelKey = "sysrunmodel";
        private const string UpdateUrlKey = "UpdateUrl";
        private const string TagModelKey = "TagModel";
        private const string LineCodeKey = "LineCode";
        private const string PlcQueryIntervalKey = "PlcQueryInterval";
        private const string ImsUrlKey = "ImsUrl";
        public static int PlcIndex = 1;
        public static int PlcIndex_Package = 2;

        private const string LedStartIpKey = "LedStartIp";

        public static int LineCode
        {
            // Convert.ToInt32 returns 0 when the value is null. It throws FormatException for
            // empty or non-numeric text, so a blank LineCode entry throws on read.
            get { return Convert.ToInt32(AppConfigHelper.GetValueByKey(LineCodeKey)); }
            set
            {
                AppConfigHelper.SetValueByKey(LineCodeKey, value.ToString());
            }
        }

        public static EmSysRunModel RunMode
        {
            get
            {
                // An unrecognized stored label reads as None, which SqlHelperFactory treats the
                // same as any non-development mode.
                return EmHelper.GetSysRunModelByString(AppConfigHelper.GetValueByKey(SysRunModelKey));
            }
            set
            {
                // Writing None stores the development label, so the next read returns Dev rather
                // than None.
                var str = EmHelper.SysRunModelConvertToString(value);
                AppConfigHelper.SetValueByKey(SysRunModelKey, str);
            }
        }

        public static string UpdateUrl
        {
            get { return AppConfigHelper.GetValueByKey(UpdateUrlKey); }
            set { AppConfigHelper.SetValueByKey(UpdateUrlKey, value); }
        }

        public static string ImsUrl
        {
            get { return AppConfigHelper.GetValueByKey(ImsUrlKey); }
            set { AppConfigHelper.SetValueByKey(ImsUrlKey, value); }
        }

        public static EmTagModel TagModel
        {
            get
            {
                return EmHelper.GetTagModelByString(AppConfigHelper.GetValueByKey(TagModelKey));
            }
            set
            {
                var str = EmHelper.TagModelConvertToString(value);
                AppConfigHelper.SetValueByKey(TagModelKey, str);
            }
        }

        public static int PlcQueryInterval
        {
            // This value is parsed the same way as LineCode: null gives 0, and empty or
            // non-numeric text throws instead of falling back to a default.
            get { return Convert.ToInt32(AppConfigHelper.GetValueByKey(PlcQueryIntervalKey)); }
            set
            {
                AppConfigHelper.SetValueByKey(PlcQueryIntervalKey, value.ToString());
            }
        }

        public static string LedStartIp
        {
            get { return AppConfigHelper.GetValueByKey(LedStartIpKey); }
            set { AppConfigHelper.SetValueByKey(LedStartIpKey, value); }
        }
    }
}
