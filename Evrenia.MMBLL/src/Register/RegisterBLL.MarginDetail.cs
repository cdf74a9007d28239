/*
 * Builds a margin report over document lines (TMMHead with TMMDetail), grouped by a dimension
 * chosen by Type (0 to 14), and returns the rows as JSON text. MarginDetailReportNew first reads
 * named fields from the criteria and checks the required ones. It then picks one SQL template and
 * adds filters through ApplyMarginCriteriaSQLNEW twice, first with the report criteria and then
 * with the user's own criteria. After that it appends GROUP BY and ORDER BY and fills the named
 * tokens with ChangedByNamedParam. A second, ungrouped totals query is built the same way, and its
 * first row is copied onto every page row. Scaling by NumberConversion comes last, just before
 * serialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Margin;

namespace Evrenia.MMBLL.Register
{
    public partial class RegisterBLL
    {

        /// <summary>
        /// Get the Margin Report New
        /// </summary>
        public string MarginDetailReportNew(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both data-access helpers are created fresh on each call and set to null in the
            // finally block. _GenericNhibernateFrameDAL runs the finished SQL text.
            // _CommonFunctionFrameDAL supplies epoch conversion, token substitution, number
            // formatting and JSON serialization. Type selects the grouping dimension. FirstNumber
            // and MaxResult go only to the main query. Count makes the method build both report
            // queries without running them.
            IGenericFrameDAL _GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            // This helper is used before any SQL is built (FromEpoch in the criteria loop) and
            // again at the very end (ChangeNumberFormatDouble, SerializeJosn), so it must live for
            // the whole call.
            ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Every exception raised below lands in the catch. That includes the NotFoundException
            // and MethodNotAllowedException validation failures, and also conversion errors from
            // malformed criteria values. The catch rethrows the same exception object, and the
            // finally block runs whether the method returns or throws.
            try
            {
                // FromDate and ToDate hold the criteria dates as text in day-month-year form. In
                // this method they are only tested for being empty. The whole CriteriaDTO, dates
                // included, is handed to ApplyMarginCriteriaSQLNEW later, so no date text is
                // written into the SQL here.
                string FromDate = "";
                string ToDate = "";
                // OUId is read from the "ouid" criterion, and this method only checks that it is
                // present. A missing value stops every report Type with UNIB0127.
                string OUId = "";
                // PeriodId arrives as comma-separated text. It is reduced to digits and commas by
                // the loop after the criteria scan, then substituted for :periodid in the Type 1
                // and Type 9 templates.
                string PeriodId = "";
                // The default -1 matters only for Type 10. There, AreaType 0 selects the country
                // grouping, and any other value, including this default, selects the city
                // grouping.
                int AreaType = -1;
                // BizTransactionClassId is read and null-checked in the criteria loop but not
                // otherwise used in this method. Class filtering, if any, comes through the
                // criteria passed to ApplyMarginCriteriaSQLNEW.
                string BizTransactionClassId = "";
                // NumberConversion is the first argument to ChangeNumberFormatDouble for each
                // converted column of each row. When no "numberconversion" criterion is sent, it
                // stays 0.
                double NumberConversion = 0;
                // OuGroupId is only consulted by the Type 3 branch. There, it drives an
                // access-rights lookup that restricts the report to the user's organisation units
                // inside the requested groups.
                string OuGroupId = "";
                // AnalysisType defaults to 1, which adds nothing. Only the Type 3 branch reads it,
                // and the value 0 adds a fixed transaction-class filter there.
                int AnalysisType = 1;
                // BizTClassIsRequired has two effects. When it is 0 (the default), the class code
                // and name become extra selected and grouped columns, splitting rows per
                // transaction class. Any other value leaves them out and merges classes. The flag
                // itself is also echoed into the result through :biztclassisrequired.
                int BizTClassIsRequired = 0;
                // ReplaceBizTransactionClassIdFields holds SQL column text, not a data value. It
                // stays empty unless BizTClassIsRequired is 0, and it replaces the :replacefields
                // token in each template that contains one.
                string ReplaceBizTransactionClassIdFields = "";
                // A null CriteriaDTO is rejected before the loop dereferences it. LoginDTO has no
                // such check, so a null LoginDTO fails later with NullReferenceException at the
                // first use of LoginDTO.UserCriteriaDTO.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Every attribute of every section is compared against each known field name, so
                // the criteria may be split over sections in any order. Names are lowercased
                // before comparing, so "PeriodFromDate" and "periodfromdate" both match. A
                // repeated name overwrites the earlier value, and unknown names are skipped. A
                // null SectionCriteriaList or a null FieldName raises NullReferenceException.
                for (int LoopI = 0; LoopI < CriteriaDTO.SectionCriteriaList.Count; LoopI++)
                {
                    // The inner loop re-reads the same attribute by index for each test. If a
                    // FieldName matches none of the listed names, no branch runs and the attribute
                    // is left to ApplyMarginCriteriaSQLNEW, which receives the whole CriteriaDTO.
                    for (int LoopJ = 0; LoopJ < CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList.Count; LoopJ++)
                    {
                        // The value is treated as an epoch number. A non-numeric string raises
                        // FormatException inside Convert.ToInt64 before FromEpoch is reached. The
                        // "dd-MMM-yyyy" format gives a two-digit day, a three-letter month and a
                        // four-digit year. The month abbreviation follows the current thread
                        // culture.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "periodfromdate")
                        {
                            FromDate = _CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        // The to-date goes through the same conversion. Its order against the
                        // from-date is not compared here, so a reversed range passes this method
                        // unchanged.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "periodtodate")
                        {
                            ToDate = _CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        // The organisation unit value is kept as text. Apart from the emptiness
                        // test after the loop, this method does not parse or use it.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "ouid")
                        {
                            OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue);
                        }
                        // The raw period text may contain spaces or non-numeric parts. These are
                        // filtered out after the loop, before the value can reach the SQL text.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "periodid")
                        {
                            PeriodId = Convert.ToString(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue);
                        }
                        // Convert.ToInt32 raises FormatException for non-numeric text and
                        // OverflowException for values outside the 32-bit range. Either ends the
                        // whole report call through the catch block.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "areatype")
                        {
                            AreaType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue);
                        }
                        // The conversion factor is parsed as a double. The method does not inspect
                        // it further; it is only passed on to ChangeNumberFormatDouble for each
                        // row.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "numberconversion")
                        {
                            NumberConversion = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue);
                        }
                        // The value is converted before the null test. Convert.ToString does not
                        // throw on null, so the explicit check just below is what rejects a null
                        // class value.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "biztransactionclassid")
                        {
                            BizTransactionClassId = Convert.ToString(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue);
                            // A criterion named "biztransactionclassid" with a null value aborts
                            // the report with MethodNotAllowedException. Leaving the criterion out
                            // entirely raises nothing.
                            if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue == null)
                            {
                                throw new MethodNotAllowedException("BizTransactionClass is passing null .Please check the criteria.");
                            }
                        }
                        // The group list is kept raw here. The Type 3 branch splits it on commas
                        // and keeps only the parts that parse as long.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "ougroupid")
                        {
                            OuGroupId = Convert.ToString(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue);
                        }
                        // Any integer is accepted. Only the value 0 changes the Type 3 query, and
                        // other Types ignore this field.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "analysistype")
                        {
                            AnalysisType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue);
                        }
                        // Any non-zero value, not just 1, switches off the per-class columns and
                        // grouping.
                        if (CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldName.ToLower() == "biztclassisrequired")
                        {
                            BizTClassIsRequired = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[LoopI].AttributesCriteriaList[LoopJ].FieldValue);
                        }
                    }
                }
                // The period list is rebuilt from scratch so that only whole numbers separated by
                // commas remain. Example: "12, 7,abc" splits into "12", " 7" and "abc". Trimming
                // lets " 7" parse, "abc" is dropped, and the result is "12,7".
                if (PeriodId != "")
                {
                    string PeriodIdList = "";
                    // Split(',') keeps empty pieces between consecutive commas. Those pieces fail
                    // long.TryParse and are discarded with the other invalid parts.
                    foreach (string PeriodPart in PeriodId.Split(','))
                    {
                        long PeriodValue;
                        // TryParse accepts a leading minus sign, so negative ids survive. Each
                        // kept value is written back with long.ToString(), which also normalises
                        // forms such as "007" to "7".
                        if (long.TryParse(PeriodPart.Trim(), out PeriodValue))
                        {
                            // The ternary avoids a leading comma. The first accepted value starts
                            // the list, and each later one is appended after a comma. For "12"
                            // then "7", the list goes "" → "12" → "12,7".
                            PeriodIdList = PeriodIdList == "" ? PeriodValue.ToString() : PeriodIdList + "," + PeriodValue.ToString();
                        }
                    }
                    // If no part parsed, PeriodId becomes empty. Type 1 then stops with UNIB0130
                    // instead of running with an empty IN list.
                    PeriodId = PeriodIdList;
                }
                // Both dates are mandatory for every Type except 1. The period report takes its
                // date ranges from the sub-periods joined in its SQL, so Type 1 may omit one or
                // both dates.
                if (FromDate == "" || ToDate == "")
                {
                    // For Type 1, a missing date falls through here and the PeriodId check inside
                    // the Type 1 branch becomes the controlling requirement.
                    if (Type != 1)
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0126);
                    }
                }
                // The OU check comes after the date check. With both missing for a non-period
                // Type, the date error UNIB0126 is the one reported.
                if (OUId == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0127);
                }
                // Each fragment ends with a comma and a line break because :replacefields sits
                // directly before the first sum(...) column in the templates. When the flag is
                // non-zero the fragment stays empty, and the comma after the preceding column
                // already separates it from Quantity.
                if (BizTClassIsRequired == 0)
                {
                    // The class code is the first of the two extra columns. The matching GROUP BY
                    // strings below list bizclass.BIZTRANSACTIONCLASSCODE whenever the flag is 0,
                    // so the select and the grouping stay in step.
                    ReplaceBizTransactionClassIdFields += " bizclass.BIZTRANSACTIONCLASSCODE as BIZTransactionClassCode,\r\n";
                    // The class name is added with the same comma-and-newline ending. A fragment
                    // without its trailing comma would join directly to the Quantity sum and break
                    // the SQL.
                    ReplaceBizTransactionClassIdFields += " bizclass.BIZTRANSACTIONCLASSNAME as BIZTransactionClassName,\r\n";
                }
                // MarginReport holds the grouped, paged report query. FinalMarginReport later
                // holds the ungrouped totals query. The Type 3 branch borrows FinalMarginReport
                // for an access-rights lookup before it is overwritten.
                string MarginReport = "";
                string FinalMarginReport = "";
                // The branches are mutually exclusive on Type. Each one builds a full query,
                // applies both criteria sets, appends its own grouping and substitutes tokens, so
                // a change to one template does not affect the others.
                if (Type == 0)
                {
                    // Type 0 groups by party. The head joins MParty through PartyId, and each line
                    // joins its item, UOM, transaction type and class; only heads with status 0 or
                    // 1 are read. In every sum, lines of class -1799999903, -1799999922 or
                    // -1399999909 are multiplied by -1. Lines of class -1799999909 add 0 to
                    // Quantity and Value but still count in BasicValue, Cost and Realisation.
                    // Example: quantities 10 (ordinary), 3 (negated class) and 5 (class
                    // -1799999909) give 10 − 3 + 0 = 7.
                    MarginReport = @"Select 
                 'Party' as Type,
                  party.partyId  as Id,
                  party.partyCode  as Code,
                  party.partyName  as Name,
                  item.itemId  as ItemId,
                  item.itemCode  as ItemCode,
                  item.itemName  as ItemName,
                  uom.uomCode  as UomCode,
                  :biztclassisrequired as BIZTClassIsRequired ,
                  :replacefields

                     sum(case when bizclass.BIZTRANSACTIONCLASSID= -1799999909 then 0        
                                   else case  when  bizclass.BIZTRANSACTIONCLASSID  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1    
                                      else  detail.GoodQuantity end end)   as Quantity,

                      sum(case when bizclass.BIZTRANSACTIONCLASSID=-1799999909 then 0   
                                   else case  when  bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1   
                                      else  detail.ItemNetValue end end)  as Value, 

                     sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1   
                                     else  detail.ItemBasicValue end)   as BasicValue,

                     sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)  as Cost,

              sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end)   as Realisation,

             round(( CASE 
            WHEN (( Sum(CASE  
                          WHEN bizclass.BIZTRANSACTIONCLASSID=-1799999909 THEN 0 
                          else case when bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                          ELSE detail.GoodQuantity end 
                        END) )) = 0 THEN (Sum(CASE 
                                                   WHEN bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                   ELSE detail.ItemRealisationValue 
                                                 END)) 
            ELSE( Sum(CASE 
                        WHEN bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                        ELSE detail.ItemRealisationValue 
                      END) / Sum(CASE when bizclass.BIZTRANSACTIONCLASSID= -1799999909  
                                   then 0 
                                   else case when  bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                   ELSE detail.GoodQuantity end 
                                 END) ) 
          END ),4) AS Average, 

        round((CASE 
          WHEN ( Sum(CASE when bizclass.BIZTRANSACTIONCLASSID=-1799999909 
                       THEN 0 
                       else case WHEN bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                       ELSE detail.GoodQuantity end 
                     END) ) = 0 THEN ( Sum(CASE 
                                             WHEN bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                             ELSE detail.ItemBasicValue 
                                           END) ) 
          ELSE ( Sum(CASE 
                       WHEN bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                       ELSE detail.ItemBasicValue 
                     END) ) / ( Sum(CASE when bizclass.BIZTRANSACTIONCLASSID=-1799999909  
                                      THEN 0 
                                      else case WHEN bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                      ELSE detail.GoodQuantity end 
                                    END) ) 
        END),4)  AS AverageBasic, 



        sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                 else  detail.ItemRealisationValue end)   -  
        sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                  else  detail.ItemPostedCost*detail.GoodQuantity end) as Margin,



       round(case when  
                 sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0 
    else 

        (sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                 else  detail.ItemRealisationValue end)   -  
        sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                  else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                  sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                 else  detail.ItemPostedCost*detail.GoodQuantity end)   *100  end,4) as MarginPercentCost,



        round(case when sum(case when  bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                 else  detail.ItemRealisationValue end)  = 0 then 0   
        else  
         round( 
         ( (sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                 else  detail.ItemRealisationValue end)   -   
         sum(case when   bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                 else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
         /  
        sum(case when  bizclass.BIZTRANSACTIONCLASSID in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                 else  detail.ItemRealisationValue end) * 100.00  
        ,2) end,4)   as MarginPercentSale,  
             sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903, -1799999922, -1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc

            from
              TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MParty party,MUOM uom
        where 1=1
        and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
        and  biztype.BIZTRANSACTIONCLASSID=bizclass.BIZTRANSACTIONCLASSID
         and  head.DocumentId=detail.DocumentId
         and  detail.ItemId=item.ItemId
        and   head.PartyId=party.PartyId
and head.status in (0,1)
        and   detail.TransactionUOMId =uom.uomId 
";
                    // The report's own criteria are applied first. Both calls run before GROUP BY
                    // is appended, so whatever they add follows the template's WHERE conditions,
                    // which end with the UOM join.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // The logged-in user's criteria are applied to the text already extended by
                    // the report criteria. A null LoginDTO raises NullReferenceException here,
                    // since only CriteriaDTO was null-checked earlier.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Grouping must match the select list. With the flag at 0, the class code and
                    // name are selected through :replacefields, so they must also appear in GROUP
                    // BY. Otherwise the SQL would contain selected columns that are neither
                    // aggregated nor grouped.
                    if (BizTClassIsRequired == 0)
                    {
                        // Every non-aggregated column of the party select is listed, plus the two
                        // class columns. Each party, item, UOM and class combination therefore
                        // yields one row. :biztclassisrequired becomes a constant after
                        // substitution and needs no grouping entry.
                        MarginReport += " group by party.partyId, party.partyCode, party.partyName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME\r\n";
                        // Rows come out ordered by class code first, then party code, then item
                        // code, so all parties of one class appear together.
                        MarginReport += "  order by bizclass.BIZTRANSACTIONCLASSCODE,party.partyCode,item.itemCode \r\n";
                    }
                    else
                    {
                        // Without the class columns, one row is produced per party, item and UOM.
                        // Lines of all classes, already signed by the CASE expressions, are summed
                        // together.
                        MarginReport += " group by party.partyId, party.partyCode, party.partyName,item.itemId,item.itemCode,item.itemName,uom.uomCode\r\n";
                        // Ordering is by party code, then item code. Rows with equal codes have no
                        // further tie-breaker.
                        MarginReport += " order by party.partyCode,item.itemCode \r\n";
                    }
                    // Names and values are paired by index: "biztclassisrequired" takes
                    // BizTClassIsRequired and "replacefields" takes the SQL fragment. Adding a
                    // token means extending both arrays at the same position.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    // The values array holds an int and a string. The string is SQL column text
                    // that is meant to become part of the statement, not a bound data value.
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // Substitution runs only after criteria, grouping and ordering have been
                    // appended, so tokens anywhere in the finished text are covered. The result
                    // replaces MarginReport and is the statement later executed with paging.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);

                }
                else if (Type == 1)
                {
                    // The period report cannot run without at least one numeric period id, because
                    // :periodid fills the IN list. An input such as "abc" was already reduced to
                    // an empty string above and is rejected here with UNIB0130.
                    if (PeriodId == "")
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0130);
                    }
                    // Type 1 groups by accounting period. A line belongs to a sub-period when
                    // head.documentdate falls between SubPeriodFromDate and SubPeriodToDate
                    // inclusive, and the sub-period's period id is in :periodid. There is no party
                    // join. Average is Realisation divided by Quantity, rounded to 4 places; when
                    // Quantity sums to 0 it falls back to Realisation itself. Example: Realisation
                    // 700 over Quantity 7 gives 100.0000, while Realisation 50 with Quantity 0
                    // gives 50.
                    MarginReport = @"Select 
                               'Period' as Type,
                                gbperioddetail.gbperiodid  as Id,
                                gbperioddetail.SubPeriodName  as Name,
 gbperioddetail.SUBPERIODFROMDATE as SubPeriodFromDate,
                                item.ItemId  as ItemId,
                                item.ItemCode  as ItemCode,
                                item.ItemName  as ItemName,
                                uom.UomCode  as UomCode,
                                :biztclassisrequired as BIZTClassIsRequired ,
                                :replacefields

                           sum(case when bizclass.biztransactionclassid= -1799999909 then 0      
                                           else case  when  bizclass.biztransactionclassid  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1    
                                              else  detail.GoodQuantity end end)   as Quantity,


                              sum(case when bizclass.biztransactionclassid=-1799999909 then 0   
                                           else case  when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1  
                                              else  detail.ItemNetValue end end) as Value, 


                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1   
                                             else  detail.ItemBasicValue end)   as BasicValue,

                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   as Cost,

                      sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                             else  detail.ItemRealisationValue end)   as Realisation,

                    round(( CASE 
                    WHEN (( Sum(CASE  
                                  WHEN bizclass.biztransactionclassid=-1799999909 THEN 0 
                                  else case when bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                  ELSE detail.GoodQuantity end 
                                END) )) = 0 THEN (Sum(CASE 
                                                           WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                           ELSE detail.ItemRealisationValue 
                                                         END)) 
                    ELSE( Sum(CASE 
                                WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                ELSE detail.ItemRealisationValue 
                              END) / Sum(CASE when bizclass.biztransactionclassid= -1799999909  
                                           then 0 
                                           else case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                           ELSE detail.GoodQuantity end 
                                         END) ) 
                  END ),4) AS Average, 

                round((CASE 
                  WHEN ( Sum(CASE when bizclass.biztransactionclassid=-1799999909 
                               THEN 0 
                               else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                               ELSE detail.GoodQuantity end 
                             END) ) = 0 THEN ( Sum(CASE 
                                                     WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                     ELSE detail.ItemBasicValue 
                                                   END) ) 
                  ELSE ( Sum(CASE 
                               WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                               ELSE detail.ItemBasicValue 
                             END) ) / ( Sum(CASE when bizclass.biztransactionclassid=-1799999909  
                                              THEN 0 
                                              else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                              ELSE detail.GoodQuantity end 
                                            END) ) 
                END),4)  AS AverageBasic, 



                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



               round(case when  
                         sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0 
            else 

                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)   *100  end,4) as MarginPercentCost,



                round(case when sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)  = 0 then 0   
                else  
                 round( 
                 ( (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)   -   
                 sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
                 /  
                sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end) * 100.00  
                ,2) end,4) as MarginPercentSale , 
             sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc


                          from
                            TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MUOM uom,MGBPeriod period ,MGBPeriodDetail gbperioddetail
                      where 1=1
                      and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                      and  biztype.biztransactionclassid=bizclass.biztransactionclassid
                   and  head.DocumentId=detail.DocumentId
                   and  detail.ItemId=item.itemId
                  and   detail.TransactionUOMId =uom.uomId
                   and  period.gbperiodid=gbperioddetail.GBPeriodId
and head.status in (0,1)
                   and  period.gbperiodid in(:periodid) 
                   and head.documentdate>=gbperioddetail.SubPeriodFromDate
                   and head.documentdate <=gbperioddetail.SubPeriodToDate
";
                    // The criteria are added after the sub-period date conditions. Any date filter
                    // they add therefore narrows the document set on top of the sub-period ranges.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User-level criteria are applied second, as in every branch. The period
                    // template ends inside its WHERE clause, so both additions precede the
                    // grouping text.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The period id, sub-period name and sub-period start date are grouped in both
                    // cases, so each sub-period of a selected period gets its own rows.
                    if (BizTClassIsRequired == 0)
                    {
                        // SUBPERIODFROMDATE is selected and therefore grouped. This keeps two
                        // sub-periods with the same name but different start dates apart.
                        MarginReport += " group by gbperioddetail.gbperiodid,gbperioddetail.SubPeriodName, gbperioddetail.SUBPERIODFROMDATE,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME  \r\n";
                        // With class grouping, rows are ordered by period id, then class code,
                        // then item code.
                        MarginReport += "  order by gbperioddetail.gbperiodid,bizclass.BIZTRANSACTIONCLASSCODE,item.itemCode\r\n";
                    }
                    else
                    {
                        // The same period and item keys are grouped without the two class columns,
                        // so all classes merge into one row per sub-period, item and UOM.
                        MarginReport += " group by gbperioddetail.gbperiodid,gbperioddetail.SubPeriodName, gbperioddetail.SUBPERIODFROMDATE,item.itemId,item.itemCode,item.itemName,uom.uomCode  \r\n";
                        // Without class grouping, ordering is by sub-period start date rather than
                        // by period id, so sub-periods come out in chronological order.
                        MarginReport += "  order by  gbperioddetail.SUBPERIODFROMDATE,item.itemCode\r\n";
                    }
                    // The period branch needs a third token. PeriodId is listed first and pairs
                    // with the first value.
                    var FinalParameter = new[] { "periodid", "biztclassisrequired", "replacefields" };
                    // After the sanitising loop PeriodId holds only digits, minus signs and
                    // commas, for example "12,7", so the text placed inside IN ( ) cannot carry
                    // other characters.
                    var FinalValues = new object[] { PeriodId, BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // After this call, :periodid, :biztclassisrequired and :replacefields all
                    // carry their values. The query is complete and waits for the totals query to
                    // be built.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 2)
                {
                    // Type 2 groups by the employee found through head.InchargeId. AverageBasic is
                    // BasicValue divided by Quantity, rounded to 4 places, and the divisor uses
                    // the same zero rule for class -1799999909 as Quantity. If Quantity sums to 0,
                    // AverageBasic is BasicValue itself. Example: BasicValue 900 over Quantity 6
                    // gives 150.0000.
                    MarginReport = @"Select
                             'SalesPerson' as Type, 
                              emp.employeeid  as Id, 
                              emp.employeeCode  as Code, 
                              emp.employeeName  as Name, 
                              item.itemId  as ItemId, 
                              item.itemCode  as ItemCode, 
                              item.itemName  as ItemName, 
                              uom.uomCode  as UomCode, 
                              :biztclassisrequired as BIZTClassIsRequired , 
                              :replacefields 


                           sum(case when bizclass.biztransactionclassid= -1799999909 then 0       
                                           else case  when  bizclass.biztransactionclassid  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1  
                                              else  detail.GoodQuantity end end) as Quantity, 


                              sum(case when bizclass.biztransactionclassid=-1799999909 then 0  
                                           else case  when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1 
                                              else  detail.ItemNetValue end end)  as Value,  


                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
                                             else  detail.ItemBasicValue end)   as BasicValue, 

                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   as Cost, 

                      sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                             else  detail.ItemRealisationValue end)   as Realisation, 

                     round(( CASE
                    WHEN (( Sum(CASE 
                                  WHEN bizclass.biztransactionclassid=-1799999909 THEN 0
                                  else case when bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                  ELSE detail.GoodQuantity end
                                END) )) = 0 THEN (Sum(CASE
                                                           WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1
                                                           ELSE detail.ItemRealisationValue
                                                         END))
                    ELSE( Sum(CASE
                                WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1
                                ELSE detail.ItemRealisationValue
                              END) / Sum(CASE when bizclass.biztransactionclassid= -1799999909 
                                           then 0
                                           else case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                           ELSE detail.GoodQuantity end
                                         END) )
                  END ),4) AS Average,

                round((CASE
                  WHEN ( Sum(CASE when bizclass.biztransactionclassid=-1799999909
                               THEN 0
                               else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                               ELSE detail.GoodQuantity end
                             END) ) = 0 THEN ( Sum(CASE
                                                     WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1
                                                     ELSE detail.ItemBasicValue
                                                   END) )
                  ELSE ( Sum(CASE
                               WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1
                               ELSE detail.ItemBasicValue
                             END) ) / ( Sum(CASE when bizclass.biztransactionclassid=-1799999909 
                                              THEN 0
                                              else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                              ELSE detail.GoodQuantity end
                                            END) )
                END),4)  AS AverageBasic,



                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   - 
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin, 



               round(case when 
                         sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0
            else

                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1 
                                         else  detail.ItemRealisationValue end)   - 
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) /

                          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)  *100  end,4) as MarginPercentCost, 



                round(case when sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end)  = 0 then 0  
                else 
                 round(
                 ( (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end)   -  
                 sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) ) 
                 / 
                sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end) * 100.00 
                ,2) end,4)  as MarginPercentSale ,
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc 

                        from 
                          TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MEmployee emp,MUOM uom 
                    where 1=1 
                    and  head.BizTransactionTypeId=biztype.BizTransactionTypeId 
                    and  biztype.biztransactionclassid=bizclass.biztransactionclassid 
                     and  head.DocumentId=detail.DocumentId 
                     and  detail.ItemId=item.ItemId 
and head.status in (0,1)
                     and   detail.TransactionUOMId =uom.uomId 
                     and   head.InchargeId =emp.employeeid
";

                    // The employee template ends with the InchargeId join, so conditions added by
                    // the criteria calls follow it inside the same WHERE clause.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // The user criteria narrow the employee report after the report criteria. The
                    // result of each call replaces MarginReport, so the order of the two calls
                    // fixes the order of the added text.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Both grouping strings for this branch start without a leading space. They
                    // rely on the text before them ending with the template's closing line break
                    // or with criteria text.
                    if (BizTClassIsRequired == 0)
                    {
                        // Employee id, code and name, the item columns, UOM and the two class
                        // columns are grouped. One row results per employee, item, UOM and class.
                        MarginReport += "group by emp.employeeid, emp.employeeCode, emp.employeeName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Rows run by class code, then employee code, then item code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,emp.employeeCode,item.itemCode\r\n";
                    }
                    else
                    {
                        // Without class columns there is one row per employee, item and UOM, with
                        // every class's signed amounts summed together.
                        MarginReport += "group by emp.employeeid, emp.employeeCode, emp.employeeName,item.itemId,item.itemCode,item.itemName,uom.uomCode \r\n";
                        // Ordering is by employee code, then item code.
                        MarginReport += "   order by emp.employeeCode,item.itemCode\r\n";
                    }
                    // Only the two common tokens are present in the employee template, so no
                    // period value is passed.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // Substitution finishes the employee query. BIZTClassIsRequired in each result
                    // row then carries the flag value the caller sent.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 3)
                {
                    // Type 3 groups by item category through item.CategoryId. Cost sums
                    // ItemPostedCost × GoodQuantity per line with the same sign rule, and Margin
                    // is Realisation minus Cost. Example: a line with cost 8 × quantity 70 = 560
                    // and realisation 700 gives Margin 140. The same line in a negated class
                    // contributes −560 and −700, so its Margin share is −140.
                    MarginReport = @"Select 
                             'Category' as Type,
                              category.itemcategoryId  as Id,
                              category.itemcategoryCode  as Code,
                              category.itemcategoryName  as Name,
                              item.ItemId  as ItemId,
                              item.ItemCode  as ItemCode,
                              item.ItemName  as ItemName,
                              uom.UomCode  as UomCode,
                              :biztclassisrequired as BIZTClassIsRequired ,
                              :replacefields
              

                              sum(case when bizclass.biztransactionclassid= -1799999909 then 0      
                                           else case  when  bizclass.biztransactionclassid  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1 
                                              else  detail.GoodQuantity end end)   as Quantity,


                              sum(case when bizclass.biztransactionclassid=-1799999909 then 0  
                                           else case  when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1  
                                              else  detail.ItemNetValue end end)   as Value, 


                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
                                             else  detail.ItemBasicValue end) as BasicValue,

                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   as Cost,

                      sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                             else  detail.ItemRealisationValue end)   as Realisation,
round( ( CASE 
                    WHEN (( Sum(CASE  
                                  WHEN bizclass.biztransactionclassid=-1799999909 THEN 0 
                                  else case when bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                  ELSE detail.GoodQuantity end 
                                END) )) = 0 THEN (Sum(CASE 
                                                           WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                           ELSE detail.ItemRealisationValue 
                                                         END)) 
                    ELSE( Sum(CASE 
                                WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                ELSE detail.ItemRealisationValue 
                              END) / Sum(CASE when bizclass.biztransactionclassid= -1799999909  
                                           then 0 
                                           else case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                           ELSE detail.GoodQuantity end 
                                         END) ) 
                  END ),4) AS Average, 


                round((CASE 
                  WHEN ( Sum(CASE when bizclass.biztransactionclassid=-1799999909 
                               THEN 0 
                               else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                               ELSE detail.GoodQuantity end 
                             END) ) = 0 THEN ( Sum(CASE 
                                                     WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                     ELSE detail.ItemBasicValue 
                                                   END) ) 
                  ELSE ( Sum(CASE 
                               WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                               ELSE detail.ItemBasicValue 
                             END) ) / ( Sum(CASE when bizclass.biztransactionclassid=-1799999909  
                                              THEN 0 
                                              else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                              ELSE detail.GoodQuantity end 
                                            END) ) 
                END),4) AS AverageBasic, 



                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,


               round(case when  
                         sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0 
            else 

                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)   *100  end,4) as MarginPercentCost,


                round(case when sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)  = 0 then 0   
                else  
                 round( 
                 ( (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)   -   
                 sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
                 /  
                sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end) * 100.00  
                ,2) end,4)   as MarginPercentSale,  
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc


                        from
                          TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MItemCategory category,MUOM uom
                    where 1=1
                    and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                    and  biztype.biztransactionclassid=bizclass.biztransactionclassid
                    and  head.DocumentId=detail.DocumentId
                    and  detail.ItemId=item.ItemId
                    and  detail.TransactionUOMId =uom.uomId
and head.status in (0,1)
                    and  item.CategoryId =category.itemcategoryid 
";
                    // This organisation-group filter exists only in the category branch. It is
                    // appended before the criteria calls so that it lands in the WHERE clause.
                    if (OuGroupId != "")
                    {
                        // OuGroupList collects the OU ids returned by the access-rights query,
                        // joined by commas.
                        string OuGroupList = "";
                        // SafeOuGroupId keeps only the numeric group ids. Example: "5, x,9"
                        // becomes "5,9" before it is written into the IN list below.
                        string SafeOuGroupId = "";
                        // Each comma-separated part is trimmed and parsed, in the same way as the
                        // period list earlier.
                        foreach (string OuGroupPart in OuGroupId.Split(','))
                        {
                            long OuGroupValue;
                            // Parts that are not valid long values are dropped silently, with no
                            // error raised for them.
                            if (long.TryParse(OuGroupPart.Trim(), out OuGroupValue))
                            {
                                // The first value starts the list and later values are appended
                                // after a comma, so there is never a leading or trailing comma.
                                SafeOuGroupId = SafeOuGroupId == "" ? OuGroupValue.ToString() : SafeOuGroupId + "," + OuGroupValue.ToString();
                            }
                        }

                        // FinalMarginReport is borrowed for the access-rights lookup and
                        // overwritten by the totals query after the branch. The query keeps OU ids
                        // that belong to the requested groups and have a museraccessrights row for
                        // the current user with type 0. The user id is written into the text with
                        // ToString().
                        FinalMarginReport = @"select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + SafeOuGroupId + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0

";
                        // The lookup runs with -1, -1 in place of the caller's paging values. Each
                        // element of the returned list is read below as a single OU id value.
                        IList OuList = _GenericNhibernateFrameDAL.ExceuteSelectQuery(FinalMarginReport, LoginDTO, -1, -1);
                        // The loop writes a comma after every element except the last. Example:
                        // results 4 and 9 give "4,9".
                        for (int OuIndex = 0; OuIndex < OuList.Count; OuIndex++)
                        {
                            // Comparing the index with Count − 1 identifies the last element,
                            // which is written without a trailing comma.
                            if (OuIndex == OuList.Count - 1)
                            {
                                // Convert.ToInt32 raises OverflowException for an OU id outside
                                // the 32-bit range and InvalidCastException for a value that
                                // cannot be converted. Either aborts the report.
                                OuGroupList = OuGroupList + Convert.ToInt32(OuList[OuIndex]).ToString();
                            }
                            else
                            {
                                // Every earlier element is followed by a comma, so the list is
                                // ready for an IN clause when the loop ends.
                                OuGroupList = OuGroupList + Convert.ToInt32(OuList[OuIndex]).ToString() + ",";
                            }
                        }
                        // If the user has access to none of the requested groups' OUs, no
                        // head.OUId condition is added. The category report is then not restricted
                        // by organisation group.
                        if (OuGroupList != "")
                        {
                            // The leading space and the closing line break keep the condition
                            // separate from the template text before it and from the criteria text
                            // after it.
                            MarginReport = MarginReport + " and head.OUId in(" + OuGroupList + ")\r\n";
                        }

                    }
                    // Only the category branch reads AnalysisType. The value 0 limits the report
                    // to two class ids, and the default 1 leaves all classes in.
                    if (AnalysisType == 0)
                    {
                        // Class id -1799999904 appears only in this filter. Lines of that class
                        // are outside the negated set, so they are summed with their natural sign.
                        MarginReport += " and bizclass.biztransactionclassid in(-1799999903,-1799999904 )";
                    }
                    // The report criteria follow the optional OU and class filters, so all of
                    // these conditions stack inside one WHERE clause.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are applied after the branch-specific filters, just before
                    // grouping.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The category branch follows the same rule: class columns are grouped exactly
                    // when they were injected into the select through :replacefields.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row is produced per category, item, UOM and transaction class.
                        MarginReport += "group by category.itemcategoryId, category.itemcategoryCode ,category.itemcategoryName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, then category code, then item code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,category.itemcategoryCode,item.itemCode\r\n";
                    }
                    else
                    {
                        // Without class grouping there is one row per category, item and UOM.
                        MarginReport += "group by category.itemcategoryId, category.itemcategoryCode ,category.itemcategoryName,item.itemId,item.itemCode,item.itemName,uom.uomCode\r\n";
                        // Ordering is by category code, then item code.
                        MarginReport += "   order by category.itemcategoryCode,item.itemCode\r\n";
                    }
                    // The OU list was written directly into the text above, so only the two common
                    // tokens remain to be substituted.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // After substitution the category query is complete. FinalMarginReport is
                    // about to be replaced by the totals query, so the OU lookup text is no longer
                    // needed.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 4)
                {
                    // Type 4 groups by item sub-category through item.SubCategoryId.
                    // MarginPercentCost is Margin divided by Cost, times 100, rounded to 4 places;
                    // when Cost sums to 0 it is fixed at 100. Example: Margin 140 over Cost 560
                    // gives 140 / 560 × 100 = 25.0000.
                    MarginReport = @"Select 
                                 'SubCategory' as Type,
                                  subcategory.itemsubcategoryId  as Id,
                                  subcategory.itemsubcategoryCode  as Code,
                                  subcategory.itemsubcategoryName  as Name,
                                  item.itemId  as ItemId,
                                  item.itemCode  as ItemCode,
                                  item.itemName  as ItemName,
                                  uom.uomCode  as UomCode,
                                  :biztclassisrequired as BIZTClassIsRequired ,
                                  :replacefields
               

                           sum(case when bizclass.biztransactionclassid= -1799999909 then 0       
                                           else case  when  bizclass.biztransactionclassid  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1 
                                              else  detail.GoodQuantity end end)  as Quantity,


                              sum(case when bizclass.biztransactionclassid=-1799999909 then 0  
                                           else case  when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1 
                                              else  detail.ItemNetValue end end)  as Value, 


                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
                                             else  detail.ItemBasicValue end)   as BasicValue,

                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)  as Cost,

                      sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                             else  detail.ItemRealisationValue end)  as Realisation,

                     round(( CASE 
                    WHEN (( Sum(CASE  
                                  WHEN bizclass.biztransactionclassid=-1799999909 THEN 0 
                                  else case when bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                  ELSE detail.GoodQuantity end 
                                END) )) = 0 THEN (Sum(CASE 
                                                           WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                           ELSE detail.ItemRealisationValue 
                                                         END)) 
                    ELSE( Sum(CASE 
                                WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                ELSE detail.ItemRealisationValue 
                              END) / Sum(CASE when bizclass.biztransactionclassid= -1799999909  
                                           then 0 
                                           else case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                           ELSE detail.GoodQuantity end 
                                         END) ) 
                  END ),4)AS Average, 

                round((CASE 
                  WHEN ( Sum(CASE when bizclass.biztransactionclassid=-1799999909 
                               THEN 0 
                               else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                               ELSE detail.GoodQuantity end 
                             END) ) = 0 THEN ( Sum(CASE 
                                                     WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                     ELSE detail.ItemBasicValue 
                                                   END) ) 
                  ELSE ( Sum(CASE 
                               WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                               ELSE detail.ItemBasicValue 
                             END) ) / ( Sum(CASE when bizclass.biztransactionclassid=-1799999909  
                                              THEN 0 
                                              else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                              ELSE detail.GoodQuantity end 
                                            END) ) 
                END),4) AS AverageBasic, 



                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



               round(case when  
                         sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0 
            else 

                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)   *100  end,4) as MarginPercentCost,



                round(case when sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)  = 0 then 0   
                else  
                 round( 
                 ( (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)   -   
                 sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
                 /  
                sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end) * 100.00  
                ,2) end,4)  as MarginPercentSale,  
               sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                             else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc



                            from
                              TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MItemSubCategory subcategory,MUOM uom
                        where 1=1
                        and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                        and  biztype.biztransactionclassid=bizclass.biztransactionclassid
                         and  head.DocumentId=detail.DocumentId
                         and  detail.ItemId=item.itemId
                        and   detail.TransactionUOMId =uomId
and head.status in (0,1)
                         and   item.SubCategoryId=subcategory.itemsubcategoryId 
";
                    // The sub-category template ends with the SubCategoryId join, and the criteria
                    // conditions follow it.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // The user criteria are added last, ahead of the grouping text for this
                    // branch.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Grouping for sub-categories follows the same flag rule as the other grouped
                    // branches.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row per sub-category, item, UOM and transaction class.
                        MarginReport += "group by subcategory.itemsubcategoryId, subcategory.itemsubcategoryCode ,  subcategory.itemsubcategoryName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, then sub-category code, then item code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,subcategory.itemsubcategoryCode,item.itemCode\r\n";
                    }
                    else
                    {
                        // Without class columns there is one row per sub-category, item and UOM.
                        MarginReport += "group by subcategory.itemsubcategoryId, subcategory.itemsubcategoryCode ,  subcategory.itemsubcategoryName,item.itemId,item.itemCode,item.itemName,uom.uomCode\r\n";
                        // Ordering is by sub-category code, then item code.
                        MarginReport += "   order by subcategory.itemsubcategoryCode,item.itemCode\r\n";
                    }
                    // The two common tokens are set. The sub-category template has no period
                    // token.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The finished sub-category query is executed later with the caller's
                    // FirstNumber and MaxResult.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 5)
                {
                    // Type 5 groups by item brand through item.ItemBrandId. MarginPercentSale is
                    // Margin divided by Realisation, times 100. It is rounded to 2 places inside
                    // and then to 4 outside, so at most 2 decimals remain; zero Realisation gives
                    // 0. Example: 140 / 700 × 100 = 20.00, and Margin 1 over Realisation 3 gives
                    // 33.33.
                    MarginReport = @"Select 
                                     'Brand' as Type,
                                      brand.itembrandId  as Id,
                                      brand.itembrandCode  as Code,
                                      brand.itembrandName  as Name,
                                      item.itemId  as ItemId,
                                      item.itemCode  as ItemCode,
                                      item.itemName  as ItemName,
                                      uom.uomCode  as UomCode,
                                      :biztclassisrequired as BIZTClassIsRequired ,
                                      :replacefields
              

                           sum(case when bizclass.biztransactionclassid= -1799999909 then 0       
                                           else case  when  bizclass.biztransactionclassid  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1   
                                              else  detail.GoodQuantity end end)   as Quantity,


                              sum(case when bizclass.biztransactionclassid=-1799999909 then 0  
                                           else case  when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1  
                                              else  detail.ItemNetValue end end)   as Value, 


                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
                                             else  detail.ItemBasicValue end)   as BasicValue,

                             sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   as Cost,

                      sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                             else  detail.ItemRealisationValue end)  as Realisation,

                     round(( CASE 
                    WHEN (( Sum(CASE  
                                  WHEN bizclass.biztransactionclassid=-1799999909 THEN 0 
                                  else case when bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                  ELSE detail.GoodQuantity end 
                                END) )) = 0 THEN (Sum(CASE 
                                                           WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                           ELSE detail.ItemRealisationValue 
                                                         END)) 
                    ELSE( Sum(CASE 
                                WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                ELSE detail.ItemRealisationValue 
                              END) / Sum(CASE when bizclass.biztransactionclassid= -1799999909  
                                           then 0 
                                           else case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                           ELSE detail.GoodQuantity end 
                                         END) ) 
                  END ),4) AS Average, 

                round((CASE 
                  WHEN ( Sum(CASE when bizclass.biztransactionclassid=-1799999909 
                               THEN 0 
                               else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                               ELSE detail.GoodQuantity end 
                             END) ) = 0 THEN ( Sum(CASE 
                                                     WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                     ELSE detail.ItemBasicValue 
                                                   END) ) 
                  ELSE ( Sum(CASE 
                               WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                               ELSE detail.ItemBasicValue 
                             END) ) / ( Sum(CASE when bizclass.biztransactionclassid=-1799999909  
                                              THEN 0 
                                              else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                              ELSE detail.GoodQuantity end 
                                            END) ) 
                END),4) AS AverageBasic, 



                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



               round(case when  
                         sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0 
            else 

                (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)   *100  end,4) as MarginPercentCost,



                round(case when sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)  = 0 then 0   
                else  
                 round( 
                 ( (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)   -   
                 sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
                 /  
                sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end) * 100.00  
                ,2) end,4)  as MarginPercentSale, 
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc

                                from
                                  TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MItemBrand brand,MUOM uom
                            where 1=1
                            and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                            and  biztype.biztransactionclassid=bizclass.biztransactionclassid
                             and  head.DocumentId=detail.DocumentId
                             and  detail.ItemId=item.ItemId
                            and   detail.TransactionUOMId =uom.uomId
and head.status in (0,1)
                             and   item.ItemBrandId=brand.ItemBrandId
";
                    // The brand template ends with the ItemBrandId join before criteria are
                    // appended.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria follow the report criteria here as well.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // With the flag at 0, brand rows are also split per transaction class.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row per brand, item, UOM and transaction class.
                        MarginReport += "group by brand.itembrandId, brand.itembrandCode ,  brand.itembrandName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, then brand code, then item code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,brand.itembrandCode,item.itemCode\r\n";
                    }
                    else
                    {
                        // One row per brand, item and UOM when classes are merged.
                        MarginReport += "group by brand.itembrandId, brand.itembrandCode ,  brand.itembrandName,item.itemId,item.itemCode,item.itemName,uom.uomCode\r\n";
                        // Ordering is by brand code, then item code.
                        MarginReport += "   order by brand.itembrandCode,item.itemCode\r\n";
                    }
                    // Same two token names and values as the other non-period branches.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The brand query is now complete text, ready for execution.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 6)
                {
                    // Type 6 groups by item group through item.ItemGroupId. BasicAfterDisc sums
                    // ItemBasicValue minus ItemMinus per line, with negated classes subtracted.
                    // Unlike Quantity and Value, it keeps class -1799999909 lines. Example: basic
                    // 500 with minus 50 on an ordinary line, plus basic 100 with minus 10 on a
                    // negated line, gives 450 − 90 = 360.
                    MarginReport = @"Select
                                 'Group' as Type, 
                                  itemgroup.itemgroupId  as Id, 
                                  itemgroup.itemgroupCode  as Code, 
                                  itemgroup.itemgroupName  as Name, 
                                  item.itemId  as ItemId, 
                                  item.itemCode  as ItemCode, 
                                  item.itemName  as ItemName, 
                                  uom.uomCode  as UomCode, 
                                  :biztclassisrequired as BIZTClassIsRequired , 
                                  :replacefields 
              

               sum(case when bizclass.BizTransactionClassId= -1799999909 then 0      
                                           else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1  
                                              else  detail.GoodQuantity end end)  as Quantity, 


                              sum(case when bizclass.BizTransactionClassId=-1799999909 then 0 
                                           else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1 
                                              else  detail.ItemNetValue end end)   as Value, 


                             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1 
                                             else  detail.ItemBasicValue end)  as BasicValue, 

                             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)  as Cost, 

                      sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1 
                                             else  detail.ItemRealisationValue end)  as Realisation, 

                     round(( CASE
                    WHEN (( Sum(CASE 
                                  WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0
                                  else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                  ELSE detail.GoodQuantity end
                                END) )) = 0 THEN (Sum(CASE
                                                           WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1
                                                           ELSE detail.ItemRealisationValue
                                                         END))
                    ELSE( Sum(CASE
                                WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1
                                ELSE detail.ItemRealisationValue
                              END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909 
                                           then 0
                                           else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                           ELSE detail.GoodQuantity end
                                         END) )
                  END ),4)AS Average,

                round((CASE
                  WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909
                               THEN 0
                               else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                               ELSE detail.GoodQuantity end
                             END) ) = 0 THEN ( Sum(CASE
                                                     WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1
                                                     ELSE detail.ItemBasicValue
                                                   END) )
                  ELSE ( Sum(CASE
                               WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1
                               ELSE detail.ItemBasicValue
                             END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                                              THEN 0
                                              else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                              ELSE detail.GoodQuantity end
                                            END) )
                END),4)  AS AverageBasic,



                (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1 
                                         else  detail.ItemRealisationValue end)   - 
                sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin, 



               round(case when 
                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)  =0.0 then 100.0
            else

                (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1 
                                         else  detail.ItemRealisationValue end)   - 
                sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) /

                          sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)  *100  end,4) as MarginPercentCost, 



                round(case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end)  = 0 then 0  
                else 
                 round(
                 ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end)   -  
                 sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) ) 
                 / 
                sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end) * 100.00 
                ,2) end ,4) as MarginPercentSale, 
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc 


                            from 
                              TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MItemGroup itemgroup,MUOM uom 
                        where 1=1 
                        and  head.BizTransactionTypeId=biztype.BizTransactionTypeId 
                        and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId 
                         and  head.DocumentId=detail.DocumentId 
                         and  detail.ItemId=item.ItemId 
                        and   detail.TransactionUOMId =uom.uomId 
and head.status in (0,1)
                         and   item.ItemGroupId=itemgroup.ItemGroupId
";
                    // The item-group template ends with the ItemGroupId join, and criteria text is
                    // appended after it.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are added before the item-group grouping.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Class grouping for item groups follows the same flag.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row per item group, item, UOM and transaction class.
                        MarginReport += "group by itemgroup.itemgroupId, itemgroup.itemgroupCode ,  itemgroup.itemgroupName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, then item-group code, then item code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,itemgroup.itemgroupCode,item.itemCode\r\n";
                    }
                    else
                    {
                        // One row per item group, item and UOM with classes merged.
                        MarginReport += "group by itemgroup.itemgroupId, itemgroup.itemgroupCode ,  itemgroup.itemgroupName,item.itemId,item.itemCode,item.itemName,uom.uomCode \r\n";
                        // Ordering is by item-group code, then item code.
                        MarginReport += "   order by itemgroup.itemgroupCode,item.itemCode\r\n";
                    }
                    // The token values are the flag and the column fragment built before the
                    // branches.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The item-group query is complete after substitution.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 7)
                {
                    // Type 7 groups by the tax transaction type on the head, joined from
                    // head.TaxTransactionTypeId to MTransactionType.TransactionTypeId. Id is taken
                    // from the head column, while Code and Name come from the joined type. The
                    // status filter sits between the item join and the tax join, which changes
                    // nothing in the result.
                    MarginReport = @"Select 
                            'TaxTransactionType' as Type,
                             head.TaxTransactionTypeId  as Id,
                             taxtype.transactiontypecode  as Code,
                             taxtype.transactiontypeName  as Name,
                             item.itemId  as ItemId,
                             item.itemCode  as ItemCode,
                             item.itemName  as ItemName,
                             uom.UomCode  as UomCode,
                             :biztclassisrequired as BIZTClassIsRequired ,
                             :replacefields
              

                          sum(case when bizclass.BizTransactionClassId= -1799999909 then 0       
                                           else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1  
                                              else  detail.GoodQuantity end end)   as Quantity,


                              sum(case when bizclass.BizTransactionClassId=-1799999909 then 0  
                                           else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1   
                                              else  detail.ItemNetValue end end)  as Value,


                             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
                                             else  detail.ItemBasicValue end)   as BasicValue,

                             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   as Cost,

                      sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1 
                                             else  detail.ItemRealisationValue end)  as Realisation,

                     round(( CASE 
                    WHEN (( Sum(CASE  
                                  WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0 
                                  else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                  ELSE detail.GoodQuantity end 
                                END) )) = 0 THEN (Sum(CASE 
                                                           WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                           ELSE detail.ItemRealisationValue 
                                                         END)) 
                    ELSE( Sum(CASE 
                                WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                ELSE detail.ItemRealisationValue 
                              END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909  
                                           then 0 
                                           else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                           ELSE detail.GoodQuantity end 
                                         END) ) 
                  END ),4) AS Average, 

                round((CASE 
                  WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                               THEN 0 
                               else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                               ELSE detail.GoodQuantity end 
                             END) ) = 0 THEN ( Sum(CASE 
                                                     WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                     ELSE detail.ItemBasicValue 
                                                   END) ) 
                  ELSE ( Sum(CASE 
                               WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                               ELSE detail.ItemBasicValue 
                             END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909  
                                              THEN 0 
                                              else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                              ELSE detail.GoodQuantity end 
                                            END) ) 
                END) ,4) AS AverageBasic, 



                (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



               round(case when  
                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0 
            else 

                (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   -  
                sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                          else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                          sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)   *100  end,4) as MarginPercentCost,



                round(case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)  = 0 then 0   
                else  
                 round( 
                 ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                         else  detail.ItemRealisationValue end)   -   
                 sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
                 /  
                sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end) * 100.00  
                ,2) end,4)   as MarginPercentSale,  
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc


                       from
                         TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MTransactionType taxtype,MUOM uom
                   where 1=1
                   and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                   and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
                    and  head.DocumentId=detail.DocumentId
                    and  detail.ItemId=item.ItemId
and head.status in (0,1)
                   and   head.TaxTransactionTypeId=taxtype.TransactionTypeId
                   and   detail.TransactionUOMId =uom.uomId
";
                    // The tax-type template ends with the UOM join, and criteria conditions follow
                    // it.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are appended next, before grouping.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Class grouping for tax types follows the same flag.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row per tax transaction type, item, UOM and transaction class.
                        MarginReport += "group by head.TaxTransactionTypeId, taxtype.transactiontypeCode ,taxtype.transactiontypeName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering uses class code, then tax type code and name. Item code is not
                        // part of the ordering, so item rows within one tax type have no fixed
                        // order.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,taxtype.transactiontypeCode,taxtype.transactiontypeName\r\n";
                    }
                    else
                    {
                        // One row per tax transaction type, item and UOM with classes merged.
                        MarginReport += "group by head.TaxTransactionTypeId, taxtype.transactiontypeCode ,taxtype.transactiontypeName,item.itemId,item.itemCode,item.itemName,uom.uomCode\r\n";
                        // Ordering is by tax type code, then name. The item order within a tax
                        // type is again left to the database.
                        MarginReport += "   order by taxtype.transactiontypeCode,taxtype.transactiontypeName\r\n";
                    }
                    // Both common tokens are supplied for the tax-type template.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The tax-type query is complete after this call.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 8)
                {
                    // Type 8 groups by route through head.RouteId and also splits rows by SKU,
                    // joined through detail.SKUId. SkuId, SkuCode and SkuName are therefore extra
                    // columns next to the item columns. A line whose SKU or route has no matching
                    // master row is excluded by the inner joins.
                    MarginReport = @"Select 
                 'Route' as Type,
                  head.RouteId  as Id,
                  rou.RouteCode  as Code,
                  rou.RouteName  as Name,
                  item.itemId  as ItemId,
                  item.itemCode  as ItemCode,
                  item.itemName  as ItemName,
                  sku.skuId  as SkuId,
                  sku.skuCode  as SkuCode,
                  sku.skuName  as SkuName,
                  uom.uomCode  as UomCode,
                          :biztclassisrequired as BIZTClassIsRequired ,
                         :replacefields
           

                           sum(case when bizclass.BizTransactionClassId= -1799999909 then 0     
                                       else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1  
                                          else  detail.GoodQuantity end end)  as Quantity,


                          sum(case when bizclass.BizTransactionClassId=-1799999909 then 0   
                                       else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1   
                                          else  detail.ItemNetValue end end)   as Value,


                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1   
                                         else  detail.ItemBasicValue end)   as BasicValue,

                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)   as Cost,

                  sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                         else  detail.ItemRealisationValue end)   as Realisation,

                round( ( CASE 
                WHEN (( Sum(CASE  
                              WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0 
                              else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                              ELSE detail.GoodQuantity end 
                            END) )) = 0 THEN (Sum(CASE 
                                                       WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                       ELSE detail.ItemRealisationValue 
                                                     END)) 
                ELSE( Sum(CASE 
                            WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                            ELSE detail.ItemRealisationValue 
                          END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909  
                                       then 0 
                                       else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                       ELSE detail.GoodQuantity end 
                                     END) ) 
              END ),4) AS Average, 

            round((CASE 
              WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                           THEN 0 
                           else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                           ELSE detail.GoodQuantity end 
                         END) ) = 0 THEN ( Sum(CASE 
                                                 WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                 ELSE detail.ItemBasicValue 
                                               END) ) 
              ELSE ( Sum(CASE 
                           WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                           ELSE detail.ItemBasicValue 
                         END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909  
                                          THEN 0 
                                          else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                          ELSE detail.GoodQuantity end 
                                        END) ) 
            END) ,4) AS AverageBasic, 



            (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end)   -  
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                      else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



           round(case when  
                     sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0 
        else 

            (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end)   -  
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                      else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                      sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)  *100  end,4) as MarginPercentCost,



            round(case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                     else  detail.ItemRealisationValue end)  = 0 then 0   
            else  
             round( 
             ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                     else  detail.ItemRealisationValue end)   -   
             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
             /  
            sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end) * 100.00  
            ,2) end,4)  as MarginPercentSale,  
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc



                 from
                 TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MUOM uom,MRoute rou,MSKU sku
                 where 1=1
                 and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                 and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
                 and  head.DocumentId=detail.DocumentId
                 and  detail.ItemId=item.ItemId
                 and  detail.SKUId=sku.SKUId
and head.status in (0,1)
                 and  detail.TransactionUOMId =uom.uomId
                 and  head.RouteId = rou.RouteId 
";
                    // The route template ends with the RouteId join before criteria are appended.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are appended after the report criteria.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Class grouping for routes follows the same flag.
                    if (BizTClassIsRequired == 0)
                    {
                        // The three SKU columns are grouped along with the route, item, UOM and
                        // class columns, so one item can produce several rows per route, one for
                        // each SKU.
                        MarginReport += "group by head.RouteId, rou.RouteCode ,rou.RouteName,item.itemId,item.itemCode,item.itemName,sku.skuId,sku.skuCode,sku.skuName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, then route code and name. Item and SKU order
                        // within a route is not specified.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,rou.RouteCode,rou.RouteName\r\n";
                    }
                    else
                    {
                        // Without class columns, rows are still split per route, item, SKU and
                        // UOM.
                        MarginReport += "group by head.RouteId, rou.RouteCode ,rou.RouteName,item.itemId,item.itemCode,item.itemName,sku.skuId,sku.skuCode,sku.skuName,uom.uomCode \r\n";
                        // Ordering is by route code and name only.
                        MarginReport += "   order by rou.RouteCode,rou.RouteName\r\n";
                    }
                    // Same two tokens as the other route-independent branches.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The route query is complete after substitution.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 9)
                {
                    // Type 9 reports per sub-period detail row, item group, SKU and item, for the
                    // periods in :periodid, using the same inclusive document-date ranges as Type
                    // 1. Its select list has neither :biztclassisrequired nor :replacefields. The
                    // GROUP BY appended below still contains the class code and name, so rows are
                    // split per class without showing it.
                    MarginReport = @"Select 
                                  'Period' as Type,
                                   gbperioddetail.gbperioddetailId  as Id,
                
                                   gbperioddetail.SubPeriodName  as Name,
                                   itemgroup.itemgroupId  as ItemGroupId,
                                   itemgroup.itemgroupCode  as ItemGroupCode,
                                   itemgroup.itemgroupName  as ItemGroupName,
                                   sku.skuId  as SkuId,
                                   sku.skuCode  as SkuCode,
                                   sku.skuName  as SkuName,
                                   item.itemId  as ItemId,
                                   item.itemCode  as ItemCode,
                                   item.itemName  as ItemName,
                                   uom.uomCode  as UomCode,


                              sum(case when bizclass.BizTransactionClassId= -1799999909 then 0         
                                          else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1  
                                             else  detail.GoodQuantity end end)  as Quantity,


                             sum(case when bizclass.BizTransactionClassId=-1799999909 then 0    
                                          else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1   
                                             else  detail.ItemNetValue end end) as Value, 


                            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
                                            else  detail.ItemBasicValue end) as BasicValue,

                            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                            else  detail.ItemPostedCost*detail.GoodQuantity end)  as Cost,

                     sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                            else  detail.ItemRealisationValue end)  as Realisation,

                    round(( CASE 
                   WHEN (( Sum(CASE  
                                 WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0 
                                 else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                 ELSE detail.GoodQuantity end 
                               END) )) = 0 THEN (Sum(CASE 
                                                          WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                          ELSE detail.ItemRealisationValue 
                                                        END)) 
                   ELSE( Sum(CASE 
                               WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                               ELSE detail.ItemRealisationValue 
                             END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909  
                                          then 0 
                                          else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                          ELSE detail.GoodQuantity end 
                                        END) ) 
                 END ),4) AS Average, 

               round((CASE 
                 WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                              THEN 0 
                              else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                              ELSE detail.GoodQuantity end 
                            END) ) = 0 THEN ( Sum(CASE 
                                                    WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                    ELSE detail.ItemBasicValue 
                                                  END) ) 
                 ELSE ( Sum(CASE 
                              WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                              ELSE detail.ItemBasicValue 
                            END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909  
                                             THEN 0 
                                             else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                             ELSE detail.GoodQuantity end 
                                           END) ) 
               END) ,4) AS AverageBasic, 



               (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                        else  detail.ItemRealisationValue end)   -  
               sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



              round(case when  
                        sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                            else  detail.ItemPostedCost*detail.GoodQuantity end)  =0.0 then 100.0 
           else 

               (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                        else  detail.ItemRealisationValue end)   -  
               sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                        else  detail.ItemPostedCost*detail.GoodQuantity end)   *100  end,4) as MarginPercentCost,



               round(case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                        else  detail.ItemRealisationValue end)  = 0 then 0   
               else  
                round( 
                ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                        else  detail.ItemRealisationValue end)   -   
                sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                        else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
                /  
               sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                        else  detail.ItemRealisationValue end) * 100.00  
               ,2) end,4)  as MarginPercentSale,  
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc

                             from
                               TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MUOM uom,MGBPeriod period ,MGBPeriodDetail gbperioddetail,MItemGroup itemgroup,MSKU sku
                         where 1=1
                         and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                         and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
                      and  head.DocumentId=detail.DocumentId
                      and  detail.ItemId=item.ItemId
                      and  detail.TransactionUOMId =uom.uomId
                      and  period.GBPeriodId=gbperioddetail.GBPeriodId
                      and  detail.SKUId=sku.SKUId
                      and  item.ItemGroupId=itemgroup.ItemGroupId
and head.status in (0,1)
                      and  period.GBPeriodId in(:periodid) 
                      and head.DOCUMENTDATE>=gbperioddetail.SubPeriodFromDate
                      and head.DOCUMENTDATE <=gbperioddetail.SubPeriodToDate
";
                    // The Type 9 template ends with the sub-period date conditions, and criteria
                    // follow them in the WHERE clause.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are appended before the fixed grouping of this branch.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // This branch does not consult BizTClassIsRequired. Its single GROUP BY always
                    // includes the sub-period detail id, item group, SKU, item, UOM and class
                    // columns.
                    MarginReport += " group by gbperioddetail.gbperioddetailId,gbperioddetail.SubPeriodName,itemgroup.itemgroupId,itemgroup.itemgroupCode,itemgroup.itemgroupName,sku.skuId,sku.skuCode,sku.skuName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                    // Ordering is by sub-period detail id, then class code, then item-group code.
                    MarginReport += "  order by gbperioddetail.gbperioddetailId,bizclass.BIZTRANSACTIONCLASSCODE,itemgroup.itemgroupCode\r\n";

                    // The period token is passed together with the two common tokens, matching the
                    // name list used in Type 1.
                    var FinalParameter = new[] { "periodid", "biztclassisrequired", "replacefields" };
                    // PeriodId is the sanitised list. Type 9 has no empty-list check of its own,
                    // unlike Type 1.
                    var FinalValues = new object[] { PeriodId, BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // After substitution the Type 9 query is complete.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 10)
                {
                    // Only AreaType 0 produces the country layout. Any other value, including -1
                    // when the criterion is absent, builds the city layout.
                    if (AreaType == 0)
                    {
                        // Country grouping reaches the country through the head's party branch.
                        // MAddress rows with ObjectTypeId -1899999839 and ObjectId equal to the
                        // branch id are joined, and then address.CountryId. Lines whose branch has
                        // no such address are excluded by the inner joins.
                        MarginReport = @"Select 
                        'Country' as Type,
                         country.CountryId  as Id,
                         country.CountryCode  as Code,
                         country.CountryName  as Name,
                         item.itemId  as ItemId,
                         item.itemCode  as ItemCode,
                         item.itemName  as ItemName,
                         uom.uomCode  as UomCode,
                         :biztclassisrequired as BIZTClassIsRequired ,
                         :replacefields
                          sum(case when bizclass.BizTransactionClassId= -1799999909 then 0     
                                       else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1   
                                          else  detail.GoodQuantity end end)   as Quantity,


                          sum(case when bizclass.BizTransactionClassId=-1799999909 then 0    
                                       else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1  
                                          else  detail.ItemNetValue end end)  as Value, 


                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1   
                                         else  detail.ItemBasicValue end) as BasicValue,

                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                         else  detail.ItemPostedCost*detail.GoodQuantity end) as Cost,

                  sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   as Realisation,

                 round(( CASE 
                WHEN (( Sum(CASE  
                              WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0 
                              else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                              ELSE detail.GoodQuantity end 
                            END) )) = 0 THEN (Sum(CASE 
                                                       WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                       ELSE detail.ItemRealisationValue 
                                                     END)) 
                ELSE( Sum(CASE 
                            WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                            ELSE detail.ItemRealisationValue 
                          END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909  
                                       then 0 
                                       else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                       ELSE detail.GoodQuantity end 
                                     END) ) 
              END ),4)AS Average, 

            round((CASE 
              WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                           THEN 0 
                           else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                           ELSE detail.GoodQuantity end 
                         END) ) = 0 THEN ( Sum(CASE 
                                                 WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                 ELSE detail.ItemBasicValue 
                                               END) ) 
              ELSE ( Sum(CASE 
                           WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                           ELSE detail.ItemBasicValue 
                         END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909  
                                          THEN 0 
                                          else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                          ELSE detail.GoodQuantity end 
                                        END) ) 
            END),4)  AS AverageBasic, 



            (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                     else  detail.ItemRealisationValue end)   -  
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                      else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



           round(case when  
                     sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)  =0.0 then 100.0 
        else 

            (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end)   -  
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                      else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                      sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)   *100  end,4) as MarginPercentCost,



            round(case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                     else  detail.ItemRealisationValue end)  = 0 then 0   
            else  
             round( 
             ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                     else  detail.ItemRealisationValue end)   -   
             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
             /  
            sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end) * 100.00  
            ,2) end ,4)  as MarginPercentSale,  
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc

                   from
                     TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MPartyBranch partybranch,MAddress address,MCountry country,MBIZTransactionClass bizclass,MUOM uom
               where 1=1
                and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
                and  head.DocumentId=detail.DocumentId
                and  detail.ItemId=item.ItemId
                and  head.PartyBranchId=partybranch.PartyBranchId
and head.status in (0,1)
                and  address.ObjectTypeId=-1899999839
                and  partybranch.partybranchId=address.ObjectId
                and  address.CountryId=country.countryId
                and   detail.TransactionUOMId =uom.uomId 
";

                        // The country template ends with the UOM join, and criteria text follows
                        // it.
                        MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                        // User criteria are added next, before grouping.
                        MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                        // Class grouping for countries follows the same flag.
                        if (BizTClassIsRequired == 0)
                        {
                            // One row per country, item, UOM and transaction class.
                            MarginReport += "group by country.countryId, country.countryCode ,  country.countryName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                            // Ordering is by class code, then country code, then item code.
                            MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,country.countryCode,item.itemCode\r\n";
                        }
                        else
                        {
                            // One row per country, item and UOM with classes merged.
                            MarginReport += "group by country.countryId, country.countryCode ,  country.countryName,item.itemId,item.itemCode,item.itemName,uom.uomCode\r\n";
                            // Ordering is by country code, then item code.
                            MarginReport += "   order by country.countryCode,item.itemCode\r\n";
                        }
                        // Both common tokens are substituted for the country template.
                        var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                        var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                        // The country query is complete after this call.
                        MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                    }
                    else
                    {
                        // City grouping uses the same branch-address path but joins
                        // address.CityId. Unlike most branches, Average, AverageBasic and
                        // MarginPercentCost are not wrapped in round(...,4) here, so they come
                        // back at full precision. MarginPercentSale is still rounded to 2 places.
                        MarginReport = @"Select 
                        'City' as Type,
                         city.cityId  as Id,
                         city.cityCode  as Code,
                         city.cityName  as Name,
                         item.itemId  as ItemId,
                         item.itemCode  as ItemCode,
                         item.itemName  as ItemName,
                         uom.uomCode  as UomCode,
                         :biztclassisrequired as BIZTClassIsRequired ,
                         :replacefields
                        sum(case when bizclass.BizTransactionClassId= -1799999909 then 0       
                                       else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1   
                                          else  detail.GoodQuantity end end)   as Quantity,


                          sum(case when bizclass.BizTransactionClassId=-1799999909 then 0  
                                       else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1  
                                          else  detail.ItemNetValue end end)   as Value, 


                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
                                         else  detail.ItemBasicValue end)   as BasicValue,

                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)  as Cost,

                  sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)  as Realisation,

                 ( CASE 
                WHEN (( Sum(CASE  
                              WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0 
                              else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                              ELSE detail.GoodQuantity end 
                            END) )) = 0 THEN (Sum(CASE 
                                                       WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                       ELSE detail.ItemRealisationValue 
                                                     END)) 
                ELSE( Sum(CASE 
                            WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                            ELSE detail.ItemRealisationValue 
                          END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909  
                                       then 0 
                                       else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                       ELSE detail.GoodQuantity end 
                                     END) ) 
              END ) AS Average, 

            (CASE 
              WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                           THEN 0 
                           else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                           ELSE detail.GoodQuantity end 
                         END) ) = 0 THEN ( Sum(CASE 
                                                 WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                 ELSE detail.ItemBasicValue 
                                               END) ) 
              ELSE ( Sum(CASE 
                           WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                           ELSE detail.ItemBasicValue 
                         END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909  
                                          THEN 0 
                                          else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                          ELSE detail.GoodQuantity end 
                                        END) ) 
            END)  AS AverageBasic, 



            (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end)   -  
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                      else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



           case when  
                     sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                         else  detail.ItemPostedCost*detail.GoodQuantity end) =0.0 then 100.0 
        else 

            (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end)   -  
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                      else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                      sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)  *100  end as MarginPercentCost,



            case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                     else  detail.ItemRealisationValue end)  = 0 then 0   
            else  
             round( 
             ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                     else  detail.ItemRealisationValue end)   -   
             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
             /  
            sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end) * 100.00  
            ,2) end   as MarginPercentSale,  
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1 
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc

                   from
                     tMMHead head,tMMDetail detail,mItem item,mBIZTransactionType biztype,mPartyBranch partybranch,mAddress address,mCity city,mBIZTransactionClass bizclass,mUOM uom
               where 1=1
                and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
                and  head.DocumentId=detail.DocumentId
                and  detail.ItemId=item.ItemId
and head.status in (0,1)
                and  head.PartyBranchId=partybranch.PartyBranchId
                and  address.ObjectTypeId=-1899999839
                and  partybranch.partybranchId=address.ObjectId
                and  address.CityId=city.CityId
                and   detail.TransactionUOMId =uom.uomId
";
                        // The city template ends with the UOM join, and criteria conditions follow
                        // it.
                        MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                        // User criteria are appended before the city grouping.
                        MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                        // Class grouping for cities follows the same flag.
                        if (BizTClassIsRequired == 0)
                        {
                            // One row per city, item, UOM and transaction class.
                            MarginReport += "group by city.cityId, city.cityCode ,  city.cityName ,item.itemId,item.itemCode,item.itemName,uom.uomCode ,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                            // Ordering is by class code, then city code, then item code.
                            MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,city.cityCode ,item.itemCode\r\n";
                        }
                        else
                        {
                            // One row per city, item and UOM with classes merged.
                            MarginReport += "group by city.cityId, city.cityCode ,  city.cityName ,item.itemId,item.itemCode,item.itemName,uom.uomCode \r\n";
                            // Ordering is by city code, then item code.
                            MarginReport += "   order by city.cityCode ,item.itemCode\r\n";
                        }
                        // Both common tokens are supplied for the city template.
                        var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                        var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                        // The city query is complete after substitution.
                        MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                    }
                }
                else if (Type == 11)
                {
                    // Type 11 groups by allocation through head.AllocationId. Code is taken from
                    // allocationShortName, and Name from allocationName. Heads without a matching
                    // allocation row drop out of the join.
                    MarginReport = @"Select
                        'Allocation' as Type,
                         allocation.allocationId  as Id,
                         allocation.allocationShortName  as Code,
                         allocation.allocationName  as Name,
                         item.itemId  as ItemId,
                         item.itemCode  as ItemCode,
                         item.itemName  as ItemName,
                         uom.uomCode  as UomCode,
                         :biztclassisrequired as BIZTClassIsRequired ,
                         :replacefields
          
                       sum(case when bizclass.BizTransactionClassId= -1799999909 then 0   
                                       else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1      
                                      else  detail.GoodQuantity end end) as Quantity,


                          sum(case when bizclass.BizTransactionClassId=-1799999909 then 0 
                                       else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1 
                                          else  detail.ItemNetValue end end)  as Value, 


                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1 
                                         else  detail.ItemBasicValue end)   as BasicValue,

                         sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)  as Cost,

                  sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                         else  detail.ItemRealisationValue end)   as Realisation,

                 round(( CASE
                WHEN (( Sum(CASE 
                              WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0
                              else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                              ELSE detail.GoodQuantity end
                            END) )) = 0 THEN (Sum(CASE
                                                       WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1
                                                       ELSE detail.ItemRealisationValue
                                                     END))
                ELSE( Sum(CASE
                            WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1
                            ELSE detail.ItemRealisationValue
                          END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909 
                                       then 0
                                       else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                       ELSE detail.GoodQuantity end
                                     END) )
              END ),4) AS Average,

            round((CASE
              WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909
                           THEN 0
                           else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                           ELSE detail.GoodQuantity end
                         END) ) = 0 THEN ( Sum(CASE
                                                 WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1
                                                 ELSE detail.ItemBasicValue
                                               END) )
              ELSE ( Sum(CASE
                           WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1
                           ELSE detail.ItemBasicValue
                         END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                                          THEN 0
                                          else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                          ELSE detail.GoodQuantity end
                                        END) )
            END),4)  AS AverageBasic,



            (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1 
                                     else  detail.ItemRealisationValue end)   - 
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                      else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



           round(case when 
                     sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                         else  detail.ItemPostedCost*detail.GoodQuantity end)  =0.0 then 100.0
        else

            (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1 
                                     else  detail.ItemRealisationValue end)   - 
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                      else  detail.ItemPostedCost*detail.GoodQuantity end)) /

                      sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)  *100  end,4) as MarginPercentCost,



            round(case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end)  = 0 then 0  
            else 
             round(
             ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1   
                                     else  detail.ItemRealisationValue end)   -  
             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1   
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)) ) 
             / 
            sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                     else  detail.ItemRealisationValue end) * 100.00 
            ,2) end,4) as MarginPercentSale,
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ItemMinus) * -1
                          else  (detail.ItemBasicValue - detail.ItemMinus) end) as BasicAfterDisc



                   from
                     TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MAllocation allocation,MUOM uom
               where 1=1
                and  head.AllocationId=allocation.AllocationId
                and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
                and  head.DocumentId=detail.DocumentId
and head.status in (0,1)
                and  detail.ItemId=item.itemId
                and   detail.TransactionUOMId =uom.uomId
";
                    // The allocation template ends with the UOM join before criteria are applied.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are appended after the report criteria.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Class grouping for allocations follows the same flag.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row per allocation, item, UOM and transaction class.
                        MarginReport += "group by allocation.allocationId,allocation.allocationName,allocation.allocationShortName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, then allocation name rather than short name,
                        // then item code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE, allocation.allocationName,item.itemCode\r\n";
                    }
                    else
                    {
                        // One row per allocation, item and UOM with classes merged.
                        MarginReport += "group by allocation.allocationId,allocation.allocationName,allocation.allocationShortName,item.itemId,item.itemCode,item.itemName,uom.uomCode\r\n";
                        // Ordering is by allocation name, then item code.
                        MarginReport += "   order by  allocation.allocationName,item.itemCode\r\n";
                    }
                    // Both common tokens are supplied for the allocation template.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The allocation query is complete after this call.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 12)
                {
                    // Type 12 groups by business transaction type. The template joins no further
                    // master table, and unlike the other branches it has no head.status condition,
                    // so heads of any status are aggregated unless the criteria add a status
                    // filter.
                    MarginReport = @"Select
                       'BIZTransactionType' as Type,
                        biztype.BizTransactionTypeId  as Id,
                        biztype.BizTransactionTypeCode  as Code,
                        biztype.BizTransactionTypeName  as Name,
                        item.itemId  as ItemId,
                        item.itemCode  as ItemCode,
                        item.itemName  as ItemName,
                        uom.uomCode  as UomCode,
                        :biztclassisrequired as BIZTClassIsRequired ,
                        :replacefields
          

                      sum(case when bizclass.BizTransactionClassId= -1799999909 then 0 
                                      else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1 
                                         else  detail.GoodQuantity end end)  as Quantity,


                         sum(case when bizclass.BizTransactionClassId=-1799999909 then 0 
                                      else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1 
                                         else  detail.ItemNetValue end end)   as Value, 


                        sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1 
                                        else  detail.ItemBasicValue end)   as BasicValue,

                        sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                        else  detail.ItemPostedCost*detail.GoodQuantity end)   as Cost,

                 sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1 
                                        else  detail.ItemRealisationValue end)   as Realisation,

                round(( CASE
               WHEN (( Sum(CASE 
                             WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0
                             else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                             ELSE detail.GoodQuantity end
                           END) )) = 0 THEN (Sum(CASE
                                                      WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1
                                                      ELSE detail.ItemRealisationValue
                                                    END))
               ELSE( Sum(CASE
                           WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1
                           ELSE detail.ItemRealisationValue
                         END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909 
                                      then 0
                                      else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                      ELSE detail.GoodQuantity end
                                    END) )
             END ),4) AS Average,

           round((CASE
             WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909
                          THEN 0
                          else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                          ELSE detail.GoodQuantity end
                        END) ) = 0 THEN ( Sum(CASE
                                                WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1
                                                ELSE detail.ItemBasicValue
                                              END) )
             ELSE ( Sum(CASE
                          WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1
                          ELSE detail.ItemBasicValue
                        END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                                         THEN 0
                                         else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1
                                         ELSE detail.GoodQuantity end
                                       END) )
           END) ,4) AS AverageBasic,



           (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                    else  detail.ItemRealisationValue end)   - 
           sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



          round(case when 
                    sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                        else  detail.ItemPostedCost*detail.GoodQuantity end)  =0.0 then 100.0
       else

           (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1 
                                    else  detail.ItemRealisationValue end)   - 
           sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                     else  detail.ItemPostedCost*detail.GoodQuantity end)) /

                     sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1 
                                    else  detail.ItemPostedCost*detail.GoodQuantity end) *100  end,4) as MarginPercentCost,



           round(case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                    else  detail.ItemRealisationValue end)  = 0 then 0  
           else 
            round(
            ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                    else  detail.ItemRealisationValue end)   -  
            sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                    else  detail.ItemPostedCost*detail.GoodQuantity end)) ) 
            / 
           sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                    else  detail.ItemRealisationValue end) * 100.00 
           ,2) end,4)  as MarginPercentSale,
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ITEMMINUS) * -1
                          else  (detail.ItemBasicValue - detail.ITEMMINUS) end) as BasicAfterDisc


                  from
                    TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MUOM uom
              where 1=1
               and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
               and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
               and  head.DocumentId=detail.DocumentId
               and  detail.ItemId=item.itemId
               and  detail.TransactionUOMId =uom.uomId
";
                    // The transaction-type template ends with the UOM join, and criteria follow
                    // it.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are appended before grouping.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Class grouping for transaction types follows the same flag. Each transaction
                    // type maps to one class through the biztype join.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row per transaction type, item, UOM and class.
                        MarginReport += "group by biztype.BizTransactionTypeId,biztype.BizTransactionTypeCode,biztype.BizTransactionTypeName,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, then transaction type code, then item code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,biztype.BizTransactionTypeCode,item.itemCode\r\n";
                    }
                    else
                    {
                        // One row per transaction type, item and UOM with class columns left out.
                        MarginReport += "group by biztype.BizTransactionTypeId,biztype.BizTransactionTypeCode,biztype.BizTransactionTypeName,item.itemId,item.itemCode,item.itemName,uom.uomCode \r\n";
                        // Ordering is by transaction type code, then item code.
                        MarginReport += "   order by biztype.BizTransactionTypeCode,item.itemCode\r\n";
                    }
                    // Both common tokens are supplied for the transaction-type template.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The transaction-type query is complete after substitution.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 13)
                {
                    // Type 13 groups by item alone, so Id, Code and Name repeat the item columns.
                    // As in the city layout, Average, AverageBasic and MarginPercentCost have no
                    // round(...,4) wrapper, and MarginPercentSale keeps its 2-place rounding.
                    MarginReport = @"Select 
                                     'Item' as Type,
                                      item.itemId  as Id,
                                      item.itemCode  as Code,
                                      item.itemName  as Name,
                                      item.itemId  as ItemId,
                                      item.itemCode  as ItemCode,
                                      item.itemName  as ItemName,
                                      uom.uomCode  as UomCode,
                                      :biztclassisrequired as BIZTClassIsRequired ,
                                      :replacefields
              

                   sum(case when bizclass.BizTransactionClassId= -1799999909 then 0         
                                               else case  when  bizclass.BizTransactionClassId  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1 
                                                  else  detail.GoodQuantity end end)  as Quantity,


                                  sum(case when bizclass.BizTransactionClassId=-1799999909 then 0   
                                               else case  when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1   
                                                  else  detail.ItemNetValue end end)   as Value, 


                                 sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
                                                 else  detail.ItemBasicValue end)  as BasicValue,

                                 sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                                 else  detail.ItemPostedCost*detail.GoodQuantity end)  as Cost,

                          sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                                 else  detail.ItemRealisationValue end)  as Realisation,

                         ( CASE 
                        WHEN (( Sum(CASE  
                                      WHEN bizclass.BizTransactionClassId=-1799999909 THEN 0 
                                      else case when bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                      ELSE detail.GoodQuantity end 
                                    END) )) = 0 THEN (Sum(CASE 
                                                               WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                                               ELSE detail.ItemRealisationValue 
                                                             END)) 
                        ELSE( Sum(CASE 
                                    WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                                    ELSE detail.ItemRealisationValue 
                                  END) / Sum(CASE when bizclass.BizTransactionClassId= -1799999909  
                                               then 0 
                                               else case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                               ELSE detail.GoodQuantity end 
                                             END) ) 
                      END )AS Average, 

                    (CASE 
                      WHEN ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909 
                                   THEN 0 
                                   else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                   ELSE detail.GoodQuantity end 
                                 END) ) = 0 THEN ( Sum(CASE 
                                                         WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                                         ELSE detail.ItemBasicValue 
                                                       END) ) 
                      ELSE ( Sum(CASE 
                                   WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                                   ELSE detail.ItemBasicValue 
                                 END) ) / ( Sum(CASE when bizclass.BizTransactionClassId=-1799999909  
                                                  THEN 0 
                                                  else case WHEN bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                                                  ELSE detail.GoodQuantity end 
                                                END) ) 
                    END)  AS AverageBasic, 



                    (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                                             else  detail.ItemRealisationValue end)   -  
                    sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                              else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,



                   case when  
                             sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                                 else  detail.ItemPostedCost*detail.GoodQuantity end)  =0.0 then 100.0 
                else 

                    (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                                             else  detail.ItemRealisationValue end)   -  
                    sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                              else  detail.ItemPostedCost*detail.GoodQuantity end)) / 

                              sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1  
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)  *100  end as MarginPercentCost,



                    case when sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                             else  detail.ItemRealisationValue end)  = 0 then 0   
                    else  
                     round( 
                     ( (sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                                             else  detail.ItemRealisationValue end)   -   
                     sum(case when   bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                                             else  detail.ItemPostedCost*detail.GoodQuantity end)) )  
                     /  
                    sum(case when  bizclass.BizTransactionClassId in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                                             else  detail.ItemRealisationValue end) * 100.00  
                    ,2) end  as MarginPercentSale,  
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ITEMMINUS) * -1 
                          else  (detail.ItemBasicValue - detail.ITEMMINUS) end) as BasicAfterDisc


                                from
                                  TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MUOM uom
                            where 1=1
                            and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
                            and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
                             and  head.DocumentId=detail.DocumentId
                             and  detail.ItemId=item.ItemId
and head.status in (0,1)
                            and   detail.TransactionUOMId =uom.uomId
";
                    // The item template ends with the UOM join before criteria are appended.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are added next, ahead of grouping.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Class grouping for items follows the same flag.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row per item, UOM and transaction class. An item sold in two UOMs
                        // yields two rows.
                        MarginReport += "group by item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, then item code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,item.itemCode\r\n";
                    }
                    else
                    {
                        // One row per item and UOM with classes merged.
                        MarginReport += "group by item.itemId,item.itemCode,item.itemName,uom.uomCode \r\n";
                        // Ordering is by item code alone.
                        MarginReport += "   order by item.itemCode\r\n";
                    }
                    // Both common tokens are supplied, although the item template uses them the
                    // same way as the others.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The item query is complete after this call.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else if (Type == 14)
                {
                    // Type 14 groups by the head's incharge employee together with the vehicle
                    // joined through head.VEHICLEID. Its select list always carries the class code
                    // and name and a literal 0 for BIZTClassIsRequired. There are no
                    // :biztclassisrequired or :replacefields tokens, whatever the caller's flag.
                    MarginReport = @"Select 
          'SalesPerson' as Type,
          emp.employeeid  as Id,
          emp.employeeCode  as Code,
          emp.employeeName  as Name,
          v.VEHICLENUMBER as VehicleNumber,
          item.itemId  as ItemId,
          item.itemCode  as ItemCode,
          item.itemName  as ItemName,
          uom.uomCode  as UomCode,
          0 as BIZTClassIsRequired ,
          bizclass.BIZTRANSACTIONCLASSCODE as BIZTransactionClassCode,
          bizclass.BIZTRANSACTIONCLASSNAME as BIZTransactionClassName,
		  sum(case when bizclass.biztransactionclassid= -1799999909 then 0
              else case  when  bizclass.biztransactionclassid  in(-1799999903,-1799999922,-1399999909)  then detail.GoodQuantity * -1  
              else  detail.GoodQuantity end end) as Quantity,
          sum(case when bizclass.biztransactionclassid=-1799999909 then 0
              else case  when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemNetValue * -1  
              else  detail.ItemNetValue end end)  as Value,
		  sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemBasicValue * -1  
              else  detail.ItemBasicValue end)   as BasicValue,
          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
              else  detail.ItemPostedCost*detail.GoodQuantity end)   as Cost,
          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
              else  detail.ItemRealisationValue end)   as Realisation,
         round(( CASE 
              WHEN (( Sum(CASE 
                    WHEN bizclass.biztransactionclassid=-1799999909 THEN 0
                    else case when bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                    ELSE detail.GoodQuantity end
              END) )) = 0 THEN (Sum(CASE
                    WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                    ELSE detail.ItemRealisationValue
              END)) 
              ELSE( Sum(CASE 
                    WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemRealisationValue * -1 
                    ELSE detail.ItemRealisationValue 
              END) / Sum(CASE when bizclass.biztransactionclassid= -1799999909 
                    then 0 
                    else case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                    ELSE detail.GoodQuantity end 
              END) ) END ),4) AS Average,
         round((CASE 
               WHEN ( Sum(CASE when bizclass.biztransactionclassid=-1799999909 
               THEN 0
               else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
               ELSE detail.GoodQuantity end 
          END) ) = 0 THEN ( Sum(CASE 
                WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                ELSE detail.ItemBasicValue 
                END) )
          ELSE ( Sum(CASE 
                WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.ItemBasicValue * -1 
                ELSE detail.ItemBasicValue
                END) ) / ( Sum(CASE when bizclass.biztransactionclassid=-1799999909  
                THEN 0
                else case WHEN bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  THEN detail.GoodQuantity * -1 
                ELSE detail.GoodQuantity end 
          END) )  END),4)  AS AverageBasic,
         (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1  
                else  detail.ItemRealisationValue end)   - 
          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                else  detail.ItemPostedCost*detail.GoodQuantity end)) as Margin,
          round(case when  
          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                else  detail.ItemPostedCost*detail.GoodQuantity end)   =0.0 then 100.0 
                else (sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1  
                else  detail.ItemRealisationValue end)   -  
          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1  
                else  detail.ItemPostedCost*detail.GoodQuantity end)) / 
          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemPostedCost*detail.GoodQuantity * -1  
                else  detail.ItemPostedCost*detail.GoodQuantity end)  *100  end,4) as MarginPercentCost,

          round(case when sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                else  detail.ItemRealisationValue end)  = 0 then 0  
          else  
          round(
          ((sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemRealisationValue * -1    
                else  detail.ItemRealisationValue end)   -   
          sum(case when   bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)   then detail.ItemPostedCost*detail.GoodQuantity * -1    
                else  detail.ItemPostedCost*detail.GoodQuantity end)) )  /  
          sum(case when  bizclass.biztransactionclassid in(-1799999903,-1799999922,-1399999909)  then detail.ItemRealisationValue * -1   
                else  detail.ItemRealisationValue end) * 100.00,2) end,4)  as MarginPercentSale,  
            sum(case when   bizclass.BIZTRANSACTIONCLASSID in (-1799999903,-1799999922,-1399999909)   then(detail.ItemBasicValue - detail.ITEMMINUS) * -1 
                          else  (detail.ItemBasicValue - detail.ITEMMINUS) end) as BasicAfterDisc
          from
          TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MEmployee emp,MUOM uom,MVEHICLE v
               where 1=1
         and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
		 and  biztype.biztransactionclassid=bizclass.biztransactionclassid
		 and  head.DocumentId=detail.DocumentId
and head.status in (0,1)
		 and  detail.ItemId=item.ItemId
		 and   detail.TransactionUOMId =uom.uomId
		 and   head.InchargeId =emp.employeeid
		 and head.VEHICLEID =v.VEHICLEID 
";
                    // The employee-vehicle template ends with the vehicle join, and criteria
                    // follow it.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, CriteriaDTO, LoginDTO);
                    // User criteria are appended before grouping.
                    MarginReport = ApplyMarginCriteriaSQLNEW(MarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The GROUP BY still depends on the flag, while the select list of this branch
                    // does not.
                    if (BizTClassIsRequired == 0)
                    {
                        // One row per employee, vehicle number, item, UOM and class.
                        MarginReport += "group by emp.employeeid, emp.employeeCode, emp.employeeName,v.VEHICLENUMBER,item.itemId,item.itemCode,item.itemName,uom.uomCode,bizclass.BIZTRANSACTIONCLASSCODE,bizclass.BIZTRANSACTIONCLASSNAME \r\n";
                        // Ordering is by class code, employee code, vehicle number, then item
                        // code.
                        MarginReport += "   order by bizclass.BIZTRANSACTIONCLASSCODE,emp.employeeCode,v.VEHICLENUMBER,item.itemCode\r\n";
                    }
                    else
                    {
                        // This grouping leaves out the class columns while the template still
                        // selects them.
                        MarginReport += "group by emp.employeeid, emp.employeeCode, emp.employeeName,v.VEHICLENUMBER,item.itemId,item.itemCode,item.itemName,uom.uomCode \r\n";
                        // Ordering is by employee code, vehicle number, then item code.
                        MarginReport += "   order by emp.employeeCode,v.VEHICLENUMBER,item.itemCode\r\n";
                    }
                    // The token arrays are passed as in the other branches. This template contains
                    // neither token name.
                    var FinalParameter = new[] { "biztclassisrequired", "replacefields" };
                    var FinalValues = new object[] { BizTClassIsRequired, ReplaceBizTransactionClassIdFields };
                    // The text returned here is the final employee-vehicle query.
                    MarginReport = _CommonFunctionFrameDAL.ChangedByNamedParam(MarginReport, FinalParameter, FinalValues);
                }
                else
                {
                    // Any Type outside 0 to 14 reaches this line and is rejected with UNIB0134
                    // before any totals query is built.
                    throw new NotFoundException(ExceptionMessages.UNIB0134);
                }
                // The totals query sums net value, basic value, cost, realisation and margin over
                // all matching lines with no sign change by class and no grouping.
                // FinalMarginPercentCost is 100 when total cost is 0 or the largest ItemPostedCost
                // is 0; otherwise it is margin over cost × 100, rounded to 2.
                // FinalMarginPercentSale divides by net value, counting each zero net value as 1.
                // Example: net values 0 and 500 give a divisor of 501.
                FinalMarginReport = @"Select 
                     sum( detail.ItemNetValue) as FinalNetValue, 
                     sum( detail.ItemBasicValue) as FinalBasicValue, 
                     sum(detail.ItemPostedCost*detail.GoodQuantity) as FinalCost,
                     sum(  detail.ItemRealisationValue) as FinalRealisation,
                     sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) as FinalMargin,
                     case when sum((detail.ItemPostedCost*detail.GoodQuantity)) =0 then 100 else case when max(detail.ItemPostedCost)<>0 then round  ((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) else 100 end end as FinalMarginPercentCost,
                     round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/sum( case when detail.ItemNetValue=0 then 1 else  detail.ItemNetValue end)*100,2) as FinalMarginPercentSale
                 from
                  TMMHead head,TMMDetail detail,MItem item,MBIZTransactionType biztype,MBIZTransactionClass bizclass,MPartyBranch partybranch,MAddress address,MParty party,MUOM uom
            where 1=1
            and  head.BizTransactionTypeId=biztype.BizTransactionTypeId
            and  biztype.BizTransactionClassId=bizclass.BizTransactionClassId
             and  head.DocumentId=detail.DocumentId
             and   head.PartyId=party.PartyId 
             and   detail.TransactionUOMId =uom.uomId
             and  detail.ItemId=item.ItemId
            and  head.PartyBranchId=partybranch.PartyBranchId
and head.status in (0,1)
            and  address.ObjectTypeId=-1899999839
            and  partybranch.partybranchId=address.ObjectId
";

                // The totals query gets the same report criteria as the main query, so both cover
                // the same filtered documents. It has no Type-specific filters such as the Type 3
                // OU list.
                FinalMarginReport = ApplyMarginCriteriaSQLNEW(FinalMarginReport, CriteriaDTO, LoginDTO);
                // User criteria are applied second here too. The totals text contains no named
                // tokens, so it is not passed through ChangedByNamedParam.
                FinalMarginReport = ApplyMarginCriteriaSQLNEW(FinalMarginReport, LoginDTO.UserCriteriaDTO, LoginDTO);
                // When Count is true, neither report query runs and the method returns the text
                // "0". The Type 3 OU lookup has already run by then.
                if (Count == false)
                {
                    // Only the main query is paged with FirstNumber and MaxResult. The totals
                    // below describe the whole filtered set, not just this page.
                    IList<MarginDetailReportNewDTO> MarginDetailReportNewDTOList = _GenericNhibernateFrameDAL.ExceuteSelectQuery<MarginDetailReportNewDTO>(MarginReport, LoginDTO, FirstNumber, MaxResult);

                    // The totals run with -1, -1 and are expected to give one aggregate row. Only
                    // element 0 is read below.
                    IList<MarginDetailReportNewDTO> MarginDetailReportNewDTOListTemp = _GenericNhibernateFrameDAL.ExceuteSelectQuery<MarginDetailReportNewDTO>(FinalMarginReport, LoginDTO, -1, -1);
                    // Each row on the page receives the same totals, so any one row carries the
                    // grand figures.
                    for (int Index = 0; Index < MarginDetailReportNewDTOList.Count; Index++)
                    {
                        // If the totals query returns no rows, the Final fields keep whatever
                        // values the DTO held after mapping.
                        if (MarginDetailReportNewDTOListTemp.Count > 0)
                        {
                            // FinalQuantity is copied from the totals row. The totals query
                            // selects no column of that name.
                            MarginDetailReportNewDTOList[Index].FinalQuantity = MarginDetailReportNewDTOListTemp[0].FinalQuantity;
                            MarginDetailReportNewDTOList[Index].FinalNetValue = MarginDetailReportNewDTOListTemp[0].FinalNetValue;
                            MarginDetailReportNewDTOList[Index].FinalBasicValue = MarginDetailReportNewDTOListTemp[0].FinalBasicValue;
                            MarginDetailReportNewDTOList[Index].FinalCost = MarginDetailReportNewDTOListTemp[0].FinalCost;
                            MarginDetailReportNewDTOList[Index].FinalRealisation = MarginDetailReportNewDTOListTemp[0].FinalRealisation;
                            // FinalAverage and FinalAverageBasic are copied from the totals row in
                            // the same way. The totals select list has no columns named after them
                            // either.
                            MarginDetailReportNewDTOList[Index].FinalAverage = MarginDetailReportNewDTOListTemp[0].FinalAverage;
                            MarginDetailReportNewDTOList[Index].FinalAverageBasic = MarginDetailReportNewDTOListTemp[0].FinalAverageBasic;
                            // FinalMargin is realisation minus posted cost times quantity, summed
                            // over every line in the totals query.
                            MarginDetailReportNewDTOList[Index].FinalMargin = MarginDetailReportNewDTOListTemp[0].FinalMargin;
                            MarginDetailReportNewDTOList[Index].FinalMarginPercentCost = MarginDetailReportNewDTOListTemp[0].FinalMarginPercentCost;
                            // The two final percentages come from the totals query's CASE
                            // expressions, already rounded to 2 places there.
                            MarginDetailReportNewDTOList[Index].FinalMarginPercentSale = MarginDetailReportNewDTOListTemp[0].FinalMarginPercentSale;
                        }
                    }
                    // The scaling pass runs after the totals are copied. The Final fields are
                    // therefore not scaled, and neither are BasicValue, Average, AverageBasic or
                    // BasicAfterDisc.
                    for (int Index = 0; Index < MarginDetailReportNewDTOList.Count; Index++)
                    {
                        // Each converted value makes a round trip from decimal to double, through
                        // ChangeNumberFormatDouble with NumberConversion, and back to decimal. The
                        // double step can introduce binary rounding in values with many digits.
                        MarginDetailReportNewDTOList[Index].Quantity = Convert.ToDecimal(_CommonFunctionFrameDAL.ChangeNumberFormatDouble(NumberConversion, Convert.ToDouble(MarginDetailReportNewDTOList[Index].Quantity)));
                        MarginDetailReportNewDTOList[Index].Value = Convert.ToDecimal(_CommonFunctionFrameDAL.ChangeNumberFormatDouble(NumberConversion, Convert.ToDouble(MarginDetailReportNewDTOList[Index].Value)));
                        MarginDetailReportNewDTOList[Index].Cost = Convert.ToDecimal(_CommonFunctionFrameDAL.ChangeNumberFormatDouble(NumberConversion, Convert.ToDouble(MarginDetailReportNewDTOList[Index].Cost)));
                        MarginDetailReportNewDTOList[Index].Realisation = Convert.ToDecimal(_CommonFunctionFrameDAL.ChangeNumberFormatDouble(NumberConversion, Convert.ToDouble(MarginDetailReportNewDTOList[Index].Realisation)));
                        MarginDetailReportNewDTOList[Index].Margin = Convert.ToDecimal(_CommonFunctionFrameDAL.ChangeNumberFormatDouble(NumberConversion, Convert.ToDouble(MarginDetailReportNewDTOList[Index].Margin)));
                        // The percentage columns are passed through the same NumberConversion call
                        // as the amounts.
                        MarginDetailReportNewDTOList[Index].MarginPercentCost = Convert.ToDecimal(_CommonFunctionFrameDAL.ChangeNumberFormatDouble(NumberConversion, Convert.ToDouble(MarginDetailReportNewDTOList[Index].MarginPercentCost)));
                        // MarginPercentSale is the last converted field. Rounding applied in SQL
                        // happens before this formatting step.
                        MarginDetailReportNewDTOList[Index].MarginPercentSale = Convert.ToDecimal(_CommonFunctionFrameDAL.ChangeNumberFormatDouble(NumberConversion, Convert.ToDouble(MarginDetailReportNewDTOList[Index].MarginPercentSale)));

                    }
                    // The page of rows, with totals and scaling applied, is serialised by
                    // SerializeJosn, and the resulting string is the method's return value.
                    return _CommonFunctionFrameDAL.SerializeJosn(MarginDetailReportNewDTOList);
                }
                else
                {
                    // The Count path always returns the fixed text "0", not a row count.
                    return 0.ToString();
                }
            }
            catch (Exception e)
            {
                // Every exception from validation, conversion, substitution or query execution is
                // rethrown unchanged to the caller after the finally block runs.
                throw e;
            }
            finally
            {
                // Both helper references are cleared on every exit path, normal return or
                // exception.
                _CommonFunctionFrameDAL = null;
                _GenericNhibernateFrameDAL = null;
            }
        }
    }
}
