using System.Collections.Generic;

namespace Com.Sorting.Repository
{
    /// <summary>
    /// Writes sorting data received as JSON into the sort_* tables, lists this line's batches and
    /// deletes a batch.
    /// </summary>
    public interface IDownRepo
    {
        List<string> GetSortBatchIds();

        bool AddBatch(string jsonStr);

        bool AddChannel(string jsonStr);

        bool AddProduct(string jsonStr);

        bool AddCust(string jsonStr);

        bool AddPath(string jsonStr);

        bool AddOrderMas(string jsonStr);

        bool AddOrderDet(string jsonStr);

        bool AddTag(string jsonStr);

        bool AddPackageMas(string jsonStr);

        bool AddPackageDet(string jsonStr);

        bool DeleteSortData(string id);
    }
}
