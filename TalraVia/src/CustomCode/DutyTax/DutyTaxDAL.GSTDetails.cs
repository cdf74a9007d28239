/*
 * Builds and runs the GST details report for a period. Request criteria are read into local filter
 * values, and raw SQL statements are assembled as strings. The main statement and a totals
 * statement then get largely the same chain of appended filters before their named placeholders
 * are filled in. The detail statement returns one grouped row per document with GST rates and
 * summed amounts, and the single row of grand totals is copied onto each detail row. In count mode
 * a distinct-document count replaces the detail statement, and only the number of records is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;


using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        #region GST Details
        /// <summary>
        /// Type chooses the transaction type shown in the detail columns: 0 takes the duty type and
        /// 1 takes the tax type, through the :type CASE expressions, and any other value leaves
        /// those columns null. Count switches to count mode, where the result is a one-element list
        /// whose NumberOfRecords holds the count. Throws NotFoundException when either period date
        /// is missing. It also throws when mbiztransactionclassid is 1 (its default) and no
        /// biztransactionclassid was given.
        /// </summary>
        public List<GSTDetailsReportDTO> GetGSTDetailsNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Stays null until the criteria have been validated, so the catch block rolls back
            // only a session that was actually opened.
            IGenericLazyLoadingFrameDAL ObjSession = null;
            ICommonFunctionFrameDAL objcommon = new CommonFunctionFrameDAL();

            ApplicationConnection db = new ApplicationConnection();
            try
            {
                string query = "";
                string countquery = "";
                string fromdate = "";
                string todate = "";
                string ouid = "";
                string bizclassid = "";
                // Defaults apply when the criterion is absent: ineligible "1" skips the
                // ineligible-only filter, and status "1" adds the status in (0,1) filter.
                string ineligible = "1";
                string status = "1";
                string ougroupid = "";

                // Defaults to 1, which makes biztransactionclassid required; a criterion with any
                // other value lifts that check.
                int mbizclassid = 1;

                // With a null CriteriaDTO the loops are skipped, both dates stay empty and the
                // date check below throws.
                if (CriteriaDTO != null)
                {
                    // Every attribute of every section is scanned, and names are compared
                    // lower-cased, so a field that appears more than once keeps the value of its
                    // last occurrence.
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList.Count; j++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList.Count; i++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                            {
                                // FieldValue is read as an epoch number, converted by FromEpoch
                                // and formatted as dd-MMM-yyyy with the invariant culture, so
                                // month names do not depend on the server culture.
                                fromdate = (objcommon.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue))).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                            {
                                todate = (objcommon.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue))).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                            {
                                ouid = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionclassid")
                            {
                                bizclassid = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "ineligibleonly")
                            {
                                ineligible = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "ougroupid")
                            {
                                ougroupid = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }

                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "mbiztransactionclassid")
                            {
                                // Convert.ToInt32 throws on a non-numeric value; that exception
                                // passes through the catch block before any session exists.
                                mbizclassid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "status")
                            {
                                status = Convert.ToString(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }

                        }
                    }
                }
                // Dates are required in both modes, and this check runs before a session is
                // opened.
                if (fromdate == "" || todate == "")
                {
                    throw new NotFoundException("Please Select Date For Viewing Report");
                }
                // Only the default class mode demands a biztransactionclassid; the value itself is
                // not used in this method and is left to the criteria filters.
                if(mbizclassid == 1)
                {
                    if (bizclassid == "" )
                    {
                        throw new NotFoundException("Please Select BIZTransactionClass For Viewing Report");
                    }
                }
                


                ObjSession = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // Only detail mode builds the grouped select. The else branch builds a count
                // statement that joins fewer tables: it has no contact table and only one
                // transaction-type alias.
                if (Count == false)
                {

                    // Rate columns take max per document, and amount columns sum the pivot rows
                    // joined on DOCUMENTID. SaleTaxPercent adds the output and ITC rates;
                    // PurchaseTaxPercent adds the input and TCS rates. MTRANSACTIONTYPE is joined
                    // twice, as ttype on TAXTRANSACTIONTYPEID and as tdtype on
                    // DUTYTRANSACTIONTYPEID. PartyCode and PartyName come from the contact when
                    // CONTACTID is not -1, and otherwise from OPENNAME or the party. The statement
                    // ends inside its WHERE clause so that later conditions can be appended with
                    // 'and'.
                    query = @"select 
                 mmhead.DOCUMENTDATE as DocumentDate, 
                 mmhead.DOCUMENTID as DocumentId, 
                 mmhead.REFERENCEDATE as ReferenceDate, 
                 case :type when 0 then mmhead.DUTYTRANSACTIONTYPEID when 1 then mmhead.TAXTRANSACTIONTYPEID end as TransactionTypeId, 
                 case :type when 0 then tdtype.TRANSACTIONTYPECODE  when 1 then ttype.TRANSACTIONTYPECODE end as TransactionTypeCode, 
                  case :type when 0 then tdtype.TRANSACTIONTYPEname  when 1 then ttype.TRANSACTIONTYPEname end as TransactionTypeName, 
                 biztype.BIZTRANSACTIONCLASSID as BIZTransactionClassId, 
                 bizclass.BIZTRANSACTIONCLASSname as BIZTransactionClassName, 
            bizclass.moduleid as ModuleId, 
            ':periodfromdate' as PeriodFromDate, 
            ':periodtodate' as PeriodToDate, 
                 mmhead.DOCUMENTNUMBER as DocumentNumber, 
                 mmhead.REFERENCENUMBER as ReferenceNumber, 
                 mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber, 
                 mmhead.PARTYREFERENCEDATE as PartyReferenceDate, 
                 mmhead.LRNUMBER as LRNumber, 
                 mmhead.LRDATE as LRDate, 
                 mmhead.PARTYID as PartyId,
                 mmhead.REMARKS as Remarks,
                 state.GSTSTATECODE as POS, 
                 state.STATECODE as StateCode, 
           
                 case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then party.partycode else '' end else contact.name end   PartyCode, 
                 case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then party.partyname else mmhead.OPENNAME end else  
                 contact.salutation +' ' + contact.firstname end   PartyName, 
                 party.PARTYNAME as HeadPartyName, 
                 transporter.partycode as TransporterName, 
                 address.ADDRESSLINE1+' '+address.ADDRESSLINE2+' '+address.ADDRESSLINE3+' '+address.ADDRESSLINE4+' '+address.ADDRESSLINE5 as Address, 
                 address.VATCSTNUMBER as VATCSTNumber, 
                 address.VATTINNUMBER as VATTINNumber, 
                 address.GSTIN as GSTINNumber, 
                 max(dutytax.CGSTINPUT+dutytax.SGSTINPUT+dutytax.IGSTINPUT+dutytax.CGSTITCINPUT+dutytax.SGSTITCINPUT+dutytax.IGSTITCINPUT) as SaleTaxPercent, 
                 max(dutytax.CGSTININPUT+dutytax.SGSTININPUT+dutytax.IGSTININPUT+dutytax.SGSTTCSINPUT+dutytax.CGSTTCSINPUT+dutytax.IGSTTCSINPUT) as PurchaseTaxPercent,
                 max(dutytax.CGSTINPUT)	as CGSTInput,
                 max(dutytax.SGSTINPUT)	as SGSTInput,
                 max(dutytax.IGSTINPUT)	as IGSTInput,
                 max(dutytax.CESSGSTINPUT)	as CESSGSTInput,
                 max(dutytax.CGSTININPUT)	 as CGSTINInput,
                 max(dutytax.SGSTININPUT)	 as SGSTINInput,
                 max(dutytax.IGSTININPUT)	 as IGSTINInput,
                 max(dutytax.CESSGSTININPUT)	as CESSGSTINInput,
                 max(dutytax.SGSTTCSINPUT)	as SGSTTCSINPUT,
                 max(dutytax.CGSTTCSINPUT)	as CGSTTCSINPUT,
                 max(dutytax.IGSTTCSINPUT)	as IGSTTCSININPUT,
                 sum(dutytax.CGSTvalue)	as CGSTAmount,
                 sum(dutytax.SGSTvalue)	as SGSTAmount,
                 sum(dutytax.IGSTvalue)	as IGSTAmount,
                 sum(dutytax.CESSGSTvalue)	as CESSGSTAmount,
                 sum(dutytax.CGSTINvalue)	as CGSTINAmount,
                 sum(dutytax.SGSTINvalue)	as SGSTINAmount,
                 sum(dutytax.IGSTINvalue)	as IGSTINAmount,
                 sum(dutytax.CESSGSTINvalue)	as CESSGSTINAmount,
                 sum(dutytax.CGSTITCvalue)	as CGSTITCAMOUNT,
                 sum(dutytax.SGSTITCvalue)	as SGSTITCAMOUNT,
                 sum(dutytax.IGSTITCvalue)	as IGSTITCAMOUNT,
                 sum(dutytax.CESSGSTITCvalue)	as CESSGSTITCAMOUNT,
                 sum(dutytax.CGSTTCSvalue)	as CGSTTCSAMOUNT,
                 sum(dutytax.SGSTTCSvalue)	as SGSTTCSAMOUNT,
                 sum(dutytax.IGSTTCSvalue)	as IGSTTCSAMOUNT,
                 sum(dutytax.CESSGSTTCSvalue)	as CESSGSTTCSAMOUNT,
                 sum(dutytax.GSTTAXVALvalue)	as GSTTAXVALAMOUNT,
                 sum(dutytax.DISCAMTvalue)	as DISCAMTAMOUNT,
                 sum(dutytax.DISCPERvalue)	as DISCPERAMOUNT,
                 sum(cast(dutytax.aval as numeric(18,2))) as TaxableValue,
         max(cast(mmhead.BILLVALUE as numeric(18,2))) as DocumentValue, 
max(cast(mmhead.DOCUMENTREALISATIONVALUE as numeric(18,2))) as RealisationValue,
max(cast(mmhead.TOTALITEMBASICVALUE as numeric(18,2)) ) as BasicValue
          
           from 
                  TMMHEAD mmhead, 
                  MPARTY transporter, 
                  tmmchargespivot dutytax, 
                  MPARTY party, 
                  MPARTYbranch pb, 
           mcontact contact, 
                 MTRANSACTIONTYPE ttype, 
                   MTRANSACTIONTYPE tdtype, 
                 MBIZTRANSACTIONTYPE biztype, 
                  MBIZTRANSACTIONCLASS bizclass, 
                 MADDRESS address, 
           
                 MSTATE state
          where mmhead.TRANSPORTERID=transporter.PARTYID 
                 and  address.STATEID=state.STATEID 
                 and 1=1 
                 and mmhead.DOCUMENTID=dutytax.DOCUMENTID 
                 and mmhead.PARTYID=party.PARTYID 
                     and mmhead.partybranchid=pb.partybranchid 
                 and mmhead.contactid=contact.contactid 
                 and mmhead.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
                  and bizclass.BIZTRANSACTIONCLASSID=biztype.BIZTRANSACTIONCLASSID 
                 and pb.DEFAULTADDRESSID=address.ADDRESSID 
           
                 and mmhead.TAXTRANSACTIONTYPEID=ttype.TRANSACTIONTYPEID 
                 and mmhead.DUTYTRANSACTIONTYPEID=tdtype.TRANSACTIONTYPEID 
";
                }

                else
                {
                    // In count mode there is no GROUP BY, so distinct documents are counted
                    // to match the grouped detail rows.
                    query = @"select 
count(distinct mmhead.documentid) as DocumentId
           from 
                  TMMHEAD mmhead, 
                  MPARTY transporter, 
                  tmmchargespivot dutytax, 
                  MPARTY party, 
           mpartybranch pb, 
                 MTRANSACTIONTYPE ttype, 
                 MBIZTRANSACTIONTYPE biztype, 
                  MBIZTRANSACTIONCLASS bizclass, 
                 MADDRESS address, 
            
                 MSTATE state
          where mmhead.TRANSPORTERID=transporter.PARTYID 
                 and  address.STATEID=state.STATEID 
                 and 1=1 
                 and mmhead.DOCUMENTID=dutytax.DOCUMENTID 
                 and mmhead.PARTYID=party.PARTYID 
                 and mmhead.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
                  and bizclass.BIZTRANSACTIONCLASSID=biztype.BIZTRANSACTIONCLASSID 
                 and mmhead.partybranchid=pb.partybranchid 
                     and pb.DEFAULTADDRESSID=address.ADDRESSID 
            
                 and mmhead.DUTYTRANSACTIONTYPEID=ttype.TRANSACTIONTYPEID
";

                }
                // Each filter is appended as an 'and' condition. Status "1" keeps documents with
                // status 0 or 1, and any other value adds no status filter.
                if (status == "1")
                {
                    query = query + "and mmhead.status in (0,1)\r\n";
                    countquery = countquery + "and mmhead.status in (0,1)\r\n";

                }

                // When ineligibleonly is "0", only rows where a CGST, SGST or IGST output rate is
                // non-zero while the matching input rate is zero are kept. This condition goes
                // into the detail or count statement but not into the totals statement built
                // below.
                if (ineligible == "0")
                {
                    query = query + "and ((CGSTInput <> 0 and cgstininput =0)   or(sgstinput <> 0 and sgstininput =0)   or(igstinput <> 0 and igstininput =0)  )";
                }







                // Request criteria are applied first and the logged-in user's stored criteria
                // second, both through ApplyGSTDetailsNew on the same string.
                query = this.ApplyGSTDetailsNew(query, CriteriaDTO, LoginDTO);

                query = this.ApplyGSTDetailsNew(query, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The totals statement is built fresh here, replacing what countquery held. It has
                // no GROUP BY, so it yields one row. Header values from TMMHEAD are summed only on
                // pivot rows whose documentdetailid is -1. For example, a document with BILLVALUE
                // 1000 joined to one -1 row and two item rows adds 1000 to TotalDocumentValue, not
                // 3000.
                countquery = @"select 
                 sum(  dutytax.CGSTvalue)	as TotalCGSTAmount,
                  sum( dutytax.SGSTvalue)	as TotalSGSTAmount,
                  sum( dutytax.IGSTvalue)	as TotalIGSTAmount,
                  sum( dutytax.CESSGSTvalue)	as TotalCESSGSTAmount,
                  sum( dutytax.CGSTINvalue)	as TotalCGSTINAmount,
                  sum( dutytax.SGSTINvalue)	as TotalSGSTINAmount,
                  sum( dutytax.IGSTINvalue)	as TotalIGSTINAmount,
                  sum( dutytax.CESSGSTINvalue)	as TotalCESSGSTINAmount,
                  sum( dutytax.CGSTITCvalue)	as TotalCGSTITCAMOUNT,
                  sum( dutytax.SGSTITCvalue)	as TotalSGSTITCAMOUNT,
                  sum( dutytax.IGSTITCvalue)	as TotalIGSTITCAMOUNT,
                 sum(  dutytax.CESSGSTITCvalue)	as TotalCESSGSTITCAMOUNT,
                  sum( dutytax.CGSTTCSvalue)	as TotalCGSTTCSAMOUNT,
                  sum( dutytax.SGSTTCSvalue)	as TotalSGSTTCSAMOUNT,
                  sum( dutytax.IGSTTCSvalue)	as TotalIGSTTCSAMOUNT,
                  sum( dutytax.CESSGSTTCSvalue)	as TotalCESSGSTTCSAMOUNT,
                  sum( dutytax.GSTTAXVALvalue)	as TotalGSTTAXVALAMOUNT,
                  sum( dutytax.DISCAMTvalue)	as TotalDISCAMTAMOUNT,
                  sum( dutytax.DISCPERvalue)	as TotalDISCPERAMOUNT,
                  sum( dutytax.aval) as TotalTaxableValue,
    sum(cast(case when dutytax.documentdetailid=-1 then mmhead.BILLVALUE else 0 end as numeric(18,2))) as TotalDocumentValue, 
sum(cast(case when dutytax.documentdetailid=-1 then mmhead.DOCUMENTREALISATIONVALUE else 0 end as numeric(18,2))) as TotalItemRealisationValue,
sum(cast(case when dutytax.documentdetailid=-1 then mmhead.TOTALITEMBASICVALUE else 0 end as numeric(18,2)) ) as TotalBasicValue
 from 
                  TMMHEAD mmhead, 
                  MPARTY transporter, 
                  tmmchargespivot dutytax, 
                  MPARTY party, 
           mpartybranch pb, 
                 MTRANSACTIONTYPE ttype, 
                 MBIZTRANSACTIONTYPE biztype, 
                  MBIZTRANSACTIONCLASS bizclass, 
                 MADDRESS address, 
            
                 MSTATE state
          where mmhead.TRANSPORTERID=transporter.PARTYID 
                 and  address.STATEID=state.STATEID 
                 and 1=1 
                 and mmhead.DOCUMENTID=dutytax.DOCUMENTID 
                 and mmhead.PARTYID=party.PARTYID 
                 and mmhead.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
                  and bizclass.BIZTRANSACTIONCLASSID=biztype.BIZTRANSACTIONCLASSID 
                 and mmhead.partybranchid=pb.partybranchid 
                     and pb.DEFAULTADDRESSID=address.ADDRESSID 
            
                 and mmhead.DUTYTRANSACTIONTYPEID=ttype.TRANSACTIONTYPEID
";
                // Receives the status filter and both ApplyGSTDetailsNew passes in the same order
                // as the main statement, so the totals are filtered like the detail rows apart
                // from the ineligible-only condition.
                if (status == "1")
                {
                    countquery = countquery + "and mmhead.status in (0,1)\r\n";
                }
                countquery = this.ApplyGSTDetailsNew(countquery, CriteriaDTO, LoginDTO);

                countquery = this.ApplyGSTDetailsNew(countquery, LoginDTO.UserCriteriaDTO, LoginDTO);


                //Apply Organization Security
                if (ougroupid != "")
                {
                    // Group ids are trimmed, and any entry that does not parse as a long is
                    // dropped before the list is concatenated into SQL; "12, x ,7" becomes "12,7".
                    ougroupid = string.Join(",", ougroupid.Split(',').Select(id => id.Trim()).Where(id => { long value; return long.TryParse(id, out value); }));
                    // Keeps documents whose organization unit is in the selected groups and for
                    // which the login user has an access-rights row of type 0. Each \r\n ends the
                    // SQL line comment after the user id; without it, the rest of the subquery
                    // would become part of that comment.
                    query = query + " and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + ougroupid + ")\r\n" +
                        "and a.ouid = b.ouid\r\n" +
                        "and b.userid  in (" + LoginDTO.UserId + ")    -- login userid\r\n" +
                        "and b.type=0\r\n" +
                        ")\r\n";
                    // Applies the same organization restriction to the totals statement, so the
                    // grand totals cover the same organization units as the detail rows.
                    countquery = countquery + " and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + ougroupid + ")\r\n" +
                        "and a.ouid = b.ouid\r\n" +
                        "and b.userid  in (" + LoginDTO.UserId + ")    -- login userid\r\n" +
                        "and b.type=0\r\n" +
                        ")\r\n";
                }

                if (Count == false)
                {



                    // GROUP BY is appended last, after every WHERE condition. It lists each
                    // non-aggregated column of the select, including the CONTACTID, OPENNAME and
                    // contact fields used inside the party CASE expressions.
                    query = query + @"group by mmhead.DOCUMENTDATE,mmhead.DOCUMENTID,mmhead.REFERENCEDATE,mmhead.DUTYTRANSACTIONTYPEID,mmhead.TAXTRANSACTIONTYPEID,ttype.TRANSACTIONTYPECODE,ttype.TRANSACTIONTYPEname,
tdtype.TRANSACTIONTYPECODE,tdtype.TRANSACTIONTYPEname,biztype.BIZTRANSACTIONCLASSID,bizclass.BIZTRANSACTIONCLASSname,bizclass.moduleid,mmhead.DOCUMENTNUMBER,
mmhead.REFERENCENUMBER ,mmhead.PARTYREFERENCENUMBER ,mmhead.PARTYREFERENCEDATE,mmhead.LRNUMBER,mmhead.LRDATE,mmhead.PARTYID,mmhead.REMARKS,state.GSTSTATECODE,
state.STATECODE,mmhead.CONTACTID,mmhead.OPENNAME,party.partyname,party.partycode,contact.name,contact.salutation,contact.firstname,transporter.partycode,
address.ADDRESSLINE1,address.ADDRESSLINE2,address.ADDRESSLINE3,address.ADDRESSLINE4,address.ADDRESSLINE5,address.VATCSTNUMBER,address.VATTINNUMBER,address.GSTIN
";

                }



                // These cleanups run after the status and ineligible comparisons above, so those
                // comparisons still see the raw strings. Here each value is reduced to
                // comma-separated numeric ids for use as a parameter value; "1, 2" becomes "1,2".
                ouid = ToNumericIdList(ouid);
                ineligible = ToNumericIdList(ineligible);
                status = ToNumericIdList(status);

                // The two arrays are parallel, so each name must stay at the same index as its
                // value. Type is the int method argument, and ougroupid is the cleaned group list.
                string[] paramName = { "periodfromdate", "periodtodate", "ouid", "type", "ineligibleonly","ougroupid","status" };
                object[] paramValue = { fromdate, todate,  ouid, Type,ineligible, ougroupid, status };

                // Both statements receive the same name and value pairs through
                // ChangedByNamedParam after all filters and the GROUP BY have been appended.
                query = objcommon.ChangedByNamedParam(query, paramName, paramValue);
                countquery = objcommon.ChangedByNamedParam(countquery, paramName, paramValue);
                if (Count == false)
                {
                    // FirstNumber and MaxResult are passed only to this select, so paging limits
                    // the detail rows but not the grand totals.
                    List<GSTDetailsReportDTO> loansummarydetailsreportDTOList = ObjSession.ExceuteSelectQuery<GSTDetailsReportDTO>(query, LoginDTO, FirstNumber, MaxResult);
                    // Computes combined figures per row. TotalPercent adds the purchase and sale
                    // rates, and each Total GST field adds the output amount to the input amount;
                    // CGSTAmount 90 and CGSTINAmount 10 give TotalCGST 100.
                    for (int i = 0; i < loansummarydetailsreportDTOList.Count; i++)
                    {
                        loansummarydetailsreportDTOList[i].TotalPercent = loansummarydetailsreportDTOList[i].PurchaseTaxPercent + loansummarydetailsreportDTOList[i].SaleTaxPercent;
                        loansummarydetailsreportDTOList[i].TotalCGST = loansummarydetailsreportDTOList[i].CGSTAmount + loansummarydetailsreportDTOList[i].CGSTINAmount;
                        loansummarydetailsreportDTOList[i].TotalSGST = loansummarydetailsreportDTOList[i].SGSTAmount + loansummarydetailsreportDTOList[i].SGSTINAmount;
                        loansummarydetailsreportDTOList[i].TotalIGST = loansummarydetailsreportDTOList[i].IGSTAmount + loansummarydetailsreportDTOList[i].IGSTINAmount;
                        loansummarydetailsreportDTOList[i].TotalCESS = loansummarydetailsreportDTOList[i].CESSGSTAmount + loansummarydetailsreportDTOList[i].CESSGSTINAmount;

                    }
                    // Runs in the same session with -1 for both paging arguments, so its first row
                    // holds the grand totals over all matching rows, whatever page is shown.
                    List<GSTDetailsReportDTO> tempDTOList = ObjSession.ExceuteSelectQuerySameSession<GSTDetailsReportDTO>(countquery, LoginDTO, -1, -1);
                    for (int i = 0; i < loansummarydetailsreportDTOList.Count; i++)
                    {
                        // If the totals query returns no row, the Total fields keep their DTO
                        // defaults; otherwise every detail row carries the same grand totals.
                        if ((tempDTOList.Count) > 0)
                        {
                            loansummarydetailsreportDTOList[i].TotalCGSTAmount = tempDTOList[0].TotalCGSTAmount;
                            loansummarydetailsreportDTOList[i].TotalSGSTAmount = tempDTOList[0].TotalSGSTAmount;
                            loansummarydetailsreportDTOList[i].TotalIGSTAmount = tempDTOList[0].TotalIGSTAmount;
                            loansummarydetailsreportDTOList[i].TotalCESSGSTAmount = tempDTOList[0].TotalCESSGSTAmount;
                            loansummarydetailsreportDTOList[i].TotalCGSTINAmount = tempDTOList[0].TotalCGSTINAmount;
                            loansummarydetailsreportDTOList[i].TotalSGSTINAmount = tempDTOList[0].TotalSGSTINAmount;
                            loansummarydetailsreportDTOList[i].TotalIGSTINAmount = tempDTOList[0].TotalIGSTINAmount;
                            loansummarydetailsreportDTOList[i].TotalCESSGSTINAmount = tempDTOList[0].TotalCESSGSTINAmount;
                            loansummarydetailsreportDTOList[i].TotalCGSTTCSAMOUNT = tempDTOList[0].TotalCGSTTCSAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalSGSTTCSAMOUNT = tempDTOList[0].TotalSGSTTCSAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalIGSTTCSAMOUNT = tempDTOList[0].TotalIGSTTCSAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalCGSTITCAMOUNT = tempDTOList[0].TotalCGSTITCAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalSGSTITCAMOUNT = tempDTOList[0].TotalSGSTITCAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalIGSTITCAMOUNT = tempDTOList[0].TotalIGSTITCAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalCESSGSTITCAMOUNT = tempDTOList[0].TotalCESSGSTITCAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalCESSGSTTCSAMOUNT = tempDTOList[0].TotalCESSGSTTCSAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalGSTTAXVALAMOUNT = tempDTOList[0].TotalGSTTAXVALAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalDISCAMTAMOUNT = tempDTOList[0].TotalDISCAMTAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalDISCPERAMOUNT = tempDTOList[0].TotalDISCPERAMOUNT;
                            loansummarydetailsreportDTOList[i].TotalTaxableValue = tempDTOList[0].TotalTaxableValue;
                            loansummarydetailsreportDTOList[i].TotalDocumentValue = tempDTOList[0].TotalDocumentValue;
                            loansummarydetailsreportDTOList[i].TotalItemRealisationValue = tempDTOList[0].TotalItemRealisationValue;
                            loansummarydetailsreportDTOList[i].TotalBasicValue = tempDTOList[0].TotalBasicValue;

                        }
                    }

                    // Commits after both selects have run in this session.
                    ObjSession.Commit();
                    return loansummarydetailsreportDTOList;
                }
                else
                {
                    // The count is wrapped in a one-element list so that the return type matches
                    // detail mode.
                    List<GSTDetailsReportDTO> templist = new List<GSTDetailsReportDTO>();
                    GSTDetailsReportDTO loan = new GSTDetailsReportDTO();
                    // TotalCountSqlNew gets the count statement held in query; the totals
                    // statement built above is not used in this mode.
                    int sum = ObjSession.TotalCountSqlNew(query, LoginDTO, false, false);
                    loan.NumberOfRecords = sum;
                    templist.Add(loan);
                    return templist;
                }
            }
            catch (Exception ex)
            {
                // Rolls back only when the session was opened; failures in criteria parsing or
                // validation happen before that point.
                if (ObjSession != null)
                {
                    ObjSession.Rollback();
                }
                throw ex;

            }
            finally
            {
                // Clears the local references on every exit path, including after a rethrown
                // exception.
                ObjSession = null;
                objcommon = null;
            }
        }
        #endregion

        /// <summary>
        /// Cleans a comma-separated id string by trimming each entry and keeping only entries that
        /// parse as a long. Null or empty input is returned unchanged. Input with no valid entry
        /// gives an empty string: " 3, 4a ,5" gives "3,5", and "abc" gives "".
        /// </summary>
        private static string ToNumericIdList(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Entries are joined back with plain commas and no spaces, so the result can be placed
            // directly inside an SQL in (...) list.
            return string.Join(",", value.Split(',').Select(id => id.Trim()).Where(id => { long number; return long.TryParse(id, out number); }));
        }

    }
}
