/*
 * Lazily creates one shared SqlHelper. It uses the "Dev" connection name in development mode and
 * an empty name otherwise.
 */
using Com.Common;

namespace Com.Sorting.Param
{
    public class SqlHelperFactory
    {
        private static SqlHelper _sqlHelper;

        public static SqlHelper GetHelper()
        {
            // The run mode is checked only on the first call, so later RunMode changes never
            // replace the cached helper.
            if (_sqlHelper != null)
            {
                return _sqlHelper;
            }

            if (SysParam.RunMode == EmSysRunModel.Dev)
            {
                _sqlHelper = SqlHelper.Create("Dev");
                return _sqlHelper;
            }

            _sqlHelper = SqlHelper.Create("");
            return _sqlHelper;
        }
    }
}
