namespace Com.Sorting.Param
{
    /// <summary>
    /// 标签模板
    /// </summary>
    public enum EmTagModel
    {
        /// <summary>
        /// 需要扫码
        /// </summary>
        NeedScan,
        /// <summary>
        /// 不需要扫描
        /// </summary>
        DontNeedScan,
    }
}
