namespace Com.Sorting.Domain
{
    /// <summary>
    /// 道口, the type lane data is cached under.
    /// </summary>
    public class channel
    {
    }

    /// <summary>
    /// 商品, the type product data is cached under.
    /// </summary>
    public class product
    {
    }

    /// <summary>
    /// 路由, the type route data is cached under.
    /// </summary>
    public class path
    {
    }
}
