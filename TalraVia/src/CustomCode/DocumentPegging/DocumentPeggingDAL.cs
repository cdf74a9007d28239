/*
 * Stores and looks up document-pegging rows, which link a source document line to a generated
 * document line along with a pegged quantity. Both methods build HQL text by string replacement of
 * colon placeholders instead of binding parameters, and they run it through a new NHibernate
 * lazy-loading DAL for each call. The DAL is committed after the statement, or rolled back on an
 * exception that is then rethrown. Free-text values pass through EscapeText before they go into
 * quoted literals. The select matches rows on either the source id triple or the generated id
 * triple.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.DocumentPegging;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.DocumentPegging
{
    public class DocumentPeggingDAL : IDocumentPeggingDAL
    {
        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal: null becomes empty, and a single
        /// quote is doubled, so O'Neil becomes O''Neil. On MySQL backslashes are also doubled
        /// first, because MySQL reads a backslash in a literal as an escape. Doing backslashes
        /// before quotes keeps the added quotes from being doubled again.
        /// </summary>
        private static string EscapeText(string Value, LoginDTO LoginDTO)
        {
            string Text = (Value ?? "");
            if (LoginDTO != null && LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MySql)
                Text = Text.Replace("\\", "\\\\");
            return Text.Replace("'", "''");
        }
        /// <summary>
        /// Inserts one pegging row built from DocumentPeggingDTO and returns true once committed; a
        /// failure throws instead of returning false.
        /// </summary>
        public bool SaveDocumentPeggingInsert(DocumentPeggingDTO DocumentPeggingDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cCommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL cGenericLazyLoading = null;
            try
            {
                cGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Text and date placeholders sit inside single quotes in the template, so the
                // replaced value becomes a string literal; numeric placeholders are bare and take
                // the value as written.
                string TemHql = @"Insert into TDOCUMENTPEGGING(OUID,GENERATEDITEMID,GENERATEDSKUID,GENERATEDOBJECTHEADERTYPEID,GENERATEDOBJECTHEADERID,GENERATEDOBJECTTYPEID,
            GENERATEDOBJECTID,GENERATEDDOCUMENTNUMBER,GENERATEDDOCUMENTDATE,GENERATEDREFERENCENUMBER,GENERATEDREFERENCEDATE,PEGGEDQUANTITY,SOURCEOBJECTHEADERTYPEID,SOURCEOBJECTHEADERID,SOURCEOBJECTTYPEID,
            SOURCEOBJECTID,SOURCEDOCUMENTNUMBER,SOURCEDOCUMENTDATE,SOURCEREFERENCENUMBER,SOURCEREFERENCEDATE,SOURCEITEMID,SOURCESKUID) 
            values (:ouid,:generateditemid,:generatedskuid,:generatedobjectheadertypeid,:generatedobjectheaderid,:generatedobjecttypeid,:generatedobjectid,
            ':generateddocumentnumber',':generateddocumentdate',':generatedreferencenumber',':generatedreferencedate',:peggedquantity,:sourceobjectheadertypeid,:sourceobjectheaderid,:sourceobjecttypeid,
            :sourceobjectid,':sourcedocumentnumber',':sourcedocumentdate',':sourcereferencenumber',':sourcereferencedate',:sourceitemid,:sourceskuid)
";
                // Each Replace swaps every occurrence of that exact, case-sensitive placeholder
                // text. None of the placeholder names is a prefix of another, so the order of
                // these calls does not change the result.
                TemHql = TemHql.Replace(":ouid", Convert.ToString(DocumentPeggingDTO.OUId));
                TemHql = TemHql.Replace(":generateditemid", Convert.ToString(DocumentPeggingDTO.GeneratedItemId));
                TemHql = TemHql.Replace(":generatedskuid", Convert.ToString(DocumentPeggingDTO.GeneratedSKUId));
                TemHql = TemHql.Replace(":generatedobjectheadertypeid", Convert.ToString(DocumentPeggingDTO.GeneratedObjectHeaderTypeId));
                TemHql = TemHql.Replace(":generatedobjectheaderid", Convert.ToString(DocumentPeggingDTO.GeneratedObjectHeaderId));
                TemHql = TemHql.Replace(":generatedobjecttypeid", Convert.ToString(DocumentPeggingDTO.GeneratedObjectTypeId));
                TemHql = TemHql.Replace(":generatedobjectid", Convert.ToString(DocumentPeggingDTO.GeneratedObjectId));
                // Document and reference numbers go through EscapeText because they are quoted
                // free text; ids and quantities are written with Convert.ToString alone.
                TemHql = TemHql.Replace(":generateddocumentnumber", EscapeText(Convert.ToString(DocumentPeggingDTO.GeneratedDocumentNumber), LoginDTO));
                // Dates are written as yyyy-MM-dd, so only the date part reaches the quoted
                // literal and any time of day is dropped.
                TemHql = TemHql.Replace(":generateddocumentdate", DocumentPeggingDTO.GeneratedDocumentDate.ToString("yyyy-MM-dd"));
                TemHql = TemHql.Replace(":generatedreferencenumber", EscapeText(Convert.ToString(DocumentPeggingDTO.GeneratedReferenceNumber), LoginDTO));
                TemHql = TemHql.Replace(":generatedreferencedate", DocumentPeggingDTO.GeneratedReferenceDate.ToString("yyyy-MM-dd"));
                TemHql = TemHql.Replace(":peggedquantity", Convert.ToString(DocumentPeggingDTO.PeggedQuantity));
                TemHql = TemHql.Replace(":sourceobjectheadertypeid", Convert.ToString(DocumentPeggingDTO.SourceObjectHeaderTypeId));
                TemHql = TemHql.Replace(":sourceobjectheaderid", Convert.ToString(DocumentPeggingDTO.SourceObjectHeaderId));
                TemHql = TemHql.Replace(":sourceobjecttypeid", Convert.ToString(DocumentPeggingDTO.SourceObjectTypeId));
                TemHql = TemHql.Replace(":sourceobjectid", Convert.ToString(DocumentPeggingDTO.SourceObjectId));
                TemHql = TemHql.Replace(":sourcedocumentnumber", EscapeText(Convert.ToString(DocumentPeggingDTO.SourceDocumentNumber), LoginDTO));
                TemHql = TemHql.Replace(":sourcedocumentdate", DocumentPeggingDTO.SourceDocumentDate.ToString("yyyy-MM-dd"));
                TemHql = TemHql.Replace(":sourcereferencenumber", EscapeText(Convert.ToString(DocumentPeggingDTO.SourceReferenceNumber), LoginDTO));
                TemHql = TemHql.Replace(":sourcereferencedate", DocumentPeggingDTO.SourceReferenceDate.ToString("yyyy-MM-dd"));
                TemHql = TemHql.Replace(":sourceitemid", Convert.ToString(DocumentPeggingDTO.SourceItemId));
                TemHql = TemHql.Replace(":sourceskuid", Convert.ToString(DocumentPeggingDTO.SourceSKUId));

                // The finished text runs as a single statement; the commit that follows is what
                // makes the insert permanent.
                cGenericLazyLoading.ExceuteQuery(TemHql, LoginDTO, null);
                cGenericLazyLoading.Commit();

                return true;
            }
            catch (Exception cException)
            {
                // Rolls back only if the DAL was created; a failure in its constructor goes
                // straight to the rethrow.
                if (cGenericLazyLoading != null)
                    cGenericLazyLoading.Rollback();
                throw cException;
            }
            finally
            {
                cCommonFunction = null;
                cGenericLazyLoading = null;
            }
        }

        /// <summary>
        /// Returns the pegging rows linked to one document line, read either as source or as
        /// generated, paged by FirstNumber and MaxResult.
        /// </summary>
        public List<DocumentPeggingDTO> GetDocumentPegging(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cCommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL cGenericLazyLoading = null;
            List<DocumentPeggingDTO> cDocumentPeggingDTOList = new List<DocumentPeggingDTO>();
            try
            {
                // Any id not found in the criteria stays -1 and is compared as -1 in the query,
                // not skipped, so a triple the caller leaves out matches only rows whose stored
                // ids are -1.
                int id_SourceObjectheaderId = -1;
                int id_SourceObjectId = -1;
                int id_SourceObjectHeaderTypeId = -1;
                int id_GeneratedObjectHeaderId = -1;
                int id_GeneratedObjectId = -1;
                int id_GeneratedObjectHeaderTypeId = -1;
                if (CriteriaDTO != null)
                {
                    // Names are lower-cased before comparing, and the else-if chain lets each
                    // attribute set at most one id; a repeated field keeps its last value, and a
                    // non-numeric value throws into the rollback path.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "sourceobjectheaderid")
                            {
                                id_SourceObjectheaderId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "sourceobjectid")
                            {
                                id_SourceObjectId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "sourceobjectheadertypeid")
                            {
                                id_SourceObjectHeaderTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "generatedobjectheaderid")
                            {
                                id_GeneratedObjectHeaderId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "generatedobjectid")
                            {
                                id_GeneratedObjectId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "generatedobjectheadertypeid")
                            {
                                id_GeneratedObjectHeaderTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                cGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // A row matches when all three source ids equal the given source triple, or all
                // three generated ids equal the given generated triple. For example, source ids
                // 10, 20, 30 with the generated ids left at -1 return the rows whose source ids
                // are 10, 20, 30, plus any row whose generated ids are all -1.
                string Hql = @"select
               dp.DOCUMENTPEGGINGID as DocumentPeggingId,dp.SOURCEDOCUMENTNUMBER as SourceDocumentNumber    ,dp.SOURCEDOCUMENTDATE as SourceDocumentDate ,
               dp.GENERATEDDOCUMENTNUMBER as GeneratedDocumentNumber,dp.GENERATEDDOCUMENTDATE as GeneratedDocumentDate,
               dp.PEGGEDQUANTITY as PeggedQuantity
           from
                TDOCUMENTPEGGING dp
            where
               1=1
            and
                (
                    (
                      dp.SOURCEOBJECTHEADERID =  :sourceobjectheaderid  
                    and  dp.sourceOBJECTID        =  :sourceobjectid  
                    and  dp.SOURCEOBJECTHEADERTYPEID =  :sourceobjectheadertypeid  
                    )
                or
                    (
                    dp.GENERATEDOBJECTHEADERID      =  :generatedobjectheaderid  
                    and  dp.GENERATEDOBJECTID            =  :generatedobjectid 
                    and  dp.GENERATEDOBJECTHEADERTYPEID  =  :generatedobjectheadertypeid 
                    )
                )
";
                // The ids are ints, so they go in without quotes or escaping.
                Hql = Hql.Replace(":sourceobjectheaderid", Convert.ToString(id_SourceObjectheaderId));
                Hql = Hql.Replace(":sourceobjectid", Convert.ToString(id_SourceObjectId));
                Hql = Hql.Replace(":sourceobjectheadertypeid", Convert.ToString(id_SourceObjectHeaderTypeId));
                Hql = Hql.Replace(":generatedobjectheaderid", Convert.ToString(id_GeneratedObjectHeaderId));
                Hql = Hql.Replace(":generatedobjectid", Convert.ToString(id_GeneratedObjectId));
                Hql = Hql.Replace(":generatedobjectheadertypeid", Convert.ToString(id_GeneratedObjectHeaderTypeId));
                // The select aliases map the columns onto DocumentPeggingDTO properties by name;
                // the properties not selected are left unset on each returned DTO.
                cDocumentPeggingDTOList = cGenericLazyLoading.ExceuteSelectQuery<DocumentPeggingDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);
                cGenericLazyLoading.Commit();
                return cDocumentPeggingDTOList;
            }
            catch (Exception cException)
            {
                // The exception is rethrown after the rollback, so callers never get a partial
                // list.
                if (cGenericLazyLoading != null)
                    cGenericLazyLoading.Rollback();
                throw cException;
            }
            finally
            {
                cCommonFunction = null;
                cDocumentPeggingDTOList = null;

            }
        }
    }
}
