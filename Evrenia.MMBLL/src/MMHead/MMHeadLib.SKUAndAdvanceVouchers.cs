/*
 * Builds the records that hang off a material-movement document (MMHeadDTO): a SKU for each detail
 * line, pre-vouchers from each line's deferral plan, an advance voucher built from the instrument
 * lines, and default bill allocations for a voucher. Each method takes the DTO and a data-access
 * object, runs its SQL through that object and writes the resulting ids and amounts back onto the
 * DTO it returns. SKU generation uses a '#' temp table, which SQL Server keeps per database
 * session. For that reason the create, insert and select steps all go through the same GenericDal,
 * and the rows are read back with the same-session select. The voucher methods build whole
 * VoucherDTO graphs in memory and hand them to VoucherBLL.SaveVoucher, or return them to the
 * caller.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Item;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using Evrenia.AccountsBLL.PreVoucher;
using Evrenia.AccountsBLL.Voucher;
using Evrenia.AccountsDAL.DTO.PreVoucher;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.Poco;
using System.Collections;

namespace Evrenia.MMBLL.MMHead
{
    using SKU = TalraVia.Poco.SKU;
    public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary>
        /// Resolves a SKU id for every MM detail line and stores it in that line's SKUId. For each
        /// line it runs GenerateSKU with the line's item, size-set detail and five dimensions,
        /// reads the rows back, and creates and saves a new SKU for each row that reports SKUId -1.
        /// GenericDal is dereferenced directly, so callers must pass one; it carries the session in
        /// which the temp table exists.
        /// </summary>
        public MMHeadDTO MMSKUGeneration(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            // This connection is used only to issue the CREATE TABLE below; all later queries go
            // through GenericDal.
            ApplicationConnection context = new ApplicationConnection();
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            try
            {
                try
                {
                    // Creates the permanent SKUGENPROCEDURE table, which serves only as a column
                    // template for the temp table. On later calls the table already exists, so the
                    // CREATE throws and the empty catch lets the method continue. Any other
                    // failure of this statement is swallowed the same way.
                    context.Executequery("CREATE TABLE SKUGENPROCEDURE(ITEMID INT,SLNO INT,PROCESSID INT,FILTERTYPE INT,SKUID INT,SKUCODE NVARCHAR(1000),SKUNAME NVARCHAR(1000),SIZEID int,D1 numeric(18,4),D2 numeric(18,4))", LoginDTO);
                }
                catch (Exception)
                {
                }
                string StrSQLTEMP1;
                // The 1<>1 filter copies the ten-column layout with no rows, giving
                // #SKUGENPROCEDURETEMPS the exact shape that the INSERT ... EXEC below must match.
                StrSQLTEMP1 = "select * into #SKUGENPROCEDURETEMPS  from  SKUGENPROCEDURE where 1<>1 \r\n";
                GenericDal.ExceuteQuery(StrSQLTEMP1, LoginDTO);
                // Each detail line is handled on its own: clear, fill from the procedure, read
                // back, then assign SKUs.
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    // Rows left over from the previous detail line are removed, so the select
                    // below sees only the current line's procedure output.
                    string QueryStringDel = "DELETE FROM #SKUGENPROCEDURETEMPS";
                    GenericDal.ExceuteUpdateQuery(QueryStringDel, LoginDTO);
                    // INSERT ... EXEC stores the procedure's result set in the temp table. The
                    // procedure's columns must match the template's columns in count and order, or
                    // the insert fails.
                    string StrSQLTEMP = "INSERT INTO #SKUGENPROCEDURETEMPS exec GenerateSKU :itemid,:sizesetdetailid,:d1,:d2,:d3,:d4,:d5\r\n";
                    string[] StrParan = { "itemid", "sizesetdetailid", "d1", "d2", "d3", "d4", "d5" };
                    object[] ObjParam = { MMHeadDTO.MMDetailArray[i].ItemId, MMHeadDTO.MMDetailArray[i].SizeSetDetailId, MMHeadDTO.MMDetailArray[i].MMDetailD1, MMHeadDTO.MMDetailArray[i].MMDetailD2, MMHeadDTO.MMDetailArray[i].MMDetailD3, MMHeadDTO.MMDetailArray[i].MMDetailD4, MMHeadDTO.MMDetailArray[i].MMDetailD5 };
                    // The :names in the query and the StrParan / ObjParam arrays are paired
                    // position by position. Adding a parameter needs an entry at the same index in
                    // both arrays.
                    StrSQLTEMP = Common.ChangedByNamedParam(StrSQLTEMP, StrParan, ObjParam);
                    GenericDal.ExceuteQuery(StrSQLTEMP, LoginDTO);
                    // The column aliases match SKUGenerateDTO property names. ITEMID and SIZEID
                    // are not selected; the item and size come from the detail line instead.
                    string SQLStr = "SELECT\r\n                SLNO as SlNo,\r\n                FILTERTYPE as FilterType,\r\n                SKUID as SKUId,\r\n                SKUCODE as SKUCode,\r\n                SKUNAME as SKUName,PROCESSID as ProcessId,d1 as D1,d2 as D2\r\n                FROM #SKUGENPROCEDURETEMPS WHERE 1=1 \r\n";
                    List<SKUGenerateDTO> SKUDTOList = new List<SKUGenerateDTO>();
                    SKUDTOList = GenericDal.ExceuteSelectQuerySameSession<SKUGenerateDTO>(SQLStr, LoginDTO, -1, -1);
                    if (SKUDTOList.Count > 0)
                    {
                        // Every row writes the detail's SKUId, so the last row wins. For example,
                        // rows with SKUId 15 then -1 leave the line holding the newly created
                        // SKU's id, not 15.
                        for (int k = 0; k < SKUDTOList.Count; k++)
                        {
                            // A row with SKUId -1 gets a new SKU record. Any other value is taken
                            // as an existing SKU id and copied straight onto the line.
                            if (SKUDTOList[k].SKUId == -1)
                            {
                                // Reserves one number from the "SKU" series, and its StartNumber
                                // becomes the new SKU's id. Each new row in the loop reserves its
                                // own number.
                                AutoNumberDTO SKUAutoNumberDTO = GenericDal.GetNumber(1, "SKU", LoginDTO);
                                SKUDTO SKUDTO = new SKUDTO();
                                SKUDTO.SKUId = SKUAutoNumberDTO.StartNumber;
                                SKUDTO.SKUCode = SKUDTOList[k].SKUCode;
                                SKUDTO.SKUName = SKUDTOList[k].SKUName;
                                SKUDTO.ProcessId = SKUDTOList[k].ProcessId;
                                // Count and colour are set to -1 and D3–D5 to 0. Only the code,
                                // name, process and D1/D2 from the procedure row carry over, plus
                                // the item and size from the detail line.
                                SKUDTO.CountId = -1;
                                SKUDTO.ColorId = -1;
                                SKUDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                SKUDTO.SKUD1 = Convert.ToDouble(SKUDTOList[k].D1);
                                SKUDTO.SKUD2 = Convert.ToDouble(SKUDTOList[k].D2);
                                SKUDTO.SKUSizeId = MMHeadDTO.MMDetailArray[i].SizeSetDetailId;
                                SKUDTO.SKUD3 = 0;
                                SKUDTO.SKUD4 = 0;
                                SKUDTO.SKUD5 = 0;
                                // The DTO is converted to the SKU poco, and the standard
                                // SKU-entity fields are filled in before Save writes it.
                                SKU poco = Common.GenericConversionDToToPoco<SKU>(SKUDTO);
                                poco = GenericDal.StandardFieldAssiging<SKU>("SKU", poco, LoginDTO, true);
                                GenericDal.Save<SKU>(poco, LoginDTO);
                                // Writing the id back onto the detail line is what lets the
                                // returned DTO carry the new SKU.
                                MMHeadDTO.MMDetailArray[i].SKUId = SKUDTO.SKUId;
                            }
                            else
                            {
                                MMHeadDTO.MMDetailArray[i].SKUId = SKUDTOList[k].SKUId;
                            }
                        }
                    }
                }
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                context = null;
                Common = null;
            }
        }


        /// <summary>
        /// Saves each detail line's deferral plan as a pre-voucher tied to this MM head and that
        /// line. Lines whose MainDeferalPlanArray is null are skipped. A non-zero initialid first
        /// clears the document's earlier pre-vouchers. It returns true on completion; any failure
        /// is rethrown. GenericDal2 must be supplied, since every query and save goes through it.
        /// </summary>
        public bool PreVoucherPostingFromMMHead(MMHeadDTO MMHeadDTO, BIZTransactionType BIZTransactionType, int initialid, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal2 = null)
        {
            IPreVoucherBLL PreVoucherBLL = new PreVoucherBLL();
            try
            {
                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                {
                    if (MMHeadDTO.MMDetailArray[i].MainDeferalPlanArray != null)
                    {
                        // A non-zero initialid means the document was posted before, so its
                        // existing pre-vouchers are removed before new ones are saved. This runs
                        // inside the line loop, only for the first line that has a plan.
                        if (initialid != 0)
                        {
                            // The deletes run schedules, then details, then headers. Both child
                            // deletes find their rows through a subquery on TPREVOUCHER, so if the
                            // header rows went first those subqueries would match nothing and the
                            // child rows would stay.
                            string QueryStringDel = "DELETE FROM TPREVOUCHERSCHEDULE WHERE PREVOUCHERID IN (SELECT PREVOUCHERID FROM TPREVOUCHER WHERE OBJECTHEADERTYPEID=" + EntityConstant.ObjectMMHead.ToString() + " AND OBJECTHEADERID=" + MMHeadDTO.MMHeadId.ToString() + ")";
                            GenericDal2.ExceuteUpdateQuery(QueryStringDel, LoginDTO);
                            string QueryStringDel1 = "DELETE FROM TPREVOUCHERDETAIL WHERE PREVOUCHERID IN (SELECT PREVOUCHERID FROM TPREVOUCHER WHERE OBJECTHEADERTYPEID=" + EntityConstant.ObjectMMHead.ToString() + " AND OBJECTHEADERID=" + MMHeadDTO.MMHeadId.ToString() + ")";
                            GenericDal2.ExceuteUpdateQuery(QueryStringDel1, LoginDTO);
                            string QueryStringDel2 = "DELETE FROM TPREVOUCHER WHERE OBJECTHEADERTYPEID=" + EntityConstant.ObjectMMHead.ToString() + " AND OBJECTHEADERID=" + MMHeadDTO.MMHeadId.ToString();
                            GenericDal2.ExceuteUpdateQuery(QueryStringDel2, LoginDTO);
                            // initialid is a by-value parameter, so resetting it only stops the
                            // delete from repeating within this call.
                            initialid = 0;
                        }
                        PreVoucherDTO PreVoucherDTO = new PreVoucherDTO();
                        // The freshly created PreVoucherDTO is replaced at once; the detail line's
                        // own plan object is the one that is stamped and saved.
                        PreVoucherDTO = MMHeadDTO.MMDetailArray[i].MainDeferalPlanArray;
                        // The posting transaction, the header object (MM head) and the line object
                        // (MM detail) are set here. The delete above finds old pre-vouchers later
                        // by that header type and MMHeadId.
                        PreVoucherDTO.PostBizTransactionId = BIZTransactionType.BIZTransaction.Id;
                        PreVoucherDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                        PreVoucherDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                        PreVoucherDTO.PreVoucherObjectHeaderId = MMHeadDTO.MMHeadId;
                        PreVoucherDTO.PreVoucherObjectId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                        PreVoucherBLL.SavePreVoucher(PreVoucherDTO, LoginDTO, GenericDal2);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Builds and saves one voucher for an advance. Each instrument line becomes a voucher
        /// line, and a single balancing line on the biztype's fixed account carries the instrument
        /// total. The voucher id, advance account, advance amount and advance document are then
        /// recorded on the DTO. The two branches differ in which side each line sits on, whether
        /// instruments with InstrumentId -2 are skipped, the sign of the advance amount and where
        /// the advance document id comes from. GenericLazy1 must be supplied.
        /// </summary>
        public MMHeadDTO VoucherForAdvancedAccountPosting(MMHeadDTO MMHeadDTO, BIZTransactionType biztype, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy1 = null)
        {
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            IVoucherBLL VoucherBLL = new VoucherBLL();
            try
            {
                // The class id of the document's transaction type picks the branch. The else
                // branch mirrors this one with the detail types swapped.
                if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId != -1399999909)
                {
                    // The balancing line needs the fixed account, and -1 here means none is
                    // linked, so the method stops before building anything.
                    if (biztype.FixedAccount.Id == -1)
                    {
                        throw new ValidationFaliedException("Please Link Account in Fixed Account for this Biztransactiontype.");
                    }
                    VoucherDTO VoucherDTO = new VoucherDTO();
                    List<VoucherDetailDTO> VoucherDetailDTOlist = new List<VoucherDetailDTO>();
                    // Finds the transaction type linked to the account biz transaction in the
                    // user's current OU and period. The first row is used; no row raises a
                    // validation error.
                    string StrBiztransactiontype = "select BIZTRANSACTIONTYPEID as Id from MBIZTRANSACTIONTYPE where BIZTRANSACTIONID=" + biztype.AccountBizTransaction.Id.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString() + " and PERIODID=" + LoginDTO.WorkPeriodId.ToString();
                    List<BIZTransactionTypePicklistDTO> posttypeobj = GenericLazy1.ExceuteSelectQuery<BIZTransactionTypePicklistDTO>(StrBiztransactiontype, LoginDTO);
                    if (posttypeobj.Count > 0)
                    {
                        VoucherDTO.BizTransactionTypeId = posttypeobj[0].Id;
                    }
                    else if (posttypeobj.Count == 0)
                    {
                        throw new ValidationFaliedException("No BiztransactionType is linked for Account Biztransaction field for this Biztransactiontype.");
                    }

                    VoucherDTO.VoucherVoucherNumber = "";
                    VoucherDTO.OrganizationUnitId = LoginDTO.WorkOUId;
                    // The voucher, reference and valid-till dates all take the MM head date.
                    VoucherDTO.VoucherVoucherDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.VoucherReferenceDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.VoucherValidTillDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.PeriodId = LoginDTO.WorkPeriodId;
                    VoucherDTO.VoucherReferenceNumber = MMHeadDTO.MMHeadNumber;

                    decimal amount;
                    amount = 0;
                    decimal amountfc;
                    amountfc = 0;
                    // One voucher line per instrument, each carrying its instrument. For example,
                    // instruments of 100 and 250 give amount 350, and the balancing line below is
                    // 350 on the fixed account.
                    for (int k = 0; k < MMHeadDTO.InstrumentHeaderTemp.Count; k++)
                    {
                        VoucherDetailDTO voucherDetailDTO = new VoucherDetailDTO();
                        voucherDetailDTO.VoucherDetailAmount = MMHeadDTO.InstrumentHeaderTemp[k].VoucherInstrumentAmount;
                        voucherDetailDTO.VoucherDetailAmountFC = MMHeadDTO.InstrumentHeaderTemp[k].VoucherInstrumentFCAmount;
                        voucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                        // Instrument lines use detail type 0 here and the balancing line uses 1;
                        // the else branch reverses both.
                        voucherDetailDTO.VoucherDetailDetailType = 0;
                        voucherDetailDTO.VoucherDetailCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                        voucherDetailDTO.InterOUId = LoginDTO.WorkOUId;
                        voucherDetailDTO.InterAccountId = -1;
                        voucherDetailDTO.VoucherAccountId = MMHeadDTO.InstrumentHeaderTemp[k].AccountId;
                        // The instrument's own account is copied into BankAccountId before the
                        // loop further down overwrites AccountId with the fixed account, so
                        // BankAccountId keeps the original.
                        MMHeadDTO.InstrumentHeaderTemp[k].BankAccountId = MMHeadDTO.InstrumentHeaderTemp[k].AccountId;
                        voucherDetailDTO.InterVoucherId = -1;
                        voucherDetailDTO.VoucherVoucherDate = VoucherDTO.VoucherVoucherDate;
                        voucherDetailDTO.VoucherDetailValidTillDate = VoucherDTO.VoucherValidTillDate;
                        // Totals are summed as decimal and converted to double only when they are
                        // placed on the voucher and the balancing line.
                        amount = amount + Convert.ToDecimal(MMHeadDTO.InstrumentHeaderTemp[k].VoucherInstrumentAmount);
                        amountfc = amountfc + Convert.ToDecimal(MMHeadDTO.InstrumentHeaderTemp[k].VoucherInstrumentFCAmount);
                        voucherDetailDTO.VoucherInstrumentArray.Add(MMHeadDTO.InstrumentHeaderTemp[k]);
                        VoucherDetailDTOlist.Add(voucherDetailDTO);
                    }
                    VoucherDTO.VoucherVoucherAmount = Convert.ToDouble(amount);
                    VoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(amountfc);
                    // The balancing line carries the full instrument total, in both base and
                    // foreign currency, on the fixed account.
                    VoucherDetailDTO voucherDetailDTO2 = new VoucherDetailDTO();
                    voucherDetailDTO2.VoucherDetailAmount = Convert.ToDouble(amount);
                    voucherDetailDTO2.VoucherDetailAmountFC = Convert.ToDouble(amountfc);
                    voucherDetailDTO2.CurrencyId = MMHeadDTO.CurrencyId;
                    voucherDetailDTO2.VoucherAccountId = biztype.FixedAccount.Id;
                    voucherDetailDTO2.VoucherDetailDetailType = 1;
                    voucherDetailDTO2.VoucherDetailCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                    voucherDetailDTO2.InterOUId = LoginDTO.WorkOUId;
                    voucherDetailDTO2.InterAccountId = -1;
                    voucherDetailDTO2.InterVoucherId = -1;
                    voucherDetailDTO2.VoucherVoucherDate = VoucherDTO.VoucherVoucherDate;
                    voucherDetailDTO2.VoucherDetailValidTillDate = VoucherDTO.VoucherValidTillDate;
                    VoucherDetailDTOlist.Add(voucherDetailDTO2);
                    VoucherDTO.VoucherDetailArray = VoucherDetailDTOlist;
                    SuccessDTO successDTO = new SuccessDTO();
                    // Every instrument attached to the voucher lines is repointed to the fixed
                    // account before saving.
                    for (int j = 0; j < VoucherDTO.VoucherDetailArray.Count; j++)
                    {
                        for (int k = 0; k < VoucherDTO.VoucherDetailArray[j].VoucherInstrumentArray.Count; k++)
                        {
                            VoucherDTO.VoucherDetailArray[j].VoucherInstrumentArray[k].AccountId = voucherDetailDTO2.VoucherAccountId;
                        }
                    }
                    // SaveVoucher's returned Id becomes the MM head's VoucherId below.
                    successDTO = VoucherBLL.SaveVoucher(VoucherDTO, LoginDTO, GenericLazy1);
                    MMHeadDTO.AdvanceAccountId = voucherDetailDTO2.VoucherAccountId;
                    // The advance amount is stored positive in this branch. The else branch stores
                    // it negated.
                    MMHeadDTO.MMHeadAdvanceAmount = amount;
                    // For this class id, AdvanceDocumentId is left with whatever the DTO already
                    // held. Otherwise it points to this document itself.
                    if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId != -1399999817)
                    {
                        MMHeadDTO.AdvanceDocumentId = MMHeadDTO.MMHeadId;
                    }


                    MMHeadDTO.VoucherId = successDTO.Id;
                }
                else
                {
                    // Same checks, lookup and header setup as the first branch.
                    if (biztype.FixedAccount.Id == -1)
                    {
                        throw new ValidationFaliedException("Please Link Account in Fixed Account for this Biztransactiontype.");
                    }
                    VoucherDTO VoucherDTO = new VoucherDTO();
                    List<VoucherDetailDTO> VoucherDetailDTOlist = new List<VoucherDetailDTO>();
                    string StrBiztransactiontype = "select BIZTRANSACTIONTYPEID as Id from MBIZTRANSACTIONTYPE where BIZTRANSACTIONID=" + biztype.AccountBizTransaction.Id.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString() + " and PERIODID=" + LoginDTO.WorkPeriodId.ToString();
                    List<BIZTransactionTypePicklistDTO> posttypeobj = GenericLazy1.ExceuteSelectQuery<BIZTransactionTypePicklistDTO>(StrBiztransactiontype, LoginDTO);
                    if (posttypeobj.Count > 0)
                    {
                        VoucherDTO.BizTransactionTypeId = posttypeobj[0].Id;
                    }
                    else if (posttypeobj.Count == 0)
                    {
                        throw new ValidationFaliedException("No BiztransactionType is linked for Account Biztransaction field for this Biztransactiontype.");
                    }

                    VoucherDTO.VoucherVoucherNumber = "";
                    VoucherDTO.OrganizationUnitId = LoginDTO.WorkOUId;
                    VoucherDTO.VoucherVoucherDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.VoucherReferenceDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.VoucherValidTillDate = MMHeadDTO.MMHeadDate;
                    VoucherDTO.PeriodId = LoginDTO.WorkPeriodId;
                    VoucherDTO.VoucherReferenceNumber = MMHeadDTO.MMHeadNumber;

                    decimal amount;
                    amount = 0;
                    decimal amountfc;
                    amountfc = 0;
                    for (int k = 0; k < MMHeadDTO.InstrumentHeaderTemp.Count; k++)
                    {
                        // Instruments with InstrumentId -2 get no voucher line, add nothing to the
                        // totals and keep their AccountId and BankAccountId unchanged.
                        if (MMHeadDTO.InstrumentHeaderTemp[k].InstrumentId != -2)
                        {
                            VoucherDetailDTO voucherDetailDTO = new VoucherDetailDTO();
                            voucherDetailDTO.VoucherDetailAmount = MMHeadDTO.InstrumentHeaderTemp[k].VoucherInstrumentAmount;
                            voucherDetailDTO.VoucherDetailAmountFC = MMHeadDTO.InstrumentHeaderTemp[k].VoucherInstrumentFCAmount;
                            voucherDetailDTO.CurrencyId = MMHeadDTO.CurrencyId;
                            // Here instrument lines take detail type 1 and the balancing line
                            // takes 0, the reverse of the first branch.
                            voucherDetailDTO.VoucherDetailDetailType = 1;
                            voucherDetailDTO.VoucherDetailCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                            voucherDetailDTO.InterOUId = LoginDTO.WorkOUId;
                            voucherDetailDTO.InterAccountId = -1;
                            voucherDetailDTO.VoucherAccountId = MMHeadDTO.InstrumentHeaderTemp[k].AccountId;
                            MMHeadDTO.InstrumentHeaderTemp[k].BankAccountId = MMHeadDTO.InstrumentHeaderTemp[k].AccountId;
                            voucherDetailDTO.InterVoucherId = -1;
                            voucherDetailDTO.VoucherVoucherDate = VoucherDTO.VoucherVoucherDate;
                            voucherDetailDTO.VoucherDetailValidTillDate = VoucherDTO.VoucherValidTillDate;
                            amount = amount + Convert.ToDecimal(MMHeadDTO.InstrumentHeaderTemp[k].VoucherInstrumentAmount);
                            amountfc = amountfc + Convert.ToDecimal(MMHeadDTO.InstrumentHeaderTemp[k].VoucherInstrumentFCAmount);
                            voucherDetailDTO.VoucherInstrumentArray.Add(MMHeadDTO.InstrumentHeaderTemp[k]);
                            VoucherDetailDTOlist.Add(voucherDetailDTO);
                        }
                    }
                    VoucherDTO.VoucherVoucherAmount = Convert.ToDouble(amount);
                    VoucherDTO.VoucherVoucherFCAmount = Convert.ToDouble(amountfc);
                    VoucherDetailDTO voucherDetailDTO2 = new VoucherDetailDTO();
                    voucherDetailDTO2.VoucherDetailAmount = Convert.ToDouble(amount);
                    voucherDetailDTO2.VoucherDetailAmountFC = Convert.ToDouble(amountfc);
                    voucherDetailDTO2.CurrencyId = MMHeadDTO.CurrencyId;
                    voucherDetailDTO2.VoucherAccountId = biztype.FixedAccount.Id;
                    voucherDetailDTO2.VoucherDetailDetailType = 0;
                    voucherDetailDTO2.VoucherDetailCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                    voucherDetailDTO2.InterOUId = LoginDTO.WorkOUId;
                    voucherDetailDTO2.InterAccountId = -1;
                    voucherDetailDTO2.InterVoucherId = -1;
                    voucherDetailDTO2.VoucherVoucherDate = VoucherDTO.VoucherVoucherDate;
                    voucherDetailDTO2.VoucherDetailValidTillDate = VoucherDTO.VoucherValidTillDate;
                    VoucherDetailDTOlist.Add(voucherDetailDTO2);
                    VoucherDTO.VoucherDetailArray = VoucherDetailDTOlist;
                    SuccessDTO successDTO = new SuccessDTO();
                    for (int j = 0; j < VoucherDTO.VoucherDetailArray.Count; j++)
                    {
                        for (int k = 0; k < VoucherDTO.VoucherDetailArray[j].VoucherInstrumentArray.Count; k++)
                        {
                            VoucherDTO.VoucherDetailArray[j].VoucherInstrumentArray[k].AccountId = voucherDetailDTO2.VoucherAccountId;
                        }
                    }
                    successDTO = VoucherBLL.SaveVoucher(VoucherDTO, LoginDTO, GenericLazy1);
                    MMHeadDTO.AdvanceAccountId = voucherDetailDTO2.VoucherAccountId;
                    // Stored negated: instruments totalling 350 give an advance amount of -350.
                    MMHeadDTO.MMHeadAdvanceAmount = amount * -1;
                    // The advance document comes from the first detail line's PreviousDocumentId,
                    // so this branch needs at least one detail line.
                    MMHeadDTO.AdvanceDocumentId = MMHeadDTO.MMDetailArray[0].PreviousDocumentId;
                    MMHeadDTO.VoucherId = successDTO.Id;

                }
                return MMHeadDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Common = null;
            }
        }

        /// <summary>
        /// For every voucher line whose account has BILLALLOCATIONTYPE 2 and no bill allocations
        /// yet, adds one allocation for the line's full amount. The allocation is numbered and
        /// dated from the voucher. Lines of detail type 0 get a positive allocated amount; all
        /// other types get it negated. For example, a type-1 line of 500 gets full amount 500 and
        /// allocated amount -500. The same VoucherDTO is returned with the allocations added, and
        /// nothing is saved here.
        /// </summary>
        public VoucherDTO AutoAllocationFormaingIfSettingFound(VoucherDTO VoucherDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy)
        {
            List<VoucherBillAllocationDTO> BillAllocationDTOList = new List<VoucherBillAllocationDTO>();
            try
            {
                for (int i = 0; i < VoucherDTO.VoucherDetailArray.Count; i++)
                {
                    // One account lookup per voucher line; only the first column of the first row
                    // is read. An account with no row is left alone.
                    IList BillAllocation = GenericLazy.ExceuteSelectQuery("Select BILLALLOCATIONTYPE from maccount where Accountid=" + VoucherDTO.VoucherDetailArray[i].VoucherAccountId.ToString(), LoginDTO);
                    if (BillAllocation.Count > 0)
                    {
                        if (Convert.ToInt32(BillAllocation[0]) == 2)
                        {
                            // Lines that already have allocations are untouched, so running this
                            // twice does not add a second allocation.
                            if (VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray.Count == 0)
                            {
                                if (VoucherDTO.VoucherDetailArray[i].VoucherDetailDetailType == 0)
                                {
                                    BillAllocationDTOList = new List<VoucherBillAllocationDTO>();
                                    VoucherBillAllocationDTO voucherbilldto = new VoucherBillAllocationDTO();
                                    voucherbilldto.VoucherBillAllocationType = 0;
                                    // The voucher number is reused as the line, reference and
                                    // detail numbers. The voucher date serves as detail, due and
                                    // plan date; the reference date is taken separately.
                                    voucherbilldto.AllocationLineDetailNumber = VoucherDTO.VoucherVoucherNumber;
                                    voucherbilldto.VoucherBillAllocationReferenceNumber = VoucherDTO.VoucherVoucherNumber;
                                    voucherbilldto.VoucherBillAllocationDetailNumber = VoucherDTO.VoucherVoucherNumber;
                                    voucherbilldto.AllocationLineId = -1;
                                    voucherbilldto.VoucherBillAllocationDetailDate = VoucherDTO.VoucherVoucherDate;
                                    voucherbilldto.VoucherBillAllocationReferenceDate = VoucherDTO.VoucherReferenceDate;
                                    voucherbilldto.VoucherBillAllocationDueDate = VoucherDTO.VoucherVoucherDate;
                                    voucherbilldto.VoucherBillAllocationPlanDate = VoucherDTO.VoucherVoucherDate;
                                    voucherbilldto.InChargeId = -1;
                                    voucherbilldto.RouteId = -1;
                                    voucherbilldto.VoucherBillAllocationFullAmount = VoucherDTO.VoucherDetailArray[i].VoucherDetailAmount;
                                    // The full amount is copied as is, and the allocated amount is
                                    // the same value converted to double.
                                    voucherbilldto.VoucherBillAllocationAllocatedAmount = Convert.ToDouble(VoucherDTO.VoucherDetailArray[i].VoucherDetailAmount);
                                    BillAllocationDTOList.Add(voucherbilldto);
                                }
                                else
                                {
                                    BillAllocationDTOList = new List<VoucherBillAllocationDTO>();
                                    VoucherBillAllocationDTO voucherbilldto = new VoucherBillAllocationDTO();
                                    voucherbilldto.VoucherBillAllocationType = 0;
                                    voucherbilldto.AllocationLineDetailNumber = VoucherDTO.VoucherVoucherNumber;
                                    voucherbilldto.VoucherBillAllocationReferenceNumber = VoucherDTO.VoucherVoucherNumber;
                                    voucherbilldto.VoucherBillAllocationDetailNumber = VoucherDTO.VoucherVoucherNumber;
                                    voucherbilldto.AllocationLineId = -1;
                                    voucherbilldto.VoucherBillAllocationDetailDate = VoucherDTO.VoucherVoucherDate;
                                    voucherbilldto.VoucherBillAllocationReferenceDate = VoucherDTO.VoucherReferenceDate;
                                    voucherbilldto.VoucherBillAllocationDueDate = VoucherDTO.VoucherVoucherDate;
                                    voucherbilldto.VoucherBillAllocationPlanDate = VoucherDTO.VoucherVoucherDate;
                                    voucherbilldto.InChargeId = -1;
                                    voucherbilldto.RouteId = -1;
                                    voucherbilldto.VoucherBillAllocationFullAmount = VoucherDTO.VoucherDetailArray[i].VoucherDetailAmount;
                                    // The only difference from the type-0 path: the allocated
                                    // amount is negated.
                                    voucherbilldto.VoucherBillAllocationAllocatedAmount = Convert.ToDouble(VoucherDTO.VoucherDetailArray[i].VoucherDetailAmount) * -1;
                                    BillAllocationDTOList.Add(voucherbilldto);
                                }
                                // The new one-element list replaces the line's empty allocation
                                // list.
                                VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray = BillAllocationDTOList;
                            }
                        }
                    }
                }
                return VoucherDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }

}
