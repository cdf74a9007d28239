/*
 * Declares the bill-of-material business contract. Most queries build their result from a
 * CriteriaDTO and the LoginDTO and return serialized text, and the paged ones take FirstNumber,
 * MaxResult and an optional Count flag. A few members return typed lists instead:
 * GetBOMDetailsObject, the BomId overload of GetBOMExplosionDetails, TemplateItems and
 * DuplicateBomFinding. The asynchronous postings take only a BOMAysncExpadeDTO or a
 * BillPassingAsyncDTO and no LoginDTO argument.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.BOM;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;

namespace Evrenia.MMBLL.BOM
{
    /// <summary>
    /// Business contract for bills of material: save and delete, lists and reports as serialized
    /// text, explosion and expansion of BOM levels, and the background postings built on them.
    /// </summary>
    public interface IBOMBLL
    {
        /// <summary>
        /// SameTransaction is optional and null by default, and AssemblyBOMType defaults to 1. The
        /// save returns an int, while the two deletes below return bool.
        /// </summary>
        int Save(BOMDTO BOMDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null, int AssemblyBOMType = 1);
        bool Delete(int BOMId, LoginDTO LoginDTO);
        /// <summary>
        /// Deletes by the id of one BOM line, whereas Delete takes the id of the whole BOM.
        /// </summary>
        bool DeleteBOMDetail(int BOMLineId, LoginDTO LoginDTO);
        string GetBOM(int BOMId, LoginDTO LoginDTO);
        string GetSelectListBOM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetSelectListBOMNew(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetBOMList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetBOMDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Uses the same criteria as GetBOMDetails but returns typed DTOs instead of serialized
        /// text and takes no paging arguments.
        /// </summary>
        List<BOMItemDetailDTO> GetBOMDetailsObject(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetBOMDetailsAssembly(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string GetBOMDetailsForTransaction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetBOMDetailDataswithSalesOrder(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetBomDetailsWithPriceList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string UpdateDefaultBOMToItem(int BOMId, int ItemId, LoginDTO LoginDTO);
        /// <summary>
        /// StoreId and ForDate are passed as strings while OuId and ItemId are ints.
        /// RequiredQuantity is a decimal, unlike the double quantities of the explosion methods.
        /// </summary>
        string BOMCombo(int OuId, int ItemId, string StoreId, string ForDate, decimal RequiredQuantity, LoginDTO LoginDTO);
        string InputItemCalculationBasedOnBom(Int32 OutPutItemId, Double Quantity, List<BomInputItemDTO> BomInputItemDTOs, LoginDTO LoginDTO);
        string BomOverlappingFinding(Int32 Type, LoginDTO LoginDTO);

        /// <summary>
        /// Reports, each paged by FirstNumber and MaxResult; Count asks for the row count instead.
        /// </summary>
        string GetCategoryWiseBOMReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Like GetCategoryWiseBOMReport and GetMakeItemWithoutActiveBOMAndRoutingReport, this
        /// report takes a leading Type int that the other reports lack.
        /// </summary>
        string GetConsumbaleBOMReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetBOMRMShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetMakeItemWithoutActiveBOMAndRoutingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetPOItemWithoutActiveQuotationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        string GetBOMRoutingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Explosion of a BOM into its levels, as lists, trees and stored expansions.
        /// </summary>
        string GetBOMExplosionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Two overloads share this name: this one pages serialized text by criteria, and the next
        /// takes a BomId and a quantity and returns typed lines. C# picks between them by the
        /// argument list.
        /// </summary>
        string GetBOMExplosionDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<BOMDetailDTO> GetBOMExplosionDetails(int BomId, double Qunatity, LoginDTO LoginDTO);
        string GetBOMExplosionTree(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        /// <summary>
        /// Unlike the other explosion members, this one receives a data access object (Generic) and
        /// the BOMDetails to work on directly, together with Level, PerProductionQuantity and
        /// LevelCode.
        /// </summary>
        List<BOMDetailDTO> TemplateItems(List<BOMDetailDTO> FinalBOMDetailDTOs, int BomId, double Qunatity, IList<BOMDetail> BOMDetails, IGenericLazyLoadingFrameDAL Generic, LoginDTO LoginDTO, int Level, double PerProductionQuantity, string LevelCode);
        string BomExpansionBasedOnId(int BomId, double Qunatity, LoginDTO LoginDTO);
        bool StoreBOMExpanded(int BOMId, double Quantity, LoginDTO LoginDTO);
        /// <summary>
        /// Returns nothing, so a caller gets no success flag from it, unlike StoreBOMExpanded.
        /// </summary>
        void GetBOMExplosionDetailsBatchPosting(LoginDTO LoginDTO);
        IList<BOMDetailDTO> DuplicateBomFinding(LoginDTO LoginDTO);

        /// <summary>
        /// Background postings: expansion, last-level items, lead times, ECN regeneration and BOM
        /// actions to material documents and indents.
        /// </summary>
        bool AsynchBomIdPost(BOMAysncExpadeDTO BOMAysncExpadeDTO);
        bool AsynchBomIdPostNew(BOMAysncExpadeDTO BOMAysncExpadeDTO);
        /// <summary>
        /// Boolean and String here are the same types as the bool and string used elsewhere in the
        /// contract.
        /// </summary>
        Boolean BomExpansionBatchPostingAsyncCalling(LoginDTO LoginDTO);
        String BomExpansionDuplicateAsyncCalling(LoginDTO LoginDTO);
        Boolean LastLevelItemPost(LoginDTO LoginDTO);
        /// <summary>
        /// FromDate is passed as an Int64, not as a DateTime.
        /// </summary>
        bool LeadTimePosting(Int64 FromDate, LoginDTO LoginDTO);
        /// <summary>
        /// Takes the BOM, new item and ECR ids directly, while the Asynch and New variants below
        /// take a BOMAysncExpadeDTO instead.
        /// </summary>
        bool RegenrateBOMDetailBasedonECN(Int32 BomId, Int32 NewItem, Int32 EcrId, LoginDTO LoginDTO);
        bool AsynchRegenrateBOMDetailBasedonECN(BOMAysncExpadeDTO BOMAysncExpadeDTO);
        bool RegenrateBOMDetailBasedonECNNew(BOMAysncExpadeDTO BOMAysncExpadeDTO);
        /// <summary>
        /// Takes criteria and a login, while BOMActionToMMheadAndIndent takes a BillPassingAsyncDTO
        /// and no LoginDTO.
        /// </summary>
        bool CallAsynBOMActionToMMheadAndIndent(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        bool BOMActionToMMheadAndIndent(BillPassingAsyncDTO BillPassingAsyncDTO);
    }
}
