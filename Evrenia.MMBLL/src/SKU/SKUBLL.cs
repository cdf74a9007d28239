/*
 * Looks up, creates, lists, bulk-saves and generates SKU records, and reads the item data behind
 * one SKU. Most lookups pass CriteriaDTO trees to ISKUDAL or the generic NHibernate DAL; some
 * trees are built here from AND-joined equality attributes and others come from the caller. Writes
 * go through a GenericNhibernateLazyLoadingFrameDAL session that numbers new SKUs from the "SKU"
 * auto-number series. GenerateSKU and SaveBulkSKU form a two-step flow: the first returns JSON in
 * which combinations not yet stored carry SKUId 0, and the second gives those entries ids and
 * saves them. GetSKUList instead numbers and commits one SKU itself whenever its lookup finds
 * none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.CustomCode.SKU;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.JobCard;

namespace Evrenia.MMBLL.SKU
{
    /// <summary>
    /// Business logic for stock keeping units (SKUs). Each method creates its own data access
    /// objects, so nothing is shared between calls.
    /// </summary>
    public class SKUBLL : ISKUBLL
    {
        /// <summary>
        /// Returns SKUs matching the colour and count (or item and process) of an indent or job
        /// card line. If no SKU matches, it creates and commits one, so the caller always gets at
        /// least one SKU for those three entity ids. With a null DTO it returns every SKU, and any
        /// other EntityId returns an empty list.
        /// </summary>
        public List<TalraVia.DTO.Item.SKUDTO> GetSKUList(LoginDTO LoginDTO,
                                    object DTO = null, int EntityId = 0)
        {
            // Starting value only. Each of the three handled branches replaces it with the list
            // that Dao.GetSKUList returns, so a creation path appends its new SKU to the DAL's
            // list. The caller gets this instance only when DTO is non-null and EntityId matches
            // none of the branches.
            List<SKUDTO> SKUDTOs = new List<SKUDTO>();
            // Used for two jobs below. It turns the untyped DTO argument into the line type that
            // the chosen branch expects, and it turns a newly built SKUDTO into the SKU POCO that
            // is saved.
            ICommonFunctionFrameDAL commonfunctionframedao = new CommonFunctionFrameDAL();
            // Every read in this method goes through this DAL. The only write, in a creation path,
            // uses a separate lazy-loading DAL built there. The lookup and the insert therefore
            // run through different objects, and a lookup that finds a SKU opens no write session
            // at all.
            ISKUDAL Dao = new SKUDAL();
            if (DTO != null)
            {
                // The criteria form three levels: the CriteriaDTO holds a list of sections, and
                // each section holds a list of attributes. Each branch below fills exactly one
                // section with exactly two equality attributes, so these lists start empty and
                // grow only inside the branch that runs.
                List<AttributesCriteriaDTO> attributesCriterias = new List<AttributesCriteriaDTO>();
                List<SectionCriteriaDTO> sectionCriterias = new List<SectionCriteriaDTO>();
                CriteriaDTO CriteriaDTO = new CriteriaDTO();
                // This first instance is never filled or added. Each branch assigns a fresh
                // AttributesCriteriaDTO before setting any fields, which keeps every attribute in
                // the list a separate object.
                AttributesCriteriaDTO attributescriteria = new AttributesCriteriaDTO();
                // Each EntityId branch converts DTO to its own line type. The id must match the
                // type actually passed, or the conversion will not yield the expected fields.
                if (EntityId == -1899997529)
                {
                    TalraVia.DTO.Indent.IndentDetailDTO IndentDetailDTO = new TalraVia.DTO.Indent.IndentDetailDTO();
                    // The instance built on the line above is replaced at once. The converted
                    // object is the one read afterwards: SKUColorId and SKUCountId for the lookup,
                    // and the two name fields if a SKU has to be created.
                    IndentDetailDTO = commonfunctionframedao.ConvertObjecttoAny<TalraVia.DTO.Indent.IndentDetailDTO>(DTO);
                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "ColorId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = IndentDetailDTO.SKUColorId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    // A new object is needed for the count attribute. The list holds references,
                    // so changing the colour attribute's fields instead would alter the criterion
                    // already added and leave two list entries pointing at one object.
                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "CountId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = IndentDetailDTO.SKUCountId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);
                    // The section ties the two attributes together. The attributes reach the DAL
                    // only through this section, once it is added to the list and the list is set
                    // on CriteriaDTO.SectionCriteriaList.
                    SectionCriteriaDTO sectioncriteria = new SectionCriteriaDTO();
                    sectioncriteria.AttributesCriteriaList = attributesCriterias;
                    sectioncriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                    sectionCriterias.Add(sectioncriteria);
                    CriteriaDTO.SectionCriteriaList = sectionCriterias;
                    // Both attributes sit in one AND section, so a SKU matches only when colour
                    // and count are both equal.
                    SKUDTOs = Dao.GetSKUList(CriteriaDTO, LoginDTO);
                    // Only an empty result triggers creation. When the DAL returns one or more
                    // matches, they are returned as they are and nothing is written. A second call
                    // with the same colour and count therefore reuses the SKU created by the
                    // first.
                    if (SKUDTOs.Count == 0)
                    {
                        // A fresh lazy-loading DAL is opened only when a SKU has to be created. It
                        // is committed straight away, so the new SKU is visible to the next
                        // lookup.
                        IGenericLazyLoadingFrameDAL LazyGenericDAL = null;
                        // GetSKUList has no try block. An exception from this constructor,
                        // GetNumber, Save or Commit goes straight to the caller, and this session
                        // is never passed to Rollback.
                        LazyGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Reserves exactly one number from the "SKU" series. StartNumber becomes
                        // the new SKU id.
                        AutoNumberDTO autoNumberDTO = LazyGenericDAL.GetNumber(1, "SKU", LoginDTO);
                        TalraVia.DTO.Item.SKUDTO SKUDTO = new TalraVia.DTO.Item.SKUDTO();
                        SKUDTO.SKUId = autoNumberDTO.StartNumber;
                        SKUDTO.SKUCode = "";
                        // The name is count first, then colour, joined by " / "; for example a
                        // count "40s" and a colour "Red" give "40s / Red". The code is left empty.
                        SKUDTO.SKUName = IndentDetailDTO.SKUCountName + " / " + IndentDetailDTO.SKUColorName;
                        // Only colour and count ids are set on the new SKU in this branch. Item,
                        // process, brand, style and size ids are not assigned here.
                        SKUDTO.CountId = IndentDetailDTO.SKUCountId;
                        SKUDTO.ColorId = IndentDetailDTO.SKUColorId;
                        // The POCO is what gets persisted. Unlike SaveBulkSKU, this path does not
                        // call StandardFieldAssiging before saving, so this method fills no
                        // standard fields before the save.
                        TalraVia.Poco.SKU SKUPoco = commonfunctionframedao.GenericConversionDToToPoco<TalraVia.Poco.SKU>(SKUDTO);
                        LazyGenericDAL.Save<TalraVia.Poco.SKU>(SKUPoco, LoginDTO, null);
                        LazyGenericDAL.Commit();
                        // The returned DTO is the one built here, not one read back from the
                        // database.
                        SKUDTOs.Add(SKUDTO);
                    }
                }
                else if (EntityId == -1899997494)
                {
                    TalraVia.DTO.Indent.IndentMaterialDTO IndentMaterialDTO = new TalraVia.DTO.Indent.IndentMaterialDTO();
                    // Same flow as the first branch, but this line type exposes ColorId, CountId,
                    // ColorName and CountName without the SKU prefix. Those are the fields read
                    // both for the lookup and for a new SKU.
                    IndentMaterialDTO = commonfunctionframedao.ConvertObjecttoAny<TalraVia.DTO.Indent.IndentMaterialDTO>(DTO);
                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "ColorId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = IndentMaterialDTO.ColorId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "CountId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = IndentMaterialDTO.CountId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);
                    SectionCriteriaDTO sectioncriteria = new SectionCriteriaDTO();
                    sectioncriteria.AttributesCriteriaList = attributesCriterias;
                    sectioncriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                    sectionCriterias.Add(sectioncriteria);
                    CriteriaDTO.SectionCriteriaList = sectionCriterias;
                    SKUDTOs = Dao.GetSKUList(CriteriaDTO, LoginDTO);
                    // The creation block repeats the first branch's steps: one number reserved,
                    // the SKU saved, then an immediate commit. A change to how SKUs are numbered
                    // or named has to be made in all three branches, since each carries its own
                    // copy of these steps.
                    if (SKUDTOs.Count == 0)
                    {
                        IGenericLazyLoadingFrameDAL LazyGenericDAL = null;
                        LazyGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        AutoNumberDTO autoNumberDTO = LazyGenericDAL.GetNumber(1, "SKU", LoginDTO);
                        TalraVia.DTO.Item.SKUDTO SKUDTO = new TalraVia.DTO.Item.SKUDTO();
                        SKUDTO.SKUId = autoNumberDTO.StartNumber;
                        SKUDTO.SKUCode = "";
                        // String concatenation turns a null name into an empty string. A null
                        // CountName with ColorName "Blue" still yields " / Blue" rather than
                        // throwing, and the name length is not checked here.
                        SKUDTO.SKUName = IndentMaterialDTO.CountName + " / " + IndentMaterialDTO.ColorName;
                        SKUDTO.CountId = IndentMaterialDTO.CountId;
                        SKUDTO.ColorId = IndentMaterialDTO.ColorId;
                        TalraVia.Poco.SKU SKUPoco = commonfunctionframedao.GenericConversionDToToPoco<TalraVia.Poco.SKU>(SKUDTO);
                        LazyGenericDAL.Save<TalraVia.Poco.SKU>(SKUPoco, LoginDTO, null);
                        LazyGenericDAL.Commit();
                        SKUDTOs.Add(SKUDTO);
                    }
                }
                else if (EntityId == -1899996434)
                {
                    // Job card lines are matched on item and process rather than colour and count.
                    JobCardDetailDTO JobCardDetailDTO = new JobCardDetailDTO();
                    // For this branch DTO must convert to a JobCardDetailDTO. ItemId and ProcessId
                    // drive the lookup, and ItemName and ProcessName are read only when a SKU has
                    // to be created.
                    JobCardDetailDTO = commonfunctionframedao.ConvertObjecttoAny<JobCardDetailDTO>(DTO);
                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "ItemId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    // Unlike the two indent branches, the criteria here name ItemId and ProcessId.
                    // A job card line and an indent line are therefore never matched through the
                    // same fields.
                    attributescriteria.FieldValue = JobCardDetailDTO.ItemId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "ProcessId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = JobCardDetailDTO.ProcessId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);
                    SectionCriteriaDTO sectioncriteria = new SectionCriteriaDTO();
                    sectioncriteria.AttributesCriteriaList = attributesCriterias;
                    sectioncriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                    sectionCriterias.Add(sectioncriteria);
                    CriteriaDTO.SectionCriteriaList = sectionCriterias;
                    // Any SKU carrying both this item id and this process id is returned, whatever
                    // its colour, count or other dimensions. Several SKUs generated for one item
                    // and process can all come back here.
                    SKUDTOs = Dao.GetSKUList(CriteriaDTO, LoginDTO);
                    if (SKUDTOs.Count == 0)
                    {
                        IGenericLazyLoadingFrameDAL LazyGenericDAL = null;
                        LazyGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        AutoNumberDTO autoNumberDTO = LazyGenericDAL.GetNumber(1, "SKU", LoginDTO);
                        TalraVia.DTO.Item.SKUDTO SKUDTO = new TalraVia.DTO.Item.SKUDTO();
                        SKUDTO.SKUId = autoNumberDTO.StartNumber;
                        SKUDTO.SKUCode = "";
                        // For job card lines the name is process first, then item.
                        SKUDTO.SKUName = JobCardDetailDTO.ProcessName + " / " + JobCardDetailDTO.ItemName;
                        SKUDTO.ProcessId = JobCardDetailDTO.ProcessId;
                        // Here item and process ids are set and colour and count ids are not, the
                        // reverse of the two indent branches.
                        SKUDTO.ItemId = JobCardDetailDTO.ItemId;
                        TalraVia.Poco.SKU SKUPoco = commonfunctionframedao.GenericConversionDToToPoco<TalraVia.Poco.SKU>(SKUDTO);
                        LazyGenericDAL.Save<TalraVia.Poco.SKU>(SKUPoco, LoginDTO, null);
                        LazyGenericDAL.Commit();
                        SKUDTOs.Add(SKUDTO);
                    }

                }
            }
            else
            {
                // Without a DTO, EntityId is ignored and the DAL receives null criteria. No SKU is
                // created on this path, so an empty table yields an empty list.
                SKUDTOs = Dao.GetSKUList(null, LoginDTO);
            }
            // The caller receives one of three lists, depending on the branch taken: the DAL's
            // list, that list with one newly built SKU appended, or the initial empty list.
            return SKUDTOs;
        }
        /// <summary>
        /// Returns either one page of SKUs as a JSON picklist or, when IsCount is true, a count as
        /// a string. Two pseudo-fields inside the criteria choose which query runs.
        /// </summary>
        public string GetSelectListSKU(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount=false)
        {
            ICommonFunctionFrameDAL commonfunctionframedao = new CommonFunctionFrameDAL();
            IGenericFrameDAL genericdao = new GenericNhibernateFrameDAL();
            // These DAL objects are local to this call. genericdao is used only by the generic
            // picklist and count path at the end, and Dao only by the three special queries. On
            // any single call only one of the two does work.
            ISKUDAL Dao = new SKUDAL();
            // Defaults to 1, so the stock-based query runs only when an "IsDeliveryOU" attribute
            // explicitly carries 0.
            int IsStockNeeded = 1;
            // All work runs inside the try, so the finally block clears the locals on every path.
            // The catch adds only a rethrow, so callers see the same exception type raised by the
            // DAL or by the conversions.
            try
            {
                string response = "";
                // -1 means no "NewSKUQuery" attribute was given. Only 0 and 1 pick a special
                // query.
                int NewSKUQuery = -1;

                // With null criteria the scan is skipped: NewSKUQuery stays -1 and IsStockNeeded
                // stays 1. Control then always reaches the generic query at the end, which
                // receives the null criteria.
                if (CriteriaDTO != null)
                {
                    // A non-null CriteriaDTO must have a non-null section list and attribute
                    // lists, and every FieldName must be non-null, because ToLower is called on
                    // each. Field names are matched case-insensitively.
                    for (int SectionCriteriaIndex = 0; SectionCriteriaIndex < CriteriaDTO.SectionCriteriaList.Count; SectionCriteriaIndex++)
                    {
                        // The inner loop walks every attribute of the current section. Both loops
                        // are bounded by Count, so an empty section, or an empty section list,
                        // contributes nothing.
                        for (int AttributesCriteriaIndex = 0; AttributesCriteriaIndex < CriteriaDTO.SectionCriteriaList[SectionCriteriaIndex].AttributesCriteriaList.Count; AttributesCriteriaIndex++)
                        {
                            // Both pseudo-field checks run on every attribute, so a criteria tree
                            // may carry either, both or neither. A NewSKUQuery value other than 0
                            // or 1, such as 2, behaves like an absent one and leaves the choice to
                            // IsDeliveryOU.
                            if (CriteriaDTO.SectionCriteriaList[SectionCriteriaIndex].AttributesCriteriaList[AttributesCriteriaIndex].FieldName.ToLower() == "newskuquery")
                            {
                                // FieldValue must convert to an integer, or Convert.ToInt32
                                // throws. When the attribute appears more than once, the last one
                                // wins.
                                NewSKUQuery = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionCriteriaIndex].AttributesCriteriaList[AttributesCriteriaIndex].FieldValue);
                            }

                            // A non-integer value throws here just as for NewSKUQuery, and the
                            // exception passes through the catch block unchanged. As with
                            // NewSKUQuery, a later IsDeliveryOU attribute overrides an earlier
                            // one.
                            if (CriteriaDTO.SectionCriteriaList[SectionCriteriaIndex].AttributesCriteriaList[AttributesCriteriaIndex].FieldName.ToLower() == "isdeliveryou")
                            {
                                IsStockNeeded = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[SectionCriteriaIndex].AttributesCriteriaList[AttributesCriteriaIndex].FieldValue);
                            }
                        }
                    }
                }
               


                // Priority order: NewSKUQuery 0, then NewSKUQuery 1, then IsDeliveryOU 0, then the
                // generic SKU query. These pseudo-fields stay in the criteria passed to the DAL
                // methods.
                if (NewSKUQuery == 0)
                {
                    // FirstNumber and MaxResult are passed on unchanged, so this query pages the
                    // way the caller asked.
                    List<SKUPicklistDTO> SKUPicklistDTOList= Dao.GetSKUPicklistSQL(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    // The list is serialized even when IsCount is true. The JSON is then discarded
                    // and replaced by the row count, so a count call still fetches and serializes
                    // the whole page.
                    response = commonfunctionframedao.SerializeJson<List<SKUPicklistDTO>>(SKUPicklistDTOList);

                    // In this branch the count is the number of rows in the page just fetched, so
                    // it is capped by MaxResult rather than giving the total.
                    if (IsCount)
                    {
                        // The count is returned as a decimal string. A caller asking for a count
                        // must parse the response, while other calls to the same method receive
                        // JSON.
                        response = SKUPicklistDTOList.Count.ToString();
                    }

                    // Each special branch returns from inside the try. The generic code below runs
                    // only when none of the three was selected.
                    return response;
                }
                else if (NewSKUQuery == 1)
                {
                    // NewSKUQuery 1 takes SKUs from routing.
                    List<SKUPicklistDTO> SKUPicklistDTOList = Dao.GetSkuFromRouting(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    // The routing result is serialized with the same picklist type as the other
                    // branches, so callers read one JSON shape whichever query produced the rows.
                    response = commonfunctionframedao.SerializeJson<List<SKUPicklistDTO>>(SKUPicklistDTOList);
                    if (IsCount)
                    {
                        response = SKUPicklistDTOList.Count.ToString();
                    }
                    return response;
                }
                else if (IsStockNeeded == 0)
                {
                    // Reached only when NewSKUQuery is neither 0 nor 1 and an IsDeliveryOU
                    // attribute carried 0. This is the paged form of the stock-based query;
                    // GetSKUBasedOnStock below calls the form without paging arguments.
                    List<SKUPicklistDTO> SKUPicklistDTOList = Dao.GetSKUBasedOnStockPagination(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    response = commonfunctionframedao.SerializeJson<List<SKUPicklistDTO>>(SKUPicklistDTOList);

                    if (IsCount)
                    {
                        response = SKUPicklistDTOList.Count.ToString();
                    }
                    return response;
                }
              

                // The generic path loads only Id, Code and Name for the picklist. Its count is a
                // true record count over the criteria, unlike the branches above.
                if (!IsCount)
                {
                    // Only the generic path converts POCOs itself. The special branches above
                    // receive picklist DTOs straight from the DAL.
                    List<SKUPicklistDTO> SKUPicklistDTOList = new List<SKUPicklistDTO>();

                    List<TalraVia.Poco.SKU> SKUPocoList = new List<TalraVia.Poco.SKU>();
                    // The field list limits what is loaded to Id, Code and Name. FirstNumber and
                    // MaxResult page the result, and CriteriaDTO, which may be null here, filters
                    // it.
                    SKUPocoList = genericdao.GetGenericCriteriaLoadFields<TalraVia.Poco.SKU>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);
                    // The POCO list is turned into picklist DTOs before serializing, so this path
                    // returns the same JSON shape as the branches above.
                    SKUPicklistDTOList = commonfunctionframedao.GenericConversionPocoListToPicklist<SKUPicklistDTO>(SKUPocoList);

                    response = commonfunctionframedao.SerializeJson<List<SKUPicklistDTO>>(SKUPicklistDTOList);
                }
                else
                {
                    // The count is taken over the Id field with the same criteria and no paging
                    // arguments, so FirstNumber and MaxResult play no part in it.
                    response = genericdao.GetGenericCriteriaLoadRecordsCount<TalraVia.Poco.SKU>("Id", LoginDTO, CriteriaDTO).ToString();
                }

                // Either the serialized page or the count string is returned. Both are strings, so
                // the caller needs to know the IsCount it passed to tell which one it received.
                return response;
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
            finally
            {
                // These assignments run on both the return path and the rethrow path. They release
                // the local references and do not change the value already chosen for return.
                commonfunctionframedao = null;
                genericdao = null;
                Dao = null;
            }
        }
        /// <summary>
        /// Saves the given SKUs in one lazy-loading session. DTOs with SKUId 0 get new numbers from
        /// the "SKU" series; the others are saved or updated. Returns true or throws.
        /// </summary>
        public bool SaveBulkSKU(List<SKUDTO> SKUDTOs, LoginDTO LoginDTO)
        {
            // Declared outside the try block so the catch block can reach it. If the constructor
            // inside the try throws, the variable is still null and Rollback is skipped.
            IGenericLazyLoadingFrameDAL LazyGenericDAL = null;
            try
            {
                // One session serves every conversion, numbering request, save and commit in this
                // call. All records pass through this one object and, outside the PostgreSQL path,
                // through its single final Commit.
                LazyGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ICommonFunctionFrameDAL commonfunctionframedao = new CommonFunctionFrameDAL();
                List<TalraVia.Poco.SKU> SKUPocos = new List<TalraVia.Poco.SKU>();

                int index;
                // A null list throws at Count inside the try, after the session exists, so the
                // catch block rolls back and rethrows. An empty list skips both loops but still
                // reserves one number, because NeworderId starts at 1. It then commits outside the
                // PostgreSQL path and returns true.
                for (index = 0; index < SKUDTOs.Count; index++)
                {
                    TalraVia.Poco.SKU Poco = new TalraVia.Poco.SKU();
                    // The counting loop below tests Id on this POCO after StandardFieldAssiging,
                    // while the saving loop tests SKUId on the DTO at the same index. The two
                    // loops pick the same entries only when those two values agree.
                    Poco = commonfunctionframedao.GenericConversionDToToPoco<TalraVia.Poco.SKU>(SKUDTOs[index]);
                    // Fills the standard fields for the "SKU" entity before any id is assigned.
                    Poco = LazyGenericDAL.StandardFieldAssiging<TalraVia.Poco.SKU>("SKU", Poco, LoginDTO, true);
                    // SKUPocos stays index-aligned with SKUDTOs, because one POCO is added per DTO
                    // in order. This lets the saving loop read a DTO and its POCO at the same
                    // index.
                    SKUPocos.Add(Poco);
                }
                // The number of ids reserved is 1 plus the sum of the list positions of the
                // entries with Id 0. For example, new entries at positions 0, 1 and 2 give 1+0+1+2
                // = 4. Only as many as there are new entries are then used.
                int NeworderId = 1;

                // A single new entry at position 0 leaves NeworderId at 1. A single new entry at
                // position 3 raises it to 4, although in both cases only one number is used.
                for (int INDEX = 0; INDEX < SKUPocos.Count; INDEX++)
                {
                    if (SKUPocos[INDEX].Id == 0)
                    {
                        NeworderId = NeworderId + INDEX;
                    }
                }
                // StartNumber on the returned AutoNumberDTO is the first reserved number, and the
                // loop below uses StartNumber, StartNumber + 1 and so on, one per new entry. The
                // sum above always reserves enough: k new entries sit at distinct positions, which
                // add up to at least 0+1+…+(k−1), and adding 1 gives at least k.
                AutoNumberDTO autoNumberDTO = LazyGenericDAL.GetNumber(NeworderId, "SKU", LoginDTO);

                // Counts the new entries saved so far, which makes it the offset from StartNumber
                // for the next new entry. Entries that already have an id do not advance it.
                int order = 0;

                for (int SKUPocosIndex = 0; SKUPocosIndex < SKUPocos.Count; SKUPocosIndex++)
                {
                    // New ids are consecutive from StartNumber, in list order, counting only the
                    // new entries. For example, with StartNumber 500 and new entries at positions
                    // 0 and 2, they get 500 and 501.
                    if (SKUDTOs[SKUPocosIndex].SKUId == 0)
                    {
                        // With DatabaseType 2, each record is committed as soon as it is saved, so
                        // a later failure cannot undo earlier records. Other database types commit
                        // once after the loop, making the batch all-or-nothing.
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                        {
                            // Id is set on the POCO only. The caller's SKUDTOs still show SKUId 0
                            // after a successful save, and the true result does not report the
                            // assigned numbers.
                            SKUPocos[SKUPocosIndex].Id = autoNumberDTO.StartNumber + order;
                            // Save is used because the id has just been assigned here. Entries
                            // that already carry an id go through SaveOrUpdateGeneric in the else
                            // branch and take no number from the reserved range.
                            LazyGenericDAL.Save<TalraVia.Poco.SKU>(SKUPocos[SKUPocosIndex], LoginDTO, null);
                            order = order + 1;
                            LazyGenericDAL.Commit();
                        }
                        else
                        {
                            SKUPocos[SKUPocosIndex].Id = autoNumberDTO.StartNumber + order;
                            LazyGenericDAL.Save<TalraVia.Poco.SKU>(SKUPocos[SKUPocosIndex], LoginDTO, null);
                            order = order + 1;
                        }
                    }
                    else
                    {
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                        {
                            LazyGenericDAL.SaveOrUpdateGeneric(SKUPocos[SKUPocosIndex], LoginDTO, null);
                            LazyGenericDAL.Commit();
                        }
                        else
                        {
                            LazyGenericDAL.SaveOrUpdateGeneric(SKUPocos[SKUPocosIndex], LoginDTO, null);
                        }
                    }
                }
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                {
                    LazyGenericDAL.Commit();
                }
                // True is the only value returned. Every failure, including a null list or a
                // failing save, leaves as an exception instead.
                return true;
            }
            catch (Exception ex)
            {
                // Rollback reaches only work not yet committed; see the DatabaseType 2 path above.
                if (LazyGenericDAL != null)
                {
                    LazyGenericDAL.Rollback();
                }
                // Rollback runs before the rethrow. If Rollback itself throws, that exception
                // replaces the original one, which is then lost to the caller.
                throw ex;
            }
            finally
            {
                // Clearing the variable in finally runs after both the return and the rethrow, and
                // it does not undo any commit already made.
                LazyGenericDAL = null;
            }
        }

        /// <summary>
        /// Builds every combination of the chosen colours, counts, processes, brands, styles, price
        /// points, sizes, seasons and grades for one item. Combinations that already exist are
        /// returned as stored. The rest are returned as new unsaved SKUs with SKUId 0, to be saved
        /// through SaveBulkSKU. The result is a JSON list.
        /// </summary>
        public string GenerateSKU(SKUGenerationDTO SKUGenerationDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionframedao = new CommonFunctionFrameDAL();
            // Dao serves the existence lookups for the generated combinations. No SKU is saved
            // through it, or through the lazy-loading session, in this method.
            ISKUDAL Dao = new SKUDAL();
            // Declared outside the try so the catch block can roll back. The session is used only
            // for Get reads of the colour, count, process, brand, style and size-set records named
            // in the request.
            IGenericLazyLoadingFrameDAL LazyGenericDAL = null;
            try
            {
                LazyGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ISKUDAL skudao = new SKUDAL();
                List<SKUGenerationDTO> Color = new List<SKUGenerationDTO>();
                // The result list. For each generated combination, in generation order, it
                // receives either every stored SKU that matches it or one new SKU with SKUId 0.
                List<SKUDTO> SKUDTOList = new List<SKUDTO>();
                // Holds every combination produced by the nested loops. It is complete before the
                // first lookup against stored SKUs runs.
                List<SKUGenerationDTO> skugeneneratedtos = new List<SKUGenerationDTO>();
                // Filled by one size-set entry at a time. At any innermost pass it holds exactly
                // the sizes of the current size-set entry, or nothing when that part was empty.
                List<SKUGenerationDTO> SKUSize = new List<SKUGenerationDTO>();
                ArrayList arraylist = new ArrayList();
                string ItemDescription = "";
                string response = "";
                string code = "";
                string name = "";
                // These hold the current value of each loop. The innermost pass copies their
                // fields into a new GeneratedDTO, so reassigning them in later passes does not
                // alter combinations already added.
                SKUGenerationDTO GeneratedDTO = null;
                SKUGenerationDTO ColorDTO = null;
                SKUGenerationDTO CountDTO = null;
                SKUGenerationDTO ProcessDTO = null;
                SKUGenerationDTO BrandDTO = null;
                SKUGenerationDTO SKUStyleDTO = null;
                SKUGenerationDTO SKUSizeDTO = null;
                SKUGenerationDTO SKUPricePointDTO = null;
                SKUGenerationDTO SKUGradeDTO = null;
                SKUGenerationDTO SKUSeasonDTO = null;
                ArrayList ColorArray = new ArrayList();
                ArrayList CountArray = new ArrayList();
                // Every selection string, from ColorId down to SKUGrade, is split with no null
                // check, so each must be non-null. A null one throws inside the try, and the catch
                // rolls back and rethrows.
                string SKUColorId = SKUGenerationDTO.ColorId;
                // Every selection string is split on commas and read from index 1, so the part
                // before the first comma is ignored. For example, ",5,7" yields ids 5 and 7. A
                // string with no comma yields no entries, so that dimension and the whole result
                // are empty.
                string[] SKUColorArray = SKUColorId.Split(',');
                // The loops nest colour, count, process, brand, style, price point, size set,
                // season and grade. The number of combinations is the product of the entry counts,
                // with a size set counting as its number of sizes. For example, two colours, one
                // entry each for the next five dimensions, one size set of three sizes, one season
                // and two grades give 2 × 3 × 2 = 12 combinations.
                for (int SKUColorIndex = 1; SKUColorIndex < SKUColorArray.Length; SKUColorIndex++)
                {
                    // An empty part, such as the middle of ",5,,7", becomes a "NONE" entry with id
                    // "-1". That id later keeps the dimension out of the code and name. A
                    // non-empty part must be an integer id of an existing record, or the
                    // conversion or the Code access throws.
                    if (SKUColorArray[SKUColorIndex] != "")
                    {
                        // The original id string is kept on ColorDTO.ColorId, and the integer form
                        // is used only for the read. The "-1" marker of empty parts lives in the
                        // same string field.
                        ColorDTO = new SKUGenerationDTO();
                        ColorDTO.ColorId = SKUColorArray[SKUColorIndex];
                        int ColorId = Convert.ToInt32(SKUColorArray[SKUColorIndex]);
                        // Lower dimensions are split, and their records read again, inside every
                        // outer pass. The same count record, for instance, is fetched once per
                        // colour, so a request with many choices issues many reads.
                        TalraVia.Poco.Color Colorinfo = LazyGenericDAL.Get<TalraVia.Poco.Color>(ColorId, LoginDTO, null);
                        ColorDTO.ColorCode = Colorinfo.Code;
                        ColorDTO.ColorName = Colorinfo.Name;
                    }
                    else
                    {
                        // The "NONE" entry still takes part in the product. ",,5" gives two colour
                        // passes, one with no colour and one with colour 5.
                        ColorDTO = new SKUGenerationDTO();
                        ColorDTO.ColorId = "-1";
                        ColorDTO.ColorCode = "NONE";
                        ColorDTO.ColorName = "NONE";
                    }
                    string CountId = SKUGenerationDTO.CountId;
                    string[] SKUCountArray = CountId.Split(',');
                    for (int SKUCountIndex = 1; SKUCountIndex < SKUCountArray.Length; SKUCountIndex++)
                    {
                        if (SKUCountArray[SKUCountIndex] != "")
                        {
                            CountDTO = new SKUGenerationDTO();
                            CountDTO.CountId = SKUCountArray[SKUCountIndex];
                            int CountID = Convert.ToInt32(SKUCountArray[SKUCountIndex]);
                            // Counts are read as MCount records. The id string is kept on CountDTO
                            // as given, and only the converted integer is used for the read.
                            TalraVia.Poco.MCount Countinfo = LazyGenericDAL.Get<TalraVia.Poco.MCount>(CountID, LoginDTO, null);
                            CountDTO.CountCode = Countinfo.Code;
                            CountDTO.CountName = Countinfo.Name;
                        }
                        else
                        {
                            CountDTO = new SKUGenerationDTO();
                            CountDTO.CountId = "-1";
                            CountDTO.CountCode = "NONE";
                            CountDTO.CountName = "NONE";
                        }
                        string ProcessId = SKUGenerationDTO.ProcessId;
                        string[] SKUProcessArray = ProcessId.Split(',');
                        for (int SKUProcessIndex = 1; SKUProcessIndex < SKUProcessArray.Length; SKUProcessIndex++)
                        {
                            if (SKUProcessArray[SKUProcessIndex] != "")
                            {
                                ProcessDTO = new SKUGenerationDTO();
                                ProcessDTO.ProcessId = SKUProcessArray[SKUProcessIndex];
                                int ProcessId1 = Convert.ToInt32(SKUProcessArray[SKUProcessIndex]);
                                TalraVia.Poco.Process Processinfo = LazyGenericDAL.Get<TalraVia.Poco.Process>(ProcessId1, LoginDTO, null);
                                ProcessDTO.ProcessCode = Processinfo.Code;
                                ProcessDTO.ProcessName = Processinfo.Name;
                            }
                            else
                            {
                                ProcessDTO = new SKUGenerationDTO();
                                ProcessDTO.ProcessId = "-1";
                                ProcessDTO.ProcessCode = "NONE";
                                ProcessDTO.ProcessName = "NONE";
                            }
                            string BrandId = SKUGenerationDTO.BrandId;
                            string[] SKUBrandArray = BrandId.Split(',');
                            for (int SKUBrandIndex = 1; SKUBrandIndex < SKUBrandArray.Length; SKUBrandIndex++)
                            {
                                if (SKUBrandArray[SKUBrandIndex] != "")
                                {
                                    BrandDTO = new SKUGenerationDTO();
                                    BrandDTO.BrandId = SKUBrandArray[SKUBrandIndex];
                                    int BrandID = Convert.ToInt32(SKUBrandArray[SKUBrandIndex]);
                                    TalraVia.Poco.ItemBrand Brandinfo = LazyGenericDAL.Get<TalraVia.Poco.ItemBrand>(BrandID, LoginDTO, null);
                                    BrandDTO.BrandCode = Brandinfo.Code;
                                    BrandDTO.BrandName = Brandinfo.Name;
                                }
                                else
                                {
                                    BrandDTO = new SKUGenerationDTO();
                                    BrandDTO.BrandId = "-1";
                                    BrandDTO.BrandCode = "NONE";
                                    BrandDTO.BrandName = "NONE";
                                }
                                string SKUStyleId = SKUGenerationDTO.SKUStyleId;
                                string[] SKUStyleArray = SKUStyleId.Split(',');
                                for (int SKUStyleIndex = 1; SKUStyleIndex < SKUStyleArray.Length; SKUStyleIndex++)
                                {
                                    if (SKUStyleArray[SKUStyleIndex] != "")
                                    {
                                        SKUStyleDTO = new SKUGenerationDTO();
                                        SKUStyleDTO.SKUStyleId = SKUStyleArray[SKUStyleIndex];
                                        int SKUStyleID = Convert.ToInt32(SKUStyleArray[SKUStyleIndex]);
                                        // Styles are read as Gcm records from the framework's POCO
                                        // namespace, not from the TalraVia POCOs used for the
                                        // other dimensions.
                                        Evrenia.FrameworkDAL.Poco.Gcm.Gcm SKUStyleinfo = LazyGenericDAL.Get<Evrenia.FrameworkDAL.Poco.Gcm.Gcm>(SKUStyleID, LoginDTO, null);
                                        SKUStyleDTO.SKUStyleCode = SKUStyleinfo.Code;
                                        SKUStyleDTO.SKUStyleName = SKUStyleinfo.Name;
                                    }
                                    else
                                    {
                                        SKUStyleDTO = new SKUGenerationDTO();
                                        SKUStyleDTO.SKUStyleId = "-1";
                                        SKUStyleDTO.SKUStyleCode = "NONE";
                                        SKUStyleDTO.SKUStyleName = "NONE";
                                    }
                                    string SKUPricePoint = SKUGenerationDTO.SKUPricePoint;
                                    string[] SKUPricepPointArray = SKUPricePoint.Split(',');
                                    // Price points keep the text entered, with no record lookup.
                                    // Any non-empty part, numeric or not, becomes a price point
                                    // value and later a part of the code and name.
                                    for (int SKUPricepIndex = 1; SKUPricepIndex < SKUPricepPointArray.Length; SKUPricepIndex++)
                                    {
                                        if (SKUPricepPointArray[SKUPricepIndex] != "")
                                        {
                                            SKUPricePointDTO = new SKUGenerationDTO();
                                            // The text is stored as split, without trimming, so "
                                            // 10" and "10" become different price points here and
                                            // in the existence check.
                                            SKUPricePointDTO.SKUPricePoint = SKUPricepPointArray[SKUPricepIndex];
                                        }
                                        else
                                        {
                                            SKUPricePointDTO = new SKUGenerationDTO();
                                            SKUPricePointDTO.SKUPricePoint = "NONE";
                                        }
                                        string SKUSizeSetId = SKUGenerationDTO.SKUSizeId;
                                        string[] SKUSizeSetArray = SKUSizeSetId.Split(',');
                                        for (int SKUSizeSetIndex = 1; SKUSizeSetIndex < SKUSizeSetArray.Length; SKUSizeSetIndex++)
                                        {
                                            // A size-set id expands into one entry per size in the
                                            // set. The entry's id is the size-set detail id, and
                                            // both code and name are the size text.
                                            if (SKUSizeSetArray[SKUSizeSetIndex] != "")
                                            {
                                                SKUSizeDTO = new SKUGenerationDTO();
                                                int SKUSizeId = Convert.ToInt32(SKUSizeSetArray[SKUSizeSetIndex]);
                                                TalraVia.Poco.SizeSet SKUSizeinfo = LazyGenericDAL.Get<TalraVia.Poco.SizeSet>(SKUSizeId, LoginDTO, null);
                                                // A size set whose detail array is empty adds
                                                // nothing to SKUSize. Each grade then yields one
                                                // combination whose size fields come from the
                                                // unfilled SKUSizeDTO created above, not from a
                                                // "NONE" entry.
                                                for (int Index = 0; Index < SKUSizeinfo.SizeSetDetailArray.Count; Index++)
                                                {
                                                    SKUGenerationDTO DTO = new SKUGenerationDTO();
                                                    DTO.SKUSizeCode = SKUSizeinfo.SizeSetDetailArray[Index].Size;
                                                    DTO.SKUSizeName = SKUSizeinfo.SizeSetDetailArray[Index].Size;
                                                    // The detail id is stored as text so it can share
                                                    // the string SKUSizeId field with the "-1" marker.
                                                    // It is turned back into an integer when the new
                                                    // SKUDTO is built.
                                                    DTO.SKUSizeId = Convert.ToString(SKUSizeinfo.SizeSetDetailArray[Index].Id);
                                                    SKUSize.Add(DTO);
                                                }

                                            }
                                            else
                                            {
                                                // This "NONE" size is used only when no sizes were
                                                // gathered. Then exactly one combination is produced
                                                // per grade.
                                                SKUSizeDTO = new SKUGenerationDTO();
                                                SKUSizeDTO.SKUSizeId = "-1";
                                                SKUSizeDTO.SKUSizeCode = "NONE";
                                                SKUSizeDTO.SKUSizeName = "NONE";
                                            }
                                            string SKUSeason = SKUGenerationDTO.SKUSeason;
                                            string[] SKUSeasonArray = SKUSeason.Split(',');
                                            for (int SKUSeasonIndex = 1; SKUSeasonIndex < SKUSeasonArray.Length; SKUSeasonIndex++)
                                            {
                                                // Seasons, like price points and grades, keep the
                                                // text entered with no record lookup, and an empty
                                                // part becomes "NONE".
                                                if (SKUSeasonArray[SKUSeasonIndex] != "")
                                                {
                                                    SKUSeasonDTO = new SKUGenerationDTO();
                                                    SKUSeasonDTO.SKUSeason = SKUSeasonArray[SKUSeasonIndex];
                                                }
                                                else
                                                {
                                                    SKUSeasonDTO = new SKUGenerationDTO();
                                                    SKUSeasonDTO.SKUSeason = "NONE";
                                                }
                                                string SKUGrade = SKUGenerationDTO.SKUGrade;
                                                string[] SKUGradeArray = SKUGrade.Split(',');
                                                for (int SKUGradeIndex = 1; SKUGradeIndex < SKUGradeArray.Length; SKUGradeIndex++)
                                                {
                                                    if (SKUGradeArray[SKUGradeIndex] != "")
                                                    {
                                                        SKUGradeDTO = new SKUGenerationDTO();
                                                        SKUGradeDTO.SKUGrade = SKUGradeArray[SKUGradeIndex];
                                                    }
                                                    else
                                                    {
                                                        SKUGradeDTO = new SKUGenerationDTO();
                                                        SKUGradeDTO.SKUGrade = "NONE";
                                                    }
                                                    // Without sizes, each innermost pass adds one
                                                    // combination. With sizes, it adds one per gathered
                                                    // size.
                                                    if (SKUSize.Count == 0)
                                                    {
                                                        GeneratedDTO = new SKUGenerationDTO();
                                                        GeneratedDTO.BrandCode = BrandDTO.BrandCode;
                                                        GeneratedDTO.BrandName = BrandDTO.BrandName;
                                                        GeneratedDTO.BrandId = BrandDTO.BrandId;
                                                        GeneratedDTO.ProcessCode = ProcessDTO.ProcessCode;
                                                        GeneratedDTO.ProcessName = ProcessDTO.ProcessName;
                                                        GeneratedDTO.ProcessId = ProcessDTO.ProcessId;
                                                        GeneratedDTO.ColorCode = ColorDTO.ColorCode;
                                                        GeneratedDTO.ColorName = ColorDTO.ColorName;
                                                        GeneratedDTO.ColorId = ColorDTO.ColorId;
                                                        GeneratedDTO.CountCode = CountDTO.CountCode;
                                                        GeneratedDTO.CountName = CountDTO.CountName;
                                                        GeneratedDTO.CountId = CountDTO.CountId;
                                                        GeneratedDTO.SKUSizeCode = SKUSizeDTO.SKUSizeCode;
                                                        GeneratedDTO.SKUSizeName = SKUSizeDTO.SKUSizeName;
                                                        GeneratedDTO.SKUSizeId = SKUSizeDTO.SKUSizeId;
                                                        GeneratedDTO.SKUStyleCode = SKUStyleDTO.SKUStyleCode;
                                                        GeneratedDTO.SKUStyleName = SKUStyleDTO.SKUStyleName;
                                                        GeneratedDTO.SKUStyleId = SKUStyleDTO.SKUStyleId;
                                                        GeneratedDTO.SKUPricePoint = SKUPricePointDTO.SKUPricePoint;
                                                        GeneratedDTO.SKUGrade = SKUGradeDTO.SKUGrade;
                                                        GeneratedDTO.SKUSeason = SKUSeasonDTO.SKUSeason;
                                                        // Item id, code and name are copied unchanged from
                                                        // the request into every combination, so all
                                                        // generated SKUs belong to the one item given.
                                                        GeneratedDTO.ItemId = SKUGenerationDTO.ItemId;
                                                        GeneratedDTO.ItemCode = SKUGenerationDTO.ItemCode;
                                                        GeneratedDTO.ItemName = SKUGenerationDTO.ItemName;
                                                        skugeneneratedtos.Add(GeneratedDTO);
                                                    }
                                                    if (SKUSize.Count > 0)
                                                    {
                                                        // Each gathered size yields its own combination with
                                                        // the other dimensions fixed. A set of three sizes
                                                        // gives three combinations for this grade.
                                                        for (int SKUSizeIndex = 0; SKUSizeIndex < SKUSize.Count; SKUSizeIndex++)
                                                        {

                                                            GeneratedDTO = new SKUGenerationDTO();
                                                            GeneratedDTO.BrandCode = BrandDTO.BrandCode;
                                                            GeneratedDTO.BrandName = BrandDTO.BrandName;
                                                            GeneratedDTO.BrandId = BrandDTO.BrandId;
                                                            GeneratedDTO.ProcessCode = ProcessDTO.ProcessCode;
                                                            GeneratedDTO.ProcessName = ProcessDTO.ProcessName;
                                                            GeneratedDTO.ProcessId = ProcessDTO.ProcessId;
                                                            GeneratedDTO.ColorCode = ColorDTO.ColorCode;
                                                            GeneratedDTO.ColorName = ColorDTO.ColorName;
                                                            GeneratedDTO.ColorId = ColorDTO.ColorId;
                                                            GeneratedDTO.CountCode = CountDTO.CountCode;
                                                            GeneratedDTO.CountName = CountDTO.CountName;
                                                            GeneratedDTO.CountId = CountDTO.CountId;
                                                            GeneratedDTO.SKUSizeCode = SKUSize[SKUSizeIndex].SKUSizeCode;
                                                            GeneratedDTO.SKUSizeName = SKUSize[SKUSizeIndex].SKUSizeName;
                                                            GeneratedDTO.SKUSizeId = SKUSize[SKUSizeIndex].SKUSizeId;
                                                            GeneratedDTO.SKUStyleCode = SKUStyleDTO.SKUStyleCode;
                                                            GeneratedDTO.SKUStyleName = SKUStyleDTO.SKUStyleName;
                                                            GeneratedDTO.SKUStyleId = SKUStyleDTO.SKUStyleId;
                                                            GeneratedDTO.SKUPricePoint = SKUPricePointDTO.SKUPricePoint;
                                                            GeneratedDTO.SKUGrade = SKUGradeDTO.SKUGrade;
                                                            GeneratedDTO.SKUSeason = SKUSeasonDTO.SKUSeason;
                                                            GeneratedDTO.ItemId = SKUGenerationDTO.ItemId;
                                                            GeneratedDTO.ItemCode = SKUGenerationDTO.ItemCode;
                                                            GeneratedDTO.ItemName = SKUGenerationDTO.ItemName;
                                                            skugeneneratedtos.Add(GeneratedDTO);
                                                        }
                                                    }
                                                }
                                            }
                                            // The gathered sizes are cleared once every season and
                                            // grade has used them.
                                            SKUSize = new List<SKUGenerationDTO>();
                                        }

                                    }


                                }
                            }
                        }
                    }
                }
                // Each generated combination is checked against existing SKUs on all ten
                // dimensions before anything new is built.
                for (int SKUGenerationIndex = 0; SKUGenerationIndex < skugeneneratedtos.Count; SKUGenerationIndex++)
                {
                    // The check issues one GetSKUList query per combination, so 12 combinations
                    // mean 12 lookups. Each result decides whether a new SKU is built for that
                    // combination.
                    string price = skugeneneratedtos[SKUGenerationIndex].SKUPricePoint;
                    // Price point, grade and season are wrapped in single quotes, so the criteria
                    // compare them as text literals. The value "NONE" is compared as the literal
                    // 'NONE'.
                    price = "'" + price + "'";
                    // Grade and season get the same quoting as the price point above, so an
                    // entered value of A becomes the literal 'A' in the criteria.
                    string grade = skugeneneratedtos[SKUGenerationIndex].SKUGrade;
                    grade = "'" + grade + "'";
                    string season = skugeneneratedtos[SKUGenerationIndex].SKUSeason;
                    season = "'" + season + "'";
                    List<AttributesCriteriaDTO> attributesCriterias = new List<AttributesCriteriaDTO>();
                    List<SectionCriteriaDTO> sectionCriterias = new List<SectionCriteriaDTO>();
                    CriteriaDTO CriteriaDTO = new CriteriaDTO();
                    AttributesCriteriaDTO attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "ColorId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    // Ids are compared as the strings held on the combination, with "-1" for
                    // unchosen dimensions. New SKUs store those dimensions as -1, so once they are
                    // saved, a repeat run with the same choices finds them.
                    attributescriteria.FieldValue = skugeneneratedtos[SKUGenerationIndex].ColorId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "CountId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = skugeneneratedtos[SKUGenerationIndex].CountId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "ProcessId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = skugeneneratedtos[SKUGenerationIndex].ProcessId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "StyleId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = skugeneneratedtos[SKUGenerationIndex].SKUStyleId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "SizeId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    // SizeId is compared with the size-set detail id gathered above, or with "-1"
                    // when the size part was empty.
                    attributescriteria.FieldValue = skugeneneratedtos[SKUGenerationIndex].SKUSizeId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "BrandId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = skugeneneratedtos[SKUGenerationIndex].BrandId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "ItemId";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    // ItemId limits the match to the requested item. An identical combination
                    // stored for another item does not count as existing.
                    attributescriteria.FieldValue = skugeneneratedtos[SKUGenerationIndex].ItemId;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    // The field name "ProicePoint" must match the mapped property name exactly for
                    // this criterion to resolve.
                    attributescriteria.FieldName = "ProicePoint";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = price;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "Grade";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = grade;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    attributescriteria = new AttributesCriteriaDTO();
                    attributescriteria.FieldName = "Season";
                    attributescriteria.OperationType = CriteriaDTO.OperationType.EQUAL;
                    attributescriteria.FieldValue = season;
                    attributescriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    attributesCriterias.Add(attributescriteria);

                    SectionCriteriaDTO sectioncriteria = new SectionCriteriaDTO();
                    sectioncriteria.AttributesCriteriaList = attributesCriterias;
                    sectioncriteria.OperationType = CriteriaDTO.SectionOperationType.AND;
                    sectionCriterias.Add(sectioncriteria);
                    CriteriaDTO.SectionCriteriaList = sectionCriterias;
                    List<SKUDTO> ExistingSKUDTOList = new List<SKUDTO>();
                    ExistingSKUDTOList = Dao.GetSKUList(CriteriaDTO, LoginDTO);
                    // A match on every dimension reuses the existing SKU or SKUs. More than one
                    // match adds all of them.
                    if (ExistingSKUDTOList.Count == 0)
                    {
                        // Built only when no stored SKU matches. Every field is filled from the
                        // combination or from fixed defaults, never from another stored SKU.
                        SKUDTO SKUDTO = new SKUDTO();
                        // A worked trace without size: ItemCode "IT1", colour code "RD", count
                        // code "C40" and every other dimension unchosen give the code
                        // "IT1-RD-C40". The name follows the same steps with the colour and count
                        // names.
                        code = skugeneneratedtos[SKUGenerationIndex].ItemCode;
                        // The name starts from the item code, not the item name. Each dimension
                        // whose id is not "-1", or whose text is not "NONE", appends "-" plus its
                        // code or name in a fixed order.
                        name = skugeneneratedtos[SKUGenerationIndex].ItemCode;
                        if (skugeneneratedtos[SKUGenerationIndex].ColorId != "-1")
                        {
                            code = code + "-" + skugeneneratedtos[SKUGenerationIndex].ColorCode;
                            name = name + "-" + skugeneneratedtos[SKUGenerationIndex].ColorName;
                        }
                        if (skugeneneratedtos[SKUGenerationIndex].CountId != "-1")
                        {
                            code = code + "-" + skugeneneratedtos[SKUGenerationIndex].CountCode;
                            name = name + "-" + skugeneneratedtos[SKUGenerationIndex].CountName;
                        }
                        if (skugeneneratedtos[SKUGenerationIndex].ProcessId != "-1")
                        {
                            code = code + "-" + skugeneneratedtos[SKUGenerationIndex].ProcessCode;
                            name = name + "-" + skugeneneratedtos[SKUGenerationIndex].ProcessName;
                        }
                        if (skugeneneratedtos[SKUGenerationIndex].BrandId != "-1")
                        {
                            code = code + "-" + skugeneneratedtos[SKUGenerationIndex].BrandCode;
                            name = name + "-" + skugeneneratedtos[SKUGenerationIndex].BrandName;
                        }
                        // When a size is present, the code and name built so far are replaced by
                        // colour and size, such as "RED / M". Style, price point, season and grade
                        // are then appended to that.
                        if (skugeneneratedtos[SKUGenerationIndex].SKUSizeId != "-1")
                        {
                            code = skugeneneratedtos[SKUGenerationIndex].ColorCode + " / " + skugeneneratedtos[SKUGenerationIndex].SKUSizeCode;
                            name = skugeneneratedtos[SKUGenerationIndex].ColorName + " / " + skugeneneratedtos[SKUGenerationIndex].SKUSizeName;
                        }
                        // A worked trace with size: colour "RED", size "M", style code "SL" and
                        // nothing else chosen give the code "RED / M-SL", with no item code. Any
                        // count, process or brand parts added above are also dropped by the
                        // replacement.
                        if (skugeneneratedtos[SKUGenerationIndex].SKUStyleId != "-1")
                        {
                            code = code + "-" + skugeneneratedtos[SKUGenerationIndex].SKUStyleCode;
                            name = name + "-" + skugeneneratedtos[SKUGenerationIndex].SKUStyleName;
                        }
                        // Price point, season and grade are tested against the text "NONE" because
                        // they carry no id. A value literally entered as NONE is therefore left
                        // out, just like an empty part.
                        if (skugeneneratedtos[SKUGenerationIndex].SKUPricePoint != "NONE")
                        {
                            code = code + "-" + skugeneneratedtos[SKUGenerationIndex].SKUPricePoint;
                            name = name + "-" + skugeneneratedtos[SKUGenerationIndex].SKUPricePoint;
                        }
                        if (skugeneneratedtos[SKUGenerationIndex].SKUSeason != "NONE")
                        {
                            code = code + "-" + skugeneneratedtos[SKUGenerationIndex].SKUSeason;
                            name = name + "-" + skugeneneratedtos[SKUGenerationIndex].SKUSeason;
                        }
                        if (skugeneneratedtos[SKUGenerationIndex].SKUGrade != "NONE")
                        {
                            code = code + "-" + skugeneneratedtos[SKUGenerationIndex].SKUGrade;
                            name = name + "-" + skugeneneratedtos[SKUGenerationIndex].SKUGrade;
                        }
                        SKUDTO.SKUCode = code.Length > 30 ? code.Substring(0, 20) : code;
                        // Names longer than 50 characters are cut to the first 50.
                        SKUDTO.SKUName = name.Length > 50 ? name.Substring(0, 50) : name;
                        // The new SKUDTO carries the item fields and, for each dimension, the id
                        // together with whatever code and name the DTO holds. Size and style get
                        // only an id and a name.
                        SKUDTO.ItemId = skugeneneratedtos[SKUGenerationIndex].ItemId;
                        SKUDTO.ItemCode = skugeneneratedtos[SKUGenerationIndex].ItemCode;
                        SKUDTO.ItemName = skugeneneratedtos[SKUGenerationIndex].ItemName;
                        // Ids of "-1" are stored as -1 for dimensions that were not chosen.
                        SKUDTO.BrandId = Convert.ToInt32(skugeneneratedtos[SKUGenerationIndex].BrandId);
                        SKUDTO.BrandCode = skugeneneratedtos[SKUGenerationIndex].BrandCode;
                        SKUDTO.BrandName = skugeneneratedtos[SKUGenerationIndex].BrandName;
                        SKUDTO.ProcessId = Convert.ToInt32(skugeneneratedtos[SKUGenerationIndex].ProcessId);
                        SKUDTO.ProcessCode = skugeneneratedtos[SKUGenerationIndex].ProcessCode;
                        SKUDTO.ProcessName = skugeneneratedtos[SKUGenerationIndex].ProcessName;
                        // For count, process, brand, colour and style, the conversion receives
                        // either "-1" or a string that already passed Convert.ToInt32 during
                        // generation.
                        SKUDTO.CountId = Convert.ToInt32(skugeneneratedtos[SKUGenerationIndex].CountId);
                        SKUDTO.CountCode = skugeneneratedtos[SKUGenerationIndex].CountCode;
                        SKUDTO.CountName = skugeneneratedtos[SKUGenerationIndex].CountName;
                        SKUDTO.ColorId = Convert.ToInt32(skugeneneratedtos[SKUGenerationIndex].ColorId);
                        SKUDTO.ColorCode = skugeneneratedtos[SKUGenerationIndex].ColorCode;
                        SKUDTO.ColorName = skugeneneratedtos[SKUGenerationIndex].ColorName;
                        // The size id stored is the size-set detail id gathered during generation,
                        // or -1 when the size part was empty.
                        SKUDTO.SKUSizeId = Convert.ToInt32(skugeneneratedtos[SKUGenerationIndex].SKUSizeId);
                        SKUDTO.SKUSizeName = skugeneneratedtos[SKUGenerationIndex].SKUSizeName;
                        SKUDTO.SKUStyleId = Convert.ToInt32(skugeneneratedtos[SKUGenerationIndex].SKUStyleId);
                        SKUDTO.SKUStyleName = skugeneneratedtos[SKUGenerationIndex].SKUStyleName;
                        SKUDTO.SKUPricePoint = skugeneneratedtos[SKUGenerationIndex].SKUPricePoint;
                        SKUDTO.SKUSeason = skugeneneratedtos[SKUGenerationIndex].SKUSeason;
                        SKUDTO.SKUGrade = skugeneneratedtos[SKUGenerationIndex].SKUGrade;
                        // Specification text is set to "NONE" and every measurement to 0.0, so a
                        // generated SKU starts with no physical attributes recorded.
                        SKUDTO.SKUSpecs = "NONE";
                        SKUDTO.SKUEnds = 0.0;
                        SKUDTO.SKUHeight = 0.0;
                        SKUDTO.SKUPick = 0.0;
                        SKUDTO.SKUReed = 0.0;
                        SKUDTO.SKUSKULength = 0.0;
                        SKUDTO.SKUSKUWeight = 0.0;
                        SKUDTO.SKUThickness = 0.0;
                        SKUDTO.SKUWidth = 0.0;
                        // SKUId 0 marks the SKU as new, so a later save assigns its number.
                        SKUDTO.SKUId = 0;
                        // Available is 1 on every new SKU. Stored SKUs added below keep whatever
                        // value the lookup returned.
                        SKUDTO.Available = 1;
                        SKUDTOList.Add(SKUDTO);
                        // The reset matters only for the next combination, where code and name are
                        // set again anyway.
                        code = skugeneneratedtos[SKUGenerationIndex].ItemCode;
                        name = skugeneneratedtos[SKUGenerationIndex].ItemName;
                    }
                    else
                    {
                        // Stored SKUs are added as returned and keep their own SKUId. If this list
                        // is passed to SaveBulkSKU, any entry with a non-zero SKUId goes through
                        // SaveOrUpdateGeneric there instead of receiving a new number.
                        for (int SKUDTOListIndex = 0; SKUDTOListIndex < ExistingSKUDTOList.Count; SKUDTOListIndex++)
                        {
                            SKUDTOList.Add(ExistingSKUDTOList[SKUDTOListIndex]);
                        }
                    }
                }
                // The serialized list mixes stored and unsaved SKUs. Callers tell them apart by
                // SKUId, which is 0 on the new ones.
                response = commonfunctionframedao.SerializeJson<List<SKUDTO>>(SKUDTOList);
                return response;
            }
            catch (Exception ex)
            {
                // No records are written here, so rollback only closes out the session's work.
                if (LazyGenericDAL != null)
                {
                    LazyGenericDAL.Rollback();
                }

                throw ex;
            }
            finally
            {
                commonfunctionframedao = null;
                Dao = null;
                LazyGenericDAL = null;
            }

        }

        /// <summary>
        /// Returns, as JSON, the SKUs that the stock-based query finds for the criteria.
        /// </summary>
        public string GetSKUBasedOnStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionframedao = new CommonFunctionFrameDAL();
            ISKUDAL Dao = new SKUDAL();

            try
            {
                string response = "";

                // Unlike the paged call that GetSelectListSKU makes, this one takes no FirstNumber
                // or MaxResult, so the result is not paged here.
                List<SKUPicklistDTO> SKUPicklistDTOList = Dao.GetSKUBasedOnStock(CriteriaDTO, LoginDTO);

                response = commonfunctionframedao.SerializeJson<List<SKUPicklistDTO>>(SKUPicklistDTOList);
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The catch only rethrows and the finally only clears locals, so the JSON string,
                // or the DAL's exception, reaches the caller unchanged.
                commonfunctionframedao = null;
                
                Dao = null;
            }
        }

		/// <summary>
		/// Returns, as a JSON list, the item id, code and name, the SKU code and name, and the
		/// item's sales rate for one SKU id. The list is empty when the SKU does not exist or has
		/// no matching item.
		/// </summary>
		public string ItemCodeBasedOnSkuName(SKUDTO SKUDTO, LoginDTO LoginDTO)
		{
			// The placeholder ":skuid" inside the query text is replaced below with the SKU id.
			// Any change to the placeholder must be matched in the Replace call.
			string sqlQuery = "";
			IGenericLazyLoadingFrameDAL LazyGenericDAL = null;
			IList<ItemSkuRateDTO> ItemSkuRateDTOList = null;
			string response = "";
			// The conversion helper is created before the try. A failure in its constructor leaves
			// the method without reaching the catch or Rollback.
			ICommonFunctionFrameDAL commonfunctionframedao = new CommonFunctionFrameDAL();

			try
			{
				// The session is opened inside the try. If the constructor throws, LazyGenericDAL
				// is still null and the catch skips Rollback.
				LazyGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
				// The two tables are joined in the WHERE clause on ITEMID. Each alias names the
				// value as it is returned, and the item's salesrate is returned as ItemRate.
				sqlQuery = @"SELECT b.ITEMID as ItemId, 
            b.ITEMCODE as ItemCode, 
            b.ITEMNAME as ItemName, 
            a.SKUID as SkuId, 
            a.SKUCODE as SkuCode, 
            a.SKUNAME as SkuName, 
            b.salesrate as ItemRate 
        FROM   MSKU a, 
          MITEM b 
        WHERE a.SKUID = ':skuid' 
          AND a.ITEMID = b.ITEMID
";


				// The SKU id is an integer, so only digits (and possibly a minus sign) are
				// substituted into the quoted literal. Oracle then compares the text with the
				// numeric SKUID column.
				sqlQuery = sqlQuery.Replace(":skuid", SKUDTO.SKUId.ToString());
				// Passing -1 for both paging arguments is used here to read every matching row.
				ItemSkuRateDTOList = LazyGenericDAL.ExceuteSelectQuery<TalraVia.DTO.Item.ItemSkuRateDTO>(sqlQuery, LoginDTO, -1, -1, null);
				// SerializeJosn is called here rather than the generic SerializeJson used
				// elsewhere in this class, and it receives the IList returned by the query. Commit
				// runs only after this succeeds, so a serialization failure leads to Rollback
				// instead.
				response = commonfunctionframedao.SerializeJosn(ItemSkuRateDTOList);
				// The commit closes the lazy-loading session's transaction after the read.
				LazyGenericDAL.Commit();
				return response;
			}
			catch (Exception ex)
			{
				if (LazyGenericDAL != null)
				{
					LazyGenericDAL.Rollback();
				}

				throw ex;
			}
			finally
			{
				sqlQuery = null;
				LazyGenericDAL = null;
				ItemSkuRateDTOList = null;
				// Resetting response here does not change the value returned, because the return
				// statement evaluated it before the finally block runs.
				response = "";
				commonfunctionframedao = null;
			}
		}
	}
}
