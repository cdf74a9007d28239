/*
 * Adds amendment, e-invoice and picklist operations for document headers stored in TMMHEAD.
 * GetEInvoiceAndEwayCustomized can request e-invoice and/or e-way generation for one document,
 * then reads the returned identifiers back from the header as JSON. AmendmentWithoutSwappingIds
 * saves an amended copy of a header under its base number, moves follow-up records and the
 * allocation over, and marks the old header status 3. GetMMLoadPicklistInVoucher builds a header
 * picklist query, lets ApplySelectListForDocument add caller filters, and pages the result. Each
 * public method opens its own session, commits on success and rolls back before rethrowing on
 * failure; DeleteStockToAccount instead works inside a session its caller supplies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using Evrenia.AccountsBLL;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AdminBLL;
using Evrenia.FrameworkBLL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using TalraVia.Query.MM;

using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;




namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Type selects the work: 0 generates the e-invoice, 1 the e-way bill, -1 both, 2 neither;
        /// all four then read the header back, and any other value is rejected. For example, Type 2
        /// with an existing DocumentId only returns the stored IRN, QR code, acknowledgement and
        /// e-way number.
        /// </summary>
        public string GetEInvoiceAndEwayCustomized(int Type, int DocumentId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Generic = null;
            string Response = "";
            IList<EInvoiceAndEwayReturnDTO> returnets = null;
            try
            {
                // Generation runs through the EInvoiceDAL before this method's own session is
                // opened.
                if (Type == 0 || Type == -1)
                {
                    AdminDAL.CustomeCode.EInvoice.EInvoiceDAL EInvoiceDAL = new AdminDAL.CustomeCode.EInvoice.EInvoiceDAL();
                    // The criteria holds a single condition, DocumentId equal to the given id,
                    // wrapped in one section.
                    CriteriaDTO CriteriaDTO = new CriteriaDTO();
                    SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                    List<SectionCriteriaDTO> SectionCriteriaListDTO = new List<SectionCriteriaDTO>();
                    List<AttributesCriteriaDTO> AttributesCriteriaListDTO = new List<AttributesCriteriaDTO>();
                    AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();

                    AttributesCriteriaDTO.FieldName = "DocumentId";
                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTO.FieldValue = DocumentId;
                    AttributesCriteriaListDTO.Add(AttributesCriteriaDTO);

                    SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteriaListDTO;

                    SectionCriteriaListDTO.Add(SectionCriteriaDTO);
                    CriteriaDTO.SectionCriteriaList = SectionCriteriaListDTO;
                    EInvoiceDAL.GenerateEInvoice(1, CriteriaDTO, LoginDTO);
                }
                // Not an else-if, so with Type -1 the e-way step runs after the e-invoice step.
                if (Type == 1 || Type == -1)
                {
                    // Builds a fresh criteria for the e-way DAL, with the same DocumentId
                    // condition as the e-invoice branch.
                    AdminDAL.CustomeCode.EWay.EWayDAL EWayDAL = new AdminDAL.CustomeCode.EWay.EWayDAL();
                    CriteriaDTO CriteriaDTO = new CriteriaDTO();
                    SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                    List<SectionCriteriaDTO> SectionCriteriaListDTO = new List<SectionCriteriaDTO>();
                    List<AttributesCriteriaDTO> AttributesCriteriaListDTO = new List<AttributesCriteriaDTO>();

                    AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();
                    AttributesCriteriaDTO.FieldName = "DocumentId";
                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                    AttributesCriteriaDTO.FieldValue = DocumentId;
                    AttributesCriteriaListDTO.Add(AttributesCriteriaDTO);

                    SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteriaListDTO;

                    SectionCriteriaListDTO.Add(SectionCriteriaDTO);
                    CriteriaDTO.SectionCriteriaList = SectionCriteriaListDTO;
                    EWayDAL.EwayBillOffline(1, CriteriaDTO, LoginDTO);
                }
                // This block runs after any generation, so the values it reads include whatever
                // generation has written to the header.
                if (Type == 0 || Type == 1 || Type == 2 || Type == -1)
                {
                    Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    // SQL Server style 106 formats the acknowledgement date as "dd mon yyyy", and
                    // the Replace turns the spaces into hyphens, giving the form dd-mon-yyyy;
                    // DocumentId is an int, so the concatenated text is always a number.
                    string query = @"select IRN as IRN,SIGNEDQRCODE as SignedQRCode ,ACKNOWLEDGEMENTNUMBER as AcknowledgementNumber,Replace(convert(varchar(20),ACKNOWLEDGEMENTDATE,106),' ','-') as AcknowledgementDate,EBNUMBER as EWayNumber from TMMHEAD where DOCUMENTID=" + DocumentId.ToString();
                    returnets = Generic.ExceuteSelectQuery<EInvoiceAndEwayReturnDTO>(query, LoginDTO, -1, -1, null);
                    if (returnets.Count > 0)
                    {
                        // Only the first row is serialized, as a single JSON object rather than an
                        // array.
                        Response = CommonFunction.SerializeJosn(returnets[0]);
                    }
                    else
                    {
                        // An unknown DocumentId ends here; the catch block then rolls back the
                        // session opened above.
                        throw new MethodNotAllowedException("There is no such document found..");
                    }
                }
                else
                {
                    throw new MethodNotAllowedException("Given Type is not supported..");
                }
                // Generic is set on every path that reaches this line, because the other path
                // through the branch above throws.
                Generic.Commit();
                return Response;
            }
            catch (Exception Ex)
            {
                // Generic is still null when generation fails or Type is rejected, so in those
                // cases there is no session to roll back.
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw Ex;
            }
        }
        /// <summary>
        /// Removes every voucher posted from type 3 for DocumentId in the caller's organisational
        /// unit, together with its details, cost-centre rows and dimension rows. Nothing is
        /// committed here; the caller's session owns the transaction.
        /// </summary>
        private void DeleteStockToAccount(int DocumentId, LoginDTO LoginDTO, ICommonFunctionFrameDAL Common, IGenericLazyLoadingFrameDAL Generic)
        {
            string selectQueryStr = "";
            try
            {
                // Flushes pending session changes first, so the raw SQL below sees rows written
                // earlier in the same session.
                Generic.SessionFlush();
                selectQueryStr = "select  VoucherId as VoucherId from TVOUCHER where postedfromtype=3 and ouid=:ouid AND POSTEDFROMID=:postedfromid";
                string[] array = { "ouid", "postedfromid" };
                object[] array2 = { LoginDTO.WorkOUId, DocumentId };
                // Binds the unit id and document id by name; the queries below substitute numeric
                // ids with plain text replacement.
                selectQueryStr = Common.ChangedByNamedParam(selectQueryStr, array, array2);
                IList<VoucherDTO> VoucherDTOList = Generic.ExceuteSelectQuery<VoucherDTO>(selectQueryStr, LoginDTO, -1, -1, null);
                for (int i = 0; i < VoucherDTOList.Count; i++)
                {
                    selectQueryStr = "select  VOUCHERDETAILID as VoucherDetailId   from TVOUCHERDETAIL where  voucherid=:voucherid";
                    selectQueryStr = selectQueryStr.Replace(":voucherid", VoucherDTOList[i].VoucherId.ToString());
                    IList<VoucherDetailDTO> VoucherDetailDTOList = Generic.ExceuteSelectQuery<VoucherDetailDTO>(selectQueryStr, LoginDTO, -1, -1, null);
                    // Child rows are removed before their parents: cost-centre rows for a detail,
                    // then the detail itself, and the voucher header only after all of its
                    // details.
                    for (int m = 0; m < VoucherDetailDTOList.Count; m++)
                    {
                        selectQueryStr = "delete from TVOUCHERCOSTCENTER where VOUCHERDETAILID=:voucherdetailid";
                        selectQueryStr = selectQueryStr.Replace(":voucherdetailid", VoucherDetailDTOList[m].VoucherDetailId.ToString());
                        Generic.ExceuteQuery(selectQueryStr, LoginDTO);
                        selectQueryStr = "Delete from TVOUCHERDETAIL where voucherid= :voucherid and VoucherDetailId=:voucherdetailid";
                        selectQueryStr = selectQueryStr.Replace(":voucherid", VoucherDTOList[i].VoucherId.ToString());
                        selectQueryStr = selectQueryStr.Replace(":voucherdetailid", VoucherDetailDTOList[m].VoucherDetailId.ToString());
                        Generic.ExceuteQuery(selectQueryStr, LoginDTO);
                    }
                    selectQueryStr = "Delete from TVOUCHER where voucherid= :voucherid";
                    selectQueryStr = selectQueryStr.Replace(":voucherid", VoucherDTOList[i].VoucherId.ToString());
                    Generic.ExceuteQuery(selectQueryStr, LoginDTO);
                    // Dimension rows are matched on the voucher id through OBJECTHEADERID, so they
                    // are deleted per voucher after the header.
                    selectQueryStr = "DELETE FROM TBIZDIMENSION WHERE OBJECTHEADERTYPEID =-1899999161 and OBJECTTYPEID =-1899999138  and  OBJECTHEADERID= " + VoucherDTOList[i].VoucherId.ToString();
                    Generic.ExceuteQuery(selectQueryStr, LoginDTO);
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Creates the amended document from the edited DTO inside one transaction, then updates
        /// the records tied to the old document and finally marks the old header status 3. Returns
        /// a message holding the base document number.
        /// </summary>
        public string AmendmentWithoutSwappingIds(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            try
            {
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                int olddocid = MMHeadDTO.MMHeadId;
                string docnumber = MMHeadDTO.MMHeadNumber;


                // Only the text before the first underscore is kept as the base number. For
                // example, "INV/45_2" becomes "INV/45", and a number with no underscore is kept
                // whole.
                string[] docnumberarry = docnumber.Split('_');
                if (docnumberarry.Length <= 0)
                {
                    throw new MethodNotAllowedException("Pl check documentnumber..");
                }
                string docnumber1 = docnumberarry[0].ToString();
                int Count = Generic.TotalCountSqlNew("SELECT COUNT(*) FROM TMMHEAD WHERE BIZTRANSACTIONTYPEID=" + MMHeadDTO.BizTransactionTypeId.ToString() + "  AND DOCUMENTNUMBER LIKE '%" + docnumber1.Replace("'", "''") + "%'", LoginDTO, true);
                // The old id is kept in olddocid and PrimaryDocumentId, and the id is cleared so
                // the DTO no longer refers to the old header.
                MMHeadDTO.MMHeadId = 0;
                MMHeadDTO.MMHeadNumber = docnumber1;
                // The amendment serial goes up by one, for example from 2 to 3. Convert.ToInt16
                // throws OverflowException if the result passes 32767.
                MMHeadDTO.MMHeadAmendmentSlNo = Convert.ToInt16(MMHeadDTO.MMHeadAmendmentSlNo + 1);
                MMHeadDTO.IsAmendmentRequired = 0;
                MMHeadDTO.PrimaryDocumentId = olddocid;

                MMHeadDTO.IsAllocationRequiredDuringAmendment = 1;
                // Passing Generic makes the save part of this transaction, so the rollback below
                // also undoes the new header.
                Save(MMHeadDTO, LoginDTO, Generic, false, -1, 0);

                string editQuery = MMHeadQueryBuilder.CHECK_DOC_ENQUIRY_TYPE_COMING_FROM_COSTING_1;
                // The first builder query is run for the old document before the second one is
                // read, so the read sees its effects in the same session.
                editQuery = editQuery.Replace(":documentid", olddocid.ToString());
                Generic.ExceuteQuery(editQuery, LoginDTO);
                editQuery = MMHeadQueryBuilder.CHECK_DOC_ENQUIRY_TYPE_COMING_FROM_COSTING_2;
                // Each returned row is used as a document id, and each one gets both status
                // updates below.
                IList ResultDTOList = Generic.ExceuteSelectQuery(editQuery, LoginDTO, -1, -1);
                if (ResultDTOList.Count > 0)
                {
                    for (int i = 0; i < ResultDTOList.Count; i++)
                    {
                        editQuery = "";
                        editQuery = MMHeadQueryBuilder.UPDATE_DOCUMENT_INACTIVE_IN_CASE_OF_COSTING_QUOTATION;
                        editQuery = editQuery.Replace(":documentid", Convert.ToString(ResultDTOList[i]));
                        Generic.ExceuteQuery(editQuery, LoginDTO);
                        editQuery = MMHeadQueryBuilder.UPDATE_NEXT_DOCUMENT_INACTIVE_IF_QUOTATION_IS_AMENDED;
                        editQuery = editQuery.Replace(":documentid", Convert.ToString(ResultDTOList[i]));
                        Generic.ExceuteQuery(editQuery, LoginDTO);
                    }
                }
                // Copies the old header's allocation onto the header with the same transaction
                // type and exactly the base number, meaning the one just saved. The placeholder
                // sits inside quotes, so the number is substituted with its apostrophes doubled.
                editQuery = @"update A set A.ALLOCATIONID = old.ALLOCATIONID
                                FROM
                                TMMHEAD A,TMMHEAD old
                                where 1 = 1
                                and old.DOCUMENTID = :olddocumentid
                                and A.BIZTRANSACTIONTYPEID = :biztransactiontypeid
                                and A.DOCUMENTNUMBER = ':documentnumber'";
                editQuery = editQuery.Replace(":olddocumentid", olddocid.ToString());
                editQuery = editQuery.Replace(":biztransactiontypeid", MMHeadDTO.BizTransactionTypeId.ToString());
                editQuery = editQuery.Replace(":documentnumber", MMHeadDTO.MMHeadNumber.ToString().Replace("'", "''"));
                Generic.ExceuteQuery(editQuery, LoginDTO);
                // Status 3 is the value the picklist query shows as 'Amended'.
                Generic.ExceuteQuery("Update TMMHEAD SET STATUS=3 WHERE DOCUMENTID=" + olddocid.ToString(), LoginDTO);
                

                // The new header, the follow-up updates and the status change are committed
                // together.
                Generic.Commit();
                return "Record saved with :" + MMHeadDTO.MMHeadNumber;
            }
            catch (Exception Ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw Ex;
            }
            finally
            {
                Generic = null;
            }
        }
        /// <summary>
        /// Returns a JSON array of header picklist rows, paged by FirstNumber and MaxResult. It
        /// lists only headers that have no voucher posted from type 1 under the same transaction
        /// type.
        /// </summary>
        public string GetMMLoadPicklistInVoucher(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            string Response = "";
            string query = "";
            IList<MMHeadPicklistDTO> MMHeadPicklistResponseList = null;
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            try
            {
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // The comma-joined tables act as inner joins, so a header is left out if its
                // party, transporter, driver, creator or allocation has no matching row. The left
                // join together with "vc.VOUCHERID is null" keeps only headers that have no
                // matching voucher. Status values outside 0 to 5 come back as null.
                query = @"SELECT   
                
               mmhead0_.DOCUMENTID AS MMHeadPicklistId,
               mmhead0_.DOCUMENTID AS Id,
               mmhead0_.DOCUMENTNUMBER AS MMHeadPicklistNumber,
               mmhead0_.DOCUMENTNUMBER AS Name,
               mmhead0_.DOCUMENTDATE AS MMHeadPicklistDate,
               mmhead0_.REFERENCENUMBER AS MMHeadPicklistReferenceNumber,
               mmhead0_.REFERENCEDATE AS MMHeadPicklistReferenceDate,
               mmhead0_.TOTALNETVALUE AS TotalNetValue,
               mmhead0_.BILLVALUE AS TotalBillValue,
               mmhead0_.PARTYID AS MMHeadPartyId,
               party1_.PARTYCODE AS MMHeadPartyCode,
               party1_.PARTYNAME AS MMHeadPartyName,
               mmhead0_.TOTALQUANTITY AS MMHeadTotalQuantity1,
               mmhead0_.AMENDMENTSLNO AS MMHeadAmendmentSlNo1,
               CASE mmhead0_.STATUS
                 WHEN 0 THEN 'Pending'
                 WHEN 1 THEN 'Active'
                 WHEN 2 THEN 'Deleted'
                 WHEN 3 THEN 'Amended'
                 WHEN 4 THEN 'InActive'
                 WHEN 5 THEN 'Archived'
               END AS Status,
               mmhead0_.TRANSPORTERID AS TransporterId,
               party3_.PARTYNAME AS TransporterName,
               mmhead0_.DRIVERID AS DriverId,
               driver4_.DRIVERNAME AS DriverName,
               mod.USERNAME AS ModifiedBy,
               mmhead0_.PARTYREFERENCENUMBER AS PartyReferenceNumber,
               mmhead0_.PARTYREFERENCEDATE AS PartyReferenceDate,
               mmhead0_.BIZTRANSACTIONTYPEID AS BizTypeId,
               mmhead0_.AllocationId AS AllocationId,
               alloc.AllocationName AS AllocationName
               FROM   TMMHEAD mmhead0_
               left outer join TVOUCHER vc on (mmhead0_.BIZTRANSACTIONTYPEID= vc.BIZTRANSACTIONTYPEID  and vc.POSTEDFROMTYPE= 1 and mmhead0_.DOCUMENTID= vc.POSTEDFROMID)
               OUTER APPLY(Select top (1) lead.REFERENCENUMBER from TMMDETAIL mmdtl, TLEad lead where mmdtl.LEADID=lead.LEADID AND mmdtl.DOCUMENTID=mmhead0_.DOCUMENTID )leadno,
               MBIZTRANSACTIONTYPE biztype,

               MPARTY party1_,
               MPARTY party3_,
               MDRIVER driver4_,MUSER mod, Mallocation alloc
               WHERE  mmhead0_.PARTYID = party1_.PARTYID
               AND mmhead0_.TRANSPORTERID = party3_.PARTYID
               AND mmhead0_.CREATEDBYID = mod.USERID
               and biztype.BIZTRANSACTIONTYPEID=mmhead0_.BIZTRANSACTIONTYPEID
               AND mmhead0_.DRIVERID = driver4_.DRIVERID
               AND mmhead0_.AllocatioNid = alloc.AllocatioNid
               and vc.VOUCHERID is null
               AND 1 = 1 
";
                // Caller filters are added before ORDER BY, which must stay the last clause in the
                // query.
                query = ApplySelectListForDocument(query, CriteriaDTO, LoginDTO);

                // Sorted newest first; headers with the same date are ordered by descending
                // number.
                query += "\r\nORDER BY mmhead0_.DOCUMENTDATE DESC, mmhead0_.DOCUMENTNUMBER DESC";
                MMHeadPicklistResponseList = Generic.ExceuteSelectQuery<MMHeadPicklistDTO>(query, LoginDTO, FirstNumber, MaxResult);
                Response = Common.SerializeJosn(MMHeadPicklistResponseList);
                Generic.Commit();
                return Response;
            }
            catch (Exception Ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw Ex;
            }
            finally
            {
                Generic = null;
                query = "";
                Response = "";
                MMHeadPicklistResponseList = null;
                Common = new CommonFunctionFrameDAL();
            }
        }
        /// <summary>
        /// Maps criteria field names to header column expressions and lets ApplyCriteria add the
        /// matching conditions to the query text. A null criteria returns the query unchanged.
        /// </summary>
        public string ApplySelectListForDocument(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs the name a caller filters on with the column it means.
                    // "BizTransactionTypeId" and "BizTransactionType.Id" both map to the same
                    // column.
                    string[,] criteria = new string[,]{
                                               { "Number", "mmhead0_.DocumentNumber" },
                                               { "Id", "mmhead0_.Id" },
                                           { "BizTransactionTypeId", "mmhead0_.BizTransactionTypeId" },
                                           { "BizTransactionType.Id", "mmhead0_.BizTransactionTypeId" }};
                    Hql = Common.ApplyCriteria(Hql, criteria, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                Common = null;
            }
        }
    }
}
