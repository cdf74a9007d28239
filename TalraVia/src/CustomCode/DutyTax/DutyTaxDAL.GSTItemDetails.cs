/*
 * Builds and runs GST item-detail report queries over document headers, their item lines and
 * per-line charge values, and supplies criteria-to-column maps for several related query shapes.
 * The main method reads report filters from the criteria sections and checks that a date range and
 * a business transaction class are present. It then builds either a paged detail query or a count
 * query, plus a matching totals query. Both queries receive the same status, criteria,
 * user-criteria and organization-group conditions, so the totals cover the whole filtered set
 * rather than one page. The four Apply methods differ only in the alias table they pass to the
 * shared criteria routine, so each fits only a query that uses those aliases.
 */
using System;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Collections.Generic;

using NHibernate;
using System.Data.OleDb;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL:IDutyTaxDAL
    {
        /// <summary>
        /// Returns one page of report rows, each carrying the grand totals of the filtered set, or,
        /// when Count is true, a one-element list whose NumberOfRecords holds the row count. Type
        /// selects duty (0) or tax (1) transaction-type columns in the detail query. FirstNumber
        /// and MaxResult bound the page and are ignored in count mode.
        /// </summary>
        public List<DTO.MMHead.GSTDetailsReportDTO> GetGSTItemDetailsNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            // Stays null until validation passes, so the catch block can tell whether there is a
            // session to roll back.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL cf = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.Connection.ApplicationConnection oConnection = new Evrenia.FrameworkDAL.Connection.ApplicationConnection();

            try
            {
                string Hql = "";
                string HqlTotal = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string OUId = "";
                string BIZTransactionClassId = "";
                string OrganizationGroupId = "";
                string Status = "";

                // A null CriteriaDTO leaves every filter empty, which then fails the date check
                // below with the same message as a missing date.
                if (CriteriaDTO != null)
                {
                    // Scans every attribute of every section; field names match
                    // case-insensitively, and if a name appears more than once, the last value
                    // read wins because each match overwrites the variable.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                // FieldValue must be a number of epoch units, or Convert.ToInt64
                                // throws before any session exists. Formatting with the invariant
                                // culture keeps month abbreviations in English, such as "Mar",
                                // whatever the thread culture is.
                                PeriodFromDate = cf.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                PeriodToDate = cf.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                            {
                                OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionclassid".ToLower())
                            {
                                BIZTransactionClassId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            // Kept as raw text because it may hold a comma-separated list of group
                            // ids; it is split and filtered further down.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ougroupid".ToLower())
                            {
                                OrganizationGroupId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "status".ToLower())
                            {
                                Status = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }


                    }
                }
                // The date range and the business transaction class are mandatory. These checks
                // run before the data access object is created, so failing them reaches the catch
                // block with nothing to roll back.
                if (PeriodFromDate == "" || PeriodToDate == "")
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Please Select Date For Viewing Report");
                }
                if (BIZTransactionClassId == "")
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Please Select BIZTransactionClassId For Viewing Report");
                }

                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The detail query and the count query share the same FROM list and join
                // conditions, so the count equals the number of rows the detail query would return
                // for the same filters.
                if (!Count)
                {
                    #region Query
                    // All joins are inner joins written in comma form, so a line is dropped
                    // whenever any joined master row is absent. With CONTACTID = -1, an empty
                    // OPENNAME takes code and name from the party master; otherwise the code is
                    // blank and OPENNAME is the name. Any other CONTACTID takes them from the
                    // contact, with salutation and first name joined by a space. The :type cases
                    // return NULL for values other than 0 or 1, since they have no else branch.
                    Hql = @"select 
                   mmhead.DOCUMENTDATE as DocumentDate, 
                   mmhead.DOCUMENTID as DocumentId, 
                   detail.DocumentDetailId as DocumentDetailId,
              detail.slno as SlNo,
                   mmhead.REFERENCEDATE as ReferenceDate, 
                   case :type when 0 then mmhead.DUTYTRANSACTIONTYPEID when 1 then mmhead.TAXTRANSACTIONTYPEID end as TransactionTypeId, 
                   case :type when 0 then tdtype.TRANSACTIONTYPECODE  when 1 then ttype.TRANSACTIONTYPECODE end as TransactionTypeCode, 
                    case :type when 0 then tdtype.TRANSACTIONTYPEname  when 1 then ttype.TRANSACTIONTYPEname end as TransactionTypeName, 
                   biztype.BIZTRANSACTIONCLASSID as BIZTransactionClassId, 
                   mmhead.DOCUMENTNUMBER as DocumentNumber, 
                   mmhead.REFERENCENUMBER as ReferenceNumber, 
                   mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber, 
                   mmhead.PARTYREFERENCEDATE as PartyReferenceDate, 
                   mmhead.LRNUMBER as LRNumber, 
                   mmhead.LRDATE as LRDate, 
                   mmhead.PARTYID as PartyId,
                   state.GSTSTATECODE as POS, 
                   state.STATECODE as StateCode, 
             
              case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then party.PARTYCODE else '' end else headcontact.name end   PartyCode,
                case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then party.PARTYNAME else mmhead.OPENNAME end else headcontact.salutation +' ' + headcontact.firstname end   PartyName,
                    detail.ITEMID AS ItemId, 
                    item.ITEMCODE AS ItemCode, 
                      item.ITEMNAME AS ItemName, 
               tf.DUTYTARIFFCODE as SOLVOFENCode, 
               tf.DUTYTARIFFname as SOLVOFENName, 
                 transporter.partycode as TransporterName, 
                   address.ADDRESSLINE1+' '+address.ADDRESSLINE2+' '+address.ADDRESSLINE3+' '+address.ADDRESSLINE4+' '+address.ADDRESSLINE5 as Address, 
                   address.VATCSTNUMBER as VATCSTNumber, 
                   address.VATTINNUMBER as VATTINNumber, 
                   address.GSTIN as GSTINNumber, 
            
                   dutytax.CGSTINPUT	as CGSTInput,
                   dutytax.SGSTINPUT	as SGSTInput,
                   dutytax.IGSTINPUT	as IGSTInput,
                   dutytax.CESSGSTINPUT	as CESSGSTInput,
                   dutytax.CGSTININPUT	 as CGSTINInput,
                   dutytax.SGSTININPUT	 as SGSTINInput,
                   dutytax.IGSTININPUT	 as IGSTINInput,
                   dutytax.CESSGSTININPUT	as CESSGSTINInput,
                   dutytax.SGSTTCSINPUT	as SGSTTCSINPUT,
                   dutytax.CGSTTCSINPUT	as CGSTTCSINPUT,
                   dutytax.IGSTTCSINPUT	as IGSTTCSININPUT,
                   dutytax.CGSTVALUE	as CGSTAmount,
                   dutytax.SGSTVALUE	as SGSTAmount,
                   dutytax.IGSTVALUE	as IGSTAmount,
                   dutytax.CESSGSTVALUE	as CESSGSTAmount,
                   dutytax.CGSTINVALUE	as CGSTINAmount,
                   dutytax.SGSTINVALUE	as SGSTINAmount,
                   dutytax.IGSTINVALUE	as IGSTINAmount,
                   dutytax.CESSGSTINVALUE	as CESSGSTINAmount,
                   dutytax.CGSTITCVALUE	as CGSTITCAMOUNT,
                   dutytax.SGSTITCVALUE	as SGSTITCAMOUNT,
                   dutytax.IGSTITCVALUE	as IGSTITCAMOUNT,
                   dutytax.CESSGSTITCVALUE	as CESSGSTITCAMOUNT,
                   dutytax.CGSTTCSVALUE	as CGSTTCSAMOUNT,
                   dutytax.SGSTTCSVALUE	as SGSTTCSAMOUNT,
                   dutytax.IGSTTCSVALUE	as IGSTTCSAMOUNT,
                   dutytax.CESSGSTTCSVALUE	as CESSGSTTCSAMOUNT,
                   dutytax.GSTTAXVALVALUE	as GSTTAXVALAMOUNT,
                   dutytax.DISCAMTVALUE	as DISCAMTAMOUNT,
                   dutytax.DISCPERVALUE	as DISCPERAMOUNT,
                   dutytax.aval as TaxableValue,
             0.0 as AvalInput,
              
                    detail.BILLVALUEDETAIL as DocumentValue, 
                   detail.ITEMREALISATIONVALUE as RealisationValue,
                    detail.ITEMBASICVALUE as BasicValue,
              detail.transactionactualquantity as Quantity,
             detail.ratefc as Rate
             from 
                    TMMHEAD mmhead, 
                TMMDETAIL detail, 
                       MITEM item,
                mdutytariff tf,
                    MPARTY transporter, 
                    tmmchargespivot dutytax, 
                    MPARTY party, 
                   MTRANSACTIONTYPE ttype, 
                     MTRANSACTIONTYPE tdtype, 
                   MBIZTRANSACTIONTYPE biztype, 
                   MADDRESS address, 
              
                   MSTATE state,mcontact headcontact,MPARTYBRANCH pb
            where mmhead.TRANSPORTERID=transporter.PARTYID 
                   and  address.STATEID=state.STATEID 
                   and 1=1 
                   and mmhead.DOCUMENTID=dutytax.DOCUMENTID 
                   and mmhead.DOCUMENTID =detail.DOCUMENTID 
                   and dutytax.DOCUMENTDETAILID=detail.DOCUMENTDETAILID 
                   and detail.ITEMID =item.ITEMID 
                   and item.GSTTARIFFID=tf.DUTYTARIFFID
                   and mmhead.PARTYID=party.PARTYID 
                   and mmhead.partybranchid=pb.partybranchid
                      and mmhead.contactid=headcontact.contactid 
                   and mmhead.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
                   and pb.DEFAULTADDRESSID=address.ADDRESSID 
              
                   and mmhead.TAXTRANSACTIONTYPEID=ttype.TRANSACTIONTYPEID 
                   and mmhead.DUTYTRANSACTIONTYPEID=tdtype.TRANSACTIONTYPEID 
";
                    #endregion
                }
                else
                {
                    #region CountQuery
                    Hql = @"select 
                   
                   count(mmhead.DOCUMENTID) as DocumentId 
 from 
                    TMMHEAD mmhead, 
                TMMDETAIL detail, 
                       MITEM item,
                mdutytariff tf,
                    MPARTY transporter, 
                    tmmchargespivot dutytax, 
                    MPARTY party, 
                   MTRANSACTIONTYPE ttype, 
                     MTRANSACTIONTYPE tdtype, 
                   MBIZTRANSACTIONTYPE biztype, 
                   MADDRESS address, 
              
                   MSTATE state,mcontact headcontact,MPARTYBRANCH pb
            where mmhead.TRANSPORTERID=transporter.PARTYID 
                   and  address.STATEID=state.STATEID 
                   and 1=1 
                   and mmhead.DOCUMENTID=dutytax.DOCUMENTID 
                   and mmhead.DOCUMENTID =detail.DOCUMENTID 
                   and dutytax.DOCUMENTDETAILID=detail.DOCUMENTDETAILID 
                   and detail.ITEMID =item.ITEMID 
                   and item.GSTTARIFFID=tf.DUTYTARIFFID
                   and mmhead.PARTYID=party.PARTYID 
                   and mmhead.partybranchid=pb.partybranchid
                      and mmhead.contactid=headcontact.contactid 
                   and mmhead.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
                   and pb.DEFAULTADDRESSID=address.ADDRESSID 
              
                   and mmhead.TAXTRANSACTIONTYPEID=ttype.TRANSACTIONTYPEID 
                   and mmhead.DUTYTRANSACTIONTYPEID=tdtype.TRANSACTIONTYPEID 
";
                    #endregion
                }


                // Only the value "1" adds a filter, keeping headers with status 0 or 1; any other
                // value, including empty, leaves status unrestricted. The text starts with "and"
                // because the base query ends inside its WHERE clause.
                if (Status == "1")
                {
                    Hql += @"and mmhead.status in (0,1)
";
                    HqlTotal += "mmhead.status in (0,1)" + "\r\n";
                }

                // Request criteria are applied first, then the logged-in user's own criteria, each
                // through the column map in ApplyGSTDetailsNew; both run on the query already
                // built for the chosen mode.
                Hql = ApplyGSTDetailsNew(Hql, CriteriaDTO, LoginDTO); // full criteria returns
                Hql = ApplyGSTDetailsNew(Hql, LoginDTO.UserCriteriaDTO, LoginDTO); // user criteria returns

                #region Query
                // The totals query repeats the detail filters and also joins MBIZTRANSACTIONCLASS,
                // so a header appears only if its type has a matching class row. Here the alias
                // ttype joins DUTYTRANSACTIONTYPEID and taxtype joins TAXTRANSACTIONTYPEID, the
                // reverse of the ttype and tdtype roles in the detail query, so take care when
                // copying conditions between them.
                HqlTotal = @"select 
                 sum(  dutytax.CGSTVALUE)	as TotalCGSTAmount,
                  sum( dutytax.SGSTVALUE)	as TotalSGSTAmount,
                  sum( dutytax.IGSTVALUE)	as TotalIGSTAmount,
                  sum( dutytax.CESSGSTVALUE)	as TotalCESSGSTAmount,
                  sum( dutytax.CGSTINVALUE)	as TotalCGSTINAmount,
                  sum( dutytax.SGSTINVALUE)	as TotalSGSTINAmount,
                  sum( dutytax.IGSTINVALUE)	as TotalIGSTINAmount,
                  sum( dutytax.CESSGSTINVALUE)	as TotalCESSGSTINAmount,
                  sum( dutytax.CGSTITCVALUE)	as TotalCGSTITCAMOUNT,
                  sum( dutytax.SGSTITCVALUE)	as TotalSGSTITCAMOUNT,
                  sum( dutytax.IGSTITCVALUE)	as TotalIGSTITCAMOUNT,
                 sum(  dutytax.CESSGSTITCVALUE)	as TotalCESSGSTITCAMOUNT,
                  sum( dutytax.CGSTTCSVALUE)	as TotalCGSTTCSAMOUNT,
                  sum( dutytax.SGSTTCSVALUE)	as TotalSGSTTCSAMOUNT,
                  sum( dutytax.IGSTTCSVALUE)	as TotalIGSTTCSAMOUNT,
                  sum( dutytax.CESSGSTTCSVALUE)	as TotalCESSGSTTCSAMOUNT,
                  sum( dutytax.GSTTAXVALVALUE)	as TotalGSTTAXVALAMOUNT,
                  sum( dutytax.DISCAMTVALUE)	as TotalDISCAMTAMOUNT,
                  sum( dutytax.DISCPERVALUE)	as TotalDISCPERAMOUNT,
                  sum( dutytax.aval) as TotalTaxableValue,
             
                  Sum(  detail.BILLVALUEDETAIL) as TotalDocumentValue, 
                  sum( detail.ITEMREALISATIONVALUE) as TotalItemRealisationValue,
                  sum(  detail.ITEMBASICVALUE) as TotalBasicValue
           from 
                  TMMHEAD mmhead, 
              TMMDETAIL detail, 
                  MITEM item,
                  mdutytariff tf,
                  MPARTY transporter, 
                  tmmchargespivot dutytax, 
                  MPARTY party, 
                 MTRANSACTIONTYPE ttype, 
                 MTRANSACTIONTYPE taxtype, 
                 MBIZTRANSACTIONTYPE biztype, 
                  MBIZTRANSACTIONCLASS bizclass, 
                 MADDRESS address, 
              
                 MSTATE state,mcontact headcontact,MPARTYBRANCH pb
          where mmhead.TRANSPORTERID=transporter.PARTYID 
                 and  address.STATEID=state.STATEID 
                 and 1=1 
                 and mmhead.DOCUMENTID=dutytax.DOCUMENTID 
                 and mmhead.DOCUMENTID =detail.DOCUMENTID 
                   and dutytax.DOCUMENTDETAILID=detail.DOCUMENTDETAILID 
                 and mmhead.PARTYID=party.PARTYID 
                 and detail.ITEMID =item.ITEMID 
                 and item.GSTTARIFFID=tf.DUTYTARIFFID
                 and mmhead.partybranchid=pb.partybranchid
                 and mmhead.contactid=headcontact.contactid 
                 and mmhead.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
                  and bizclass.BIZTRANSACTIONCLASSID=biztype.BIZTRANSACTIONCLASSID 
                 and pb.DEFAULTADDRESSID=address.ADDRESSID 
                 and mmhead.TAXTRANSACTIONTYPEID=taxtype.TRANSACTIONTYPEID 
              
                 and mmhead.DUTYTRANSACTIONTYPEID=ttype.TRANSACTIONTYPEID 
";
                #endregion

                // Repeats the status, request-criteria and user-criteria filters in the same order
                // as for Hql, so the sums cover exactly the rows the detail query can page
                // through.
                if (Status == "1")
                {
                    HqlTotal += "and mmhead.status in (0,1)" + "\r\n";
                }
                HqlTotal = ApplyGSTDetailsNew(HqlTotal, CriteriaDTO, LoginDTO);
                HqlTotal = ApplyGSTDetailsNew(HqlTotal, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Each comma-separated token is trimmed and kept only if it parses as a long, and
                // is then written back from the parsed number. For example, "12, 7,abc" becomes
                // "12,7".
                if (OrganizationGroupId != "")
                {
                    List<string> OrganizationGroupIds = new List<string>();
                    foreach (string GroupId in OrganizationGroupId.Split(','))
                    {
                        long ParsedGroupId;
                        if (long.TryParse(GroupId.Trim(), out ParsedGroupId))
                        {
                            OrganizationGroupIds.Add(ParsedGroupId.ToString());
                        }
                    }
                    string SafeOrganizationGroupId = string.Join(",", OrganizationGroupIds);

                    // Restricts headers to OUs that belong to the selected groups and for which
                    // the login user has an access-rights row of type 0. The same subquery is
                    // appended to the totals query so both stay aligned.
                    Hql = Hql + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + SafeOrganizationGroupId + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId + @")    -- login userid
and b.type=0
)
";
                    HqlTotal = HqlTotal + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + SafeOrganizationGroupId + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId + @")    -- login userid
and b.type=0
)
";
                }



                // Names and values are passed as parallel arrays; each value must stay at the same
                // index as its name. The dates are the dd-MMM-yyyy strings built above, and type
                // is the method's Type argument.
                string[] strParam = new string[] { "periodfromdate", "periodtodate", "ouid", "type", "ougroupid" };
                object[] obj = new object[] { PeriodFromDate, PeriodToDate, OUId, Type, OrganizationGroupId };

                Hql = cf.ChangedByNamedParam(Hql, strParam, obj);
                HqlTotal = cf.ChangedByNamedParam(HqlTotal, strParam, obj);
                if (!Count)
                {
                    // The detail query is paged with FirstNumber and MaxResult. The totals query
                    // is run with -1 for both bounds rather than the page window, since it
                    // aggregates the whole filtered set into one row.
                    List<TalraVia.DTO.MMHead.GSTDetailsReportDTO> lstGSTDetailsReportDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<TalraVia.DTO.MMHead.GSTDetailsReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    List<TalraVia.DTO.MMHead.GSTDetailsReportDTO> lstGSTDetailsReportDTO1 = genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<TalraVia.DTO.MMHead.GSTDetailsReportDTO>(HqlTotal, LoginDTO, -1, -1);
                    // Every row of the page receives the same values from the first totals row;
                    // for example, a page of 20 rows carries 20 identical copies of each of the 23
                    // sums. If the totals query returns no row, the Total fields keep their
                    // defaults.
                    for (int i = 0; i < lstGSTDetailsReportDTO.Count; i++)
                    {
                        if (lstGSTDetailsReportDTO1.Count > 0)
                        {
                            lstGSTDetailsReportDTO[i].TotalCGSTAmount = lstGSTDetailsReportDTO1[0].TotalCGSTAmount;
                            lstGSTDetailsReportDTO[i].TotalSGSTAmount = lstGSTDetailsReportDTO1[0].TotalSGSTAmount;
                            lstGSTDetailsReportDTO[i].TotalIGSTAmount = lstGSTDetailsReportDTO1[0].TotalIGSTAmount;
                            lstGSTDetailsReportDTO[i].TotalCESSGSTAmount = lstGSTDetailsReportDTO1[0].TotalCESSGSTAmount;
                            lstGSTDetailsReportDTO[i].TotalCGSTINAmount = lstGSTDetailsReportDTO1[0].TotalCGSTINAmount;
                            lstGSTDetailsReportDTO[i].TotalSGSTINAmount = lstGSTDetailsReportDTO1[0].TotalSGSTINAmount;
                            lstGSTDetailsReportDTO[i].TotalIGSTINAmount = lstGSTDetailsReportDTO1[0].TotalIGSTINAmount;
                            lstGSTDetailsReportDTO[i].TotalCESSGSTINAmount = lstGSTDetailsReportDTO1[0].TotalCESSGSTINAmount;
                            lstGSTDetailsReportDTO[i].TotalCGSTTCSAMOUNT = lstGSTDetailsReportDTO1[0].TotalCGSTTCSAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalSGSTTCSAMOUNT = lstGSTDetailsReportDTO1[0].TotalSGSTTCSAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalIGSTTCSAMOUNT = lstGSTDetailsReportDTO1[0].TotalIGSTTCSAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalCGSTITCAMOUNT = lstGSTDetailsReportDTO1[0].TotalCGSTITCAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalSGSTITCAMOUNT = lstGSTDetailsReportDTO1[0].TotalSGSTITCAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalIGSTITCAMOUNT = lstGSTDetailsReportDTO1[0].TotalIGSTITCAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalCESSGSTITCAMOUNT = lstGSTDetailsReportDTO1[0].TotalCESSGSTITCAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalCESSGSTTCSAMOUNT = lstGSTDetailsReportDTO1[0].TotalCESSGSTTCSAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalGSTTAXVALAMOUNT = lstGSTDetailsReportDTO1[0].TotalGSTTAXVALAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalDISCAMTAMOUNT = lstGSTDetailsReportDTO1[0].TotalDISCAMTAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalDISCPERAMOUNT = lstGSTDetailsReportDTO1[0].TotalDISCPERAMOUNT;
                            lstGSTDetailsReportDTO[i].TotalTaxableValue = lstGSTDetailsReportDTO1[0].TotalTaxableValue;
                            lstGSTDetailsReportDTO[i].TotalDocumentValue = lstGSTDetailsReportDTO1[0].TotalDocumentValue;
                            lstGSTDetailsReportDTO[i].TotalItemRealisationValue = lstGSTDetailsReportDTO1[0].TotalItemRealisationValue;
                            lstGSTDetailsReportDTO[i].TotalBasicValue = lstGSTDetailsReportDTO1[0].TotalBasicValue;


                        }
                    }
                    // Both reads ran in the same session, which is committed before the page is
                    // returned.
                    genericLazyLoadingFrameDAL.Commit();
                    return lstGSTDetailsReportDTO;
                }
                else
                {
                    // In count mode the totals query is built but only the count query runs. The
                    // result is wrapped in a list so callers receive the same return type in both
                    // modes.
                    List<DTO.MMHead.GSTDetailsReportDTO> lstGSTDetailsReportCount = new List<TalraVia.DTO.MMHead.GSTDetailsReportDTO>();
                    DTO.MMHead.GSTDetailsReportDTO obj1 = new DTO.MMHead.GSTDetailsReportDTO();

                    int count = genericLazyLoadingFrameDAL.TotalCountSql(Hql, LoginDTO);
                    obj1.NumberOfRecords = count;
                    lstGSTDetailsReportCount.Add(obj1);
                    return lstGSTDetailsReportCount;
                }
            }
            catch (Exception exc)
            {
                // Rolls back only if the session was created; exceptions from criteria parsing or
                // validation arrive with the reference still null.
                if (genericLazyLoadingFrameDAL != null) { genericLazyLoadingFrameDAL.Rollback(); }
                throw exc;

            }
            finally
            {
                // Clears the references whether the method returns or throws.
                genericLazyLoadingFrameDAL = null;
                cf = null;
            }
        }
        /// <summary>
        /// Maps criteria field names to columns under the aliases mmhead and biztype, matching the
        /// detail and totals queries above, and hands the map to the shared criteria routine. A
        /// null CriteriaDTO returns the query text unchanged.
        /// </summary>
        public string ApplyGSTDetailsNew(string Hql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cf = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    string[,] DatabaseColumnNames = { { "BizTransactionId", "biztype.BIZTransactionId" },
                { "BIZTransactionTypeId", "mmhead.BizTransactionTypeId" },
                { "BIZTransactionClassId", "biztype.BIZTransactionClassId" },
                { "BIZTransactionSubClassId", "biztype.BIZTransactionSubClassId" },
                { "OUId","mmhead.OUId" },
                { "PartyId", "mmhead.PartyId" },
                { "PartyBranchId", "mmhead.PartyBranchId" },
                { "HeadStatus", "mmhead.status" },
                { "FromDocumentId", "mmhead.documentId" },
                { "ToDocumentId", "mmhead.documentId" },
                { "PeriodFromDate", "mmhead.documentDate" },
                { "PeriodToDate", "mmhead.documentDate" },
                { "DutyTransactionTypeId", "mmhead.DutyTransactionTypeId" },
                { "TaxTransactionTypeId", "mmhead.TaxTransactionTypeId" },
                { "MultiBIZTransactionClassId", "biztype.BIZTransactionClassId" },
                };

                    // Every column in the map must name an alias present in the query text, or the
                    // resulting condition refers to an unknown table alias.
                    Hql = cf.ApplyCriteria(Hql, DatabaseColumnNames, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception exc)
            {
                throw exc;

            }
            finally
            {
                cf = null;
            }
        }

        /// <summary>
        /// Same shape as ApplyGSTDetailsNew, but for queries that alias the business transaction
        /// type as biztransactiontype. It adds PeriodId and has no HeadStatus or
        /// MultiBIZTransactionClassId entries, so those criteria get no column here.
        /// </summary>
        public string ApplyDutyDocumentLevel(string Hql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cf = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    // BIZTransactionTypeId maps to the type table itself here, while
                    // ApplyGSTDetailsNew maps it to the header column; either works only where the
                    // query joins those two columns.
                    string[,] DatabaseColumnNames = { { "BizTransactionId", "biztransactiontype.BIZTransactionId" },
                { "BIZTransactionTypeId", "biztransactiontype.BIZTransactionTypeId" },
                { "BIZTransactionClassId", "biztransactiontype.BIZTransactionClassId" },
                { "BIZTransactionSubClassId", "biztransactiontype.BIZTransactionSubClassId" },
                { "OUId","mmhead.OUId" },
                { "PartyId", "mmhead.PartyId" },
                { "PartyBranchId", "mmhead.PartyBranchId" },
                { "PeriodId", "mmhead.PeriodId" },
                { "FromDocumentId", "mmhead.DocumentId" },
                { "ToDocumentId", "mmhead.DocumentId" },
                { "PeriodFromDate", "mmhead.DocumentDate" },
                { "PeriodToDate", "mmhead.DocumentDate" },
                { "DutyTransactionTypeId", "mmhead.DutyTransactionTypeId" },
                { "TaxTransactionTypeId", "mmhead.TaxTransactionTypeId" }
                };

                    Hql = cf.ApplyCriteria(Hql, DatabaseColumnNames, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception exc)
            {
                throw exc;

            }
            finally
            {
                cf = null;
            }
        }

        /// <summary>
        /// For queries that alias the header as a and the business transaction type as d; the field
        /// names match ApplyDutyDocumentLevel, and only the aliases change.
        /// </summary>
        public string ApplyGSTDocumentLevel(string Hql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cf = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    string[,] DatabaseColumnNames = { { "BizTransactionId", "d.BIZTransactionId" },
                { "BIZTransactionTypeId", "d.BIZTransactionTypeId" },
                { "BIZTransactionClassId", "d.BIZTransactionClassId" },
                { "BIZTransactionSubClassId", "d.BIZTransactionSubClassId" },
                { "OUId","a.OUId" },
                { "PartyId", "a.PartyId" },
                { "PartyBranchId", "a.PartyBranchId" },
                { "PeriodId", "a.PeriodId" },
                { "FromDocumentId", "a.DocumentId" },
                { "ToDocumentId", "a.DocumentId" },
                { "PeriodFromDate", "a.DocumentDate" },
                { "PeriodToDate", "a.DocumentDate" },
                { "DutyTransactionTypeId", "a.DutyTransactionTypeId" },
                { "TaxTransactionTypeId", "a.TaxTransactionTypeId" }
                };

                    // Returns the text with the criteria conditions applied; a null CriteriaDTO
                    // skips the call and returns the input unchanged.
                    Hql = cf.ApplyCriteria(Hql, DatabaseColumnNames, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception exc)
            {
                throw exc;

            }
            finally
            {
                cf = null;
            }
        }

        /// <summary>
        /// Item-level variant: besides the header and type columns, ItemId maps to mmdetail and
        /// GSTTariffId to item. A query using this map must therefore alias its detail table as
        /// mmdetail and its item table as item.
        /// </summary>
        public string ApplyDutyDocumentItemLevel(string Hql, CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cf = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    // The type table alias is BizTransactionType here, so the target query must
                    // declare exactly that alias.
                    string[,] DatabaseColumnNames = { { "BizTransactionId", "BizTransactionType.BIZTransactionId" },
                { "BIZTransactionTypeId", "BizTransactionType.BizTransactionTypeId" },
                { "BIZTransactionClassId", "BizTransactionType.BIZTransactionClassId" },
                { "BIZTransactionSubClassId", "BizTransactionType.BIZTransactionSubClassId" },
                { "OUId","mmhead.OUId" },
                { "PartyId", "mmhead.PartyId" },
                { "PartyBranchId", "mmhead.PartyBranchId" },
                { "PeriodId", "mmhead.PeriodId" },
                { "FromDocumentId", "mmhead.DocumentId" },
                { "ToDocumentId", "mmhead.DocumentId" },
                { "PeriodFromDate", "mmhead.documentDate" },
                { "PeriodToDate", "mmhead.documentDate" },
                { "ItemId", "mmdetail.ItemId" },
                { "DutyTransactionTypeId", "mmhead.DutyTransactionTypeId" },
                { "TaxTransactionTypeId", "mmhead.TaxTransactionTypeId" },
                { "GSTTariffId","item.GSTTariffId"}
                };

                    Hql = cf.ApplyCriteria(Hql, DatabaseColumnNames, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception exc)
            {
                throw exc;

            }
            finally
            {
                cf = null;
            }
        }
    }
}
