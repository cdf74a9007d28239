/*
 * Writes and reads TDOCUMENTPEGGING rows, each linking a source document line to the document
 * generated from it, with the quantity pegged. Each side is named by a header type, a header id
 * and an object id, plus its item, SKU, document number and reference number.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    public class DocumentPeggingQueryBuilder 
    {
        #region
        /// <summary>
        /// The 22 columns and 22 values match by position, so any column added or moved must change
        /// both lists in step. DOCUMENTPEGGINGID is not among the columns written.
        /// </summary>
        public const string INSERT_DOCUMENT_PEGGING_SQL = @"Insert into TDOCUMENTPEGGING(OUID,GENERATEDITEMID,GENERATEDSKUID,GENERATEDOBJECTHEADERTYPEID,GENERATEDOBJECTHEADERID,GENERATEDOBJECTTYPEID,
            GENERATEDOBJECTID,GENERATEDDOCUMENTNUMBER,GENERATEDDOCUMENTDATE,GENERATEDREFERENCENUMBER,GENERATEDREFERENCEDATE,PEGGEDQUANTITY,SOURCEOBJECTHEADERTYPEID,SOURCEOBJECTHEADERID,SOURCEOBJECTTYPEID,
            SOURCEOBJECTID,SOURCEDOCUMENTNUMBER,SOURCEDOCUMENTDATE,SOURCEREFERENCENUMBER,SOURCEREFERENCEDATE,SOURCEITEMID,SOURCESKUID) 
            values (:ouid,:generateditemid,:generatedskuid,:generatedobjectheadertypeid,:generatedobjectheaderid,:generatedobjecttypeid,:generatedobjectid,
            ':generateddocumentnumber',':generateddocumentdate',':generatedreferencenumber',':generatedreferencedate',:peggedquantity,:sourceobjectheadertypeid,:sourceobjectheaderid,:sourceobjecttypeid,
            :sourceobjectid,':sourcedocumentnumber',':sourcedocumentdate',':sourcereferencenumber',':sourcereferencedate',:sourceitemid,:sourceskuid)
";
        /// <summary>
        /// A row matches when all three of its source fields equal the given source values, or when
        /// all three of its generated fields equal the given generated values. One call can
        /// therefore return links from both sides.
        /// </summary>
        public const string GET_DOCUMENTPEGGING = @"select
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

        #endregion


    }
}
