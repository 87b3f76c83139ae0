/*
 * Holds process-wide sorting status flags as static properties. The connection, start and
 * completion flags live only in memory and reset when the process restarts. The pause flag is
 * stored through the app config, so it survives a restart.
 */
using Com.Common;

namespace Com.Sorting.Param
{
    public class SortStatusParam
    {
        public static bool DbConnection { get; set; }

        public static bool PlcConnection { get; set; }

        public static bool PlcConnection_Package{ get; set; }

        public static bool IsStartSort { get; set; }

        public static bool IsCanCompleteSort { get; set; }
        private const string PauseStatusKey = "PauseStatus";
        public static bool IsPauseSort
        {
            get
            {
                // Only the exact stored text "1" means paused. Any other stored text reads as not
                // paused.
                return AppConfigHelper.GetValueByKey(PauseStatusKey).Equals("1");
            }
            set
            {
                var str = "0";
                if (value)
                {
                    str = "1";
                }
                AppConfigHelper.SetValueByKey(PauseStatusKey, str);
            }
        }
    }
}
