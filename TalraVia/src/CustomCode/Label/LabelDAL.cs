/*
 * Reads and deletes label records. The two delete methods clear a label's needle, party and
 * item-link rows, and a full delete also removes the label and item rows. GetItemDetail and the
 * non-Oracle delete paths only build SQL text and return it. GetLabelDetails and
 * GetCodeNoBasedOnParty run queries through a GenericNhibernateLazyLoadingFrameDAL built from the
 * caller's LoginDTO, and each method that touches the database creates its own instance, so calls
 * share no state. GetLabelDetails loads one Label entity, flattens its needle, party and item-link
 * collections into DTO lists, adds the highest stored needle number from a separate SQL query, and
 * returns the whole LabelDTO as JSON. Every catch block rethrows the caught exception, and only
 * GetCodeNoBasedOnParty rolls back first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO;
using TalraVia.DTO.Label;
using TalraVia.Poco;


namespace TalraVia.CustomCode.Label
{
    /// <summary>
    /// Implements ILabelDAL without fields, so each call depends only on its arguments and the
    /// LoginDTO passed in.
    /// </summary>
    public class LabelDAL : ILabelDAL 
    {
        /// <summary>
        /// Removes the label's child rows from MLABELNEEDLE, MLABELPARTY and MITEMLINK and leaves
        /// MLABEL and MITEM in place. For non-Oracle logins the three DELETE statements are only
        /// concatenated into one string and returned, and nothing is executed. For Oracle each
        /// statement runs on its own through ExceuteUpdateQuery, and the returned string stays
        /// empty.
        /// </summary>
        public string DeleteLabelDetail(int LabelId, LoginDTO LoginDTO)     
        {
            // Stays null on the non-Oracle path, because no data layer instance is needed when the
            // SQL is only returned.
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string sqlQuery = "";
                // Every database type other than Oracle takes this branch, not only one specific
                // engine.
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)    
                {
                  
                    // The 1=1 lets each condition start with "and", so further clauses can be
                    // appended in the same form.
                    sqlQuery = "Delete From MLABELNEEDLE where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    sqlQuery += "Delete From MLABELPARTY where 1=1 and LABELID='" + LabelId.ToString() + "'";
                     // MITEMLINK is matched on ITEMID using the label id, so the code treats a
                     // label's id as the id of its item row.
                     sqlQuery +=  "Delete From MITEMLINK where 1=1 and ITEMID='" + LabelId.ToString() + "'";
                   
                }
                else
                {
                    // Built from the caller's LoginDTO with both flags false, and only on the
                    // Oracle branch.
                    GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                  
                    string sqlQuery1 = "Delete From MLABELNEEDLE where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    // The statements run one at a time in the same order as the non-Oracle batch.
                    // If one throws, the later deletes in this method are not reached.
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuery1, LoginDTO);
                    string sqlQuery2 = "Delete From MLABELPARTY where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuery2, LoginDTO);
                    string sqlQuery3 = "Delete From MITEMLINK where 1=1 and ITEMID='" + LabelId.ToString() + "'";
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuery3, LoginDTO);
                }
                // Empty for Oracle, where the deletes have already been executed. For other
                // databases it holds the whole batch: for LabelId 42 it begins with Delete From
                // MLABELNEEDLE where 1=1 and LABELID='42'.
                return sqlQuery;                
            }
            catch (Exception exc)
            {
                // Rethrows whatever any step above raised, with no cleanup or rollback in this
                // method.
                throw exc;
            }
        }

        /// <summary>
        /// Deletes a label completely: item links, needle rows and party rows first, then the
        /// MLABEL row, then the MITEM row with the same id. Both branches keep this order, so rows
        /// keyed to the label id go before the label and item rows themselves. As in
        /// DeleteLabelDetail, non-Oracle logins get the five statements back as one string, and
        /// Oracle logins have them executed one by one with an empty string returned.
        /// </summary>
        public string DeleteFullLabelDetail(int LabelId, LoginDTO LoginDTO)     
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            try
            {
                string sqlQuery = "";
                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)     
                {
                    // Unlike DeleteLabelDetail, the item links are removed first here, ahead of
                    // the needle and party rows.
                    sqlQuery = "Delete From MITEMLINK where 1=1 and ITEMID='" + LabelId.ToString() + "'";
                    sqlQuery = sqlQuery + "Delete From MLABELNEEDLE where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    sqlQuery = sqlQuery + "Delete From MLABELPARTY where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    // The label row itself goes only after its needle and party rows.
                    sqlQuery = sqlQuery + "Delete From MLABEL where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    // MITEM is keyed by ITEMID with the label's id, matching the MITEMLINK delete
                    // at the start of the batch.
                    sqlQuery = sqlQuery + "Delete From MITEM where 1=1 and ITEMID='" + LabelId.ToString() + "'";
                }
                else
                {
                    // Same construction as in DeleteLabelDetail. It exists only for the Oracle
                    // path.
                    GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    string sqlQuery1 = "Delete From MITEMLINK where 1=1 and ITEMID='" + LabelId.ToString() + "'";
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuery1, LoginDTO);
                    string  sqlQuery2 = "Delete From MLABELNEEDLE where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuery2, LoginDTO);
                    string sqlQuery3 = "Delete From MLABELPARTY where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuery3, LoginDTO);
                    string sqlQuery4 = "Delete From MLABEL where 1=1 and LABELID='" + LabelId.ToString() + "'";
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuery4, LoginDTO);
                    string sqlQuery5 = "Delete From MITEM where 1=1 and ITEMID='" + LabelId.ToString() + "'";
                    // The item row goes last, after everything keyed to this id has already been
                    // removed.
                    GenericNhibernateLazyLoadingFrameDAL.ExceuteUpdateQuery(sqlQuery5, LoginDTO);
                }
                // Empty on the Oracle path; otherwise the five concatenated DELETE statements.
                return sqlQuery;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Builds a SELECT for MITEM rows whose ITEMNAME equals LabelName but does not run it; the
        /// caller receives only the SQL text.
        /// </summary>
        public string GetItemDetail(string LabelName, LoginDTO LoginDTO)
        {
            try
            {
                // A null name is treated as an empty string, and each single quote is doubled so
                // it stays inside the SQL literal: O'Neil becomes ITEMNAME='O''Neil'.
                return "Select * From MITEM where 1=1 and ITEMNAME='" + (LabelName ?? "").Replace("'", "''") + "'";
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Loads one label by id and returns it as a JSON string, with its needles, parties, item
        /// links and highest needle number. The query must return at least one Label, and every
        /// related entity read below must be present, because label[0] and their members are read
        /// without checks. Those entities are Designer, LabelType, Party, Quality, Software,
        /// WarpType, Representative, FinishType, Diecut, Foil and Item.
        /// </summary>
        public string GetLabelDetails(int LabelId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            // Used for the named-parameter step before each query and for the final JSON
            // serialisation.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // One instance serves every query in this method, built with both flags false as
                // in the delete methods.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<LabelDTO> labelDtoLst = new List<LabelDTO>();
                // Collects needle DTOs in output order: the grouped type 0 needles first, then the
                // type 1 needles.
                List<LabelNeedleDTO> LabelNeedleDTO1 = new List<LabelNeedleDTO>();
                List<LabelPartyDTO> labelpartyDtoLst = new List<LabelPartyDTO>();
                List<ItemLinkDTO> itemlinkDTOLst = new List<ItemLinkDTO>();
                // Holds the needle number of the last type 0 group turned into a DTO. It starts at
                // 0, so when entry 0 is not type 0, the first later type 0 entry is compared
                // against 0.
                int needlenumber = 0;
                string sqlQuery = " ";
                // HQL over the mapped Label entity. The :labelid placeholder, the names and the
                // values go to ChangedByNamedParam, and the string it returns is what gets
                // executed.
                sqlQuery = @" Select  
                mlabel  
            from   
                Label mlabel
            where  
                1=1  "
                + @" and mlabel.Id= :labelid  "
                + @"";
                // Each name sits at the same index as its value in paramvalue.
                string[] paramname = { "labelid" };
                object[] paramvalue = { LabelId };
                sqlQuery = CommonFunction.ChangedByNamedParam(sqlQuery, paramname, paramvalue);

                // Only element 0 of this result list is used from here on.
                IList<TalraVia.Poco.Label> label = GenericNhibernateLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.Label>(sqlQuery, LoginDTO);

                // First pass, over type 0 needle entries only. Entries that share a needle number
                // are folded into one DTO, whose option slots A to E hold the colours of the
                // matching LabelNeedle rows.
                for (int z = 0; z < label[0].LabelNeedleDetailArray.Count; z++)
                {
                    if (label[0].LabelNeedleDetailArray[z].Type == 0)
                    {
                        // Index 0 always starts a new group without being compared against
                        // needlenumber, but only when entry 0 itself is type 0.
                        if (z == 0)
                        {
                            needlenumber = label[0].LabelNeedleDetailArray[z].NeedleNumber;
                            string sqlQuery1 = " ";
                            // Fetches every LabelNeedle of this label with the same combo and
                            // needle number as the current entry; these rows become the options of
                            // one DTO.
                            sqlQuery1 = @" Select  
                a  
            from   
                LabelNeedle a
            where  
                1=1  "
                                    + @" and a.Label.Id= :labelid "
                                    + @" and a.Combo=':combo' "
                                    + @" and a.NeedleNumber=':number' "
                                    + @"";
                            string[] paramname1 = { "labelid", "number", "combo" };
                            // Values follow the order of paramname1: label id, needle number,
                            // combo.
                            object[] paramvalue1 = { label[0].Id, label[0].LabelNeedleDetailArray[z].NeedleNumber, label[0].LabelNeedleDetailArray[z].Combo };

                            sqlQuery1 = CommonFunction.ChangedByNamedParam(sqlQuery1, paramname1, paramvalue1);

                            IList<TalraVia.Poco.LabelNeedle> labelneedle1 = GenericNhibernateLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.LabelNeedle>(sqlQuery1, LoginDTO);
                            // When the lookup finds no rows, no DTO is added for this entry.
                            if (labelneedle1.Count > 0)
                            {
                                LabelNeedleDTO labelneedldto11 = new LabelNeedleDTO();
                                // The shared fields are copied from row 0 on every pass, so they
                                // never change with z1. Each z1 from 0 to 4 fills one option slot,
                                // A to E. With three rows, slots A, B and C are set, D and E keep
                                // their defaults, and the needle number and option come from row
                                // 2. Rows past index 4 only repeat the shared copy.
                                for (int z1 = 0; z1 < labelneedle1.Count; z1++)
                                {
                                    labelneedldto11.LabelNeedleCombo = labelneedle1[0].Combo;
                                    labelneedldto11.ColorId = labelneedle1[0].Color.Id;
                                    labelneedldto11.ColorCode = labelneedle1[0].Color.Code;
                                    labelneedldto11.ColorName = labelneedle1[0].Color.Name;
                                    labelneedldto11.ColorShadeType = labelneedle1[0].Color.ShadeType;
                                    labelneedldto11.CountId = labelneedle1[0].Count.Id;
                                    labelneedldto11.CountCode = labelneedle1[0].Count.Code;
                                    labelneedldto11.CountName = labelneedle1[0].Count.Name;
                                    labelneedldto11.LabelId = labelneedle1[0].Label.Id;
                                    labelneedldto11.LabelNeedlePantone = labelneedle1[0].Pantone;
                                    labelneedldto11.LabelNeedleType = labelneedle1[0].Type;
                                    if (z1 == 0)
                                    {
                                        labelneedldto11.OpationAColorId = labelneedle1[z1].Color.Id;
                                        labelneedldto11.OpationAColorCode = labelneedle1[z1].Color.Code;
                                        labelneedldto11.OpationAColorName = labelneedle1[z1].Color.Name;
                                        labelneedldto11.LabelNeedleNeedleNumber = labelneedle1[z1].NeedleNumber;
                                        labelneedldto11.LabelNeedleNeedleOption = labelneedle1[z1].NeedleOption;
                                        labelneedldto11.OpationARGB1 = labelneedle1[z1].Color.RGBValue1;
                                        labelneedldto11.OpationARGB2 = labelneedle1[z1].Color.RGBValue2;
                                        labelneedldto11.OpationARGB3 = labelneedle1[z1].Color.RGBValue3;
                                        labelneedldto11.ColorShadeTypeA = labelneedle1[z1].Color.ShadeType;
                                    }
                                    if (z1 == 1)
                                    {
                                        labelneedldto11.OpationBColorId = labelneedle1[z1].Color.Id;
                                        labelneedldto11.OpationBColorCode = labelneedle1[z1].Color.Code;
                                        labelneedldto11.OpationBColorName = labelneedle1[z1].Color.Name;
                                        labelneedldto11.LabelNeedleNeedleNumber = labelneedle1[z1].NeedleNumber;
                                        labelneedldto11.LabelNeedleNeedleOption = labelneedle1[z1].NeedleOption;
                                        labelneedldto11.OpationBRGB1 = labelneedle1[z1].Color.RGBValue1;
                                        labelneedldto11.OpationBRGB2 = labelneedle1[z1].Color.RGBValue2;
                                        labelneedldto11.OpationBRGB3 = labelneedle1[z1].Color.RGBValue3;
                                        labelneedldto11.ColorShadeTypeB = labelneedle1[z1].Color.ShadeType;
                                    }
                                    if (z1 == 2)
                                    {
                                        labelneedldto11.OpationCColorId = labelneedle1[z1].Color.Id;
                                        labelneedldto11.OpationCColorCode = labelneedle1[z1].Color.Code;
                                        labelneedldto11.OpationCColorName = labelneedle1[z1].Color.Name;
                                        labelneedldto11.LabelNeedleNeedleNumber = labelneedle1[z1].NeedleNumber;
                                        labelneedldto11.LabelNeedleNeedleOption = labelneedle1[z1].NeedleOption;
                                        labelneedldto11.OpationCRGB1 = labelneedle1[z1].Color.RGBValue1;
                                        labelneedldto11.OpationCRGB2 = labelneedle1[z1].Color.RGBValue2;
                                        labelneedldto11.OpationCRGB3 = labelneedle1[z1].Color.RGBValue3;
                                        labelneedldto11.ColorShadeTypeC = labelneedle1[z1].Color.ShadeType;
                                    }
                                    if (z1 == 3)
                                    {
                                        labelneedldto11.OpationDColorId = labelneedle1[z1].Color.Id;
                                        labelneedldto11.OpationDColorCode = labelneedle1[z1].Color.Code;
                                        labelneedldto11.OpationDColorName = labelneedle1[z1].Color.Name;
                                        labelneedldto11.LabelNeedleNeedleNumber = labelneedle1[z1].NeedleNumber;
                                        labelneedldto11.LabelNeedleNeedleOption = labelneedle1[z1].NeedleOption;
                                        labelneedldto11.OpationDRGB1 = labelneedle1[z1].Color.RGBValue1;
                                        labelneedldto11.OpationDRGB2 = labelneedle1[z1].Color.RGBValue2;
                                        labelneedldto11.OpationDRGB3 = labelneedle1[z1].Color.RGBValue3;
                                        labelneedldto11.ColorShadeTypeD = labelneedle1[z1].Color.ShadeType;
                                    }
                                    if (z1 == 4)
                                    {
                                        labelneedldto11.OpationEColorId = labelneedle1[z1].Color.Id;
                                        labelneedldto11.OpationEColorCode = labelneedle1[z1].Color.Code;
                                        labelneedldto11.OpationEColorName = labelneedle1[z1].Color.Name;
                                        labelneedldto11.LabelNeedleNeedleNumber = labelneedle1[z1].NeedleNumber;
                                        labelneedldto11.LabelNeedleNeedleOption = labelneedle1[z1].NeedleOption;
                                        labelneedldto11.OpationERGB1 = labelneedle1[z1].Color.RGBValue1;
                                        labelneedldto11.OpationERGB2 = labelneedle1[z1].Color.RGBValue2;
                                        labelneedldto11.OpationERGB3 = labelneedle1[z1].Color.RGBValue3;
                                        labelneedldto11.ColorShadeTypeE = labelneedle1[z1].Color.ShadeType;
                                    }
                                }
                                // One DTO per group, added after all of the group's rows have been
                                // folded in.
                                LabelNeedleDTO1.Add(labelneedldto11);
                            }
                        }
                        // Every later type 0 entry runs the same lookup, but a DTO is built only
                        // when the needle number changes.
                        if (z != 0)
							{
                            string sqlQuery2 = " ";
                            sqlQuery2 = @" Select  
                a  
            from   
                LabelNeedle a
            where  
                1=1  "
                                    + @" and a.Label.Id= :labelid "
                                    + @" and a.Combo=':combo' "
                                    + @" and a.NeedleNumber=':number' "
                                    + @"";
                            string[] paramname2 = { "labelid", "number", "combo" };
                            object[] paramvalue2 = { label[0].Id, label[0].LabelNeedleDetailArray[z].NeedleNumber, label[0].LabelNeedleDetailArray[z].Combo };

                            sqlQuery2 = CommonFunction.ChangedByNamedParam(sqlQuery2, paramname2, paramvalue2);

                            IList<TalraVia.Poco.LabelNeedle> labelneedle = GenericNhibernateLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.LabelNeedle>(sqlQuery2, LoginDTO);
                            // Compared only with the previous group's number, not with all earlier
                            // ones: needle numbers 1, 1, 2, 2, 1 in array order give DTOs for 1, 2
                            // and 1. The lookup above has already run even when this check skips
                            // the entry.
                            if (needlenumber != label[0].LabelNeedleDetailArray[z].NeedleNumber)
                            {
                                if (label[0].LabelNeedleDetailArray[z].Type == 0)
                                {
                                    // Recorded before the rows are copied, so the next entry is
                                    // compared against this group.
                                    needlenumber = label[0].LabelNeedleDetailArray[z].NeedleNumber;
                                    LabelNeedleDTO labelneedldto1 = new LabelNeedleDTO();
                                    // Fills the slots the same way as the first group, and this
                                    // block also copies Slno from row 0.
                                    for (int z1 = 0; z1 < labelneedle.Count; z1++)
                                    {
                                        labelneedldto1.LabelNeedleCombo = labelneedle[0].Combo;
                                        labelneedldto1.ColorId = labelneedle[0].Color.Id;
                                        labelneedldto1.ColorCode = labelneedle[0].Color.Code;
                                        labelneedldto1.ColorName = labelneedle[0].Color.Name;
                                        labelneedldto1.ColorShadeType = labelneedle[0].Color.ShadeType;
                                        labelneedldto1.CountId = labelneedle[0].Count.Id;
                                        labelneedldto1.CountCode = labelneedle[0].Count.Code;
                                        labelneedldto1.CountName = labelneedle[0].Count.Name;
                                        labelneedldto1.LabelId = labelneedle[0].Label.Id;
                                        labelneedldto1.LabelNeedlePantone = labelneedle[0].Pantone;
                                        labelneedldto1.LabelNeedleSlno = labelneedle[0].Slno;
                                        labelneedldto1.LabelNeedleType = labelneedle[0].Type;
                                        if (z1 == 0)
                                        {
                                            labelneedldto1.OpationAColorId = labelneedle[z1].Color.Id;
                                            labelneedldto1.OpationAColorCode = labelneedle[z1].Color.Code;
                                            labelneedldto1.OpationAColorName = labelneedle[z1].Color.Name;
                                            labelneedldto1.LabelNeedleNeedleNumber = labelneedle[z1].NeedleNumber;
                                            labelneedldto1.LabelNeedleNeedleOption = labelneedle[z1].NeedleOption;
                                            labelneedldto1.OpationARGB1 = labelneedle[z1].Color.RGBValue1;
                                            labelneedldto1.OpationARGB2 = labelneedle[z1].Color.RGBValue2;
                                            labelneedldto1.OpationARGB3 = labelneedle[z1].Color.RGBValue3;
                                            labelneedldto1.ColorShadeTypeA = labelneedle[z1].Color.ShadeType;
                                        }
                                        if (z1 == 1)
                                        {
                                            labelneedldto1.OpationBColorId = labelneedle[z1].Color.Id;
                                            labelneedldto1.OpationBColorCode = labelneedle[z1].Color.Code;
                                            labelneedldto1.OpationBColorName = labelneedle[z1].Color.Name;
                                            labelneedldto1.LabelNeedleNeedleNumber = labelneedle[z1].NeedleNumber;
                                            labelneedldto1.LabelNeedleNeedleOption = labelneedle[z1].NeedleOption;
                                            labelneedldto1.OpationBRGB1 = labelneedle[z1].Color.RGBValue1;
                                            labelneedldto1.OpationBRGB2 = labelneedle[z1].Color.RGBValue2;
                                            labelneedldto1.OpationBRGB3 = labelneedle[z1].Color.RGBValue3;
                                            labelneedldto1.ColorShadeTypeB = labelneedle[z1].Color.ShadeType;
                                        }
                                        if (z1 == 2)
                                        {
                                            labelneedldto1.OpationCColorId = labelneedle[z1].Color.Id;
                                            labelneedldto1.OpationCColorCode = labelneedle[z1].Color.Code;
                                            labelneedldto1.OpationCColorName = labelneedle[z1].Color.Name;
                                            labelneedldto1.LabelNeedleNeedleNumber = labelneedle[z1].NeedleNumber;
                                            labelneedldto1.LabelNeedleNeedleOption = labelneedle[z1].NeedleOption;
                                            labelneedldto1.OpationCRGB1 = labelneedle[z1].Color.RGBValue1;
                                            labelneedldto1.OpationCRGB2 = labelneedle[z1].Color.RGBValue2;
                                            labelneedldto1.OpationCRGB3 = labelneedle[z1].Color.RGBValue3;
                                            labelneedldto1.ColorShadeTypeC = labelneedle[z1].Color.ShadeType;
                                        }
                                        if (z1 == 3)
                                        {
                                            labelneedldto1.OpationDColorId = labelneedle[z1].Color.Id;
                                            labelneedldto1.OpationDColorCode = labelneedle[z1].Color.Code;
                                            labelneedldto1.OpationDColorName = labelneedle[z1].Color.Name;
                                            labelneedldto1.LabelNeedleNeedleNumber = labelneedle[z1].NeedleNumber;
                                            labelneedldto1.LabelNeedleNeedleOption = labelneedle[z1].NeedleOption;
                                            labelneedldto1.OpationDRGB1 = labelneedle[z1].Color.RGBValue1;
                                            labelneedldto1.OpationDRGB2 = labelneedle[z1].Color.RGBValue2;
                                            labelneedldto1.OpationDRGB3 = labelneedle[z1].Color.RGBValue3;
                                            labelneedldto1.ColorShadeTypeD = labelneedle[z1].Color.ShadeType;
                                        }
                                        if (z1 == 4)
                                        {
                                            labelneedldto1.OpationEColorId = labelneedle[z1].Color.Id;
                                            labelneedldto1.OpationEColorCode = labelneedle[z1].Color.Code;
                                            labelneedldto1.OpationEColorName = labelneedle[z1].Color.Name;
                                            labelneedldto1.LabelNeedleNeedleNumber = labelneedle[z1].NeedleNumber;
                                            labelneedldto1.LabelNeedleNeedleOption = labelneedle[z1].NeedleOption;
                                            labelneedldto1.OpationERGB1 = labelneedle[z1].Color.RGBValue1;
                                            labelneedldto1.OpationERGB2 = labelneedle[z1].Color.RGBValue2;
                                            labelneedldto1.OpationERGB3 = labelneedle[z1].Color.RGBValue3;
                                            labelneedldto1.ColorShadeTypeE = labelneedle[z1].Color.ShadeType;
                                        }
                                    }
                                    LabelNeedleDTO1.Add(labelneedldto1);
                                }
                                  
                            }
                        }
                    }
                }

                // Second pass: each type 1 entry becomes its own DTO straight from the loaded
                // entity, without another query, and uses the single OpationRGB fields instead of
                // option slots. These DTOs are appended after all type 0 DTOs. Entries with any
                // other Type value appear in neither pass.
                for (int z = 0; z < label[0].LabelNeedleDetailArray.Count; z++)
                {
                    if (label[0].LabelNeedleDetailArray[z].Type == 1)
                    {
                        LabelNeedleDTO labelneedldto = new LabelNeedleDTO();

                        labelneedldto.LabelNeedleCombo = label[0].LabelNeedleDetailArray[z].Combo;
                        labelneedldto.ColorId = label[0].LabelNeedleDetailArray[z].Color.Id;
                        labelneedldto.ColorCode = label[0].LabelNeedleDetailArray[z].Color.Code;
                        labelneedldto.ColorName = label[0].LabelNeedleDetailArray[z].Color.Name;
                        labelneedldto.OpationRGB1 = label[0].LabelNeedleDetailArray[z].Color.RGBValue1;
                        labelneedldto.OpationRGB2 = label[0].LabelNeedleDetailArray[z].Color.RGBValue2;
                        labelneedldto.OpationRGB3 = label[0].LabelNeedleDetailArray[z].Color.RGBValue3;
                        labelneedldto.CountId = label[0].LabelNeedleDetailArray[z].Count.Id;
                        labelneedldto.CountCode = label[0].LabelNeedleDetailArray[z].Count.Code;
                        labelneedldto.CountName = label[0].LabelNeedleDetailArray[z].Count.Name;
                        labelneedldto.LabelId = label[0].LabelNeedleDetailArray[z].Label.Id;
                        labelneedldto.LabelNeedlePantone = label[0].LabelNeedleDetailArray[z].Pantone;
                        labelneedldto.LabelNeedleSlno = label[0].LabelNeedleDetailArray[z].Slno;
                        labelneedldto.LabelNeedleType = label[0].LabelNeedleDetailArray[z].Type;
                        labelneedldto.LabelNeedleNeedleOption = label[0].LabelNeedleDetailArray[z].NeedleOption;
                        labelneedldto.LabelNeedleNeedleNumber = label[0].LabelNeedleDetailArray[z].NeedleNumber;
                        labelneedldto.ColorShadeType = label[0].LabelNeedleDetailArray[z].Color.ShadeType;
                        LabelNeedleDTO1.Add(labelneedldto);
                    }
                }

                // Header fields are copied from the loaded label and its related entities.
                LabelDTO labelDTO = new LabelDTO();

                labelDTO.DesignerCode = label[0].Designer.Code;
                labelDTO.DesignerId = label[0].Designer.Id;
                labelDTO.DesignerName = label[0].Designer.Name;
                labelDTO.LabelCode = label[0].Code;
                labelDTO.LabelName = label[0].Name;
                labelDTO.LabelCodeNo = label[0].CodeNo;
                labelDTO.LabelDesignDate = label[0].DesignDate;
                labelDTO.LabelEfficiency = label[0].Efficiency;
                labelDTO.LabelId = label[0].Id;
                labelDTO.LabelImageId = label[0].ImageId;
                labelDTO.LabelNoOfRepeats = label[0].NoOfRepeats;
                labelDTO.LabelPicksPerCms = label[0].PicksPerCms;
                labelDTO.LabelPicksPerLabel = label[0].PicksPerLabel;
                labelDTO.LabelTypeCode = label[0].LabelType.Code;
                labelDTO.LabelTypeName = label[0].LabelType.Name;
                labelDTO.LabelTypeId = label[0].LabelType.Id;
                labelDTO.LabelWaste = label[0].Waste;
                labelDTO.PartyCode = label[0].Party.Code;
                labelDTO.PartyName = label[0].Party.Name;
                labelDTO.PartyId = label[0].Party.Id;
                labelDTO.QualityCode = label[0].Quality.Code;
                labelDTO.QualityName = label[0].Quality.Name;
                labelDTO.QualityId = label[0].Quality.Id;
                labelDTO.SoftwareCode = label[0].Software.Code;
                labelDTO.SoftwareName = label[0].Software.Name;
                labelDTO.SoftwareId = label[0].Software.Id;
                labelDTO.WarpTypeCode = label[0].WarpType.Code;
                labelDTO.WarpTypeName = label[0].WarpType.Name;
                labelDTO.WarpTypeId = label[0].WarpType.Id;
                labelDTO.LabelDesignNo = label[0].DesignNo;
                labelDTO.LabelVersion = label[0].Version;
                labelDTO.RepresentativeId = label[0].Representative.Id;
                labelDTO.RepresentativeCode = label[0].Representative.Code;
                labelDTO.RepresentativeName = label[0].Representative.Name;
                labelDTO.LabelSquareInch = label[0].SquareInch;
                labelDTO.LabelWidth = label[0].Width;
                labelDTO.LabelLength = label[0].Length;
                labelDTO.LabelExtraRate = label[0].ExtraRate;
                labelDTO.LabelFinalRate = label[0].FinalRate;
                labelDTO.LabelNoOfColor = label[0].NoOfColor;
                labelDTO.LabelFrontColor = label[0].FrontColor;
                labelDTO.LabelBackColor = label[0].BackColor;
                labelDTO.LabelLabelTypes = label[0].LabelTypes;
                labelDTO.FinishTypeId = label[0].FinishType.Id;
                labelDTO.FinishTypeCode = label[0].FinishType.Code;
                labelDTO.FinishTypeName = label[0].FinishType.Name;


                // Diecut supplies Number rather than Code and Name.
                labelDTO.DiecutId = label[0].Diecut.Id;
                labelDTO.DiecutNumber = label[0].Diecut.Number;
                labelDTO.FoilId = label[0].Foil.Id;
                labelDTO.FoilCode = label[0].Foil.Code;
                labelDTO.FoilName = label[0].Foil.Name;
                labelDTO.ItemId = label[0].Item.Id;
                labelDTO.ItemCode = label[0].Item.Code;
                labelDTO.ItemName = label[0].Item.Name;
                // One LabelPartyDTO per party link, in the entity collection's order.
                for (int z = 0; z < label[0].LabelPartyDetailArray.Count; z++)
                {
                    LabelPartyDTO labelparty = new LabelPartyDTO();
                    labelparty.PartyId = label[0].LabelPartyDetailArray[z].Party.Id;
                    labelparty.PartyCode = label[0].LabelPartyDetailArray[z].Party.Code;
                    labelparty.PartyName = label[0].LabelPartyDetailArray[z].Party.Name;
                    labelparty.LabelPartySlno = label[0].LabelPartyDetailArray[z].Slno;
                    labelparty.LabelId = label[0].LabelPartyDetailArray[z].Label.Id;
                    labelparty.LabelCode = label[0].LabelPartyDetailArray[z].Label.Code;
                    labelparty.LabelName = label[0].LabelPartyDetailArray[z].Label.Name;
                    labelparty.LabelPartyId = label[0].LabelPartyDetailArray[z].Id;
                    labelpartyDtoLst.Add(labelparty);
                }
                // The variable reuses the name labelparty but holds ItemLinkDTO objects. Each
                // keeps the id, code and name of both the item and the linked item.
                for (int z = 0; z < label[0].ItemLinkDetailArray.Count; z++)
                {
                    ItemLinkDTO labelparty = new ItemLinkDTO();
                    labelparty.ItemLinkId = label[0].ItemLinkDetailArray[z].Id;
                    labelparty.ItemId = label[0].ItemLinkDetailArray[z].Item.Id;
                    labelparty.ItemName = label[0].ItemLinkDetailArray[z].Item.Name;
                    labelparty.ItemCode = label[0].ItemLinkDetailArray[z].Item.Code;
                    labelparty.LinkItemId = label[0].ItemLinkDetailArray[z].LinkItem.Id;
                    labelparty.LinkItemCode = label[0].ItemLinkDetailArray[z].LinkItem.Code;
                    labelparty.LinkItemName = label[0].ItemLinkDetailArray[z].LinkItem.Name;
                    labelparty.ItemLinkSlno = label[0].ItemLinkDetailArray[z].Slno;
                    labelparty.ItemLinkLinkType = label[0].ItemLinkDetailArray[z].LinkType;
                    labelparty.ItemLinkRemarks = label[0].ItemLinkDetailArray[z].Remarks;
                    itemlinkDTOLst.Add(labelparty);
                }

                // The three lists are attached only after all of them are complete.
                labelDTO.LabelNeedleDetailArray = LabelNeedleDTO1;
                labelDTO.LabelPartyDetailArray = labelpartyDtoLst;
                labelDTO.ItemLinkDetailArray = itemlinkDTOLst;
                string sqlQuery3 = " ";

                // Native SQL over MLABELNEEDLE joined to MLABEL. Grouping by the label's id, code
                // and name gives one row holding the largest NEEDLENUMBER stored for the label.
                // The aliases match LabelPicklistDTO members such as NeedleNumber, which is read
                // below.
                sqlQuery3 = @"select max(a.NEEDLENUMBER)as NeedleNumber,
                a.LABELID as Id,
                b.LABELCODE as Code,
                b.LABELNAME  as Name  
            from MLABELNEEDLE a ,MLABEL b 
            where a.labelid=b.labelid and a.LABELID =:labelid 
                group by a.LABELID ,b.LABELCODE ,b.LABELNAME 
";
                string[] paramname3 = { "labelid" };
                object[] paramvalue3 = { LabelId };

                sqlQuery3 = CommonFunction.ChangedByNamedParam(sqlQuery3, paramname3, paramvalue3);

                // Runs through the same data layer instance as the entity queries, but as a plain
                // SQL select.
                List<LabelPicklistDTO> labelDtoLst1 = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<LabelPicklistDTO>(sqlQuery3, LoginDTO);
                // A label with no needle rows yields no row, and NeedleNumber keeps the LabelDTO
                // default.
                if (labelDtoLst1.Count > 0)
                {
                    labelDTO.NeedleNumber = labelDtoLst1[0].NeedleNumber;
                }
                // The caller receives the serialised text, not the DTO object.
                return CommonFunction.SerializeJosn(labelDTO);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                // Only drops the local references; this runs on both success and failure.
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Returns the CODENO of every label that belongs to the party, as LabelDTO objects read
        /// from a column aliased LastCodeNo. Unlike the other methods, the data layer is created
        /// with its first flag true, and a failure calls Rollback before rethrowing.
        /// </summary>
        public List<LabelDTO> GetCodeNoBasedOnParty(int PartyId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                string sqlQuery = " ";

                // The line starting with -- is a SQL comment inside the query text and has no
                // effect. Ordering by LABELID descending puts the row with the highest label id
                // first in the returned list.
                sqlQuery = @"Select  
            label.CODENO as LastCodeNo 

            from
            MLabel label 
            where 1=1
                --   and order by report.REPORTID desc
                and label.PARTYID=:partyid
            order by label.LABELID desc
";
                // The single name pairs with PartyId at the same index in paramvalue.
                string[] paramname = { "partyid" };
                object[] paramvalue = { PartyId };
                sqlQuery = CommonFunction.ChangedByNamedParam(sqlQuery, paramname, paramvalue);


                return GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<LabelDTO>(sqlQuery, LoginDTO);
            }
            catch (Exception exc)
            {
                // The instance is still null if its constructor threw, so Rollback is only called
                // when it exists.
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw exc;
            }
            finally
            {
                // Only drops the local references, whether the query succeeded or not.
                GenericNhibernateLazyLoadingFrameDAL = null;
                CommonFunction = null;
            }

        }
    }
}
