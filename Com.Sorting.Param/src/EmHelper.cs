/*
 * Converts between the two enums and the fixed Chinese text labels kept as config values, in both
 * directions, so SysParam can store enum settings as strings. Parsing and formatting do not mirror
 * each other for unknown input: an unknown run-mode string parses to None, but None formats back
 * as the development label.
 */
using Com.Common;

namespace Com.Sorting.Param
{
    public class EmHelper
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Null, empty, padded or any other text falls to the
        /// default and returns None.
        /// </summary>
        public static EmSysRunModel GetSysRunModelByString(string str)
        {
            var rst = EmSysRunModel.None;
            switch (str)
            {
                case "开发":
                    rst = EmSysRunModel.Dev;
                    break;
                case "测试":
                    rst = EmSysRunModel.Test;
                    break;
                case "生产":
                    rst = EmSysRunModel.Prod;
                    break;
                default:
                    break;
            }

            return rst;
        }

        /// <summary>
        /// Any value other than Test or Prod, including None and undefined casts, returns the
        /// development label. A None read earlier therefore becomes Dev once it is written back.
        /// </summary>
        public static string SysRunModelConvertToString(EmSysRunModel model)
        {
            var rst = "开发";
            switch (model)
            {
                case EmSysRunModel.Dev:
                    rst = "开发";
                    break;
                case EmSysRunModel.Test:
                    rst = "测试";
                    break;
                case EmSysRunModel.Prod:
                    rst = "生产";
                    break;
                default:
                    break;
            }

            return rst;
        }

        /// <summary>
        /// Unknown or null text returns NeedScan, so an unset tag setting means a scan is required.
        /// </summary>
        public static EmTagModel GetTagModelByString(string str)
        {
            var rst = EmTagModel.NeedScan;
            switch (str)
            {
                case "需要扫码":
                    rst = EmTagModel.NeedScan;
                    break;
                case "不需要扫码":
                    rst = EmTagModel.DontNeedScan;
                    break;
                default:
                    break;
            }

            return rst;
        }

        /// <summary>
        /// These labels match GetTagModelByString exactly. Values outside the enum format as the
        /// scan-required label.
        /// </summary>
        public static string TagModelConvertToString(EmTagModel model)
        {
            var rst = "需要扫码";
            switch (model)
            {
                case EmTagModel.NeedScan:
                    rst = "需要扫码";
                    break;
                case EmTagModel.DontNeedScan:
                    rst = "不需要扫码";
                    break;
                default:
                    break;
            }

            return rst;
        }
    }
}
