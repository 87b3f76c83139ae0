namespace Com.Sorting.Param
{
    /// <summary>
    /// 系统运行模式
    /// </summary>
    public enum EmSysRunModel
    {
        /// <summary>
        /// 未定义
        /// </summary>
        None = -9999,
        /// <summary>
        /// 开发模式
        /// </summary>
        Dev = 0,
        /// <summary>
        /// 测试模式
        /// </summary>
        Test,
        /// <summary>
        /// 生产模式
        /// </summary>
        Prod,
    }
}
