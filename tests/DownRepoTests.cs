/*
 * Tests DownRepo against a live MariaDB database. Each test builds rows with Rows, serialises them
 * to JSON, passes them to a DownRepo Add method, then reads them back through Query. AssertStored
 * usually does that reading and compares every matching column with the property of the same name.
 * Every id is this instance's _batchId plus a row index, so the duplicate-id and delete checks
 * reach exactly the rows one test wrote.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Com.Sorting.Param;
using Com.Sorting.Repository;
using MySqlConnector;
using Newtonsoft.Json;
using Xunit;

namespace Com.Sorting.Tests
{
    /// <summary>
    /// DownRepo's jobs on MariaDB through SqlHelperFactory.GetHelper(). Every test writes under a
    /// batch id of its own and reads the rows back with parameterised queries.
    /// </summary>
    public class DownRepoTests
    {
        /// <summary>
        /// Read once per process. Query and the direct sort_record insert open their own
        /// connections with it, separately from the helper DownRepo uses.
        /// </summary>
        private static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["Default"].ConnectionString;

        /// <summary>
        /// These are the tables the delete test checks by their batchid column. sort_batch is left
        /// out because its rows are keyed by id, and it is checked on its own.
        /// </summary>
        private static readonly string[] SortTables =
        {
            "sort_orderdet", "sort_ordermas", "sort_channel", "sort_cust", "sort_path", "sort_product",
            "sort_tag", "sort_packagedet", "sort_packagemas", "sort_record",
        };

        private readonly DownRepo _repo = new DownRepo();

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own repository and a
        /// fresh 32-hex-digit batch id.
        /// </summary>
        private readonly string _batchId = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Rows of type T for this test's batch: string properties hold their name and row number,
        /// int properties a number of their own (never 1, the shipped line code).
        /// </summary>
        private List<T> Rows<T>(int count) where T : new()
        {
            var rows = new List<T>();
            for (var i = 0; i < count; i++)
            {
                var row = new T();
                // Each row counts its int values up from its own thousand. Row 0 gets 1001, 1002
                // and so on, and row 1 gets 2001 onwards, so the values stay distinct across rows
                // while a type has fewer than 1000 properties.
                var number = 1000 * (i + 1);
                foreach (var property in typeof(T).GetProperties())
                {
                    number++;
                    // Properties that are not int receive a string such as "name0", so T may only
                    // have int and string properties.
                    property.SetValue(row, property.PropertyType == typeof(int) ? number : (object)(property.Name + i));
                }
                // id is overwritten after the loop, giving "<batch>-0", "<batch>-1" and so on. T
                // must have an id property, while batchId is optional, hence the null-conditional
                // call.
                typeof(T).GetProperty("id").SetValue(row, _batchId + "-" + i);
                typeof(T).GetProperty("batchId")?.SetValue(row, _batchId);
                rows.Add(row);
            }
            return rows;
        }

        private static DataTable Query(string sql, string value)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            using (var adapter = new MySqlDataAdapter(sql, connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@value", value);
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>
        /// Every column of the stored row holds the value of the property of the same name.
        /// </summary>
        private static void AssertStored<T>(string table, T row)
        {
            var id = (string)typeof(T).GetProperty("id").GetValue(row);
            var stored = Query("select * from " + table + " where id = @value", id);
            // This fails when the id matches no row or more than one row.
            Assert.Single(stored.Rows);
            foreach (DataColumn column in stored.Columns)
            {
                // Columns are matched to properties ignoring case, so a column named batchid pairs
                // with the batchId property. Columns with no matching property are skipped.
                var property = typeof(T).GetProperties().FirstOrDefault(x => x.Name.Equals(column.ColumnName, StringComparison.OrdinalIgnoreCase));
                if (property != null)
                {
                    // Both sides are compared as text, so an int property of 1001 matches a stored
                    // value whose ToString gives "1001".
                    Assert.Equal(property.GetValue(row).ToString(), stored.Rows[0][column].ToString());
                }
            }
        }

        [Fact]
        public void GetSortBatchIdsListsOnlyThisLinesBatches()
        {
            var batches = Rows<D_Batch>(2);
            // Row 1's lineCode is row 0's plus 1000, so making row 0's line current puts batch 1
            // on another line.
            SysParam.LineCode = batches[0].lineCode;
            Assert.True(_repo.AddBatch(JsonConvert.SerializeObject(batches)));

            var ids = _repo.GetSortBatchIds();
            Assert.Contains(batches[0].id, ids);
            Assert.DoesNotContain(batches[1].id, ids);
        }

        [Fact]
        public void AddBatchStoresEveryBatchAndRefusesEmptyOrDuplicateInput()
        {
            var batches = Rows<D_Batch>(3);
            Assert.True(_repo.AddBatch(JsonConvert.SerializeObject(batches)));
            batches.ForEach(x => AssertStored("sort_batch", x));

            // AddBatch gives false for an empty array, for JSON null, and for a batch whose id is
            // already stored. The third call resends the first of the three batches just written.
            Assert.False(_repo.AddBatch("[]"));
            Assert.False(_repo.AddBatch("null"));
            Assert.False(_repo.AddBatch(JsonConvert.SerializeObject(batches.Take(1))));
        }

        [Fact]
        public void ChannelsProductsAndPathsAreWrittenInChunksOfAHundred()
        {
            // 250 rows split into chunks of 100, 100 and 50, so row 249 lands in the partial last
            // chunk.
            var channels = Rows<D_Channel>(250);
            var products = Rows<D_Product>(250);
            var paths = Rows<D_Path>(250);
            Assert.True(_repo.AddChannel(JsonConvert.SerializeObject(channels)));
            Assert.True(_repo.AddProduct(JsonConvert.SerializeObject(products)));
            Assert.True(_repo.AddPath(JsonConvert.SerializeObject(paths)));

            foreach (var table in new[] { "sort_channel", "sort_product", "sort_path" })
            {
                Assert.Equal(250, Query("select * from " + table + " where batchid = @value", _batchId).Rows.Count);
            }
            AssertStored("sort_channel", channels[249]);
            AssertStored("sort_product", products[249]);
            AssertStored("sort_path", paths[249]);
            // Only batches refuse an empty list.
            Assert.True(_repo.AddChannel("[]"));
        }

        [Fact]
        public void AddCustNumbersEachRouteInOrderAcrossChunks()
        {
            // Route A holds 140 customers, so its numbering crosses the 100-row chunk boundary.
            // The last two customers have no route code and are numbered as a route of their own.
            var custs = Rows<D_Cust>(212);
            for (var i = 0; i < custs.Count; i++)
            {
                // With i from 0 to 209, the 70 indices divisible by 3 go to route B and the other
                // 140 go to A. Indices 210 and 211 get no route.
                custs[i].pathCode = i >= 210 ? null : i % 3 == 0 ? "B" : "A";
                // Sequences fall as i rises, from 2120 at i = 0 down to 10 at i = 211, so each
                // route's expected order is the reverse of insertion order.
                custs[i].custSequence = (custs.Count - i) * 10;
            }
            Assert.True(_repo.AddCust(JsonConvert.SerializeObject(custs)));

            var stored = Query("select id, sortIndex from sort_cust where batchid = @value", _batchId).Rows
                .Cast<DataRow>().ToDictionary(x => (string)x["id"], x => Convert.ToInt32(x["sortIndex"]));
            Assert.Equal(212, stored.Count);
            // The null route is a group too. In it, customer 211 (sequence 10) must get sortIndex
            // 1 and customer 210 (sequence 20) must get 2.
            foreach (var route in custs.GroupBy(x => x.pathCode))
            {
                var index = 0;
                foreach (var cust in route.OrderBy(x => x.custSequence))
                {
                    Assert.Equal(++index, stored[cust.id]);
                }
            }
        }

        [Fact]
        public void OrdersTagsAndPackagesStoreEveryValueInItsOwnColumn()
        {
            // One row per type is enough: every property value is distinct, so a value written to
            // the wrong column shows up as a mismatch in AssertStored.
            var orderMas = Rows<D_OrderMas>(1)[0];
            var orderDet = Rows<D_OrderDet>(1)[0];
            var tag = Rows<D_Tag>(1)[0];
            var packageMas = Rows<D_PackageMas>(1)[0];
            var packageDet = Rows<D_PackageDet>(1)[0];

            Assert.True(_repo.AddOrderMas(JsonConvert.SerializeObject(new[] { orderMas })));
            Assert.True(_repo.AddOrderDet(JsonConvert.SerializeObject(new[] { orderDet })));
            Assert.True(_repo.AddTag(JsonConvert.SerializeObject(new[] { tag })));
            Assert.True(_repo.AddPackageMas(JsonConvert.SerializeObject(new[] { packageMas })));
            Assert.True(_repo.AddPackageDet(JsonConvert.SerializeObject(new[] { packageDet })));

            AssertStored("sort_ordermas", orderMas);
            AssertStored("sort_orderdet", orderDet);
            AssertStored("sort_tag", tag);
            AssertStored("sort_packagemas", packageMas);
            AssertStored("sort_packagedet", packageDet);
        }

        [Fact]
        public void QuotedTextIsStoredIntactAndADuplicateIdFails()
        {
            var path = Rows<D_Path>(1)[0];
            // An apostrophe plus non-ASCII text checks that the value reaches the column
            // unchanged.
            path.pathName = "it's 中山路";
            Assert.True(_repo.AddPath(JsonConvert.SerializeObject(new[] { path })));
            AssertStored("sort_path", path);

            // Resending the same id must make AddPath return false rather than throw.
            Assert.False(_repo.AddPath(JsonConvert.SerializeObject(new[] { path })));
        }

        [Fact]
        public void DeleteSortDataRemovesTheBatchFromEveryTable()
        {
            var batch = Rows<D_Batch>(1)[0];
            // The batch's own id is the bare batch id, which is the sort_batch row DeleteSortData
            // must remove. Every other row carries that id in batchId.
            batch.id = _batchId;
            var other = Rows<D_Channel>(1)[0];
            // This channel has a different batchId and must survive the delete, which shows that
            // only matching rows are removed.
            other.id = other.batchId = _batchId + "-other";
            Assert.True(_repo.AddBatch(JsonConvert.SerializeObject(new[] { batch })));
            Assert.True(_repo.AddChannel(JsonConvert.SerializeObject(Rows<D_Channel>(1).Append(other))));
            Assert.True(_repo.AddCust(JsonConvert.SerializeObject(Rows<D_Cust>(1))));
            Assert.True(_repo.AddPath(JsonConvert.SerializeObject(Rows<D_Path>(1))));
            Assert.True(_repo.AddProduct(JsonConvert.SerializeObject(Rows<D_Product>(1))));
            Assert.True(_repo.AddOrderMas(JsonConvert.SerializeObject(Rows<D_OrderMas>(1))));
            Assert.True(_repo.AddOrderDet(JsonConvert.SerializeObject(Rows<D_OrderDet>(1))));
            Assert.True(_repo.AddTag(JsonConvert.SerializeObject(Rows<D_Tag>(1))));
            Assert.True(_repo.AddPackageMas(JsonConvert.SerializeObject(Rows<D_PackageMas>(1))));
            Assert.True(_repo.AddPackageDet(JsonConvert.SerializeObject(Rows<D_PackageDet>(1))));
            // sort_record is written directly, with both id and batchid set to the batch id, since
            // no DownRepo call here fills it.
            using (var connection = new MySqlConnection(ConnectionString))
            using (var command = new MySqlCommand("insert into sort_record (id, batchid) values (@value, @value)", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@value", _batchId);
                command.ExecuteNonQuery();
            }

            Assert.True(_repo.DeleteSortData(_batchId));
            foreach (var table in SortTables)
            {
                Assert.Empty(Query("select * from " + table + " where batchid = @value", _batchId).Rows);
            }
            Assert.Empty(Query("select * from sort_batch where id = @value", _batchId).Rows);
            // The channel under the other batch id is still there after the delete.
            Assert.Single(Query("select * from sort_channel where batchid = @value", other.batchId).Rows);

            // An id that has no rows left gives false.
            Assert.False(_repo.DeleteSortData(_batchId));
        }
    }
}
