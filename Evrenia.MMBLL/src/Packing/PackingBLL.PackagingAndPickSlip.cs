/*
 * Builds JSON read views of packing documents for the packing screens, plus a batch-number lookup
 * and a save for several packings at once. The two Get methods load a Packing entity and check the
 * user's view rights. They then walk its top-level pack detail rows, turning each into a
 * PackNumberDTO with item and SKU data, the linked MM document number and the lots allocated to
 * that MM detail line. Each method that opens its own NHibernate DAL commits once after
 * serializing, and on any exception rolls back before rethrowing. GetPackagingPacking can instead
 * join a caller's DAL, in which case it leaves the commit to the caller. Raw SQL reads go through
 * ExceuteSelectQuery, with column aliases naming the DTO properties they fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkBLL.Authorization;
using TalraVia.DTO.Pack;
using TalraVia.CustomCode.PackDetail;
using TalraVia.CustomCode.Packing;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.Constant;
using TalraVia.Constant;
using TalraVia.Poco;
using TalraVia.DTO.Item;
using TalraVia.DTO.Store;
using TalraVia.DTO.Lot;
using TalraVia.DTO.LotDetail;
using Evrenia.FrameworkDAL.DTO.Event;

namespace Evrenia.MMBLL.Packing
{
    using Item = TalraVia.Poco.Item;
    using PackNumber = TalraVia.Poco.PackNumber;
  public partial class PackingBLL : IPackingBLL
  {
    /// <summary>
    /// Returns the packing as JSON, with each top-level pack number carrying its nested pack detail
    /// rows. GenericDal is optional so this can run inside a caller's unit of work.
    /// </summary>
    public string GetPackagingPacking(int PackingId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
    {

      CommonFunctionFrameDAL CmnFunDAL = new CommonFunctionFrameDAL();
      AuthorizationFrameBLL AuthenticateBLL = new AuthorizationFrameBLL();
      PackDetailDAL PackDetailDAL = new PackDetailDAL();
      MMHeadDAL MMHeadDAL = new MMHeadDAL();
      try
      {
       
        // CommitStatus 1 marks that this method created the DAL and must commit it. With a
        // caller-supplied DAL it stays 0 and the commit is left to the caller.
        int CommitStatus = 0;
        if (GenericDal == null)
        {
          GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

          CommitStatus = 1;
        }
        TalraVia.Poco.Packing PackingPoco = GenericDal.Get<TalraVia.Poco.Packing>(PackingId, LoginDTO);

        PackingDTO PackingDTO = CmnFunDAL.GenericConversionPocoToDTo<PackingDTO>(PackingPoco);

        // The rights check needs the loaded entity's transaction type class and packing date, so
        // it can only run after the Get; nothing from the detail rows has been read yet at this
        // point.
        AuthenticateBLL.CheckUserRights(WebServiceConstant.MMS_PACKING_GET, PackingPoco.BizTransactionType.BIZTransactionTypeClassId, PackingPoco.PackingDate, FrameworkEnumDTO.OperationType.View, LoginDTO);
        PackingDTO.PackNumberArray = new List<PackNumberDTO>();
        List<PackNumberDTO> PackNumberArray = new List<PackNumberDTO>();

        // Top-level rows are those whose owning object type is the packing itself; each one yields
        // one PackNumberDTO in the output.
        List<PackDetailDTO> PackDetailArray = PackDetailDAL.GetPackDetailList(PackingPoco.BizTransactionType.Id, EntityConstant.ObjectPacking, PackingPoco.Id, EntityConstant.ObjectPacking, LoginDTO, GenericDal);
        // Same query with a different fixed fourth argument returns the nested rows. Below they
        // are attached to the pack number whose id equals their PackDetailObjectId.
        List<PackDetailDTO> childpackDetailArray = PackDetailDAL.GetPackDetailList(PackingPoco.BizTransactionType.Id, EntityConstant.ObjectPacking, PackingPoco.Id, -1899996087, LoginDTO, GenericDal);



        // Output order follows PackDetailArray. An empty list still yields a packing with an empty
        // PackNumberArray, which is serialized and committed.
        for (int index = 0; index < PackDetailArray.Count; index++)
        {

          // Starts from the stored PackNumber entity, then overwrites item, SKU, quantity, weight
          // and remark fields from the detail row, so the DTO shows this packing's line values.
          PackNumber PackNumberPoco = GenericDal.Get<PackNumber>(PackDetailArray[index].PackDetailPackNumberId, LoginDTO);

          PackNumberDTO PackNumberDTO = CmnFunDAL.GenericConversionPocoToDTo<PackNumberDTO>(PackNumberPoco);

          PackNumberDTO.ItemCode = PackDetailArray[index].ItemCode;
          PackNumberDTO.ItemName = PackDetailArray[index].ItemName;
          PackNumberDTO.ItemId = PackDetailArray[index].ItemId;
          PackNumberDTO.SKUName = PackDetailArray[index].SKUName;
          PackNumberDTO.SKUId = PackDetailArray[index].SKUId;
          PackNumberDTO.SKUColorId = PackDetailArray[index].SKUColorId;
          PackNumberDTO.SKUColorName = PackDetailArray[index].SKUColorName;
          PackNumberDTO.SKUCountId = PackDetailArray[index].SKUCountId;
          PackNumberDTO.SKUCountName = PackDetailArray[index].SKUCountName;
          PackNumberDTO.PackNumberQuantity = PackDetailArray[index].PackDetailQuantity;
          PackNumberDTO.PackNumberGoodQuantity = PackDetailArray[index].PackDetailGoodQuantity;
          PackNumberDTO.PackNumberNetWeight = PackDetailArray[index].PackDetailNetWeight;
          PackNumberDTO.PackNumberGrossWeight = PackDetailArray[index].PackDetailGrossWeight;
          PackNumberDTO.Remarks = PackDetailArray[index].PackDetailRemarks;
          PackNumberDTO.DocumentDetailId = PackDetailArray[index].DocumentDetailId;
          PackNumberDTO.AutoFifoLotArray = new List<TalraVia.DTO.Lot.AutoFifoLotDTO>();
          // Finds the MM document that owns this row's DocumentDetailId through the TMMDETAIL to
          // TMMHEAD join. The aliases name the MMCustomPickDTO properties being filled, so they
          // must keep matching.
          string qry1 = "select mmh.DOCUMENTID as MMHeadId,mmh.DOCUMENTNUMBER as MMHeadNumber " +
                        "" +
                        ",mmh.STOREID as StoreId,mmh.OUID as OUId,mmh.BIZTRANSACTIONTYPEID as BIZTransactionTypeId" +
                        ",mbiz.BIZTRANSACTIONCLASSID as BIZTransactionClassId from TMMDETAIL mmd,TMMHEAD mmh,MBIZTRANSACTIONTYPE mbiz" +
                        " where mmh.DOCUMENTID=mmd.DOCUMENTID and mbiz.BIZTRANSACTIONTYPEID=mmh.BIZTRANSACTIONTYPEID and mmd.DOCUMENTDETAILID=" + PackDetailArray[index].DocumentDetailId.ToString();

          List<MMCustomPickDTO> mMCustomPickDTOs = GenericDal.ExceuteSelectQuery<MMCustomPickDTO>(qry1, LoginDTO, -1, -1);

          // When the detail id has no MM line, MMHeadNumber keeps whatever the PackNumber
          // conversion gave it. Otherwise only the first returned row is used.
          if (mMCustomPickDTOs.Count > 0)
          {
            PackNumberDTO.MMHeadNumber = mMCustomPickDTOs[0].MMHeadNumber;
          }

          List<LotDetailDTO> autoFifoLotDTOs = new List<LotDetailDTO>();
          // The lot list is fetched for the whole packing, with the same arguments on every
          // iteration, so it has to be filtered per row below.
          autoFifoLotDTOs = MMHeadDAL.GetSelectedMMDetailLotDetail(PackingPoco.BizTransactionType.Id, PackingId, GenericDal, CmnFunDAL, LoginDTO);
          if (autoFifoLotDTOs.Count > 0)
          {
            for (int indexF = 0; indexF < autoFifoLotDTOs.Count; indexF++)
            {
              // Keeps only lot details attached to an MM detail line and to this row's
              // DocumentDetailId. For example, lots on detail 501 go only to the pack number whose
              // DocumentDetailId is 501.
              if (autoFifoLotDTOs[indexF].ObjectTypeId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMDetail && autoFifoLotDTOs[indexF].LotDetailObjectId == PackDetailArray[index].DocumentDetailId)
              {
                AutoFifoLotDTO LotDTO = new AutoFifoLotDTO();
                LotDTO.LotId = autoFifoLotDTOs[indexF].LotId;
                LotDTO.LotNumber = autoFifoLotDTOs[indexF].LotLotNumber;
                LotDTO.ItemId = PackDetailArray[index].ItemId;
                LotDTO.LotQuantity = Convert.ToDecimal(autoFifoLotDTOs[indexF].LotDetailQuantity);
                PackNumberDTO.AutoFifoLotArray.Add(LotDTO);
              }
            }
          }


          PackNumberDTO.PackDetailArray = new List<PackDetailDTO>();
          // Scans all nested rows for each top-level row. A nested row whose PackDetailObjectId
          // matches no top-level PackDetailPackNumberId does not appear in the output.
          for (int indexChild = 0; indexChild < childpackDetailArray.Count; indexChild++)
          {
            if (childpackDetailArray[indexChild].PackDetailObjectId == PackDetailArray[index].PackDetailPackNumberId)
            {
              PackNumberDTO.PackDetailArray.Add(childpackDetailArray[indexChild]);
            }
          }
          PackNumberArray.Add(PackNumberDTO);
        }

        PackingDTO.PackNumberArray = PackNumberArray;

     
        // JSON is built before the commit, so a failing commit still drops the result and goes
        // through the rollback in the catch.
        string strPickSlipDetails = CmnFunDAL.SerializeJson(PackingDTO);

        if (CommitStatus == 1)
        {
          GenericDal.Commit();
        }

        return strPickSlipDetails;
      }
      catch (Exception exp)
      {
        // Rollback runs on any non-null DAL, including one passed in by the caller, and then the
        // exception is rethrown.
        if (GenericDal != null)
        {

          GenericDal.Rollback();
        }
        throw exp;
      }
      finally
      {
        CmnFunDAL = null;
        AuthenticateBLL = null;
        PackDetailDAL = null;
      }
    }
    /// <summary>
    /// Pick-slip variant that always opens and commits its own DAL. It adds order quantity, stock
    /// on hand, party reference and stock UOM code per pack number. Each pack number gets only its
    /// own detail row instead of nested children.
    /// </summary>
    public string GetPackagingPickSlip(int PackingId, LoginDTO LoginDTO)
    {

      CommonFunctionFrameDAL CmnFunDAL = new CommonFunctionFrameDAL();
      AuthorizationFrameBLL AuthenticateBLL = new AuthorizationFrameBLL();
      PackDetailDAL PackDetailDAL = new PackDetailDAL();
      MMHeadDAL MMHeadDAL = new MMHeadDAL();
      IGenericLazyLoadingFrameDAL GenericDal = null;
      try
      {

        GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
        TalraVia.Poco.Packing PackingPoco = GenericDal.Get<TalraVia.Poco.Packing>(PackingId, LoginDTO);

        PackingDTO PackingDTO = CmnFunDAL.GenericConversionPocoToDTo<PackingDTO>(PackingPoco);

        AuthenticateBLL.CheckUserRights(WebServiceConstant.MMS_PACKING_GET, PackingPoco.BizTransactionType.BIZTransactionTypeClassId, PackingPoco.PackingDate, FrameworkEnumDTO.OperationType.View, LoginDTO);
        PackingDTO.PackNumberArray = new List<PackNumberDTO>();
        List<PackNumberDTO> PackNumberArray = new List<PackNumberDTO>();

        // Only top-level rows are read here; nested pack details take no part in the pick slip.
        List<PackDetailDTO> PackDetailArray = PackDetailDAL.GetPackDetailList(PackingPoco.BizTransactionType.Id, EntityConstant.ObjectPacking, PackingPoco.Id, EntityConstant.ObjectPacking, LoginDTO, GenericDal);



        for (int index = 0; index < PackDetailArray.Count; index++)
        {

          PackNumber PackNumberPoco = GenericDal.Get<PackNumber>(PackDetailArray[index].PackDetailPackNumberId, LoginDTO);

          PackNumberDTO PackNumberDTO = CmnFunDAL.GenericConversionPocoToDTo<PackNumberDTO>(PackNumberPoco);

          PackNumberDTO.ItemCode = PackDetailArray[index].ItemCode;
          PackNumberDTO.ItemName = PackDetailArray[index].ItemName;
          PackNumberDTO.ItemId = PackDetailArray[index].ItemId;
          PackNumberDTO.SKUName = PackDetailArray[index].SKUName;
          PackNumberDTO.SKUId = PackDetailArray[index].SKUId;
          PackNumberDTO.SKUColorId = PackDetailArray[index].SKUColorId;
          PackNumberDTO.SKUColorName = PackDetailArray[index].SKUColorName;
          PackNumberDTO.SKUCountId = PackDetailArray[index].SKUCountId;
          PackNumberDTO.SKUCountName = PackDetailArray[index].SKUCountName;
          PackNumberDTO.PackNumberQuantity = PackDetailArray[index].PackDetailQuantity;
          PackNumberDTO.PackNumberGoodQuantity = PackDetailArray[index].PackDetailGoodQuantity;
          PackNumberDTO.PackNumberNetWeight = PackDetailArray[index].PackDetailNetWeight;
          PackNumberDTO.PackNumberGrossWeight = PackDetailArray[index].PackDetailGrossWeight;
          PackNumberDTO.Remarks = PackDetailArray[index].PackDetailRemarks;
          PackNumberDTO.DocumentDetailId = PackDetailArray[index].DocumentDetailId;
          // Same MM lookup as the packing view, plus PARTYREFERENCENUMBER and the MM line's
          // ACTUALQUANTITY, which becomes PackNumberOrderQuantity.
          string qry1 = "select mmh.DOCUMENTID as MMHeadId,mmh.DOCUMENTNUMBER as MMHeadNumber" +
                      ",mmh.PARTYREFERENCENUMBER as MMHeadPartyReferenceNumber " +
                      ",mmh.STOREID as StoreId,mmh.OUID as OUId,mmh.BIZTRANSACTIONTYPEID as BIZTransactionTypeId" +
                      ",mbiz.BIZTRANSACTIONCLASSID as BIZTransactionClassId,mmd.ACTUALQUANTITY as  ActualQuantity from TMMDETAIL mmd,TMMHEAD mmh,MBIZTRANSACTIONTYPE mbiz" +
                      " where mmh.DOCUMENTID=mmd.DOCUMENTID and mbiz.BIZTRANSACTIONTYPEID=mmh.BIZTRANSACTIONTYPEID and mmd.DOCUMENTDETAILID=" + PackDetailArray[index].DocumentDetailId.ToString();

          List<MMCustomPickDTO> mMCustomPickDTOs = GenericDal.ExceuteSelectQuery<MMCustomPickDTO>(qry1, LoginDTO, -1, -1);
          // storeId stays -1 when the detail has no MM line, so the stock query below then filters
          // on STOREID=-1.
          int storeId = -1;
          if (mMCustomPickDTOs.Count > 0)
          {
            PackNumberDTO.MMHeadNumber = mMCustomPickDTOs[0].MMHeadNumber;
            PackNumberDTO.MMHeadPartyReferenceNumber = mMCustomPickDTOs[0].MMHeadPartyReferenceNumber;
            storeId = mMCustomPickDTOs[0].StoreId;

            PackNumberDTO.PackNumberOrderQuantity = mMCustomPickDTOs[0].ActualQuantity;
          }
          // Reads stock on hand for the item and SKU in the user's working OU and in the MM
          // document's store. Only the first value of the first row is used, converted to double.
          string qryStock = "select QUANTITY from TSTOCKPOSITION where ITEMID=" + PackDetailArray[index].ItemId.ToString() + "  and SKUID=" + PackDetailArray[index].SKUId.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString() + " AND STOREID=" + storeId.ToString();
          System.Collections.IList ilistStock = GenericDal.ExceuteSelectQuery(qryStock, LoginDTO, -1, -1);
          // No stock position row gives a stock quantity of 0, so the field is always set.
          if (ilistStock.Count > 0)
          {
            PackNumberDTO.PackNumberStockQuantity = Convert.ToDouble(ilistStock[0]);
          }
          else
          {
            PackNumberDTO.PackNumberStockQuantity = 0;
          }
          // The item is loaded only for the code of its stock UOM, which the slip shows as the
          // unit.
          Item iItem = GenericDal.Get<Item>(PackDetailArray[index].ItemId, LoginDTO);
          PackNumberDTO.UnitUOMCode = iItem.StockUOM.Code;

          PackNumberDTO.AutoFifoLotArray = new List<TalraVia.DTO.Lot.AutoFifoLotDTO>();
          List<TalraVia.DTO.LotDetail.LotDetailDTO> autoFifoLotDTOs = new List<TalraVia.DTO.LotDetail.LotDetailDTO>();
          autoFifoLotDTOs = MMHeadDAL.GetSelectedMMDetailLotDetail(PackingPoco.BizTransactionType.Id, PackingId, GenericDal, CmnFunDAL, LoginDTO);         
          if (autoFifoLotDTOs.Count > 0)
          {
            for (int indexF = 0; indexF < autoFifoLotDTOs.Count; indexF++)
            {
              // Same filter as in the packing view. Here LotDetailId, StoreId and the lot detail's
              // stock quantity are also carried, so the slip can show available stock per lot.
              if (autoFifoLotDTOs[indexF].ObjectTypeId == Evrenia.FrameworkDAL.Constant.EntityConstant.ObjectMMDetail && autoFifoLotDTOs[indexF].LotDetailObjectId == PackDetailArray[index].DocumentDetailId)
              {
                AutoFifoLotDTO LotDTO = new AutoFifoLotDTO();
                LotDTO.LotId = autoFifoLotDTOs[indexF].LotId;
                LotDTO.LotDetailId = autoFifoLotDTOs[indexF].LotDetailId;
                LotDTO.StoreId = autoFifoLotDTOs[indexF].StoreId;
                LotDTO.LotNumber = autoFifoLotDTOs[indexF].LotLotNumber;
                LotDTO.ItemId = PackDetailArray[index].ItemId;
                LotDTO.LotQuantity = Convert.ToDecimal(autoFifoLotDTOs[indexF].LotDetailQuantity);
                LotDTO.LotStock = Convert.ToDecimal(autoFifoLotDTOs[indexF].LotDetailStockQuantity);
                PackNumberDTO.AutoFifoLotArray.Add(LotDTO);
              }
            }
          }



          PackNumberDTO.PackDetailArray = new List<PackDetailDTO>();
          // One-to-one: each pack number holds just the detail row it was built from.
          PackNumberDTO.PackDetailArray.Add(PackDetailArray[index]);
         
          PackNumberArray.Add(PackNumberDTO);
        }

        PackingDTO.PackNumberArray = PackNumberArray;

     
        string strPickSlipDetails = CmnFunDAL.SerializeJson(PackingDTO);

       
        // Always committed here, since this method created the DAL.
        GenericDal.Commit();

        return strPickSlipDetails;
      }
      catch (Exception exp)
      {
        if (GenericDal != null)
        {

          GenericDal.Rollback();
        }
        throw exp;
      }
      finally
      {
        CmnFunDAL = null;
        AuthenticateBLL = null;
        PackDetailDAL = null;
      }
    }
    /// <summary>
    /// Passes the criteria to PackingDAL's picklist search and returns the rows as JSON. No DAL or
    /// transaction is opened in this method.
    /// </summary>
    public string PicklistDocumentItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
    {
      CommonFunctionFrameDAL CmnFunDAL = new CommonFunctionFrameDAL();
      PackDetailDAL PackDetailDAL = new PackDetailDAL();
      PackingDAL PackingDAL = new PackingDAL();

      try
      {

        List<PackTempPicklistDTO> PackingDTOs = PackingDAL.PicklistDocumentItem(CriteriaDTO, LoginDTO);



        return CmnFunDAL.SerializeJson(PackingDTOs);



      }
      catch (Exception exp)
      {
        throw exp;
      }
      finally
      {
        CmnFunDAL = null;
        PackingDAL = null;
        PackDetailDAL = null;
      }
    }
    /// <summary>
    /// PackingId arrives as a string and is passed on unchanged with the other arguments. The
    /// result and any exception come straight from GetMMDetailFromPackingNew.
    /// </summary>
    public string GetMMDetailFromPacking(string PackingId, int BizTransactionTypeId, int PartyId, LoginDTO LoginDTO)
    {
      IGenericLazyLoadingFrameDAL GenericDAL = null;
      PackDetailDAL PackDetailDAL = new PackDetailDAL();
      MMHeadDAL MMHeadDAL = new MMHeadDAL();

      CommonFunctionFrameDAL CmnFunDAL = new CommonFunctionFrameDAL();

      try
      {

        return GetMMDetailFromPackingNew(PackingId, BizTransactionTypeId, PartyId, LoginDTO);
      }
      catch (Exception exp)
      {
        throw exp;
      }
      finally
      {
        GenericDAL = null;
        PackDetailDAL = null;
        MMHeadDAL = null;
        CmnFunDAL = null;
      }
    }
    /// <summary>
    /// Saves every packing through one shared DAL, so they commit together, and if any save throws,
    /// the whole batch is rolled back.
    /// </summary>
    public string MultiplePackingSave(List<PackingDTO> PackingDTOs, LoginDTO LoginDTO)
    {

      IGenericLazyLoadingFrameDAL GenericDAL = null;

      try
      {
        // Per-document results are joined with commas in input order, for example "a,b,c" for
        // three packings. An empty list returns an empty string after an empty commit.
        string errstate = "";
        GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

        for (int i = 0; i < PackingDTOs.Count; i++)
        {
          // The save routine is chosen by the login's client id: that single id uses PackingSave
          // and every other id uses PackingSaveNew. Both receive the shared DAL.
          if (LoginDTO.ClientId == -1399999831)
          {
            if (i == 0)
            {
              errstate = PackingSave(PackingDTOs[i], LoginDTO, GenericDAL);
            }
            else
            {
              errstate = errstate + "," + PackingSave(PackingDTOs[i], LoginDTO, GenericDAL);
            }
          }
          else
          {
            if (i == 0)
            {
              errstate = PackingSaveNew(PackingDTOs[i], LoginDTO, GenericDAL);
            }
            else
            {
              errstate = errstate + "," + PackingSaveNew(PackingDTOs[i], LoginDTO, GenericDAL);
            }
          }

        }


        GenericDAL.Commit();

        return errstate;
      }
      catch (Exception exp)
      {
        if (GenericDAL != null)
        {

          GenericDAL.Rollback();
        }
        throw exp;
      }
      finally
      {
        GenericDAL = null;

      }



    }
    /// <summary>
    /// Returns JSON of every lot whose number equals BatchNumber, with its item, SKU, stock UOM,
    /// expiry date and current lot stock.
    /// </summary>
    public string GetBatchNumberReleatedDetails(string BatchNumber, LoginDTO LoginDTO)
    {
      CommonFunctionFrameDAL cmfnDal = new CommonFunctionFrameDAL();
      PackDetailDAL packDetailDAL = new PackDetailDAL();
      MMHeadDAL MMHeadDAL = new MMHeadDAL();
      IGenericLazyLoadingFrameDAL GenericDAL = null;
      IList<AutoFifoLotDTO> listofAAutoFifoLotDTOs = new List<AutoFifoLotDTO>();
      try
      {


        GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

        // OUTER APPLY keeps lots with no TLOTDETAIL rows; their SUM is NULL and ISNULL turns it
        // into 0. Post type 0 adds GOODQUANTITY, 1 subtracts it, and other types are excluded. For
        // example, rows (0,10), (1,3), (0,5) give 12.
        string strQry = "SELECT a.LOTID  LotId,\r\n" +
                   "          a.LOTNUMBER  as LotNumber,\r\n" +
                   "        a.ITEMID as ItemId,\r\n" +
                   "        b.ItemCode as ItemCode,\r\n" +
                   "        b.ITEMNAME as ItemName,\r\n" +
                   "        a.SKUID as SKUId,\r\n" +
                   "        c.SKUNAME as SKUName,\r\n" +
                   "        d.UOMID as UomId,\r\n" +
                   "        d.UOMCODE as UomCode,\r\n" +
                   "        d.UOMNAME as UomName,\r\n" +
                   "         ISNULL(vv.STOCK,0) as LotStock,\r\n" +
                   "         a.LotExpiryDate as LotExpiryDate\r\n" +
                   "         FROM   TLOT a\r\n" +
                   "             outer apply ( SELECT\r\n" +
                   "\r\n" +
                   "                      SUM(CASE\r\n" +
                   "                            WHEN BB.STOCKPOSTTYPE = 0 THEN BB.GOODQUANTITY\r\n" +
                   "                            ELSE BB.GOODQUANTITY * -1\r\n" +
                   "                          END)                                               STOCK\r\n" +
                   "\r\n" +
                   "               FROM   \r\n" +
                   "                      TLOTDETAIL BB\r\n" +
                   "\r\n" +
                   "               WHERE  1 = 1\r\n" +
                   "                      AND bb.LOTID = a.LOTID\r\n" +
                   "                      AND BB.STOCKPOSTTYPE IN ( 0, 1 )         \r\n" +
                   "\r\n" +
                   "                        ) vv   ,\r\n" +
                   "                MITEM b,\r\n" +
                   "                MSKU c,\r\n" +
                   "                MUOM d\r\n" +
                   "         WHERE  a.LOTNUMBER = ':lotnumber'\r\n" +
                   "                AND a.ITEMID = b.ITEMID\r\n" +
                   "                and a.SKUID=c.SKUID \r\n" +
                   "                and b.STOCKUOMID=d.UOMID\r\n" +
                   "                and a.LOTID<>-1 \r\n";

        // Single quotes are doubled before the value is spliced into the quoted literal. For
        // example, AB'12 becomes AB''12 and stays one SQL string literal.
        strQry = strQry.Replace(":lotnumber", BatchNumber == null ? null : BatchNumber.Replace("'", "''"));
        listofAAutoFifoLotDTOs = GenericDAL.ExceuteSelectQuery<AutoFifoLotDTO>(strQry, LoginDTO, -1, -1);

        string strAutoFifoLotDTOs = cmfnDal.SerializeJson(listofAAutoFifoLotDTOs);

        // The commit closes the transaction this method opened for the read.
        GenericDAL.Commit();
        return strAutoFifoLotDTOs;
      }
      catch (Exception exp)
      {
        if (GenericDAL != null)
        {

          GenericDAL.Rollback();
        }
        throw exp;
      }
      finally
      {
        GenericDAL = null;
        cmfnDal = null;
        listofAAutoFifoLotDTOs = null;
        packDetailDAL = null;


      }
    }





  }
}
