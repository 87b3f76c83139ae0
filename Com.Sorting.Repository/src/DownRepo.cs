/*
 * Writes sorting data that arrives as JSON text into the local sort_* tables, and also lists and
 * deletes that data by batch. Each public Add method deserializes a JSON array with
 * Newtonsoft.Json into one of the D_ entity types. It escapes every value through SqlSafe and
 * joins one INSERT per item into a multi-statement SQL string. AddBatch sends all its rows at
 * once. The other Add methods cut the list into chunks of size rows (100) and send each chunk
 * through the helper from SqlHelperFactory, reporting success only if every chunk gave a positive
 * result. AddChannel, AddProduct and AddPath then call BasicDataCache Invalidate with the first
 * item's batchId. DeleteSortData removes a batch from every table these methods fill, plus
 * sort_record, and deletes the batch row last.
 */
using Com.Sorting.Domain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Com.Common;
using Com.Sorting.Param;

namespace Com.Sorting.Repository
{

    /// <summary>
    /// Implements IDownRepo with SQL built as text. Its only field is the chunk size, which no
    /// method changes, so calls share no other state.
    /// </summary>
    public class DownRepo : IDownRepo
    {
        /// <summary>
        /// 每次插入数据条数
        /// </summary>
        private int size = 100;

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        private static object[] SqlSafe(params object[] values)
        {
            // A null array only arrives when a caller passes one explicitly. A single string
            // argument that is null is wrapped by params into a one-element array and goes through
            // the loop instead.
            if (values == null)
            {
                // Returning one null element keeps index 0 and the {0} placeholder valid for
                // callers such as DeleteSortData. An empty array here would make AppendFormat
                // throw a FormatException.
                return new object[] { null };
            }
            // A new array is filled so the caller's values stay unchanged. Positions match the
            // inputs one to one, which keeps each {n} placeholder aligned with its column.
            var result = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // Only string values are escaped. A null string also takes the as-is branch,
                // because the as cast yields null for it, and numbers pass through to be formatted
                // later by AppendFormat.
                var text = values[i] as string;
                // Doubling each single quote keeps it inside the quoted SQL literal: the text it's
                // becomes it''s, so the value cannot close the surrounding quotes early.
                result[i] = text == null ? values[i] : text.Replace("'", "''");
            }
            return result;
        }

        /// <summary>
        /// 获取分拣批次ID
        /// </summary>
        /// <returns></returns>
        public List<string> GetSortBatchIds()
        {
            // Only batches whose linecode equals this line's SysParam.LineCode are listed.
            string sql = string.Format("select id from sort_batch where linecode = '{0}' ", SqlSafe(SysParam.LineCode));
            // Runs the query through whichever helper SqlHelperFactory returns. Only the first
            // table of the returned DataSet is read.
            var dataSet = SqlHelperFactory.GetHelper().ExecuteDataSet(sql);
            // Callers must handle two different outcomes: null when the helper gave no DataSet or
            // no table, and an empty list when the table exists but has no rows.
            if (dataSet == null || dataSet.Tables.Count == 0)
            {
                return null;
            }
            var dataTable = dataSet.Tables[0];
            // Capacity is preset to the row count, so adding the ids never makes the list grow.
            var idList = new List<string>(dataTable.Rows.Count);
            foreach (DataRow dr in dataTable.Rows)
            {
                // Column 0 is the only selected column, id. ToString turns it into text whatever
                // its database type is.
                idList.Add(dr[0].ToString());
            }
            return idList;
        }

        /// <summary>
        /// Inserts every batch in the payload as one command with no chunking, unlike the other Add
        /// methods.
        /// </summary>
        public bool AddBatch(string jsonStr)
        {
            // Malformed JSON makes JsonConvert throw, and nothing here catches it. The JSON text
            // null yields a null list.
            var batches = JsonConvert.DeserializeObject<List<D_Batch>>(jsonStr);
            // Here an empty or null list counts as failure and returns false. The other Add
            // methods return true in the same case.
            if (batches == null || batches.Count == 0)
            {
                return false;
            }
            // One builder collects an INSERT per batch. With three batches, the string holds three
            // statements separated by semicolons.
            StringBuilder sb = new StringBuilder();
            foreach (D_Batch dBatch in batches)
            {
                // Every value, numbers included, is written inside single quotes. The placeholder
                // order {0} to {9} follows the column list, not the property order of D_Batch.
                sb.AppendFormat(@"INSERT INTO sort_batch
                (id,orderdate,linecode,batchcode,qty,custnum,custavgqty,ordernum,orderavgqty,pickdate)
                values
                ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}');",
                SqlSafe(dBatch.id, dBatch.orderDate, dBatch.lineCode,
                dBatch.batchCode, dBatch.qty, dBatch.custNum, dBatch.custAvgQty, dBatch.orderNum, dBatch.orderAvgQty, dBatch.pickDate));
            }
            // The whole payload goes in one ExecuteNonQuery call. True means the helper returned a
            // positive value.
            return SqlHelperFactory.GetHelper().ExecuteNonQuery(sb.ToString()) > 0;
        }

        /// <summary>
        /// Chunked insert of channel rows into sort_channel, followed by a cache invalidation for
        /// the first channel's batch.
        /// </summary>
        public bool AddChannel(string jsonStr)
        {
            var channels = JsonConvert.DeserializeObject<List<D_Channel>>(jsonStr);
            if (channels == null || channels.Count == 0)
            {
                // An empty or null channel list is treated as success with nothing written.
                return true;
            }
            StringBuilder sb = new StringBuilder();
            // One helper instance is fetched once and used for every chunk.
            var helper = SqlHelperFactory.GetHelper();
            // The chunk count rounds up. 250 channels with size 100 give ceil(2.5) = 3 chunks of
            // 100, 100 and 50. The double cast matters, because integer division 250 / 100 would
            // give 2 and drop the last 50.
            var executeNum = (int)Math.Ceiling((double)channels.Count / size);
            // One flag per chunk, set in order. A failed chunk does not stop later chunks from
            // running.
            bool[] result = new bool[executeNum];
            for (int i = 0; i < executeNum; i++)
            {
                // Skip and Take walk the list by position. Chunk i covers items i*size through
                // i*size+size-1, and the last chunk takes whatever remains.
                var channelArr = channels.Skip(i * size).Take(size).ToList();
                foreach (var channel in channelArr)
                {
                    // The 13 placeholders map by position to the column list. Adding a column
                    // means changing the column list, the placeholder list and the SqlSafe
                    // arguments together.
                    sb.AppendFormat(
                        @"INSERT INTO sort_channel
                        (id,channelcode,productcode,entryqty,stockqty,batchid,qty,channelname,linecode,sublinecode,
		                mcsdownno,carcode,isdynamic)
                        values
                        ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}');",
                        SqlSafe(channel.id, channel.channelCode, channel.productCode, channel.entryQty, channel.stockQty,
                        channel.batchId, channel.qty, channel.channelName, channel.lineCode, channel.subLineCode,
                        channel.mcsDownNo, channel.carCode, channel.isDynamic));
                }
                // Each chunk is sent as one multi-statement command, and its flag records whether
                // the helper returned a positive value.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                // Clearing is required. Without it, chunk 2's command would still contain chunk
                // 1's rows and insert them twice.
                sb.Clear();
            }
            // Invalidate is called once, after all chunks ran, whether or not they succeeded. Only
            // the first channel's batchId is passed.
            if (channels.Count > 0)
            {
                // Items in the same payload whose batchId differs from the first one cause no
                // invalidation call of their own.
                BasicDataCache<channel>.Invalidate(channels[0].batchId);
            }
            // True only when every chunk's command returned a positive result. This method does
            // not undo chunks that already ran when a later one fails.
            return result.All(x => x);
        }

        /// <summary>
        /// Same chunked flow as AddChannel. It writes sort_product rows and then invalidates the
        /// product cache for the first product's batch.
        /// </summary>
        public bool AddProduct(string jsonStr)
        {
            var products = JsonConvert.DeserializeObject<List<D_Product>>(jsonStr);
            if (products == null || products.Count == 0)
            {
                // Empty or null input writes nothing and reports success.
                return true;
            }
            StringBuilder sb = new StringBuilder();
            var helper = SqlHelperFactory.GetHelper();
            // 100 products give exactly one chunk. 101 products give two chunks, the second
            // holding a single row.
            var executeNum = (int)Math.Ceiling((double)products.Count / size);
            bool[] result = new bool[executeNum];
            for (int i = 0; i < executeNum; i++)
            {
                // ToList fixes the chunk's items before the statements for it are built.
                var productArr = products.Skip(i * size).Take(size).ToList();
                foreach (var product in productArr)
                {
                    // 18 placeholders, {0} to {17}. The SqlSafe argument order must follow the
                    // column list, which puts height before length and width and buyprice before
                    // costprice and tradeprice, unlike the property order in D_Product.
                    sb.AppendFormat(
                        @"INSERT INTO sort_product
                        (id,productcode,qty,prepareqty,batchid,stockqty,ledproductname,productname,
		                productheight,productlength,productwidth,buyprice,costprice,tradeprice,stackqty,
                        jqty,barcode,jbarcode)
                        values
                        ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}',
                        '{13}','{14}','{15}','{16}','{17}');",
                        SqlSafe(product.id, product.productCode, product.qty, product.prepareQty, product.batchId,
                        product.stockQty, product.ledProductName, product.productName, product.productHeight,
                        product.productLength, product.productWidth, product.buyPrice, product.costPrice,
                        product.tradePrice, product.stackQty, product.jqty, product.barCode, product.jBarCode));
                }
                // One command per chunk. Its positive-or-not result goes into that chunk's flag.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                // Reset before the next chunk so each command holds only its own rows.
                sb.Clear();
            }
            if (products.Count > 0)
            {
                // Only the first product's batchId is passed, after every chunk has run.
                BasicDataCache<product>.Invalidate(products[0].batchId);
            }
            // A single false chunk makes the whole call return false.
            return result.All(x => x);
        }

        /// <summary>
        /// Inserts customers in pathCode then custSequence order and numbers them within each path,
        /// writing that number into the sortIndex column.
        /// </summary>
        public bool AddCust(string jsonStr)
        {
            // Deserialized into D_Cust items. Malformed JSON throws from JsonConvert, uncaught
            // here.
            var custs = JsonConvert.DeserializeObject<List<D_Cust>>(jsonStr);
            if (custs == null || custs.Count == 0)
            {
                return true;
            }
            StringBuilder sb = new StringBuilder();
            var helper = SqlHelperFactory.GetHelper();
            // tempPath holds the pathCode of the previously written customer. Like sort, it lives
            // outside the chunk loop so numbering carries on across chunk boundaries.
            string tempPath = string.Empty;
            // Sorting groups customers of one path together, which the numbering below depends on.
            // Unsorted input A, B, A would give 1, 1, 1 instead of 1, 2 for path A and 1 for B.
            custs = custs.OrderBy(x => x.pathCode).ThenBy(x => x.custSequence).ToList();
            var executeNum = (int)Math.Ceiling((double)custs.Count / size);
            bool[] result = new bool[executeNum];
            // Position inside the current path. It starts at 0 and is set to 1 by the first
            // customer.
            int sort = 0;
            for (int i = 0; i < executeNum; i++)
            {
                // Chunks are taken from the sorted list, so chunk boundaries can fall inside a
                // path.
                var custArr = custs.Skip(i * size).Take(size).ToList();
                foreach (var cust in custArr)
                {
                    // A pathCode change restarts numbering: paths A, A, B, B, B give sortIndex 1,
                    // 2, 1, 2, 3. If customers 100 and 101 share a path, customer 101 gets the
                    // next number even though it falls in the second chunk.
                    if (!string.Equals(tempPath, cust.pathCode))
                    {
                        sort = 1;
                        tempPath = cust.pathCode;
                    }
                    else
                    {
                        sort++;
                    }
                    // sort is the last argument and fills sortIndex. The other 13 values come
                    // straight from the item.
                    sb.AppendFormat(
                        @"INSERT INTO sort_cust
                    (id,custcode,serialnumber,pathcode,qty,batchid,custname,custsequence,driver,licensecode,
                        manager,phone,address,sortIndex)
                    values
                        ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}','{13}');",
                        SqlSafe(cust.id, cust.custCode, cust.serialNumber, cust.pathCode, cust.qty, cust.batchId,
                        cust.custName, cust.custSequence, cust.driver, cust.licenseCode, cust.manager, cust.phone,
                        cust.address, sort));
                }
                // Each chunk is sent and its result recorded before the builder is cleared for the
                // next one.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                sb.Clear();
            }
            // No cache invalidation follows here, unlike AddChannel, AddProduct and AddPath.
            return result.All(x => x);
        }

        /// <summary>
        /// Chunked insert into sort_path, followed by invalidating the path cache for the first
        /// path's batchId.
        /// </summary>
        public bool AddPath(string jsonStr)
        {
            // Empty or null input returns true below without touching the database.
            var paths = JsonConvert.DeserializeObject<List<D_Path>>(jsonStr);
            if (paths == null || paths.Count == 0)
            {
                return true;
            }
            StringBuilder sb = new StringBuilder();
            var helper = SqlHelperFactory.GetHelper();
            // Rounds up the same way as the other Add methods, so the last chunk may hold fewer
            // than size rows.
            var executeNum = (int)Math.Ceiling((double)paths.Count / size);
            bool[] result = new bool[executeNum];
            for (int i = 0; i < executeNum; i++)
            {
                var pathArr = paths.Skip(i * size).Take(size).ToList();
                foreach (var path in pathArr)
                {
                    // Ten placeholders, {0} to {9}. sortIndex here is copied from the payload, not
                    // computed as in AddCust.
                    sb.AppendFormat(
                        @"INSERT INTO sort_path
                    (id,pathcode,qty,batchid,pathname,pathsequence,sortindex,areacode,areaname,areasequence)
                    values
                    ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}');",
                        SqlSafe(path.id, path.pathCode, path.qty, path.batchId, path.pathName, path.pathSequence, path.sortIndex,
                        path.areaCode, path.areaName, path.areaSequence));
                }
                // One command per chunk of up to 100 paths.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                sb.Clear();
            }
            if (paths.Count > 0)
            {
                // Called once per payload, with the first path's batchId only.
                BasicDataCache<path>.Invalidate(paths[0].batchId);
            }
            // True only if every chunk's command gave a positive result.
            return result.All(x => x);
        }

        /// <summary>
        /// Chunked insert of order headers into sort_ordermas. No cache is invalidated afterwards.
        /// </summary>
        public bool AddOrderMas(string jsonStr)
        {
            var mas = JsonConvert.DeserializeObject<List<D_OrderMas>>(jsonStr);
            if (mas == null || mas.Count == 0)
            {
                // Empty or null input writes nothing and reports success.
                return true;
            }
            StringBuilder sb = new StringBuilder();
            var helper = SqlHelperFactory.GetHelper();
            // For example, 1000 headers give 10 chunks of 100 statements each.
            var executeNum = (int)Math.Ceiling((double)mas.Count / size);
            bool[] result = new bool[executeNum];
            for (int i = 0; i < executeNum; i++)
            {
                var masArr = mas.Skip(i * size).Take(size).ToList();
                foreach (var ma in masArr)
                {
                    // 20 placeholders, {0} to {19}. The argument order follows the column list, so
                    // custSequence, pathCode, pathName and pathSequence come last, in that order.
                    sb.AppendFormat(
                        @"INSERT INTO sort_ordermas
                    (id,ordercode,serialno,sublinecode,sublineqty,totalqty,exportno,custcode,batchid,
                     sortSequence,mergeflag,pickindex,orderDate,lineCode,batchCode,custName,custSequence,pathCode,
                    pathName,pathsequence
                    )
                    values
                    ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}',
                    '{13}','{14}','{15}','{16}','{17}','{18}','{19}');",
                        SqlSafe(ma.id, ma.orderCode, ma.serialNo, ma.subLineCode, ma.subLineQty, ma.totalQty, ma.exportNo,
                        ma.custCode, ma.batchId, ma.sortSequence, ma.mergeFlag, ma.pickIndex,
                        ma.orderDate, ma.lineCode, ma.batchCode, ma.custName, ma.custSequence, ma.pathCode,
                        ma.pathName, ma.pathSequence));
                }
                // Each chunk of headers is sent as one command.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                sb.Clear();
            }
            // A false flag from any chunk makes the whole call false.
            return result.All(x => x);
        }

        /// <summary>
        /// Chunked insert of order lines into sort_orderdet. Each item's orderMasId is written to
        /// the ordermasid column.
        /// </summary>
        public bool AddOrderDet(string jsonStr)
        {
            // Deserialized into D_OrderDet items, one INSERT per item.
            var dets = JsonConvert.DeserializeObject<List<D_OrderDet>>(jsonStr);
            if (dets == null || dets.Count == 0)
            {
                return true;
            }
            StringBuilder sb = new StringBuilder();
            var helper = SqlHelperFactory.GetHelper();
            // Same round-up chunk count as the other Add methods.
            var executeNum = (int)Math.Ceiling((double)dets.Count / size);
            bool[] result = new bool[executeNum];
            for (int i = 0; i < executeNum; i++)
            {
                var detArr = dets.Skip(i * size).Take(size).ToList();
                foreach (var det in detArr)
                {
                    // Eight placeholders, {0} to {7}, in column-list order.
                    sb.AppendFormat(
                        @"INSERT INTO sort_orderdet
                    (id,channelcode,productcode,qty,ordermasid,batchid,channelName,productName)
                    values
                    ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}');",
                        SqlSafe(det.id, det.channelCode, det.productCode, det.qty, det.orderMasId,
                        det.batchId, det.channelName, det.productName));
                }
                // One command per chunk of up to 100 lines.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                sb.Clear();
            }
            // True only when every chunk succeeded. Earlier chunks stay written if a later one
            // fails.
            return result.All(x => x);
        }

        /// <summary>
        /// Chunked insert of tag rows into sort_tag. No cache invalidation follows.
        /// </summary>
        public bool AddTag(string jsonStr)
        {
            // Malformed JSON throws from JsonConvert. Null or empty input returns true.
            var tags = JsonConvert.DeserializeObject<List<D_Tag>>(jsonStr);
            if (tags == null || tags.Count == 0)
            {
                return true;
            }
            StringBuilder sb = new StringBuilder();
            var helper = SqlHelperFactory.GetHelper();
            // For example, 5 tags give one chunk and 205 tags give three.
            var executeNum = (int)Math.Ceiling((double)tags.Count / size);
            bool[] result = new bool[executeNum];
            for (int i = 0; i < executeNum; i++)
            {
                var tagArr = tags.Skip(i * size).Take(size).ToList();
                foreach (var tag in tagArr)
                {
                    // Nine placeholders, {0} to {8}. packageNo precedes subLineCode in both the
                    // column list and the argument list.
                    sb.AppendFormat(
                        @" INSERT INTO sort_tag
                    (id,batchid,serialno,packageno,sublinecode,custserialnumber,productcode,channelcode,sequence)
                    values
                    ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}');",
                        SqlSafe(tag.id, tag.batchId, tag.serialNo, tag.packageNo, tag.subLineCode, tag.custSerialNumber,
                        tag.productCode, tag.channelCode, tag.sequence));
                }
                // Each chunk's command result is recorded in its own flag.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                sb.Clear();
            }
            // Returns true only if every chunk returned a positive value.
            return result.All(x => x);
        }

        /// <summary>
        /// Deserializes the JSON, then hands the list to the private overload, which does the
        /// inserting.
        /// </summary>
        public bool AddPackageMas(string jsonStr)
        {
            // Malformed JSON throws here before any SQL is built.
            var packageMasInfo =
                JsonConvert.DeserializeObject<List<D_PackageMas>>(jsonStr);
            // The argument is a List<D_PackageMas>, so this binds to the private list overload
            // rather than calling itself. A JSON null reaches that overload as a null list and is
            // reported as success.
            return AddPackageMas(packageMasInfo);
        }

        /// <summary>
        /// Deserializes the JSON and passes the list to the private overload that writes
        /// sort_packagedet.
        /// </summary>
        public bool AddPackageDet(string jsonStr)
        {
            // Malformed JSON throws here. A JSON null gives a null list, which the overload treats
            // as success.
            var packageDetInfo =
               JsonConvert.DeserializeObject<List<D_PackageDet>>(jsonStr);
            // Binds to the private List<D_PackageDet> overload by argument type.
            return AddPackageDet(packageDetInfo);
        }

        /// <summary>
        /// Writes already deserialized package headers in chunks of size rows.
        /// </summary>
        private bool AddPackageMas(List<D_PackageMas> list)
        {
            if (list == null || list.Count == 0)
            {
                // Null or empty list: nothing is written and true is returned.
                return true;
            }
            StringBuilder sb = new StringBuilder();
            var helper = SqlHelperFactory.GetHelper();
            // Chunk count rounds up, so 150 headers give chunks of 100 and 50.
            var executeNum = (int)Math.Ceiling((double)list.Count / size);
            bool[] result = new bool[executeNum];
            for (int i = 0; i < executeNum; i++)
            {
                var packageMasArr = list.Skip(i * size).Take(size).ToList();
                foreach (var packageMas in packageMasArr)
                {
                    // 14 placeholders, {0} to {13}, in column-list order.
                    sb.AppendFormat(
                        @"INSERT INTO sort_packagemas
                    (id,batchId,pathcode,packageno,exportno,qty,station,mergeFlag,finishFlag,
                    orderDate,lineCode,batchCode,pathName,pathsequence)
                    values
                    ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}','{13}');",
                        SqlSafe(packageMas.id, packageMas.batchId, packageMas.pathCode, packageMas.packageNo,
                        packageMas.exportNo, packageMas.qty, packageMas.station, packageMas.mergeFlag, packageMas.finishFlag,
                        packageMas.orderDate, packageMas.lineCode, packageMas.batchCode, packageMas.pathName, packageMas.pathSequence));
                }

                // One command per chunk. Its positive-or-not result becomes that chunk's flag.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                sb.Clear();
            }
            // True only when every chunk succeeded.
            return result.All(x => x);
        }

        /// <summary>
        /// Writes already deserialized package lines in chunks of size rows.
        /// </summary>
        private bool AddPackageDet(List<D_PackageDet> list)
        {
            if (list == null || list.Count == 0)
            {
                // Null or empty list: nothing is written and true is returned.
                return true;
            }

            StringBuilder sb = new StringBuilder();
            var helper = SqlHelperFactory.GetHelper();
            // Same round-up chunking as the other Add methods.
            var executeNum = (int)Math.Ceiling((double)list.Count / size);
            bool[] result = new bool[executeNum];
            for (int i = 0; i < executeNum; i++)
            {
                var packageDetArr = list.Skip(i * size).Take(size).ToList();
                foreach (var packageDet in packageDetArr)
                {
                    // 17 placeholders, {0} to {16}. masId fills the masid column, and the
                    // arguments follow the column list through productName.
                    sb.AppendFormat(
                        @"INSERT INTO sort_packagedet
                    (id,masid,serialno,custcode,productcode,channelcode,sequence,
                    layerNo,packageStationNo,orderCode,qty,batchId,pickIndex,custName,custSequence,
                    channelName,productName)
                    values
                    ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}','{13}','{14}','{15}','{16}');",
                        SqlSafe(packageDet.id, packageDet.masId, packageDet.serialNo, packageDet.custCode,
                        packageDet.productCode, packageDet.channelCode, packageDet.sequence, packageDet.layerNo, packageDet.packageStationNo,
                        packageDet.orderCode, packageDet.qty, packageDet.batchId, packageDet.pickIndex,
                        packageDet.custName, packageDet.custSequence,
                        packageDet.channelName, packageDet.productName));
                }

                // Each chunk goes to the database as a single multi-statement command.
                result[i] = helper.ExecuteNonQuery(sb.ToString()) > 0;
                sb.Clear();
            }
            // A false flag from any chunk makes the call return false.
            return result.All(x => x);
        }

        /// <summary>
        /// Removes everything stored for one batch: rows whose batchid matches in ten tables, then
        /// the sort_batch row whose id matches.
        /// </summary>
        public bool DeleteSortData(string id)
        {
            // Index 0 holds the escaped id. A null id comes back as null, which AppendFormat
            // writes as nothing between the quotes.
            var safeId = SqlSafe(id)[0];
            StringBuilder sb = new StringBuilder();
            // All eleven DELETE statements are joined into one string, so they are sent in a
            // single call.
            sb.AppendFormat("DELETE FROM sort_orderdet WHERE batchid = '{0}';", safeId);
            sb.AppendFormat("DELETE FROM sort_ordermas WHERE batchid = '{0}';", safeId);
            sb.AppendFormat("DELETE FROM sort_channel WHERE batchid = '{0}';", safeId);
            sb.AppendFormat("DELETE FROM sort_cust WHERE batchid = '{0}';", safeId);
            sb.AppendFormat("DELETE FROM sort_path WHERE batchid = '{0}';", safeId);
            sb.AppendFormat("DELETE FROM sort_product WHERE batchid = '{0}';", safeId);
            sb.AppendFormat("DELETE FROM sort_tag WHERE batchid = '{0}';", safeId);
            sb.AppendFormat("DELETE FROM sort_packagedet WHERE batchid = '{0}';", safeId);
            sb.AppendFormat("DELETE FROM sort_packagemas WHERE batchid = '{0}';", safeId);
            // sort_record is cleared here even though none of the Add methods in this class writes
            // to it.
            sb.AppendFormat("DELETE FROM sort_record WHERE batchid = '{0}';", safeId);
            // The batch row is deleted last, after every table that refers to it by batchid.
            sb.AppendFormat("DELETE FROM sort_batch WHERE id = '{0}';", safeId);
            // The result reflects one ExecuteNonQuery call over all eleven statements, not a
            // separate check per table.
            return SqlHelperFactory.GetHelper().ExecuteNonQuery(sb.ToString()) > 0;
        }
    }

    #region MCS实体

    /// <summary>
    /// 批次表实体
    /// </summary>
    public class D_Batch
    {
        /// <summary>
        /// 标识
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 下发日期
        /// </summary>
        public string orderDate { get; set; }
        /// <summary>
        /// 线体编码
        /// </summary>
        public int lineCode { get; set; }
        /// <summary>
        /// 批次编码
        /// </summary>
        public string batchCode { get; set; }
        /// <summary>
        /// 客户总数
        /// </summary>
        public int custNum { get; set; }
        /// <summary>
        /// 客户平均行数
        /// </summary>
        public int custAvgQty { get; set; }
        /// <summary>
        /// 总单数
        /// </summary>
        public int orderNum { get; set; }
        /// <summary>
        /// 每单平均行数
        /// </summary>
        public int orderAvgQty { get; set; }
        /// <summary>
        /// 拣货日期
        /// </summary>
        public string pickDate { get; set; }
        /// <summary>
        /// 总数量
        /// </summary>
        public int qty { get; set; }
    }

    /// <summary>
    /// 道口表实体
    /// </summary>
    public class D_Channel
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 道口编码
        /// </summary>
        public string channelCode { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string productCode { get; set; }
        /// <summary>
        /// 入口数量
        /// </summary>
        public int entryQty { get; set; }
        /// <summary>
        /// 库存数量
        /// </summary>
        public int stockQty { get; set; }
        /// <summary>
        /// 批次标识
        /// </summary>
        public string batchId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int qty { get; set; }
        /// <summary>
        /// 道口名称
        /// </summary>
        public string channelName { get; set; }
        /// <summary>
        /// MCS下发编号
        /// </summary>
        public int mcsDownNo { get; set; }
        /// <summary>
        /// 下发子线编码
        /// </summary>
        public int subLineCode { get; set; }
        /// <summary>
        /// 下发线体编码
        /// </summary>
        public int lineCode { get; set; }
        /// <summary>
        /// 下发车次
        /// </summary>
        public int carCode { get; set; }
        /// <summary>
        /// 是否为动态
        /// </summary>
        public int isDynamic { get; set; }
    }

    /// <summary>
    /// 客户表实体
    /// </summary>
    public class D_Cust
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string custCode { get; set; }
        /// <summary>
        /// 客户流水号
        /// </summary>
        public int serialNumber { get; set; }
        /// <summary>
        /// 路由编码
        /// </summary>
        public string pathCode { get; set; }
        /// <summary>
        /// 批次码
        /// </summary>
        public string batchId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int qty { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string custName { get; set; }
        /// <summary>
        /// 客户顺序
        /// </summary>
        public int custSequence { get; set; }
        /// <summary>
        /// 负责人
        /// </summary>
        public string manager { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// 车牌
        /// </summary>
        public string licenseCode { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string phone { get; set; }
        /// <summary>
        /// 司机
        /// </summary>
        public string driver { get; set; }
    }

    /// <summary>
    /// 订单详情
    /// </summary>
    public class D_OrderDet
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 道口码
        /// </summary>
        public string channelCode { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string productCode { get; set; }
        /// <summary>
        /// 下发数量
        /// </summary>
        public int qty { get; set; }
        /// <summary>
        /// 订单实体标识
        /// </summary>
        public string orderMasId { get; set; }
        /// <summary>
        /// 批次码
        /// </summary>
        public string batchId { get; set; }
        /// <summary>
        /// 道口名称
        /// </summary>
        public string channelName { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string productName { get; set; }
    }

    /// <summary>
    /// 订单实体
    /// </summary>
    public class D_OrderMas
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 订单码
        /// </summary>
        public string orderCode { get; set; }
        /// <summary>
        /// 订单导出时流水号
        /// </summary>
        public int serialNo { get; set; }
        /// <summary>
        /// 子线编码
        /// </summary>
        public int subLineCode { get; set; }
        /// <summary>
        /// 子线数量
        /// </summary>
        public int subLineQty { get; set; }
        /// <summary>
        /// 总数量
        /// </summary>
        public int totalQty { get; set; }
        /// <summary>
        /// 日期编号
        /// </summary>
        public int exportNo { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string custCode { get; set; }
        /// <summary>
        /// 批次码
        /// </summary>
        public string batchId { get; set; }
        /// <summary>
        /// 分拣顺序
        /// </summary>
        public int sortSequence { get; set; }
        /// <summary>
        /// 合单标识
        /// </summary>
        public int mergeFlag { get; set; }
        /// <summary>
        /// 拣货顺序
        /// </summary>
        public int pickIndex { get; set; }
        /// <summary>
        /// 完成标识
        /// </summary>
        public int finishFlag { get; set; }
        /// <summary>
        /// 下发日期
        /// </summary>
        public string orderDate { get; set; }
        /// <summary>
        /// 下发线号
        /// </summary>
        public int lineCode { get; set; }
        /// <summary>
        /// 批次编码
        /// </summary>
        public string batchCode { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string custName { get; set; }
        /// <summary>
        /// 客户顺序
        /// </summary>
        public int custSequence { get; set; }
        /// <summary>
        /// 路由名称
        /// </summary>
        public string pathName { get; set; }
        /// <summary>
        /// 路由编码
        /// </summary>
        public string pathCode { get; set; }
        /// <summary>
        /// 路由顺序
        /// </summary>
        public int pathSequence { get; set; }
    }

    /// <summary>
    /// 订单详情
    /// </summary>
    public class D_PackageDet
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 关联主表id
        /// </summary>
        public string masId { get; set; }

        /// <summary>
        /// 例:批次码
        /// </summary>
        public string batchId { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        public int serialNo { get; set; }

        /// <summary>
        /// 道口编码
        /// </summary>
        public string channelCode { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string custCode { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string productCode { get; set; }

        /// <summary>
        /// 1.合流顺序 2.件烟流水 3.客户顺序 4.道口顺序
        /// </summary>
        public int sequence { get; set; }

        /// <summary>
        /// 下发层号
        /// </summary>
        public int layerNo { get; set; }
        /// <summary>
        /// 下发异形口编号
        /// </summary>
        public int packageStationNo { get; set; }
        /// <summary>
        /// 订单码
        /// </summary>
        public string orderCode { get; set; }
        /// <summary>
        /// 下发数量
        /// </summary>
        public int qty { get; set; }
        /// <summary>
        /// 拣货顺序
        /// </summary>
        public int pickIndex { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string custName { get; set; }
        /// <summary>
        /// 客户顺序
        /// </summary>
        public int custSequence { get; set; }
        /// <summary>
        /// 道口名称
        /// </summary>
        public string channelName { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string productName { get; set; }
    }

    /// <summary>
    /// 订单实体
    /// </summary>
    public class D_PackageMas
    {
        /// <summary>
        /// 主键id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 批次码
        /// </summary>
        public string batchId { get; set; }
        /// <summary>
        /// 路由编码
        /// </summary>
        public string pathCode { get; set; }
        /// <summary>
        /// 包号
        /// </summary>
        public int packageNo { get; set; }
        /// <summary>
        /// 日期编号
        /// </summary>
        public int exportNo { get; set; }
        /// <summary>
        /// 包总数量
        /// </summary>
        public int qty { get; set; }
        /// <summary>
        /// 下发顺序
        /// </summary>
        public int sequence { get; set; }
        /// <summary>
        /// 台次
        /// </summary>
        public int station { get; set; }
        /// <summary>
        /// 合单标识
        /// </summary>
        public int mergeFlag { get; set; }
        /// <summary>
        /// 完成标识
        /// </summary>
        public int finishFlag { get; set; }
        /// <summary>
        /// 拣货顺序
        /// </summary>
        public int pickIndex { get; set; }
        /// <summary>
        /// 下发日期
        /// </summary>
        public string orderDate { get; set; }
        /// <summary>
        /// 线路编码
        /// </summary>
        public int lineCode { get; set; }
        /// <summary>
        /// 批次编码
        /// </summary>
        public string batchCode { get; set; }
        /// <summary>
        /// 路由名称
        /// </summary>
        public string pathName { get; set; }
        /// <summary>
        /// 路由编号
        /// </summary>
        public int pathSequence { get; set; }
    }

    /// <summary>
    /// 路由表实体
    /// </summary>
    public class D_Path
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 路由编码
        /// </summary>
        public string pathCode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int qty { get; set; }
        /// <summary>
        /// 批次码
        /// </summary>
        public string batchId { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public int state { get; set; }
        /// <summary>
        /// 路由名称
        /// </summary>
        public string pathName { get; set; }
        /// <summary>
        /// 路由顺序
        /// </summary>
        public int pathSequence { get; set; }
        /// <summary>
        /// 分拣顺序
        /// </summary>
        public int sortIndex { get; set; }
        /// <summary>
        /// 组盘线编码
        /// </summary>
        public string areaCode { get; set; }
        /// <summary>
        /// 组盘线名称
        /// </summary>
        public string areaName { get; set; }
        /// <summary>
        /// 组盘线顺序
        /// </summary>
        public int areaSequence { get; set; }
    }

    /// <summary>
    /// 商品表实体
    /// </summary>
    public class D_Product
    {
        /// <summary>
        /// 标识
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string productCode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int qty { get; set; }
        /// <summary>
        /// 通道数量
        /// </summary>
        public int prepareQty { get; set; }
        /// <summary>
        /// 批次码
        /// </summary>
        public string batchId { get; set; }
        /// <summary>
        /// 库存数量
        /// </summary>
        public int stockQty { get; set; }
        /// <summary>
        /// 商品宽度
        /// </summary>
        public int productWidth { get; set; }
        /// <summary>
        /// 商品高度
        /// </summary>
        public int productHeight { get; set; }
        /// <summary>
        /// 商品长度
        /// </summary>
        public int productLength { get; set; }
        /// <summary>
        /// 集品层数量
        /// </summary>
        public int jqty { get; set; }
        /// <summary>
        /// 一件数量
        /// </summary>
        public int stackQty { get; set; }
        /// <summary>
        /// 客户进价
        /// </summary>
        public string buyPrice { get; set; }
        /// <summary>
        /// 零售单价
        /// </summary>
        public string tradePrice { get; set; }
        /// <summary>
        /// 企业进价
        /// </summary>
        public string costPrice { get; set; }
        /// <summary>
        /// 亮灯播报名称
        /// </summary>
        public string ledProductName { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string barCode { get; set; }
        /// <summary>
        /// 集烟器条码
        /// </summary>
        public string jBarCode { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string productName { get; set; }
    }

    /// <summary>
    /// 标签
    /// </summary>
    public class D_Tag
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 批次码
        /// </summary>
        public string batchId { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public int serialNo { get; set; }
        /// <summary>
        /// 下发子线
        /// </summary>
        public int subLineCode { get; set; }
        /// <summary>
        /// 包号
        /// </summary>
        public int packageNo { get; set; }
        /// <summary>
        /// 客户内流水号
        /// </summary>
        public int custSerialNumber { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string productCode { get; set; }
        /// <summary>
        /// 道口码
        /// </summary>
        public string channelCode { get; set; }
        /// <summary>
        /// 顺序
        /// </summary>
        public int sequence { get; set; }
        /// <summary>
        /// 下发数量
        /// </summary>
        public int qty { get; set; }
    }
    #endregion

}
