/*
 * Adds lot details to the output rows of a new subcontract material movement document, and posts
 * movement documents to a register through a stored procedure. The lot routine reads the business
 * transaction type and its class, picks output rows that have no lots yet, and looks up each row's
 * batch type through its generated allocation. Depending on that batch type, it either builds a
 * new lot number from the lot type and advances that type's counter in Mlottype, or copies lot
 * numbers from an input row's lots. Both posting routines fill placeholders in a SQL Server batch
 * by text replacement and then run POST2MMREGISTER. Work done in a session a method opened itself
 * is committed on success, or rolled back before the exception is rethrown; a session handed in by
 * the caller is left for the caller to commit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using TalraVia.DTO.LotDetail;

namespace Evrenia.MMBLL.MMHead
{
    using LotType = TalraVia.Poco.LotType;
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
        /// <summary>
        /// Function which is used to generate the LOt number for both general process and Routing Process.
        /// </summary>
        private MMHeadDTO GenerateLotForOutPutItemInCaseOfSubContract(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            // Stays null until the new-document branch opens a session, so the catch block checks
            // it before rolling back.
            IGenericLazyLoadingFrameDAL DAL = null;
            // Reused for every SQL text in this method; each use overwrites the previous text
            // before the placeholders are replaced.
            string Query = "";
            Evrenia.MMBLL.Lot.LotLib lotLib = new MMBLL.Lot.LotLib();
            try
            {
                // Lots are generated only when MMHeadId is 0; any other value takes the else
                // branch, which returns the DTO untouched without opening a session or committing.
                if (MMHeadDTO.MMHeadId == 0)
                {
                    // The session opened here carries every lot type counter update below. It is
                    // committed once at the end of the try block, or rolled back in the catch if
                    // any step throws, so the increments of a failed run are undone together.
                    DAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    // The transaction type supplies IsBatchDetails, StockPostType, IsMovementType
                    // and the lot type used for numbering. Its class, loaded next by the type's
                    // class id, supplies the input, output and stock post types used when each lot
                    // detail is filled.
                    Evrenia.AdminDAL.Poco.BIZTransactionType bizTransact = DAL.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO);
                    BIZTransactionClass BIZTransactionClass = DAL.Get<BIZTransactionClass>(bizTransact.BIZTransactionTypeClassId, LoginDTO);                
                    // Stays -1 until a row with batch type 1 or 3 is reached; it is then set from
                    // the transaction type's lot type and used in the Mlottype counter update.
                    int LotTypeId = -1;
                    // Counts the output rows without lots seen so far, including rows later
                    // skipped for their batch type; the count feeds the counter increment.
                    int ExtraLot = 0;
                    // Generation runs only when IsBatchDetails is 0; otherwise nothing is added,
                    // but the session opened above is still committed.
                    if (bizTransact.IsBatchDetails == 0)
                    { 
                        // Only these five transaction class ids get generated lots; for any other
                        // class the method adds nothing and still commits.
                        if (BIZTransactionClass.Id == -1399999943 || BIZTransactionClass.Id == -1399999942
                           || BIZTransactionClass.Id == -1399999941 || BIZTransactionClass.Id == -1799999908
                           || BIZTransactionClass.Id == -1399999944)
                        {
                            // Rows are handled in array order, so ExtraLot for a row is its
                            // position among the output rows with empty lot lists, counted from 1.
                            for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                            {
                                // Only rows with MMDetailStockPostType 2 receive lots here; rows
                                // with type 1 are read only as a lot source for batch type 4.
                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                {
                                    // A row that already carries lot details is left alone, so
                                    // lots supplied by the caller are kept as given.
                                    if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count == 0)
                                    {
                                        // Incremented before the batch type is known, so a row
                                        // skipped below still raises the increment used for the
                                        // rows after it.
                                        ExtraLot += 1;
                                        // The batch type is read from the routing version detail,
                                        // joined through the indent detail that carries this row's
                                        // generated allocation id; an allocation id of -1 matches
                                        // no row because of the second condition.
                                        Query = @"SELECT b.BATCHTYPE FROM Tindentdetail a, Mroutingversiondetail b where generateallocationid=:generateallocationid and a.routingdetailid=b.ROUTINGDETAILID
                                and generateallocationid<>-1";
                                        // The placeholder is filled by plain text replacement with
                                        // the string form of the allocation id.
                                        Query = Query.Replace(":generateallocationid", Convert.ToString(MMHeadDTO.MMDetailArray[i].GeneratedAllocationId));
                                        // Only the first returned row is read below; if several
                                        // rows match, the rest are ignored.
                                        IList BatchType = DAL.ExceuteSelectQuery(Query, LoginDTO, -1, -1);
                                        if (BatchType.Count == 0)
                                        {
                                            // No matching routing detail means the row gets no
                                            // lots, and processing moves to the next row.
                                            continue;
                                        }
                                        int BatchTypeToInt = -1;                  
                                        // A value that Convert.ToInt32 cannot turn into an int
                                        // throws, which sends control to the catch and rolls back
                                        // the whole session.
                                        BatchTypeToInt = Convert.ToInt32(BatchType[0]);
                                        // Batch types 0 and 2 add no lots for the row. Together
                                        // with the empty-result case above, only types 1, 3 and 4
                                        // reach the code that adds lot details, and any other
                                        // value falls through both blocks with no effect.
                                        if (BatchTypeToInt == 0)
                                        {
                                            continue;
                                        }
                                        if (BatchTypeToInt == 2)
                                        {
                                            continue;
                                        }
                                        // Types 1 and 3 get a freshly numbered lot built from the
                                        // lot type of the business transaction type.
                                        if (BatchTypeToInt == 1 || BatchTypeToInt == 3)
                                        {
                                            // Built once per row, so every detail added for this
                                            // row in the loop below carries the same text.
                                            string LotNumber = "";
                                            // A transaction type without a lot type (id -1) cannot
                                            // number lots, so the whole document fails and the
                                            // session is rolled back.
                                            if (bizTransact.LotType.Id == -1)
                                            {
                                                throw new MethodNotAllowedException("Lot Type can not be None(-1) for Biztype..");
                                            }
                                            // The lot type is loaded through GetSamSession; its
                                            // Prefix, FromNumber and Suffix form the lot number,
                                            // and LotNumberingType decides whether numbering is
                                            // allowed.
                                            LotType LoginDTOtype = DAL.GetSamSession<LotType>(bizTransact.LotType.Id, LoginDTO);
                                            LotTypeId = bizTransact.LotType.Id;
                                            // Only LotNumberingType 0 is accepted; any other
                                            // numbering type aborts the document with the
                                            // exception below.
                                            if (LoginDTOtype.LotNumberingType == 0)
                                            {
                                                // Prefix, FromNumber and Suffix are joined by
                                                // hyphens; for example a prefix L, a FromNumber of
                                                // 120 and a suffix X give L-120-X.
                                                LotNumber = LoginDTOtype.Prefix + "-" + LoginDTOtype.FromNumber + "-" + LoginDTOtype.Suffix;
                                            }
                                            else
                                            {
                                                throw new MethodNotAllowedException("only Automatic number will allow..");
                                            }
                                            // The output item's IsUniqueBatch decides between one
                                            // lot detail per unit of good quantity (0) and a
                                            // single lot detail for the whole row (any other
                                            // value).
                                            TalraVia.Poco.Item ItemObj = DAL.Get<TalraVia.Poco.Item>(MMHeadDTO.MMDetailArray[i].ItemId, LoginDTO);
                                            if (ItemObj.IsUniqueBatch == 0)
                                            {
                                                // One lot detail is added per unit of good quantity,
                                                // each carrying the LotNumber built above; a good
                                                // quantity of 0 or below adds none.
                                                for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity; j++)
                                                {
                                                    // LotDetailId and LotId start at 0 and LotDetailSlNo
                                                    // at 1 for every detail built in this method; the
                                                    // two object type ids below are the same constants
                                                    // in every branch.
                                                    LotDetailDTO LotDetailDTO = new LotDetailDTO();
                                                    LotDetailDTO.LotLotNumber = LotNumber;
                                                    LotDetailDTO.LotDetailId = 0;
                                                    LotDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                                    LotDetailDTO.ObjectHeaderTypeId = -1899997952;
                                                    LotDetailDTO.ObjectTypeId = -1899997854;
                                                    LotDetailDTO.LotDetailSlNo = 1;
                                                    LotDetailDTO.LotId = 0;

                                                    if (ItemObj.IsUniqueBatch == 0)
                                                    {
                                                        // The quantity is the sign of the good quantity, so
                                                        // for a positive quantity each per-unit detail holds
                                                        // 1. A good quantity of 4 gives four details of
                                                        // quantity 1, with rejected, rework, other and pack
                                                        // quantities at 0.
                                                        LotDetailDTO.LotDetailQuantity = 1 * (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity
                                                        / Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity));
                                                        LotDetailDTO.LotDetailGoodQuantity = LotDetailDTO.LotDetailQuantity;
                                                        LotDetailDTO.LotDetailRejectedQuantity = 0;
                                                        LotDetailDTO.LotDetailReworkQuantity = 0;
                                                        LotDetailDTO.LotDetailOtherQuantity = 0;
                                                        LotDetailDTO.LotDetailPackQuantity = 0;
                                                    }
                                                    else
                                                    {
                                                        LotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                        LotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                        LotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                                        LotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                                        LotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                                        LotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                                    }
                                                    // Organisation unit, store, ledger number and both
                                                    // dates are copied from the header. PartyBranchId is
                                                    // also set from the store id.
                                                    LotDetailDTO.OUId = MMHeadDTO.OUId;
                                                    LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                                    LotDetailDTO.PartyBranchId = MMHeadDTO.StoreId;
                                                    LotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                                    LotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                                    LotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                                    LotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;
                                                    // Location type is always 0 for generated lot
                                                    // details.
                                                    LotDetailDTO.LotDetailLocationType = 0;
                                                    // The detail's post type follows the transaction
                                                    // type first: a transaction type whose StockPostType
                                                    // is not 0 always yields 4.
                                                    if (bizTransact.StockPostType == 0)
                                                    {
                                                        // For a non-movement type, the row's own post type
                                                        // picks the class's InputPostType (row type 1) or
                                                        // OutputPosttype (row type 2). Values 0 and 1 are
                                                        // copied, anything else becomes 4, and a row type
                                                        // other than 1 or 2 also becomes 4.
                                                        if (bizTransact.IsMovementType == 0)
                                                        {
                                                            if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                            {
                                                                if (BIZTransactionClass.InputPostType == 0)
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 0;
                                                                }
                                                                else if (BIZTransactionClass.InputPostType == 1)
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 1;
                                                                }
                                                                else
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 4;
                                                                }
                                                            }
                                                            else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                            {
                                                                // Output rows take the class's OutputPosttype; for
                                                                // example an OutputPosttype of 1 gives post type 1,
                                                                // and an OutputPosttype of 3 gives 4.
                                                                if (BIZTransactionClass.OutputPosttype == 0)
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 0;
                                                                }
                                                                else if (BIZTransactionClass.OutputPosttype == 1)
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 1;
                                                                }
                                                                else
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 4;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 4;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A movement type ignores the row's post type and
                                                            // maps the class's StockPostType instead: 0 and 1
                                                            // pass through, and other values give 4.
                                                            if (BIZTransactionClass.StockPostType == 0)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 0;
                                                            }
                                                            else if (BIZTransactionClass.StockPostType == 1)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 1;
                                                            }
                                                            else
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 4;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = 4;
                                                    }
                                                    // Ownership type 0 and PackId -1 are set for every
                                                    // generated detail; StoreId is assigned again with
                                                    // the same header value.
                                                    LotDetailDTO.LotDetailMaterialOwnerShipType = 0;
                                                    LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                                    LotDetailDTO.PackId = -1;
                                                    // The detail is appended to the row's own lot list,
                                                    // which the caller gets back inside the returned
                                                    // DTO.
                                                    MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Add(LotDetailDTO);

                                                    // After each added detail, the lot type's FromNumber
                                                    // is raised in the database by ExtraLot plus the
                                                    // loop index. With ExtraLot 1 and a good quantity of
                                                    // 3, the three updates add 1, 2 and 3, so FromNumber
                                                    // grows by 6.
                                                    Query = "update Mlottype set FromNumber = FromNumber + :number where lottypeid =:lottypeid";
                                                    Query = Query.Replace(":number", Convert.ToString(ExtraLot + j));
                                                    Query = Query.Replace(":lottypeid", LotTypeId.ToString());
                                                    // The update runs on the same session and becomes
                                                    // permanent only at the commit after all rows are
                                                    // processed.
                                                    DAL.ExceuteQuery(Query, LoginDTO);

                                                }
                                            }
                                            else
                                            {

                                                // A non-unique-batch item gets a single lot detail
                                                // for the whole row, with the same fields as the
                                                // per-unit case apart from the quantities.
                                                LotDetailDTO LotDetailDTO = new LotDetailDTO();
                                                LotDetailDTO.LotLotNumber = LotNumber;
                                                LotDetailDTO.LotDetailId = 0;
                                                LotDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                                LotDetailDTO.ObjectHeaderTypeId = -1899997952;
                                                LotDetailDTO.ObjectTypeId = -1899997854;
                                                LotDetailDTO.LotDetailSlNo = 1;
                                                LotDetailDTO.LotId = 0;

                                                if (ItemObj.IsUniqueBatch == 0)
                                                {
                                                    LotDetailDTO.LotDetailQuantity = 1 * (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity
                                                    / Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity));
                                                    LotDetailDTO.LotDetailGoodQuantity = LotDetailDTO.LotDetailQuantity;
                                                    LotDetailDTO.LotDetailRejectedQuantity = 0;
                                                    LotDetailDTO.LotDetailReworkQuantity = 0;
                                                    LotDetailDTO.LotDetailOtherQuantity = 0;
                                                    LotDetailDTO.LotDetailPackQuantity = 0;
                                                }
                                                else
                                                {
                                                    // The single detail takes the whole row: good plus
                                                    // free quantity as both quantity and good quantity,
                                                    // the row's rejected, rework and other quantities,
                                                    // and the good quantity as pack quantity. For
                                                    // example, good 10 and free 2 give a quantity of 12
                                                    // and a pack quantity of 10.
                                                    LotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                    LotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                    LotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                                    LotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                                    LotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                                    LotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                                }
                                                // Header values are copied in the same way as in the
                                                // per-unit branch.
                                                LotDetailDTO.OUId = MMHeadDTO.OUId;
                                                LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                                LotDetailDTO.PartyBranchId = MMHeadDTO.StoreId;
                                                LotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                                LotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                                LotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                                LotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;
                                                LotDetailDTO.LotDetailLocationType = 0;
                                                // Same post type mapping as in the per-unit branch:
                                                // the transaction type's StockPostType, then the
                                                // movement flag, then the class's input, output or
                                                // stock post type.
                                                if (bizTransact.StockPostType == 0)
                                                {
                                                    if (bizTransact.IsMovementType == 0)
                                                    {
                                                        if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                        {
                                                            if (BIZTransactionClass.InputPostType == 0)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 0;
                                                            }
                                                            else if (BIZTransactionClass.InputPostType == 1)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 1;
                                                            }
                                                            else
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 4;
                                                            }
                                                        }
                                                        else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                        {
                                                            if (BIZTransactionClass.OutputPosttype == 0)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 0;
                                                            }
                                                            else if (BIZTransactionClass.OutputPosttype == 1)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 1;
                                                            }
                                                            else
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 4;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = 4;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (BIZTransactionClass.StockPostType == 0)
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = 0;
                                                        }
                                                        else if (BIZTransactionClass.StockPostType == 1)
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = 1;
                                                        }
                                                        else
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = 4;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    LotDetailDTO.LotDetailStockPostType = 4;
                                                }
                                                LotDetailDTO.LotDetailMaterialOwnerShipType = 0;
                                                LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                                LotDetailDTO.PackId = -1;
                                                // Only one detail is appended for this row, whatever
                                                // its quantity.
                                                MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Add(LotDetailDTO);

                                                // Here the counter rises once, by ExtraLot alone;
                                                // for the second output row without lots in the
                                                // document, FromNumber is raised by 2.
                                                Query = "update Mlottype set FromNumber = FromNumber + :number where lottypeid =:lottypeid";
                                                Query = Query.Replace(":number", Convert.ToString(ExtraLot));
                                                Query = Query.Replace(":lottypeid", LotTypeId.ToString());
                                                DAL.ExceuteQuery(Query, LoginDTO);

                                            }
                                        }
                                        // Batch type 4 takes lot numbers from an input row instead
                                        // of numbering new ones, so the lot type counter is not
                                        // touched in this branch.
                                        if (BatchTypeToInt == 4)
                                        {
                                            //copy lot from the input item.

                                            List<LotDetailDTO> UPDetaillist = new List<LotDetailDTO>();

                                            // Input rows are scanned in order, and the first one
                                            // whose lot list is not empty is used; later input
                                            // rows are ignored.
                                            for (int k = 0; k < MMHeadDTO.MMDetailArray.Count; k++)
                                            {
                                                if (MMHeadDTO.MMDetailArray[k].MMDetailStockPostType == 1)
                                                {
                                                    // The input row's list object itself is referenced,
                                                    // not copied; it is only read below.
                                                    UPDetaillist = MMHeadDTO.MMDetailArray[k].MMLotDetailArray;
                                                    if (UPDetaillist.Count > 0)
                                                        break;
                                                }
                                            }

                                            // If no input row has lots, there is nothing to copy,
                                            // so the whole document fails and the session is
                                            // rolled back.
                                            if (UPDetaillist.Count == 0)
                                            {
                                                throw new MethodNotAllowedException("Lot is not found for input item..pl Check..");
                                            }
                                            // The output item's IsUniqueBatch decides whether lots
                                            // are copied one to one or a single input lot number
                                            // is used.
                                            TalraVia.Poco.Item ItemObj = DAL.Get<TalraVia.Poco.Item>(MMHeadDTO.MMDetailArray[i].ItemId, LoginDTO);
                                            if (ItemObj.IsUniqueBatch == 0)
                                            {
                                                // Per-unit copying needs exactly one input lot per
                                                // unit of output; for example, 5 input lots with an
                                                // output good quantity of 4 throw here.
                                                if (UPDetaillist.Count != MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity)
                                                {
                                                    throw new MethodNotAllowedException("Pl check ip and output qty");
                                                }
                                                // Unit j receives the lot number of input lot j, so
                                                // the output lots follow the order of the input
                                                // row's lot list.
                                                for (int j = 0; j < MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity; j++)
                                                {
                                                    LotDetailDTO LotDetailDTO = new LotDetailDTO();
                                                    // Only the lot number is taken from the input lot;
                                                    // ids, quantities and dates come from this output
                                                    // row and the header.
                                                    LotDetailDTO.LotLotNumber = UPDetaillist[j].LotLotNumber;
                                                    LotDetailDTO.LotDetailId = 0;
                                                    LotDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                                    LotDetailDTO.ObjectHeaderTypeId = -1899997952;
                                                    LotDetailDTO.ObjectTypeId = -1899997854;
                                                    LotDetailDTO.LotDetailSlNo = 1;
                                                    LotDetailDTO.LotId = 0;

                                                    if (ItemObj.IsUniqueBatch == 0)
                                                    {
                                                        // As in the numbered case, each copied detail holds
                                                        // the sign of the good quantity, which is 1 for a
                                                        // positive quantity.
                                                        LotDetailDTO.LotDetailQuantity = 1 * (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity
                                                        / Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity));
                                                        LotDetailDTO.LotDetailGoodQuantity = LotDetailDTO.LotDetailQuantity;
                                                        LotDetailDTO.LotDetailRejectedQuantity = 0;
                                                        LotDetailDTO.LotDetailReworkQuantity = 0;
                                                        LotDetailDTO.LotDetailOtherQuantity = 0;
                                                        LotDetailDTO.LotDetailPackQuantity = 0;
                                                    }
                                                    else
                                                    {
                                                        LotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                        LotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                        LotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                                        LotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                                        LotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                                        LotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                                    }
                                                    LotDetailDTO.OUId = MMHeadDTO.OUId;
                                                    LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                                    LotDetailDTO.PartyBranchId = MMHeadDTO.StoreId;
                                                    // The ledger and reference fields come from this
                                                    // document's header, not from the input lot.
                                                    LotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                                    LotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                                    LotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                                    LotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;
                                                    LotDetailDTO.LotDetailLocationType = 0;
                                                    // The post type is derived with the same rules as
                                                    // for numbered lots.
                                                    if (bizTransact.StockPostType == 0)
                                                    {
                                                        if (bizTransact.IsMovementType == 0)
                                                        {
                                                            if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                            {
                                                                if (BIZTransactionClass.InputPostType == 0)
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 0;
                                                                }
                                                                else if (BIZTransactionClass.InputPostType == 1)
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 1;
                                                                }
                                                                else
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 4;
                                                                }
                                                            }
                                                            else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                            {
                                                                if (BIZTransactionClass.OutputPosttype == 0)
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 0;
                                                                }
                                                                else if (BIZTransactionClass.OutputPosttype == 1)
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 1;
                                                                }
                                                                else
                                                                {
                                                                    LotDetailDTO.LotDetailStockPostType = 4;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 4;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (BIZTransactionClass.StockPostType == 0)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 0;
                                                            }
                                                            else if (BIZTransactionClass.StockPostType == 1)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 1;
                                                            }
                                                            else
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 4;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = 4;
                                                    }
                                                    LotDetailDTO.LotDetailMaterialOwnerShipType = 0;
                                                    LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                                    LotDetailDTO.PackId = -1;
                                                    // Each copied detail is appended to the output row;
                                                    // the input row's lots are left unchanged.
                                                    MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Add(LotDetailDTO);
                                                }
                                            }
                                            else
                                            {
                                                // A non-unique-batch output item gets one lot detail
                                                // carrying the lot number of the first input lot,
                                                // even if the input row has several.
                                                LotDetailDTO LotDetailDTO = new LotDetailDTO();
                                                LotDetailDTO.LotLotNumber = UPDetaillist[0].LotLotNumber;
                                                LotDetailDTO.LotDetailId = 0;
                                                LotDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                                LotDetailDTO.ObjectHeaderTypeId = -1899997952;
                                                LotDetailDTO.ObjectTypeId = -1899997854;
                                                LotDetailDTO.LotDetailSlNo = 1;
                                                LotDetailDTO.LotId = 0;

                                                if (ItemObj.IsUniqueBatch == 0)
                                                {
                                                    LotDetailDTO.LotDetailQuantity = 1 * (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity
                                                    / Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity));
                                                    LotDetailDTO.LotDetailGoodQuantity = LotDetailDTO.LotDetailQuantity;
                                                    LotDetailDTO.LotDetailRejectedQuantity = 0;
                                                    LotDetailDTO.LotDetailReworkQuantity = 0;
                                                    LotDetailDTO.LotDetailOtherQuantity = 0;
                                                    LotDetailDTO.LotDetailPackQuantity = 0;
                                                }
                                                else
                                                {
                                                    // Quantities come from the output row, not from the
                                                    // input lot; for example, good 7 and free 0 give 7.
                                                    LotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                    LotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                    LotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                                    LotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                                    LotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                                    LotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                                                }
                                                LotDetailDTO.OUId = MMHeadDTO.OUId;
                                                LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                                LotDetailDTO.PartyBranchId = MMHeadDTO.StoreId;
                                                LotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                                LotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                                LotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                                LotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;
                                                LotDetailDTO.LotDetailLocationType = 0;
                                                // The post type is again derived from the
                                                // transaction type, its movement flag and the class,
                                                // as in the branches above.
                                                if (bizTransact.StockPostType == 0)
                                                {
                                                    if (bizTransact.IsMovementType == 0)
                                                    {
                                                        if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                        {
                                                            if (BIZTransactionClass.InputPostType == 0)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 0;
                                                            }
                                                            else if (BIZTransactionClass.InputPostType == 1)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 1;
                                                            }
                                                            else
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 4;
                                                            }
                                                        }
                                                        else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                        {
                                                            if (BIZTransactionClass.OutputPosttype == 0)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 0;
                                                            }
                                                            else if (BIZTransactionClass.OutputPosttype == 1)
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 1;
                                                            }
                                                            else
                                                            {
                                                                LotDetailDTO.LotDetailStockPostType = 4;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = 4;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (BIZTransactionClass.StockPostType == 0)
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = 0;
                                                        }
                                                        else if (BIZTransactionClass.StockPostType == 1)
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = 1;
                                                        }
                                                        else
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = 4;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    LotDetailDTO.LotDetailStockPostType = 4;
                                                }
                                                LotDetailDTO.LotDetailMaterialOwnerShipType = 0;
                                                LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                                LotDetailDTO.PackId = -1;
                                                // No Mlottype update follows, because no new number
                                                // was taken from the lot type.
                                                MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Add(LotDetailDTO);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                   }
                }
                else
                {
                    // Saved documents are returned as they are, without touching the database.
                    return MMHeadDTO;
                }
                // Commits whenever a session was opened, even if no row qualified and nothing
                // changed.
                DAL.Commit();
                return MMHeadDTO;
            }
            catch(Exception e)
            {
                // DAL is null when the failure came before or during the opening of the session;
                // there is then nothing to roll back.
                if(DAL != null)
                {
                    DAL.Rollback();
                }
                // The exception is rethrown after the rollback, so the caller still receives the
                // error that stopped lot generation.
                throw e;
            }
        }

        /// <summary>
        /// Posts movement data to the register for a period and filters read from the criteria. It
        /// runs POST2MMREGISTER in a fresh session that it commits itself, and returns a fixed
        /// confirmation text.
        /// </summary>
        public string PostMMToRegister(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericSession = null;
            string Query = "";
            // Used only to turn epoch values from the criteria into dates.
            ICommonFunctionFrameDAL CommonFunctionDALObj = new CommonFunctionFrameDAL();
            try
            {
                // Defaults apply to any field missing from the criteria: unit and class are -1,
                // refresh type is 0, document is -1, and both ends of the period are today's date.
                int OUId = -1;
                // Dates are formatted as dd-MMM-yyyy using the current culture's month
                // abbreviations, so March is written as Mar under an English culture.
                string FromDate = DateTime.Now.ToString("dd-MMM-yyyy");
                string ToDate = DateTime.Now.ToString("dd-MMM-yyyy");
                int BIZTransactionClassId = -1;
                int RefereshType = 0;
                int DocumentId = -1;
                // A null criteria object leaves all defaults in place; a section or attribute list
                // that is null would throw at its Count.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are lowercased before comparison, so OUId and OUID both
                            // match; when a field appears more than once, the last value wins.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                            {
                                // Convert.ToInt32 throws on a non-numeric value; since the session
                                // is not open yet, the catch has nothing to roll back and simply
                                // rethrows.
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                // Period dates arrive as epoch numbers, are turned into dates by
                                // FromEpoch, and are then formatted like the defaults.
                                FromDate = CommonFunctionDALObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                ToDate = CommonFunctionDALObj.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");

                            }
                            // The class id goes to the procedure unchanged; -1 is passed when the
                            // criteria hold none.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionclassid")
                            {
                                BIZTransactionClassId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            // The refresh type is passed straight through to the procedure as its
                            // fifth argument.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "refereshtype")
                            {
                                RefereshType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            // The document id both drives the Tmmhead date lookup and becomes the
                            // procedure's last argument.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "documentid")
                            {
                                DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                        }
                    }
                }
                // The session is opened only after parsing, so a bad criteria value fails before
                // any database work.
                GenericSession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The procedure receives the document's own date as both the start and the end of
                // the period. If no row matches the document id, the period dates from the criteria are used.
                Query = @"declare @docdate as datetime
            select @docdate=documentdate from Tmmhead where documentid=:documentid
            declare @fromdate as datetime, @todate as datetime
            set @fromdate = isnull(@docdate, ':fromdate')
            set @todate = isnull(@docdate, ':todate')
            exec POST2MMREGISTER :ouid, @fromdate, @todate,:bizclassid, :refereshtype,:documentid";
                // Placeholders are replaced as plain text. The dates land inside quotes in the
                // batch, and :documentid appears twice and is replaced in both places.
                Query = Query.Replace(":ouid", OUId.ToString());
                Query = Query.Replace(":fromdate", FromDate.ToString());
                Query = Query.Replace(":todate", ToDate.ToString());
                Query = Query.Replace(":bizclassid", BIZTransactionClassId.ToString());
                Query = Query.Replace(":refereshtype", RefereshType.ToString());
                Query = Query.Replace(":documentid", DocumentId.ToString());
                // The whole batch runs as one statement on the session, and it is committed right
                // after.
                GenericSession.ExceuteQuery(Query, LoginDTO);
                GenericSession.Commit();
                // The returned text is fixed; it does not report what the procedure changed.
                return "Data posted..";

            }
            catch (Exception e)
            {
                // The rollback is skipped when the failure came before the session was opened,
                // such as a bad criteria value.
                if (GenericSession != null)
                {
                    GenericSession.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericSession = null;
                Query = "";
                CommonFunctionDALObj = null;
            }
        }
        /// <summary>
        /// Posts one document to the register. When the caller passes its own session, the
        /// procedure runs inside the caller's transaction and is neither committed nor rolled back
        /// here.
        /// </summary>
        public string PostMMToRegisterDocumentBased(int DocumentId, LoginDTO LoginDTO,
            IGenericLazyLoadingFrameDAL GenericSession = null)
        {
       
            string Query = "";
            ICommonFunctionFrameDAL CommonFunctionDALObj = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL DAL = null;
            try
            {
                // A missing session means this call owns the work: it opens a session, commits it
                // on success and rolls it back on failure.
                if (GenericSession == null)
                {
                    DAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                }
                else
                {
                    DAL = GenericSession;
                }

                // The document's own date is passed as both ends of the period; if no Tmmhead row
                // has this document id, @docdate stays NULL and NULL is passed for both dates.
                Query = @"declare @docdate as datetime
            select @docdate=documentdate from Tmmhead where documentid=:documentid
            exec POST2MMREGISTER :ouid, @docdate, @docdate,:bizclassid, :refereshtype,:documentid";
                // Unit and class go in as -1 and refresh type as 0, whatever the document is.
                Query = Query.Replace(":ouid", "-1");
                Query = Query.Replace(":fromdate", "01-Jan-1899");
                Query = Query.Replace(":todate", "31-Dec-9999");
                Query = Query.Replace(":bizclassid", "-1");
                Query = Query.Replace(":refereshtype", "0");
                // The document id fills both the Tmmhead lookup and the procedure's last argument.
                Query = Query.Replace(":documentid", DocumentId.ToString());
                DAL.ExceuteQuery(Query, LoginDTO);
                // A caller-supplied session is not committed here, so its other pending work stays
                // in one transaction with this call.
                if (GenericSession == null)
                {
                    DAL.Commit();
                }
                return "Data posted..";

            }
            catch (Exception e)
            {
                // On failure, only a session opened here is rolled back; with a caller's session,
                // the exception is rethrown and the caller decides what happens to its
                // transaction.
                if (GenericSession == null)
                {
                    if (DAL != null)
                    {
                        DAL.Rollback();
                    }
                }

                throw e;
            }
            finally
            {
                DAL = null;
                Query = "";
                CommonFunctionDALObj = null;
            }
        }
    }
}
