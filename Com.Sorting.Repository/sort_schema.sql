-- The sort_* tables that DownRepo writes and deletes from, with the columns its statements name.
-- INT where the D_* property is int, VARCHAR where it is string; utf8mb4 keeps Chinese names.
CREATE TABLE IF NOT EXISTS sort_batch (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    orderdate VARCHAR(255),
    linecode INT,
    batchcode VARCHAR(255),
    qty INT,
    custnum INT,
    custavgqty INT,
    ordernum INT,
    orderavgqty INT,
    pickdate VARCHAR(255)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_channel (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    channelcode VARCHAR(255),
    productcode VARCHAR(255),
    entryqty INT,
    stockqty INT,
    batchid VARCHAR(64),
    qty INT,
    channelname VARCHAR(255),
    linecode INT,
    sublinecode INT,
    mcsdownno INT,
    carcode INT,
    isdynamic INT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_product (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    productcode VARCHAR(255),
    qty INT,
    prepareqty INT,
    batchid VARCHAR(64),
    stockqty INT,
    ledproductname VARCHAR(255),
    productname VARCHAR(255),
    productheight INT,
    productlength INT,
    productwidth INT,
    buyprice VARCHAR(255),
    costprice VARCHAR(255),
    tradeprice VARCHAR(255),
    stackqty INT,
    jqty INT,
    barcode VARCHAR(255),
    jbarcode VARCHAR(255)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_cust (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    custcode VARCHAR(255),
    serialnumber INT,
    pathcode VARCHAR(255),
    qty INT,
    batchid VARCHAR(64),
    custname VARCHAR(255),
    custsequence INT,
    driver VARCHAR(255),
    licensecode VARCHAR(255),
    manager VARCHAR(255),
    phone VARCHAR(255),
    address VARCHAR(255),
    sortIndex INT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_path (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    pathcode VARCHAR(255),
    qty INT,
    batchid VARCHAR(64),
    pathname VARCHAR(255),
    pathsequence INT,
    sortindex INT,
    areacode VARCHAR(255),
    areaname VARCHAR(255),
    areasequence INT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_ordermas (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    ordercode VARCHAR(255),
    serialno INT,
    sublinecode INT,
    sublineqty INT,
    totalqty INT,
    exportno INT,
    custcode VARCHAR(255),
    batchid VARCHAR(64),
    sortSequence INT,
    mergeflag INT,
    pickindex INT,
    orderDate VARCHAR(255),
    lineCode INT,
    batchCode VARCHAR(255),
    custName VARCHAR(255),
    custSequence INT,
    pathCode VARCHAR(255),
    pathName VARCHAR(255),
    pathsequence INT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_orderdet (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    channelcode VARCHAR(255),
    productcode VARCHAR(255),
    qty INT,
    ordermasid VARCHAR(64),
    batchid VARCHAR(64),
    channelName VARCHAR(255),
    productName VARCHAR(255)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_tag (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    batchid VARCHAR(64),
    serialno INT,
    packageno INT,
    sublinecode INT,
    custserialnumber INT,
    productcode VARCHAR(255),
    channelcode VARCHAR(255),
    sequence INT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_packagemas (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    batchId VARCHAR(64),
    pathcode VARCHAR(255),
    packageno INT,
    exportno INT,
    qty INT,
    station INT,
    mergeFlag INT,
    finishFlag INT,
    orderDate VARCHAR(255),
    lineCode INT,
    batchCode VARCHAR(255),
    pathName VARCHAR(255),
    pathsequence INT
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_packagedet (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    masid VARCHAR(64),
    serialno INT,
    custcode VARCHAR(255),
    productcode VARCHAR(255),
    channelcode VARCHAR(255),
    sequence INT,
    layerNo INT,
    packageStationNo INT,
    orderCode VARCHAR(255),
    qty INT,
    batchId VARCHAR(64),
    pickIndex INT,
    custName VARCHAR(255),
    custSequence INT,
    channelName VARCHAR(255),
    productName VARCHAR(255)
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS sort_record (
    id VARCHAR(64) NOT NULL PRIMARY KEY,
    batchid VARCHAR(64)
) DEFAULT CHARSET = utf8mb4;
