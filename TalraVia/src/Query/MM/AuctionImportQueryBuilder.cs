/*
 * Stores T-SQL batches as string constants. Some turn an imported tea auction file into sales,
 * broker and tea board bills and vouchers, and others turn an imported payment file into receipt
 * vouchers. Three staging batches read the auction copy and fill # temp tables. They also write
 * bill values and TDS and TCS back onto that copy, and their detail rows are then saved into
 * permanent z_ tables. Export batches join the temp tables to master tables and SELECT INTO
 * :tableid tables, which the GET_ constants read and the DROP_ constants remove. Payments are
 * matched by invoice and lot against the z_ tables, so each lot's auction import must run first.
 */
namespace TalraVia.Query.MM
{
    #region AuctionImportQueryBuilder
    /// <summary>
    /// Holds the SQL batches for the tea auction import and the auction payment import. :tableid,
    /// :ouid and :preiodid are placeholders in the text. Many batches share # temp tables, which
    /// exist only for the session that created them. They must run on one connection in dependency
    /// order: sales, brokerage and tea board staging first, then store dimensions, then the exports
    /// and vouchers.
    /// </summary>
    public class AuctionImportQueryBuilder
    {
        #region background section

        /// <summary>
        /// Copies the column layout of DUMPTEAAUCTION into a table named with the :tableid suffix.
        /// WHERE 1&lt;&gt;1 copies no rows, so the new table starts empty.
        /// </summary>
        public const string CREATE_INSTANCE = "SELECT * INTO DUMPTEAAUCTION:tableid FROM  DUMPTEAAUCTION WHERE 1<>1";
        /// <summary>
        /// Removes the per-import tables once their data is read. DROP TABLE fails if a table was
        /// never created.
        /// </summary>
        public const string DROP_TABLE_DUMPTEAAUCTION = "DROP TABLE DUMPTEAAUCTION:tableid";
        /// <summary>
        /// Drops the sales export that GENERATE_SALES_MM_FILE creates with SELECT INTO. SELECT INTO
        /// fails when its target already exists, so this drop must run before that query is reused
        /// with the same :tableid value.
        /// </summary>
        public const string DROP_AUC_SALES_MM_TABLE = "DROP TABLE  DUMPAucSales:tableid";
        /// <summary>
        /// Drops the bill allocation table from GENERATE_SALES_MM_BILL_ALLOCATION_FILE. Run it only
        /// after GET_AUC_SALES_MM_DATA_BILLALLOCATION has read the rows, because they exist nowhere
        /// else.
        /// </summary>
        public const string DROP_AUC_SALES_BILL_ALLOCATION_MM_TABLE = "DROP TABLE  DUMPVoucherAucSales:tableid ";
        /// <summary>
        /// Drops the broker bill export built by GENERATE_BROKARAGE_MM_FILE. It does not affect
        /// #dumpTeaBrokerage, which the broker voucher still needs while the connection stays open.
        /// </summary>
        public const string DROP_AUC_BROKARAGE_MM_TABLE = "DROP TABLE   DUMPAucTeaBrokarage:tableid";
        /// <summary>
        /// Drops the tea board bill export built by GENERATE_TEABOARD_MM_FILE. That export leaves
        /// out invoice number '0', so those lots never reach this table in the first place.
        /// </summary>
        public const string DROP_AUC_TEABOARD_MM_TABLE = "DROP TABLE  DUMPAucTeaBoard:tableid";
        /// <summary>
        /// Drops the broker voucher export from GET_BROKARAGE_VOUCHER_FILE. This belongs after
        /// GET_AUC_BROKARAGE_VOUCHER_DATA, and #tempBROKARAGEVoucher stays on the connection either
        /// way.
        /// </summary>
        public const string DROP_AUC_BROKARAGE_VOUCHER_TABLE = "DROP TABLE  DumpAucBrokarageVoucher:tableid";
        /// <summary>
        /// Drops the tea board voucher export from GET_TEABOARD_VOUCHER_FILE. Because the export is
        /// created with SELECT INTO, the next import with the same :tableid needs this drop first.
        /// </summary>
        public const string DROP_AUC_TEABOARD_VOUCHER_TABLE = "DROP TABLE   DumpAucTeaBoardVoucher:tableid";

        /// <summary>
        /// Stages one sales line per auction row into #salesDump, which the sales export queries
        /// read on the same connection. Tea GST is SGST and CGST of 2.5 % each when the customer
        /// GSTIN state prefix equals the auction centre state, otherwise IGST of 5 %. A null GSTIN
        /// makes both tests unknown, so all taxes are 0. Each tax is rounded to 2 places before
        /// summing. Example: 1234.56 gives 30.86 + 30.86, so the bill is 1296.28. At IGST the tax
        /// is 61.73 and the bill is 1296.29. A lot with no matching item gets the item code '***'
        /// followed by its mark. Rows whose auction centre has no z_auctioncentre row are left out.
        /// </summary>
        public const string SALES_DUMP = @" declare @TeaSGSTPER numeric(18,4)
            declare @TeaCGSTPER numeric(18,4)
            declare @TeaIGSTPER numeric(18,4)
            Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)
            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)

            declare @TEABOARDNAME nvarchar(100)


            DECLARE @SERVICEsgSTpERCENT numeric(18,4)
            DECLARE @SERVICECgSTpERCENT numeric(18,4)
            DECLARE @SERVICEIgSTpERCENT numeric(18,4)

            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDNAME = 'Tea Board of India'
            set @TeaboardChargesitemcode = 'TEABOARD'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'


            set @TeaSGSTPER = 2.5
            set @TeaCGSTPER = 2.5
            set @TeaIGSTPER = 5
            SET @SERVICEsgSTpERCENT = 9
            SET @SERVICECgSTpERCENT = 9
            SET @SERVICEIgSTpERCENT = 18

             select
             @SalesType TYPE,
             [Garden INVOICE_NO]+'/'+[LOT_NO] REFERENCENUMBER,
             1  entryslno,
             [Buyer Tax  Invoice No] number,
             [iNVOICE DATE] date,
             A.[CUSTOMER GST NUMBER] CustomerGSTNO,
             A.[AUC_CENTRE]   as StoreCode,
             A.[Garden INVOICE_NO] as LotNo,
             A.[LOT_NO]  as AllocationLOT_NO,
             A.[Bill Amount] as BillAmount,
             A.FACTORY       as Factory,
             1  slno,
             case when isnull(i.itemid,-1) = -1 then '***'+[mark] else i.itemcode end   itemcode,
             b.AccountCode,
             [NUM_BAGS] packquanity,
             [Sample] Free,
             [Nett Kgs] Quantity,
             [price_kg] rate,
             [item Value] itemValue, 
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeaSGSTPER else 0 end sgstper,
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeaCGSTPER else 0 end cgstper,
             case when left([CUSTOMER GST NUMBER],2) <> b.statecode then  @TeaiGSTPER else 0 end igstper,
             round([item Value] *
             case when left([CUSTOMER GST NUMBER], 2) = b.statecode  then  @TeaSGSTPER else 0 end / 100.0, 2) SGST,
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeacGSTPER else 0 end/100.0,2) cGST,
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) <> b.statecode then  @TeaiGSTPER else 0 end/100.0,2) IGST,
 
             [item Value] +
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeaSGSTPER else 0 end/100.0,2)  +
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) = b.statecode then  @TeacGSTPER else 0 end/100.0,2) +
             round([item Value]*
             case when left([CUSTOMER GST NUMBER],2) <> b.statecode then  @TeaiGSTPER else 0 end/100.0,2) 
             ITEMBillValue,
             a.[TCS]  as TCS,
             a.[TDS]  as TDS


             into #salesDump
              from
             dumpteaauction:tableid a
             left outer join tlot l on(A.[Garden INVOICE_NO] = l.LOTNUMBER)
             left outer join mitem i on(l.ITEMID = i.itemid),
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre
";

        /// <summary>
        /// Expands each auction row into three broker charges. Slno 1 is brokerage: round(item
        /// value × Brokerage Rate / 100, 2). Slno 2 is the service charge: Nett Kgs rounded to
        /// whole kg × Service Charges Rate. Slno 3 is lot money as given. GST is 9 % SGST and CGST
        /// when the broker GSTIN prefix equals the centre state, otherwise 18 % IGST. Each tax is
        /// rounded from the rounded charge. Example: 1234.56 at 1 % gives 12.35, taxes 1.11 + 1.11,
        /// item bill 14.57. billvalue sums the three rows per buyer invoice and lot, and
        /// totalbillvalue sums per broker invoice and factory. #dumpTeaBrokerage keeps one row per
        /// broker invoice, factory and charge.
        /// </summary>
        public const string BROKARAGE_AND_DETAIL = @" declare @TeaSGSTPER numeric(18,4)
            declare @TeaCGSTPER numeric(18,4)
            declare @TeaIGSTPER numeric(18,4)
            Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)
            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)

            declare @TEABOARDNAME nvarchar(100)


            DECLARE @SERVICEsgSTpERCENT numeric(18,4)
            DECLARE @SERVICECgSTpERCENT numeric(18,4)
            DECLARE @SERVICEIgSTpERCENT numeric(18,4)

            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDNAME = 'Tea Board of India'
            set @TeaboardChargesitemcode = 'TEABOARD'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'


            set @TeaSGSTPER = 2.5
            set @TeaCGSTPER = 2.5
            set @TeaIGSTPER = 5
            SET @SERVICEsgSTpERCENT = 9
            SET @SERVICECgSTpERCENT = 9
            SET @SERVICEIgSTpERCENT = 18

              SELECT* INTO #DUMPTEABROKERAGEdETAIL
            FROM
            (select
             [Buyer Tax  Invoice No] buyerinvoicenumber,
             [lot_no] lot_no,
             @PurchaseType TYPE,
             [SALE_NO] REFERENCENUMBER,
             [Broker Tax  Invoice No] as PartyReferenceNumber,
             2  entryslno,
             [Broker Tax  Invoice No] number,
             [iNVOICE DATE] date,
             [BRK_NAME] PartyCode,
             A.[auc_Centre] as StoreCode,
             A.Factory as Factory,
             1  slno,
             @brokerageitemcode itemcode,
             0    packquantity,
             0   Free,
             1   Quantity,
              (round([item Value]*[Brokerage Rate]/100.0,2)) rate,
              (round([item Value]*[Brokerage Rate]/100.0,2))  itemValue,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICEsgSTpERCENT else 0 end sgstper,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end cgstper,
             case when left([BROKER GST NUMBER],2) <> b.statecode then @SERVICEIgSTpERCENT else 0 end igstper,
             round( (round([item Value] * [Brokerage Rate] / 100.0, 2)) *
             case when left([BROKER GST NUMBER], 2) = b.statecode   then  @SERVICEsgSTpERCENT else 0 end / 100.0, 2) SGST,
             round((round([item Value]*[Brokerage Rate]/100.0,2))*
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end/100.0,2) cGST,
             round((round([item Value]*[Brokerage Rate]/100.0,2))*
             case when left([BROKER GST NUMBER],2) <> b.statecode then  @SERVICEIgSTpERCENT else 0 end/100.0,2) IGST 
             ,convert(numeric(18,4),0.0) itembillvalue,
             convert(numeric(18,4),0.0)  billvalue,
             convert(numeric(18,4),0.0) totalbillvalue
              from
             dumpteaauction:tableid a,
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre
            union all
            select
             [Buyer Tax  Invoice No]  buyerinvoicenumber,
             [lot_no] lot_no, 
             @PurchaseType TYPE,
             [SALE_NO]  REFERENCENUMBER,
             [Broker Tax  Invoice No] as PartyReferenceNumber,
             2  entryslno,
             [Broker Tax  Invoice No] number,
             [iNVOICE DATE] date,
             [BRK_NAME] PartyCode,
             A.[auc_Centre] as StoreCode,
             A.Factory as Factory,
             2  slno,
             @ServiceChargeitemcode itemcode,
             0    packquanity,
             0   Free, 
             (ROUND([Nett Kgs],0))   Quantity, 
             ([Service Charges Rate]) rate,
             (ROUND([Nett Kgs], 0)) * ([Service Charges Rate]) itemValue,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICEsgSTpERCENT else 0 end sgstper,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end cgstper,
             case when left([BROKER GST NUMBER],2) <> b.statecode then @SERVICEIgSTpERCENT else 0 end igstper,
             round(  (ROUND([Nett Kgs], 0)) * ([Service Charges Rate]) *
             case when left([BROKER GST NUMBER], 2) = b.statecode   then  @SERVICEsgSTpERCENT else 0 end / 100.0, 2) SGST,
             round((ROUND([Nett Kgs],0)) * ([Service Charges Rate])*
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end/100.0,2) cGST,
             round((ROUND([Nett Kgs],0)) * ([Service Charges Rate])*
             case when left([BROKER GST NUMBER],2) <> b.statecode then  @SERVICEIgSTpERCENT else 0 end/100.0,2) IGST 
             ,convert(numeric(18,4),0.0) itembillvalue,
             convert(numeric(18,4),0.0)  billvalue,
             convert(numeric(18,4),0.0) totalbillvalue

             from
             dumpteaauction:tableid a,
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre
              union all

            select
             [Buyer Tax  Invoice No]  buyerinvoicenumber,
             [lot_no] lot_no, 
             @PurchaseType TYPE,
             [SALE_NO]  REFERENCENUMBER,
             [Broker Tax  Invoice No] as PartyReferenceNumber,
             2  entryslno,
             [Broker Tax  Invoice No] number,
             [iNVOICE DATE] date,
             [BRK_NAME] PartyCode,
             A.[auc_Centre] as StoreCode,
             A.Factory as Factory,
             3  slno,
             @lOTMONEYITEMCODE itemcode,
             0    packquantity,
             0   Free, 
             1 Quantity, 
              ([Lot Money]) rate,
              ([Lot Money])  itemValue,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICEsgSTpERCENT else 0 end sgstper,
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end cgstper,
             case when left([BROKER GST NUMBER],2) <> b.statecode then @SERVICEIgSTpERCENT else 0 end igstper,
             round(  ([Lot Money]) *
             case when left([BROKER GST NUMBER], 2) = b.statecode   then  @SERVICEsgSTpERCENT else 0 end / 100.0, 2) SGST,
             round(([Lot Money])*
             case when left([BROKER GST NUMBER],2) = b.statecode then  @SERVICECgSTpERCENT else 0 end/100.0,2) cGST,
             round(([Lot Money])*
             case when left([BROKER GST NUMBER],2) <> b.statecode then  @SERVICEIgSTpERCENT else 0 end/100.0,2) IGST 
             ,convert(numeric(18,4),0.0) itembillvalue,
             convert(numeric(18,4),0.0)  billvalue,
             convert(numeric(18,4),0.0) totalbillvalue

             from
             dumpteaauction:tableid a,
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre 
            )  b

 
            update #DUMPTEABROKERAGEdETAIL set itembillvalue = itemvalue + sgst + cgst + igst




            update #DUMPTEABROKERAGEdETAIL set billvalue = bs.billvalue
            from #DUMPTEABROKERAGEdETAIL, (
            select   buyerinvoicenumber, lot_no, sum(itembillvalue) billvalue
             from #DUMPTEABROKERAGEdETAIL group by buyerinvoicenumber, lot_no) bs
             where  #DUMPTEABROKERAGEdETAIL.buyerinvoicenumber= bs.buyerinvoicenumber
             and #DUMPTEABROKERAGEdETAIl.lot_no= bs.lot_no

              update #DUMPTEABROKERAGEdETAIL set billvalue= bs.billvalue
              from #DUMPTEABROKERAGEdETAIL , (
              select buyerinvoicenumber, lot_no, sum(itembillvalue) billvalue
              from #DUMPTEABROKERAGEdETAIL group by buyerinvoicenumber,lot_no) bs
              where  #DUMPTEABROKERAGEdETAIL.buyerinvoicenumber= bs.buyerinvoicenumber
                 and #DUMPTEABROKERAGEdETAIL.lot_no= bs.lot_no

                update #DUMPTEABROKERAGEdETAIL set totalbillvalue= bs.totalbillvalue
                from #DUMPTEABROKERAGEdETAIL , (
                select number,factory,sum(itembillvalue) totalbillvalue
                 from #DUMPTEABROKERAGEdETAIL group by  number,factory ) bs
                 where  #DUMPTEABROKERAGEdETAIL.number= bs.number  and  #DUMPTEABROKERAGEdETAIL.factory= bs.factory 

 
            select*
            into  #dumpTeaBrokerage
            from
            (
            select
            TYPE,
            MAX(REFERENCENUMBER) as SALENO,
            number as  REFERENCENUMBER,
            PartyReferenceNumber,
            entryslno,
            number,
            Max(date) as date,
            PartyCode,
            StoreCode,
            Factory,
            slno,
            itemcode,
            sum(packquantity) packquantity, sum(free) Free,
            case when slno = 1 then  1 when slno = 2 then sum(Quantity) else 1 end Quantity,
            case when slno = 1 then sum(rate) when slno= 2 then max(rate) else sum(rate) end rate,
            sum(itemValue) itemValue,
            max(sgstper) sgstper,
            max(cgstper) cgstper,
            max(igstper) igstper,
            sum(sgst) sgst,
            sum(cgst) cgst,
            sum(igst) igst,
            sum(itemValue) + sum(sgst) + sum(cgst)+ sum(igst) itembillvalue,
            sum(billvalue) billvalue,
            max(totalbillvalue) billvalue_total

              from
                #dumpTeaBrokeragedetail
              where
               1=1
             group by
              type,PartyReferenceNumber, number, partycode,StoreCode,Factory, slno , entryslno,
              itemcode
            )  x
";


        public const string TEA_BOARD_AND_DETAILS = @"declare @TeaSGSTPER numeric(18,4)
            declare @TeaCGSTPER numeric(18,4)
            declare @TeaIGSTPER numeric(18,4)
            Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)
            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)

            declare @TEABOARDCODE   nvarchar(100)
            declare @TEABOARDNAME nvarchar(100)


            DECLARE @SERVICEsgSTpERCENT numeric(18,4)
            DECLARE @SERVICECgSTpERCENT numeric(18,4)
            DECLARE @SERVICEIgSTpERCENT numeric(18,4)

            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDCODE ='303126'
            SET @TEABOARDNAME = 'Tea Board of India'
            set @TeaboardChargesitemcode = 'TEABOARD'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'


            set @TeaSGSTPER = 2.5
            set @TeaCGSTPER = 2.5
            set @TeaIGSTPER = 5
            SET @SERVICEsgSTpERCENT = 9
            SET @SERVICECgSTpERCENT = 9
            SET @SERVICEIgSTpERCENT = 18

               select
             [Buyer Tax  Invoice No] buyerinvoicenumber,
             [lot_no]  lot_no,  
             @PurchaseType TYPE,
             [SALE_NO]  REFERENCENUMBER,
             [Broker Tax  Invoice No] as PartyReferenceNumber,
             3  entryslno,
             [Tea Board  Tax  Invoice No] number,
             [iNVOICE DATE] date,
             --@TEABOARDNAME Partyname,
             @TEABOARDCODE   as PartyCode,
             A.[AUC_CENTRE]   as StoreCode,
             A.FACTORY    as Factory,
             1  slno,
             @TeaboardChargesitemcode itemcode,
             0    packquantity,
             0    Free,
             (ROUND([Nett Kgs],0))  Quantity,
            [Tea BoardCharges Rate] rate, 
             round((ROUND([Nett Kgs],0))  * [Tea BoardCharges Rate],2) itemValue,
             case when b.statecode= @teaboardGSTState then  @SERVICEsgSTpERCENT else 0 end sgstper,
             case when b.statecode= @teaboardGSTState   then @SERVICECgSTpERCENT else 0 end cgstper,
             case when b.statecode<> @teaboardGSTState  then @SERVICEIgSTpERCENT else 0 end igstper,
             round(round((ROUND([Nett Kgs],0))  * [Tea BoardCharges Rate],2) *
             case when b.statecode = @teaboardGSTState then  @SERVICEsgSTpERCENT else 0 end/100.0,2) SGST,
             round(round((ROUND([Nett Kgs],0))  * [Tea BoardCharges Rate],2)*
             case when b.statecode =@teaboardGSTState then  @SERVICECgSTpERCENT else 0 end/100.0,2) cGST,
             round(round((ROUND([Nett Kgs],0))  * [Tea BoardCharges Rate],2) *
             case when b.statecode<> @teaboardGSTState then  @SERVICEIgSTpERCENT else 0 end/100.0,2) IGST 
             ,convert(numeric(18,4),0.0) itembillvalue,
             convert(numeric(18,4),0.0)  billvalue,
             convert(numeric(18,4),0.0) totalbillvalue

             into #dumpTeaBoardDetail

              from
             dumpteaauction:tableid a,
             z_auctioncentre b
             where
               a.AUC_CENTRE = b.auc_Centre 
 
 
            update #dumpTeaBoardDetail set itembillvalue = itemvalue + sgst + cgst + igst,
            billvalue = itemvalue + sgst + cgst + igst


             update #dumpTeaBoardDetail set totalbillvalue = bs.totalbillvalue
            from #dumpTeaBoardDetail, (
            select   number, sum(itembillvalue) totalbillvalue
             from #dumpTeaBoardDetail group by number ) bs
             where  #dumpTeaBoardDetail.number= bs.number 
 
            select*
            into #dumpTeaBoard
            from
            (
            select
            TYPE,
            MAX(REFERENCENUMBER) as SALENO,
            number as  REFERENCENUMBER,
            PartyReferenceNumber,
            entryslno,
            number,
            Max(date) as date,
            PartyCode,
            StoreCode,
            Factory,
            slno,
            itemcode,
            sum(packquantity) packquantity, sum(free) Free,
            case when slno = 1 then sum(quantity) end Quantity,
            case when slno = 1 then max(rate) end rate,
            sum(itemValue) itemValue,
            max(sgstper) sgstper,
            max(cgstper) cgstper,
            max(igstper) igstper,
            sum(sgst) sgst,
            sum(cgst) cgst,
            sum(igst) igst,
            sum(itemValue) + sum(sgst) + sum(cgst)+ sum(igst) itembillvalue,
            sum(billvalue) billvalue,
            max(totalbillvalue) billvalue_total
              from
                #dumpTeaBoardDetail
              where
               1=1
             group by
              type,PartyReferenceNumber, number, PartyCode,StoreCode,Factory, slno , entryslno,
              itemcode
            )  x

             update dumpTeaAuction:tableid set teaboardbillvalue = bs.billvalue
            from dumpTeaAuction:tableid, #dumpTeaBoardDetail bs
             where dumpTeaAuction:tableid.[Buyer Tax  Invoice No]  = bs.buyerinvoicenumber
             and dumpTeaAuction:tableid.[lot_no] = bs.lot_no


             update dumpTeaAuction:tableid  set brokeragebillvalue = bs.billvalue
            from dumpTeaAuction:tableid, #DUMPTEABROKERAGEdETAIL bs
             where dumpTeaAuction:tableid.[Buyer Tax  Invoice No]  = bs.buyerinvoicenumber
             and dumpTeaAuction:tableid.[lot_no] = bs.lot_no

            --update dumpTeaAuction:tableid  set
            --   TDSVAlue = round(([bill Amount] - [teaboardbillvalue] - [brokeragebillvalue]) * [tds] / 100.0, 2),
            --   TCSVAlue  = round(([bill Amount] - [teaboardbillvalue] - [brokeragebillvalue]) * [tcs] / 100.0, 2) 

            update dumpTeaAuction:tableid set
               TDSVAlue = round(([ITEM VALUE]) * [tds] / 100.0, 2),
               TCSVAlue  = round(([ITEM VALUE]) * [tcs] / 100.0, 2)
";

        /// <summary>
        /// Creates the permanent z_ tables with the current staging columns, and does so only when
        /// they do not exist yet. WHERE 1&lt;&gt;1 copies no rows. Columns added to the staging
        /// queries later do not reach an existing z_ table.
        /// </summary>
        public const string CREATE_Z_TABLE_FOR_DUMP = @"IF OBJECT_ID('dbo.z_DUMPTEABROKERAGEdETAIL', 'U') IS NULL  select * into z_DUMPTEABROKERAGEdETAIL from  #DUMPTEABROKERAGEdETAIL where 1<>1
        IF OBJECT_ID('dbo.z_dumpTeaBoardDetail', 'U') IS  NULL  select * into z_dumpTeaBoardDetail from #dumpTeaBoardDetail where 1<>1
        IF OBJECT_ID('dbo.z_dumpTeaAuction', 'U') IS  NULL   select* into  z_dumpTeaAuction from dumpTeaAuction:tableid  where 1<>1";

        /// <summary>
        /// Replaces earlier copies of the same invoice and lot in the permanent z_ tables before
        /// inserting this import's rows. Importing a file again therefore overwrites those lots
        /// instead of duplicating them. The INSERT ... SELECT * form needs the temp tables to keep
        /// the same columns, in the same order, as the z_ tables had when they were first created.
        /// </summary>
        public const string INSERT_DATA_TO_DUMP = @"delete z_DUMPTEABROKERAGEdETAIL from  #DUMPTEABROKERAGEdETAIL b where 1=1 and z_DUMPTEABROKERAGEdETAIL.[buyerinvoicenumber]=b.[buyerinvoicenumber] and z_DUMPTEABROKERAGEdETAIL.[lot_no] =b.[lot_no];
        insert into z_DUMPTEABROKERAGEdETAIL select* from #DUMPTEABROKERAGEdETAIL;
        delete z_dumpTeaBoardDetail from  #dumpTeaBoardDetail b where 1=1 and z_dumpTeaBoardDetail.[buyerinvoicenumber]=b.[buyerinvoicenumber] and z_dumpTeaBoardDetail.[lot_no] =b.[lot_no];
        insert into z_dumpTeaBoardDetail select* from #dumpTeaBoardDetail;
        delete z_dumpTeaAuction from  dumpTeaAuction:tableid b where 1=1 and z_dumpTeaAuction.[Buyer Tax  Invoice No]=b.[Buyer Tax  Invoice No] and z_dumpTeaAuction.[lot_no] =b.[lot_no];
        insert into z_dumpTeaAuction select* from dumpTeaAuction:tableid
";

        /// <summary>
        /// Builds the broker expense voucher from #dumpTeaBrokerage and #dumpTeaBrokeragedetail,
        /// which BROKARAGE_AND_DETAIL must have created on this connection. Each broker invoice and
        /// factory needs all three charge rows (slno 1, 2 and 3) to produce debit lines.
        /// numbertally values 1 to 6 produce up to six debits: brokerage, service charge, lot
        /// money, then SGST, CGST and IGST. The tax accounts are chosen by the auction centre state
        /// code and are 'NA' for any other state. The WHERE clause repeats the amount CASE so that
        /// zero amounts get no line. The credit side comes from the per-lot detail rows. Only the
        /// first row per invoice and factory carries totalbillvalue, and every row carries its own
        /// invoice/lot allocation. The debits add up to the same rounded item values and taxes that
        /// make up totalbillvalue, so the voucher balances.
        /// </summary>
        public const string PURCHHASE_BROKARAGE_AND_DETAIL_TO_VOUCHER = @"Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)

            Declare @brokerageaccCode nvarchar(200)
            Declare @lOTMONEYaccCode nvarchar(200)
            Declare @ServiceChargeaccCode nvarchar(200)
            
            -- Declare @SGTACCOUNTCode nvarchar(200)
            --Declare @CGSTACCOUNTCode nvarchar(200)
            --Declare @IGSTACCOUNTCode nvarchar(200)
                      


            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)
            declare @TEABOARDCode nvarchar(100)




            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDCODE = '303126'
            set @TeaboardChargesitemcode = 'TEABOARD'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'
            set @brokerageaccCODE= '2002408'
            set @lOTMONEYaccCode = '2002406'
            SET @ServiceChargeaccCode = '2002405'

            -- set @SGTACCOUNTCODE=   CASE AUC.STATECODE WHEN '33' THEN '4002635' WHEN '32' THEN '4002638' WHEN '19' THEN '4002650' ELSE 'NA' END
           --  set @CGSTACCOUNTCODE = CASE AUC.STATECODE WHEN '33' THEN '4002636' WHEN '32' THEN '4002639' WHEN '19' THEN '4002651' ELSE 'NA' END
           --  SET @IGSTACCOUNTCODE = CASE AUC.STATECODE WHEN '33' THEN '4002637' WHEN '32' THEN '4002640' WHEN '19' THEN '4002652' ELSE 'NA' END



            Select * into #tempBROKARAGEVoucher FROM
           (
            SELECT
              @PurchaseType tYPE,
              a.[date] DATE,
              a.[number] number,
              a.REFERENCENUMBER, 
              a.SALENO,
              n.n SLNO,
              case  n.n 
                        when 1 then @brokerageaccCODE
                        when 2 then @ServiceChargeaccCODE
                        when 3 then @lOTMONEYaccCODE 

                        when 4 then CASE AUC.STATECODE WHEN '33' THEN '4002635' WHEN '32' THEN '4002638' WHEN '19' THEN '4002650' ELSE 'NA' END
			            when 5 then CASE AUC.STATECODE WHEN '33' THEN '4002636' WHEN '32' THEN '4002639' WHEN '19' THEN '4002651' ELSE 'NA' END
			            when 6 then CASE AUC.STATECODE WHEN '33' THEN '4002637' WHEN '32' THEN '4002640' WHEN '19' THEN '4002652' ELSE 'NA' END
			            WHEN 7 THEN a.partyCode         END AccountCode,
 
               case  when n.n in (1,2,3,4,5,6)  then  0
			            else 1 END DETAILTYPE,
              case  n.n when 1 then a.itemvalue

                        when 2 then b.itemvalue
                        when 3 then c.itemvalue
                        when 4 then a.sgst+b.sgst+c.sgst
                        when 5 then a.cgst+b.cgst+c.cgst
                        when 6 then a.igst+b.igst+c.igst
                        when 7 then a.billvalue
			            --a.itemvalue+b.itemvalue+c.itemvalue+
			            --			a.sgst+b.sgst+c.sgst+
			            --			a.cgst+b.cgst+c.cgst +
			            --			a.igst+b.igst+c.igst
			            else 0			END AMOUNT,
	            case  n.n when 1 then 'Brokerage ' 
                        when 2 then 'Service Charge'

                        when 3 then 'Lot money'   

                        when 4 then 'SGST'

                        when 5 then 'cGST'

                        when 6 then 'iGST'

                        when 7 then 'Broker invoice Total' 

                        END narration,
			            0 billallocationslno,
			            ''  billallocationnumber,
                        ''  billallocationreferencenumber,
	                    0   billallocationamount,
                        A.Factory
            FROM
             #dumpTeaBrokerage a,
             #dumpTeaBrokerage b,
             #dumpTeaBrokerage c,
             numbertally n,
             Z_AUCTIONCENTRE AUC
             where
             1=1
             and a.number = b.number
             and a.number= c.number
             AND A.STORECODE=AUC.AUC_CENTRE
             and a.Factory=b.Factory
             and a.Factory=C.Factory
             and a.slno= 1
             and b.slno= 2
             and c.slno= 3
             and n.n<7 and n.n>0

             and case  n.n when 1 then a.itemvalue

              when 2 then b.itemvalue
              when 3 then c.itemvalue
              when 4 then a.sgst+b.sgst+c.sgst
              when 5 then a.cgst+b.cgst+c.cgst
              when 6 then a.igst+b.igst+c.igst
              when 7 then a.billvalue
		            --a.itemvalue+b.itemvalue+c.itemvalue+
		            --			a.sgst+b.sgst+c.sgst+
		            --			a.cgst+b.cgst+c.cgst +
		            --			a.igst+b.igst+c.igst
		            else 0			END<>0 


            union all

            select
             distinct
               @PurchaseType tYPE,
              a.[date] DATE,
              a.[number] number,
              a.[number] REFERENCENUMBER,
              '' SALENO,
              7,
              a.PartyCode AccountCode,
              1,
             case when ROW_NUMBER () over (partition by number,factory order by number) =1 then  a.totalbillvalue else 0 end amount,
             'Broker invoice Total'  narration ,
              ROW_NUMBER () over (partition by number,factory order by number) billallocationslno, 
              a.buyerinvoicenumber + '/'+ a.[lot_no] billallocationnumber,
              a.[lot_no] billallocationreferencenumber,
              a.billvalue billallocationamount,
              A.Factory
            from
               #dumpTeaBrokeragedetail a
             where
               slno=1

                 )xx            
";

        /// <summary>
        /// Builds the tea board expense voucher from #dumpTeaBoard and #dumpTeaBoardDetail, created
        /// by TEA_BOARD_AND_DETAILS on this connection. numbertally values 1 to 4 give debits for
        /// the charge, SGST, CGST and IGST, and zero amounts are dropped. The credit goes to the
        /// fixed tea board party code. Only the first row per invoice number carries
        /// totalbillvalue, and every row carries its own invoice/lot allocation.
        /// </summary>
        public const string PURCHHASE_TEABOARD_AND_DETAIL_TO_VOUCHER = @"Declare @brokerageitemcode nvarchar(20)
            Declare @ServiceChargeitemcode nvarchar(20)
            Declare @lOTMONEYitemcode nvarchar(20)

            Declare @brokerageaccCode nvarchar(200)
            Declare @lOTMONEYaccCode nvarchar(200)
            Declare @ServiceChargeaccCode nvarchar(200)

            Declare @TeaboardChargesAccountCode nvarchar(200)
            
           -- Declare @SGTACCOUNTCode nvarchar(200)
           -- Declare @CGSTACCOUNTCode nvarchar(200)
           -- Declare @IGSTACCOUNTCode nvarchar(200)


            declare @TeaboardChargesitemcode nvarchar(20)
            declare @teaboardGSTState nvarchar(2)
            Declare @PurchaseType  nvarchar(20)
            Declare @SalesType  nvarchar(20)
            declare @TEABOARDCode nvarchar(100)




            dECLARE @JVTYPE NVARCHAR(20)
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)


            set @brokerageitemcode = 'BROK'
            set @ServiceChargeitemcode = 'SERVCHG'
            set @LOTMONEYitemcode = 'LOTMONEY'
            SET @TEABOARDCode = '303126'
            set @TeaboardChargesAccountCode = '2002410'
            set @teaboardGSTState = '19'
            Set @SalesType = 'AUCTIONINV'
            Set @pURCHASETYPE = 'AUCTIONEXP'
            SET @JVTYPE = 'AUCTIONJV'
            SET @TDSCODE = 'TDSAC'
            SET @TCSCODE = 'TCSAC'


            set @brokerageaccCode= '2002408'
            set @lOTMONEYaccCode = '2002406'
            SET @ServiceChargeaccCode = '2002410'

           --set @SGTACCOUNTCODE=   CASE AUC.STATECODE WHEN '33' THEN '4002635' WHEN '32' THEN '4002638' WHEN '19' THEN '4002650' ELSE 'NA' END
          -- set @CGSTACCOUNTCODE = CASE AUC.STATECODE WHEN '33' THEN '4002636' WHEN '32' THEN '4002639' WHEN '19' THEN '4002651' ELSE 'NA' END
          -- SET @IGSTACCOUNTCODE = CASE AUC.STATECODE WHEN '33' THEN '4002637' WHEN '32' THEN '4002640' WHEN '19' THEN '4002652' ELSE 'NA' END




        select * into #tempTEABOARDVoucher  FROM
        (

            SELECT
              @PurchaseType  tYPE,
              a.[date] DATE,
              a.[number] number,
              a.REFERENCENUMBER, 
              a.SALENO,
              n.n SLNO,
              case  n.n when 1 then @TeaboardChargesAccountCode

                        when 2 then  CASE AUC.STATECODE WHEN '33' THEN '4002635' WHEN '32' THEN '4002638' WHEN '19' THEN '4002650' ELSE 'NA' END
			            when 3 then  CASE AUC.STATECODE WHEN '33' THEN '4002636' WHEN '32' THEN '4002639' WHEN '19' THEN '4002651' ELSE 'NA' END
			            when 4 then  CASE AUC.STATECODE WHEN '33' THEN '4002637' WHEN '32' THEN '4002640' WHEN '19' THEN '4002652' ELSE 'NA' END
			             END AccountCode,
 
               case  when n.n in (1,2,3,4)  then  0
			            else 1 END DETAILTYPE,
              case  n.n when 1 then a.itemvalue

                        when 2 then a.sgst
                        when 3 then a.cgst
                        when 4 then a.igst
  			            else 0			END AMOUNT,
	            case  n.n when 1 then 'Tea Board Charges' 

                          when 2 then 'SGST'

                        when 3 then 'cGST'

                        when 4 then 'iGST'

                        END narration,
			            0 billallocationslno,
			            ''  billallocationnumber,
                        ''  billallocationreferencenumber,
	                    0   billallocationamount,
                        A.Factory
            FROM
             #dumpTeaBoard a,
             numbertally n,
             Z_AUCTIONCENTRE AUC
             where
             1=1
            AND A.STORECODE=AUC.AUC_CENTRE
             and n.n<5 and n.n>0
             and case  n.n when 1 then a.itemvalue

                        when 2 then a.sgst
                        when 3 then a.cgst
                        when 4 then a.igst
  			            else 0			END<>0

            union all

            select
             distinct
               @PurchaseType tYPE,
              a.[date] DATE,
              a.[number] number,
              a.[number] REFERENCENUMBER,
              '' SALENO,
              5,
              @TEABOARDCode AccountCode,
              1,
             case when  ROW_NUMBER () over (partition by number order by number)=1 then  a.totalbillvalue else 0 end amount,
             'Tea board invoice Total'  narration ,
              ROW_NUMBER () over (partition by number order by number) billallocationslno, 
              a.buyerinvoicenumber +'/'+ a.[LOT_NO] billallocationnumber,
              a.[lot_no] billallocationreferencenumber,
              a.billvalue billallocationamount,
               A.Factory
            from
               #dumpTeaBoardDetail a
             where
               slno=1
            )x
";

        /// <summary>
        /// Gives each store the five dimension value codes of its default set in
        /// #tempallstoredimension. The export queries on the same connection read this table. A
        /// store missing any of the five values is left out, and its exports then show 'NONE'.
        /// </summary>
        public const string GET_DUMP_DIMENSION_FOR_ALL_STORES = @"select a.STORECODE
        ,l1.BIZDIMENSIONVALUECODE as L1
        ,l2.BIZDIMENSIONVALUECODE as L2
        ,l3.BIZDIMENSIONVALUECODE as L3
        ,l4.BIZDIMENSIONVALUECODE as L4
        ,l5.BIZDIMENSIONVALUECODE as L5
        into #tempallstoredimension
        from

        Mstore a, Mbizdimensionvalueset b,Mbizdimensionvalue l1, Mbizdimensionvalue l2,
        Mbizdimensionvalue l3, Mbizdimensionvalue l4,Mbizdimensionvalue l5
        where 1=1
        and a.DEFAULTBIZDIMENSIONVALUESETID=b.BIZDIMENSIONVALUESETID
        and  b.v1= l1.BIZDIMENSIONVALUEID
        and b.v2= l2.BIZDIMENSIONVALUEID
        and b.v3= l3.BIZDIMENSIONVALUEID
        and b.v4= l4.BIZDIMENSIONVALUEID
        and b.v5= l5.BIZDIMENSIONVALUEID
";

        /// <summary>
        /// The 1=1 outer joins are narrowed by the OUID and PERIODID filters to one organisation
        /// unit and period. If either id matches nothing, the table comes out empty. The party is
        /// found through an address whose GSTIN equals the customer GSTIN. TOP(1) takes one address
        /// when several share it, and 'NA' fills in when none matches. Dimensions are looked up by
        /// Factory, not by StoreCode, and default to 'NONE'. Date style 106 gives day, short month
        /// and year separated by spaces. The REPLACE turns those spaces into hyphens, and the other
        /// exports use the same format.
        /// </summary>
        public const string GENERATE_SALES_MM_FILE = @" select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,
       a.number as Number,
       Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
      a.TYPE     as Type ,
	  a.REFERENCENUMBER as RefNo,
       Replace(Convert(varchar(20),a.date,106), ' ','-')      as RefDate ,
       ISNULL(d.PARTYCODE,'NA') as PartyCode,
      ISNULL(d.PARTYNAME,'NA') as PartyName,
      ISNULL(e.PARTYBRANCHCODE,'NA') as PartyBranchCode,
      ISNULL(e.PARTYBRANCHNAME,'NA') as PartyBranchName,
      ''  as PartyRefNo,
      Replace(Convert(varchar(20),a.date,106), ' ','-')   as PartyRefDate,
      'Credit' as PaymentMode,
       ISNULL(H.TRANSACTIONTYPECODE,'NA') AS TaxType,
      ISNULL(store.STORECODE, a.storecode) as StoreCode,
      'NONE' as ToStoreCode,
      'NONE' as Route,
       a.LotNo as BatchSlNo,
       1 as SlNo,
       a.itemcode as ItemCode,
       ISNULL(Item.ItemName,'') as ItemName,
       a.AccountCode            as AccountCode,
       ISNULL(uom.UOMNAME,'NA') as StockUom,
       a.packquanity as PackQuantity,
       a.Free  as Free,
       a.Quantity as Quantity,
       a.rate as Rate,
       a.sgstper as SALSGST,
       a.cgstper as SALCGST,
       a.igstper as SALIGST,
       A.tcs     AS TCS,
       A.TDS     AS TDS,
       a.Quantity* a.rate as BasicValue,
       ISNULL(stdimension.L1,'NONE') as L1,
       ISNULL(stdimension.L2,'NONE') as L2,
       ISNULL(stdimension.L3,'NONE') as L3,
       ISNULL(stdimension.L4,'NONE') as L4,
       ISNULL(stdimension.L5,'NONE') as L5
      
       into DUMPAucSales:tableid
          from

         #salesDump a
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
         Left outer Join MSTORE  store on(a.STORECODE= store.storecode)  
         left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.storecode)

         outer apply(select top(1)pbaddress.Objectid from maddress pbaddress where  pbaddress.GSTIN=a.CustomerGSTNO and pbaddress.ObjectTypeId=-1899999839)pbaddress
         OUTER APPLY(Select e.* from MPARTYBRANCH e where e.PARTYBRANCHID=pbaddress.Objectid)e
         Left outer Join MPARTY  d on(e.PartyId= d.PartyId)

         lEFT OUTER join MPARTYTAXTYPE F ON(E.tAXtYPEID= f.PARTYTAXTYPEID)
         OUTER APPLY(SELECT TOP(1)G.* FROM MPARTYTAXTYPEDETAIL G WHERE F.PARTYTAXTYPEID= G.PARTYTAXTYPEID AND G.BIZTRANSACTIONCLASSID= BIZTYPE.BIZTRANSACTIONCLASSID)G
          Left outer Join MTRANSACTIONTYPE H on(G.DUTYTRANSACTIONTYPEID= H.TRANSACTIONTYPEID)
          left outer join MITEM item on(a.itemcode= item.ITEMCODE)
          left outer join Muom uom on(item.STOCKUOMID= uom.uomid)
         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid";

        /// <summary>
        /// Writes one debit allocation per sales row for the full bill amount. It is numbered
        /// 'invoice/lot', which is the form that payments later match against. BillSlno restarts
        /// for each invoice number.
        /// </summary>
        public const string GENERATE_SALES_MM_BILL_ALLOCATION_FILE = @" select
         b.ORGANIZATIONUNITCODE as OuCode,
         c.PERIODCODE as PeriodCode,
          a.TYPE as VoucherType,
          'NONE' as InstrumentType,
         a.number as Number,
        'INR' as Currency,
        'New' as AllocationType ,
         a.number+'/'+ A.AllocationLOT_NO as AllocationNumber,
         A.AllocationLOT_NO as AllocationReferenceNumber,
         row_number() over(partition by a.number order by a.number) as BillSlno,       
          Replace(Convert(varchar(20),a.date,106), ' ','-')    AllocationDate,
          Replace(Convert(varchar(20),a.date,106), ' ','-')    DueDate,
          BillAmount as FullAmount,
          BillAmount as AllocationDebit,
           0 as AllocationCredit
       into DUMPVoucherAucSales:tableid
          from

         #salesDump a
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)      
         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid order by a.number";

        /// <summary>
        /// Finds the broker by party code and takes the first of its branches. A party that is not
        /// found gives 'NA'. SlNo is renumbered within each broker invoice.
        /// </summary>
        public const string GENERATE_BROKARAGE_MM_FILE = @"  select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,
       a.number as Number,
      Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
	  a.REFERENCENUMBER as RefNo,
      a.TYPE     as Type ,
      Replace(Convert(varchar(20),a.date,106), ' ','-')      as RefDate ,
      ISNULL(d.PARTYCODE,'NA') as PartyCode,
      ISNULL(d.PARTYNAME,'NA') as PartyName,
         ISNULL(e.PARTYBRANCHCODE,'NA') as PartyBranchCode,
        ISNULL(e.PARTYBRANCHNAME,'NA') as PartyBranchName,
        a.PartyReferenceNumber  as PartyRefNo,
        Replace(Convert(varchar(20),a.date,106), ' ','-')   as PartyRefDate,
      'Credit' as PaymentMode,
       ISNULL(H.TRANSACTIONTYPECODE,'NA') AS TaxType,
       ISNULL(store.STORECODE, a.storecode) as StoreCode,
       'NONE' as ToStoreCode,
      'NONE' as Route,
       row_number() over (partition by a.number order by a.number) as SlNo,
       
       a.itemcode as ItemCode,
       ISNULL(Item.ItemName,'') as ItemName,
       ISNULL(uom.UOMNAME,'NA') as StockUom,
       a.packquantity as PackQuantity,
       a.Free  as Free,
       a.Quantity as Quantity,
       a.rate as Rate,
       a.sgstper as SGSTIN,
       a.cgstper as CGSTIN,
       a.igstper as IGSTIN,
       a.Quantity* a.rate as BasicValue ,
         ISNULL(stdimension.L1,'NONE') as L1,
       ISNULL(stdimension.L2,'NONE') as L2,
       ISNULL(stdimension.L3,'NONE') as L3,
       ISNULL(stdimension.L4,'NONE') as L4,
       ISNULL(stdimension.L5,'NONE') as L5
       into DUMPAucTeaBrokarage:tableid
   from

        #dumpTeaBrokerage  a
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
         Left outer Join MSTORE  store on(a.STORECODE= store.STORECODE)
         left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.STORECODE)
         Left outer Join MPARTY  d on(a.PartyCode= d.PartyCode)
         OUTER APPLY(Select top(1)e.* from MPARTYBRANCH e where d.PARTYID=e.PARTYID)e
         lEFT OUTER join MPARTYTAXTYPE F ON(E.tAXtYPEID= f.PARTYTAXTYPEID)
         OUTER APPLY(SELECT TOP(1)G.* FROM MPARTYTAXTYPEDETAIL G WHERE F.PARTYTAXTYPEID= G.PARTYTAXTYPEID AND G.BIZTRANSACTIONCLASSID= BIZTYPE.BIZTRANSACTIONCLASSID)G
          Left outer Join MTRANSACTIONTYPE H on(G.DUTYTRANSACTIONTYPEID= H.TRANSACTIONTYPEID)
          left outer join MITEM item on(a.itemcode= item.ITEMCODE)
          left outer join Muom uom on(item.STOCKUOMID= uom.uomid)
         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid";

        /// <summary>
        /// Same lookups as the brokerage export. Tea board rows whose invoice number is '0' are not
        /// exported.
        /// </summary>
        public const string GENERATE_TEABOARD_MM_FILE = @" select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,
       a.number as Number,
      Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
      a.TYPE     as Type ,
	   a.REFERENCENUMBER as RefNo,
      Replace(Convert(varchar(20),a.date,106), ' ','-')      as RefDate ,
      ISNULL(d.PARTYCODE,'NA') as PartyCode,
      ISNULL(d.PARTYNAME,'NA') as PartyName,
         ISNULL(e.PARTYBRANCHCODE,'NA') as PartyBranchCode,
        ISNULL(e.PARTYBRANCHNAME,'NA') as PartyBranchName,
         a.PartyReferenceNumber  as PartyRefNo,
        Replace(Convert(varchar(20),a.date,106), ' ','-')   as PartyRefDate,
      'Credit' as PaymentMode,
       ISNULL(H.TRANSACTIONTYPECODE,'NA') AS TaxType,
       ISNULL(store.STORECODE,a.storecode) as StoreCode,
      'NONE' as ToStoreCode,
       'NONE' as Route,
       row_number() over (partition by a.number order by a.number) as SlNo,
       
       a.itemcode as ItemCode,
       ISNULL(Item.ItemName,'') as ItemName,
       ISNULL(uom.UOMNAME,'NA') as StockUom,
       a.packquantity as PackQuantity,
       a.Free  as Free,
       a.Quantity as Quantity,
       a.rate as Rate,
       a.sgstper as SGSTIN,
       a.cgstper as CGSTIN,
       a.igstper as IGSTIN,
       a.Quantity* a.rate as BasicValue,
       ISNULL(stdimension.L1,'NONE') as L1,
       ISNULL(stdimension.L2,'NONE') as L2,
       ISNULL(stdimension.L3,'NONE') as L3,
       ISNULL(stdimension.L4,'NONE') as L4,
       ISNULL(stdimension.L5,'NONE') as L5
       into DUMPAucTeaBoard:tableid
          from

         #dumpTeaBoard  a
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
         Left outer Join MSTORE  store on(a.storecode= store.storecode)
         left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.STORECODE)
         Left outer Join MPARTY  d on(a.PartyCode= d.PartyCode)
         OUTER APPLY(Select top(1)e.* from MPARTYBRANCH e where d.PARTYID=e.PARTYID)e
         lEFT OUTER join MPARTYTAXTYPE F ON(E.tAXtYPEID= f.PARTYTAXTYPEID)
         OUTER APPLY(SELECT TOP(1)G.* FROM MPARTYTAXTYPEDETAIL G WHERE F.PARTYTAXTYPEID= G.PARTYTAXTYPEID AND G.BIZTRANSACTIONCLASSID= BIZTYPE.BIZTRANSACTIONCLASSID)G
          Left outer Join MTRANSACTIONTYPE H on(G.DUTYTRANSACTIONTYPEID= H.TRANSACTIONTYPEID)
          left outer join MITEM item on(a.itemcode= item.ITEMCODE)
          left outer join Muom uom on(item.STOCKUOMID= uom.uomid)
         where 1=1
         and a.number<>'0'
         and b.OUID=:ouid
         and c.PERIODID=:preiodid";

        /// <summary>
        /// Exports the broker voucher as text columns. Slno is a DENSE_RANK over DetailType, so
        /// within one voucher every debit line gets 1 and every credit line gets 2. Allocation
        /// columns are filled only where billallocationamount is non-zero. BillSlno counts those
        /// allocations per voucher and side. An account code missing from MACCOUNT keeps its own
        /// code with name 'NA'.
        /// </summary>
        public const string GET_BROKARAGE_VOUCHER_FILE = @" select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,    
      'AUCTEXPJV'     as VoucherType ,
         a.number as Number,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
     a.ReferenceNumber as ReferenceNumber,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as ReferenceDate ,
     'INR' as HeaderCurrency,
     a.SALENO as  Narration,
     DENSE_Rank() Over(partition by a.Number order by a.DetailType, a.Number) as Slno,
    ISNULL(d.ACCOUNTCODE,a.accountcode) as AccountCode,
      ISNULL( d.aCCOUNTNAME,'NA')  as AccountName, 
      
       case when a.detailtype=0 then cast(a.amount as varchar(20)) else '' end as Debit,
       case when a.detailtype=1 then cast(a.amount as varchar(20)) else '' end as Credit,
       'INR' as DetailCurrency,

       a.narration as DetailNarration,

    ISNULL(stdimension.L1,'NONE') as L1,
    ISNULL(stdimension.L2,'NONE') as L2,
    ISNULL(stdimension.L3,'NONE') as L3,
    ISNULL(stdimension.L4,'NONE') as L4,
    ISNULL(stdimension.L5,'NONE') as L5,
      
 
     case when a.billallocationamount=0 then '' else   CAST(Row_number() Over(partition by  a.Number, a.DetailType order by a.Number, a.DetailType ) as varchar(20)) end  as BillSlno,
      case when a.billallocationamount=0 then ''else   'New' end as AllocationType,
       
        case when a.billallocationamount= 0 then '' else a.billallocationnumber end as AllocationNumber,
        case when a.billallocationamount= 0 then '' else a.billallocationreferencenumber end as AllocationRefnumber,
     case when a.billallocationamount= 0 then '' else    Replace(Convert(varchar(20),a.date,106), ' ','-') end as  AllocationDate,
       case when a.billallocationamount=0 then '' else   Replace(Convert(varchar(20),a.date,106), ' ','-') end as DueDate,
       case when a.billallocationamount=0 then ''else  'NONE' end  as Incharge,
       case when a.billallocationamount= 0 then '' else CAST(a.billallocationamount as varchar(20)) end as FullAmount,
        case when a.billallocationamount=0 then '' else CAST( case when a.detailtype= 0 then cast(a.billallocationamount as varchar(20)) else '0' end as varchar(20)) end  as AllocationDebit,
        case when a.billallocationamount=0 then '' else CAST( case when a.detailtype= 1 then cast(a.billallocationamount as varchar(20)) else '0' end as varchar(20)) end as AllocationCredit
       into DumpAucBrokarageVoucher:tableid
       from

         #tempBROKARAGEVoucher  a
        left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.storecode)
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
          Left outer Join MACCOUNT  d on(a.accountcode= d.accountcode)

         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid 
         order by  a.number";

        /// <summary>
        /// Same layout and rules as GET_BROKARAGE_VOUCHER_FILE, here for the tea board voucher
        /// lines.
        /// </summary>
        public const string GET_TEABOARD_VOUCHER_FILE = @"select b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,    
      'AUCTEXPJV'     as VoucherType ,
         a.number as Number,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
     a.ReferenceNumber as ReferenceNumber,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as ReferenceDate ,
     'INR' as HeaderCurrency,
      a.SALENO as  Narration,
     DENSE_Rank() Over(partition by a.Number order by a.DetailType, a.Number) as Slno,
  ISNULL(d.ACCOUNTCODE,a.accountcode) as AccountCode,
      ISNULL( d.aCCOUNTNAME,'NA')  as AccountName, 
  
       case when a.detailtype=0 then cast(a.amount as varchar(20)) else '' end as Debit,
       case when a.detailtype=1 then cast(a.amount as varchar(20)) else '' end as Credit,
      'INR' as DetailCurrency,
       a.narration as DetailNarration,
     ISNULL(stdimension.L1,'NONE') as L1,
    ISNULL(stdimension.L2,'NONE') as L2,
    ISNULL(stdimension.L3,'NONE') as L3,
    ISNULL(stdimension.L4,'NONE') as L4,
    ISNULL(stdimension.L5,'NONE') as L5,
      
 
       case when a.billallocationamount=0 then '' else   CAST(Row_number() Over(partition by  a.Number, a.DetailType order by a.Number, a.DetailType ) as varchar(20)) end  as BillSlno,
       case when a.billallocationamount=0 then ''else   'New' end as AllocationType, 
        case when a.billallocationamount= 0 then '' else a.billallocationnumber end as AllocationNumber,
       case when a.billallocationamount= 0 then '' else a.billallocationreferencenumber end as AllocationRefnumber,
       case when a.billallocationamount= 0 then '' else    Replace(Convert(varchar(20),a.date,106), ' ','-') end as  AllocationDate,
       case when a.billallocationamount=0 then '' else   Replace(Convert(varchar(20),a.date,106), ' ','-') end as DueDate,
       case when a.billallocationamount=0 then ''else  'NONE' end  as Incharge,
       case when a.billallocationamount= 0 then '' else CAST(a.billallocationamount as varchar(20)) end as FullAmount,
        case when a.billallocationamount=0 then '' else CAST( case when a.detailtype= 0 then cast(a.billallocationamount as varchar(20)) else '0' end as varchar(20)) end  as AllocationDebit,
        case when a.billallocationamount=0 then '' else CAST( case when a.detailtype= 1 then cast(a.billallocationamount as varchar(20)) else '0' end as varchar(20)) end as AllocationCredit
         into DumpAucTeaBoardVoucher:tableid
          from
         #tempTEABOARDVoucher  a
        left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.storecode)
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
         Left outer Join MACCOUNT  d on(a.accountcode= d.accountcode)
         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid  
         order by  a.number";

        /// <summary>
        /// Reads back the per-import export tables built above.
        /// </summary>
        public const string GET_AUC_SALES_MM_DATA = @"select * from  DUMPAucSales:tableid where   1=1";
        /// <summary>
        /// Returns the bill allocations written by GENERATE_SALES_MM_BILL_ALLOCATION_FILE. The
        /// ORDER BY used when that table was filled does not fix the order here, so callers must
        /// sort by Number themselves if order matters.
        /// </summary>
        public const string GET_AUC_SALES_MM_DATA_BILLALLOCATION = @"select * from  DUMPVoucherAucSales:tableid where   1=1";
        /// <summary>
        /// Returns the broker bill lines from GENERATE_BROKARAGE_MM_FILE, one per broker invoice,
        /// factory and charge type. Each SlNo restarts at 1 within a broker invoice number.
        /// </summary>
        public const string GET_AUC_BROKARAGE_MM_DATA = @"select * from  DUMPAucTeaBrokarage:tableid where   1=1";
        /// <summary>
        /// Returns the tea board bill lines from GENERATE_TEABOARD_MM_FILE. A lot whose OUID or
        /// period matched nothing produces no rows, so an empty result can mean wrong :ouid or
        /// :preiodid values rather than an empty file.
        /// </summary>
        public const string GET_AUC_TEABOARD_MM_DATA = @"select * from  DUMPAucTeaBoard:tableid where   1=1";
        /// <summary>
        /// Returns the broker voucher lines from GET_BROKARAGE_VOUCHER_FILE. Debit and Credit are
        /// text, and exactly one of them is non-empty per line, depending on DetailType.
        /// </summary>
        public const string GET_AUC_BROKARAGE_VOUCHER_DATA = @"select * from  DumpAucBrokarageVoucher:tableid where   1=1";
        /// <summary>
        /// Returns the tea board voucher lines from GET_TEABOARD_VOUCHER_FILE. The query fails if
        /// that export has not been run for the same :tableid, because the table is created only
        /// there.
        /// </summary>
        public const string GET_AUC_TEABOARD_VOUCHER_DATA = @"select * from  DumpAucTeaBoardVoucher:tableid where   1=1";
        #endregion background section


        #region Auction payment

        /// <summary>
        /// Creates an empty copy of DUMPTEAPAYMENT with the :tableid suffix to hold one payment
        /// import.
        /// </summary>
        public const string CREATE_INSTANCE_DUMPTEAPAYMENT = "SELECT * INTO DUMPTEAPAYMENT:tableid FROM  DUMPTEAPAYMENT WHERE 1<>1";

        /// <summary>
        /// Collects the account of every debit-side 'new' bill allocation for the organisation unit
        /// into #tempbill. The payment voucher query on the same connection looks these up by the
        /// 'invoice/lot' allocation number to find the account that line 6 credits.
        /// </summary>
        public const string GET_DUMP_PAYMENT_CREDIT_ACCOUNT_CODE = @" SELECT a.detailnumber,
                   d.accountcode
            INTO   #tempbill
            FROM tbillallocation a,
                   tvoucherdetail b,
                   tvoucher c,
                   maccount d
            WHERE  1 = 1
                   AND a.voucherdetailid = b.voucherdetailid
                   AND b.voucherid = c.voucherid
                   AND b.voucheraccountid = d.accountid
                   AND c.ouid =:ouid
                   AND b.detailtype = 0--debit
                   AND a.allocationtype = 0--new";


        /// <summary>
        /// Turns each payment row into six lines through numbertally 1 to 6. Debits are the broker
        /// bill, the tea board bill, TDS and TCS (non-zero only when the rate is above 0) and the
        /// received amount to the offset account. The credit is the full bill amount, posted to the
        /// account that #tempbill holds for 'invoice/lot', or to the customer GSTIN when none is
        /// found. A lot missing from any of the three z_ tables gets no lines. Example: bill
        /// 1296.28 against debits 20.00 + 94.40 + 1.23 + 1180.00 = 1295.63 leaves 0.65 for the
        /// round-off insert.
        /// </summary>
        public const string GET_DUMP_PAYMENT_TO_VOUCHER_TEMP = @" 
            Declare @RecType  nvarchar(20)   
            DECLARE @TDSCODE NVARCHAR(20)
            DECLARE @TCSCODE NVARCHAR(20)
 
          
            Set @RecType ='AUCREC' 
            SET @TDSCODE ='303224'
            SET @TCSCODE ='303126'
            

 
            SELECT
                @RectypE  tYPE,
                A.[trans DATE] DATE,
                A.[document no]+'-'+a.lot_no REFERENCENUMBER,
                n.n SLNO ,  
                case  n.n when 1 then b.PartyCode 
                        when 2 then c.PartyCode 
			            when 3 then @tdsCODE 
			            when 4 then @tCsCODE	
			            when 5 then a.[OFFSET ACCOUNT]
			            WHEN 6 THEN ISNULL(e.AccountCode,d.[CUSTOMER GST NUMBER])   END AccountCode,
                case  n.n when 1 then 0
                        when 2 then 0  
			            when 3 then 0  
			            when 4 then 0 	
			            when 5 then 0
			            WHEN 6 THEN 1  END DETAILTYPE,
	
                case  n.n when 1 then b.billvalue   
                        when 2 then c.billvalue 
			            when 3 then 
			            --case when d.TdS >0 then	ROUND((d.[Bill Amount]-d.BrokerageBillvalue-d.teaboardbillvalue)*(d.TDS) /100.0,2)  
                          case when d.TdS >0 then	ROUND( d.TDSVALUE,2)  
			            else 0 end 	 
			            when 4 then  
				           -- case when d.TcS >0 then	ROUND((d.[Bill Amount]-d.BrokerageBillvalue-d.teaboardbillvalue)*(d.TcS) /100.0,2)  
                              case when d.TcS >0 then 	ROUND( d.TCSVALUE,2)  
			            else 0 end
			            when 5 then a.[Amount]
			            WHEN 6 THEN d.[bill amount] else 0  
			            END AMOUNT,
	            case  n.n when 1 then 'Brokerage Payment Adjusted' 
                        when 2 then 'Tea Board Payment Adjusted'
			            when 3 then 'TDS on sale value '   
			            when 4 then 'TCS on sale value' 
			            WHEN 5 THEN 'Payment Received'
			            WHEN 6 THEN 'Payment Adjusted' 
			            END narration,
		            1 AllocationType,
                case  n.n when 1 then a.[Document No] + '/'+ a.[lot_no]  -- b.number 
                        when 2 then a.[Document No] + '/'+ a.[lot_no]    --c.number 
			            when 3 then '' 
			            when 4 then ''	
			            when 5 then ''
			            WHEN 6 THEN a.[Document No] + '/'+ a.[lot_no]
			            end Allocationreferencenumber,
                case  n.n when 1 then b.billvalue  
                        when 2 then c.billvalue 
			            when 3 then 0
			            when 4 then 0	
			            when 5 then 0
			            WHEN 6 THEN d.[Bill Amount] 
			            end AllocationadjustedAmount ,
                        d.Factory
			
			            into #tempVoucherPayment
            FROM     
                Dumpteapayment:tableid a
                outer apply(select top(1)* from #tempbill e where 1=1 and a.[Document No] + '/'+ a.[lot_no]=e.detailNumber) e,
                z_DUMPTEABROKERAGEdETAIL b, 
                z_dumpTeaBoardDetail c,
                z_dumpTeaAuction d,
               -- outer apply(select top(1)pbaddress.Objectid from maddress pbaddress where  pbaddress.GSTIN=d.[CUSTOMER GST NUMBER] and pbaddress.ObjectTypeId=-1899999839)pbaddress
               -- OUTER APPLY(Select e.* from MPARTYBRANCH e where e.PARTYBRANCHID=pbaddress.Objectid)e
               --Left outer Join MPARTY  f on(e.PartyId= f.PartyId),
                numbertally n

            where
                a.[document no] = b.[Buyerinvoicenumber] 
            and a.[LOT_NO]   =b.[lot_no] 
            and a.[document no] = c.[Buyerinvoicenumber]
            and a.[LOT_NO]   =c.[lot_no] 
            and a.[Document No] = d.[Buyer Tax  Invoice No] 
            and a.[LOT_NO]   =d.[lot_no] 
            and b.slno=1
            and c.slno=1
            and n.n <7 and n.n >0   ";


        /// <summary>
        /// Appends one balancing line per payment voucher whose debit and credit totals differ. The
        /// HAVING clause skips vouchers that already balance, so this never adds a zero line. The
        /// line goes on whichever side is short. When debits are greater or equal it is a credit
        /// line (DetailType 1), otherwise a debit line. Its amount is the absolute difference. A
        /// difference up to and including 1 goes to account '2002855', and anything larger goes to
        /// '900018'. Example: debits 10500.40 and credits 10500.00 give a 0.40 credit to '2002855'.
        /// This must run after GET_DUMP_PAYMENT_TO_VOUCHER_TEMP has filled #tempVoucherPayment and
        /// before GET_DUMP_VOUCHER_FOR_PAYMENT reads it.
        /// </summary>
        public const string GET_DUMP_PAYMENT_TO_VOUCHER_TEMP_DEBIT_CREDIT_DIFF_INSERT = @"INSERT INTO  #tempVoucherPayment         
         select tYPE, DATE, Referencenumber
         ,7 as Slno,
         case when  ABS(sum(case when  DETAILTYPE = 0 then Amount else 0 end) - sum(case when  DETAILTYPE = 1 then Amount else 0 end) ) between 0 and 1  then '2002855' else '900018' end AccountCode,
          case when sum(case when DETAILTYPE = 0 then Amount else 0 end)-sum(case when DETAILTYPE = 1 then Amount else 0 end)>=0 then 1 else 0 end DetailType,
         ABS(sum(case when  DETAILTYPE = 0 then Amount else 0 end) - sum(case when  DETAILTYPE = 1 then Amount else 0 end) ) Amount ,
         'RoundOff' as Narration,
         0 as AllocationType,
         '' as Allocationreferencenumber,
         0 as AllocationadjustedAmount,
         Factory
         from
         #tempVoucherPayment
         --where Referencenumber = 'B986FTB2425D0001-FTB1205-S'
         group by  tYPE ,DATE,REFERENCENUMBER, Factory
         having sum(case when DETAILTYPE = 0 then Amount else 0 end)<>sum(case when DETAILTYPE = 1 then Amount else 0 end)
";


        /// <summary>
        /// Exports payment vouchers. Number and ReferenceNumber are both 'document no-lot', so each
        /// payment row becomes one voucher. Lines with a zero amount are left out. Allocation lines
        /// are typed 'Against', and BillSlno is counted per voucher, side and account. The
        /// instrument columns are filled only for accounts whose ACCOUNTTYPE is 1.
        /// </summary>
        public const string GET_DUMP_VOUCHER_FOR_PAYMENT = @" select

      b.ORGANIZATIONUNITCODE as OuCode,
       c.PERIODCODE as PeriodCode,    
     a.Type    as VoucherType ,
         a.ReferenceNumber as Number,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as Date ,
     a.ReferenceNumber as ReferenceNumber,
     Replace(Convert(varchar(20),a.date,106), ' ','-')      as ReferenceDate ,
     'INR' as HeaderCurrency,
     DENSE_Rank() Over(partition by a.ReferenceNumber order by a.DetailType, a.ReferenceNumber) as Slno,
    ISNULL(a.ACCOUNTCODE,'') as AccountCode,
     ISNULL(d.AccountName,'NA') as AccountName, 
      
       case when a.detailtype=0 then cast(a.amount as varchar(20)) else '' end as Debit,
       case when a.detailtype=1 then cast(a.amount as varchar(20)) else '' end as Credit,
       'INR' as DetailCurrency,

       a.narration as DetailNarration,
       ISNULL(stdimension.L1,'NONE') as L1,
       ISNULL(stdimension.L2,'NONE') as L2,
       ISNULL(stdimension.L3,'NONE') as L3,
       ISNULL(stdimension.L4,'NONE') as L4,
       ISNULL(stdimension.L5,'NONE') as L5

 
     ,case when a.AllocationadjustedAmount=0 then '' else   CAST(Row_number() Over(partition by  a.referenceNumber, a.DetailType,a.ACCOUNTCODE order by a.referenceNumber, a.DetailType ) as varchar(20)) end  as BillSlno,
      case when a.AllocationadjustedAmount=0 then ''else   'Against' end as AllocationType,
       '' as AllocationRefNumber,
        case when a.AllocationadjustedAmount= 0 then '' else a.Allocationreferencenumber end as AllocationNumber,
       case when a.AllocationadjustedAmount= 0 then '' else    Replace(Convert(varchar(20),a.date,106), ' ','-') end as  AllocationDate,
       case when a.AllocationadjustedAmount=0 then '' else   Replace(Convert(varchar(20),a.date,106), ' ','-') end as DueDate,
       case when a.AllocationadjustedAmount=0 then ''else  'NONE' end  as Incharge,
       case when a.AllocationadjustedAmount= 0 then '' else CAST(a.AllocationadjustedAmount as varchar(20)) end as FullAmount,
        case when a.AllocationadjustedAmount=0 then '' else CAST( case when a.detailtype= 0 then cast(a.AllocationadjustedAmount as varchar(20)) else '0' end as varchar(20)) end  as AllocationDebit,
        case when a.AllocationadjustedAmount=0 then '' else CAST( case when a.detailtype= 1 then cast(a.AllocationadjustedAmount as varchar(20)) else '0' end as varchar(20)) end as AllocationCredit,


	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  'NEFT'                                            end  as Instrumenttype,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  a.ReferenceNumber                                 end  as InstrumentNo,
       case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  Replace(Convert(varchar(20),a.date,106), ' ','-') end  as InstrumentDate,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  cast(a.amount as varchar(20))                     end  as Amount ,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else  'INR'                                             end  as Currency,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else    ''                                              end  as Bank,
       case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else    ''                                              end  as Branch,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else    ''                                              end  as Favouring,
	   case when d.ACCOUNTTYPE<>1 or d.ACCOUNTTYPE is null then '' else    '0'                                             end  as Instrumentstatus

       into DumpAucPayment:tableid
       from

         #tempVoucherPayment  a
         left outer Join #tempallstoredimension stdimension on (a.FACTORY =stdimension.storecode)
         Left outer Join MORGANIZATIONUNIT b on(1=1)
         Left outer Join MPERIOD  c on(1=1)
         Left outer Join MBIZTRANSACTIONTYPE   BIZTYPE on(BIZTYPE.OUID= B.OUID AND BIZTYPE.PERIODID= C.PERIODID AND BIZTYPE.BIZTRANSACTIONTYPECODE= a.TYPE)
          Left outer Join MACCOUNT  d on(a.AccountCode= d.AccountCode)

         where 1=1
         and b.OUID=:ouid
         and c.PERIODID=:preiodid 
         and a.amount <>0
         order by  a.ReferenceNumber";


        /// <summary>
        /// Reads back the payment voucher export, and the DROP statements below remove the payment
        /// tables afterwards.
        /// </summary>
        public const string GET_AUC_PAYMENT_VOUCHER_DATA = @"select * from  DumpAucPayment:tableid where   1=1 ";
        /// <summary>
        /// Drops the payment voucher export built by GET_DUMP_VOUCHER_FOR_PAYMENT. It must come
        /// after GET_AUC_PAYMENT_VOUCHER_DATA, and before that export query runs again with this
        /// :tableid.
        /// </summary>
        public const string DROP_AUC_PAYMENT_VOUCHER_DATA = @"DROP TABLE  DumpAucPayment:tableid";
        /// <summary>
        /// Drops the payment import copy made by CREATE_INSTANCE_DUMPTEAPAYMENT.
        /// GET_DUMP_PAYMENT_TO_VOUCHER_TEMP reads this table, so the drop belongs after
        /// #tempVoucherPayment has been filled. The z_ tables it joined are left untouched.
        /// </summary>
        public const string DROP_TABLE_DUMPTEAPAYMENT = "DROP TABLE  DUMPTEAPAYMENT:tableid";

        #endregion Auction payment

    }
    #endregion AuctionImportQueryBuilder
}
