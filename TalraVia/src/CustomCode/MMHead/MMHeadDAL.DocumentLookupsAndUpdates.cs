/*
 * Reads and updates material-movement document data for the partial MMHeadDAL class. It covers
 * charge lines with their formulas, cost-center allocations, lot details, heads by store, detail
 * lines for opening stock, earlier documents or indents linked through allocation pairs, and
 * despatch and form follow-up fields on the head. Each query method builds a query string with
 * named placeholders, fills them through ChangedByNamedParam from parallel name and value arrays,
 * and hands the text and the LoginDTO to a framework DAL. Methods on the lazy-loading DAL commit,
 * roll back or leave the transaction alone case by case, and GetMMHeadOnStore can join a caller's
 * transaction instead of opening one. The update methods pass the DTO text values written inside
 * quotes through EscapeLiteral.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;

#region USING DIRECTIVES

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
#endregion
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.MMHead;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        public List<MMChargesDTO> GetMMChargesDocument(int FromDocumentId, int ToDocumentId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
               try 
               {
                    string HqlQuery = " ";                                       
                    
// Charges and formulas are joined in the where clause, so a charge whose Formula.Id matches no
// formula row is left out. FormulaType, FormulaDataType and InputType are each selected twice
// under two aliases, so both result fields of each pair carry the same stored value.
HqlQuery = @"Select 
               mmcharges.Id as ChargesId,
               mmcharges.Document.Id as DocumentId,
               mmcharges.DocumentDetail.Id as DocumentDetailId,
               mmcharges.SlNo as SlNo,
   
               mmcharges.Formula.Id as FormulaId,
               formula.Code as FormulaCode,
               formula.Name as FormulaName,
               formula.FormulaType as FormulaType,
               formula.FormulaType as FormulaTypeName, 
               formula.FormulaDataType as FormulaDataType,
               formula.FormulaDataType as FormulaDataTypeName, 
               formula.FormulaDataSize as FormulaDataSize,
               formula.FormulaExpression as FormulaExpression,
               formula.FormulaSection as FormulaSection,
           
               mmcharges.InputValue as InputValue,
               mmcharges.InputType as InputType,
               mmcharges.InputType as InputTypeName,
               mmcharges.CalculatedOn as CalculatedOn,
               mmcharges.CalculatedValue as CalculatedValue,
               mmcharges.AmountPlus as AmountPlus,
               mmcharges.AmountMinus as AmountMinus,
               mmcharges.ChargeDetail.OperationType as ChargeDetailOperationType
             from 
               MMCharges mmcharges,Formula formula
             where 1=1
               and mmcharges.Document.Id >=:fromdocumentid
               and mmcharges.Document.Id <=:todocumentid
               and mmcharges.Formula.Id = formula.Id 
";

                // Names and values are matched by position, so both arrays must keep the same
                // length and order. The names carry no colon; they match the :name marks in the
                // query text.
                string[] paramname = { "fromdocumentid", "todocumentid" };
                object[] paramvalue = { FromDocumentId, ToDocumentId };
                HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                                    
                List<MMChargesDTO> _MMChargesDTOList = _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<MMChargesDTO>(HqlQuery,LoginDTO);
                return (_MMChargesDTOList);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Setting the locals to null only drops the references; nothing is closed or
                // disposed in this block.
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Loads every CostCenterAllocation attached to one header. It matches both the header Id
        /// and the header-type Id, so allocations with the same ObjectHeaderId under another header
        /// type are excluded. Neither Commit nor Rollback is called on the lazy-loading DAL created
        /// here.
        /// </summary>
        public IList<Poco.CostCenterAllocation> GetCostCenterAllocation(int MMHeadId, int ObjectHeaderTypeId, LoginDTO LoginDTO)
        {
           IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
               ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

               try
               {

                   string HqlQuery = "";
                
                    // The DAL is created inside the try, so a failure while constructing it also
                    // reaches the catch block.
                    _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    HqlQuery = @"Select 
             costcenterallocation 
             from 
             CostCenterAllocation costcenterallocation 
             where 
             costcenterallocation.ObjectHeaderId = :mmheadid and costcenterallocation.ObjectHeaderType.Id = :objectheadertypeid  
";
                    string[] paramname = { "mmheadid", "objectheadertypeid" };
                    object[] paramvalue = {  MMHeadId, ObjectHeaderTypeId };
                    HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                
                    return _IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<Poco.CostCenterAllocation>(HqlQuery, LoginDTO, 0, 0);

                
               }
               catch (Exception ex)
               {
                    throw ex;
               }
               finally
               {
                   _IGenericLazyLoadingFrameDAL = null;
                   _ICommonFunctionFrameDAL = null;
               }
        }
/// <summary>
/// Loads the lot details for one object within one header of one business transaction type; all
/// three ids must match. The transaction is not committed on success. On failure it is rolled back
/// before the exception is rethrown.
/// </summary>
public IList<Poco.LotDetail> GetLotDetail(int BizTransactionTypeId, int ObjectHeaderId, int ObjectId, LoginDTO LoginDTO)
           {
               IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
               ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
               try
               {
                   string HqlQuery = "";
                   // The flag is set on the caller's LoginDTO before the DAL is constructed, so
                   // the constructor receives it. It is not reset afterwards, so it stays 1 on the
                   // caller's object after this method returns.
                   LoginDTO.IsTransactionBeginRequired = 1;
                   _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                   HqlQuery = @"Select 
                lotdetail 
                from 
                LotDetail lotdetail 
                where 
                lotdetail.BizTransactionType.Id = :biztransactiontypeid and lotdetail.ObjectHeaderId = :objectheaderid and lotdetail.ObjectId = :objectid 
";
                   string[] paramname = { "biztransactiontypeid", "objectheaderid", "objectid" };
                   object[] paramvalue = { BizTransactionTypeId, ObjectHeaderId, ObjectId };
                   HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                   // The last two arguments are -1, -1 here, where the other lazy-loading lookups
                   // in this file pass 0, 0.
                   return _IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<Poco.LotDetail>(HqlQuery, LoginDTO, -1, -1);
               }
               catch (Exception ex)
               {
                   // The null check covers a failure before or during construction of the DAL,
                   // when there is nothing to roll back.
                   if (_IGenericLazyLoadingFrameDAL != null)
                   {
                       _IGenericLazyLoadingFrameDAL.Rollback();
                   }
                   throw ex;
               }
               finally
               {
                   _IGenericLazyLoadingFrameDAL = null;
                   _ICommonFunctionFrameDAL = null;
               }
           }
        /// <summary>
        /// Returns the heads of one business transaction type in one store, limited to the login's
        /// working OU. When SameTransaction is given, the query runs on the caller's DAL and the
        /// caller must commit it. When it is null, a new DAL is opened and committed here.
        /// </summary>
        public IList<TalraVia.Poco.MMHead> GetMMHeadOnStore(int BizTransactionTypeId, int StoreId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {               
                string HqlQuery = "";
                if (SameTransaction == null)
                {
                    // Only a DAL created on this branch is committed below.
                    _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                }
                else
                {
                    _IGenericLazyLoadingFrameDAL = SameTransaction;
                }
                    HqlQuery = @"Select
             mmhead
             from
             MMHead mmhead
             where
             mmhead.BizTransactionType.Id = :biztransactiontypeid and mmhead.Store.Id = :storeid 
";
                    string[] paramname = { "biztransactiontypeid", "storeid" };
                    object[] paramvalue = { BizTransactionTypeId, StoreId };
                    HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                    // The OU filter is added after placeholder substitution, by plain
                    // concatenation, and the leading space keeps it apart from the preceding
                    // condition. For example, a WorkOUId of 12 appends " and mmhead.OU.Id=12" to
                    // the where clause.
                    HqlQuery += " and mmhead.OU.Id=" + LoginDTO.WorkOUId.ToString();
                IList<TalraVia.Poco.MMHead> _MMHead = _IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.MMHead>(HqlQuery, LoginDTO, 0, 0);
                    // Only the transaction this method opened is committed; a borrowed one is left
                    // open for its owner.
                    if (SameTransaction == null)
                    {
                        _IGenericLazyLoadingFrameDAL.Commit();
                    }
                return _MMHead;
            }
            catch (Exception ex)
            {
                // Unlike the commit, the rollback is not limited to an owned DAL. An error here
                // also rolls back a transaction passed in through SameTransaction.
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns, as DTOs, the detail lines for one item and SKU. Business transaction type and
        /// store are checked through each detail's Document, not on the detail itself. The lines
        /// are loaded as entities, converted to DTOs, and the transaction is then committed.
        /// </summary>
        public List<MMDetailDTO> GetMMDetailForOpeningStock(int BizTransactionTypeId, int StoreId, int ItemId, int SKUId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL1 = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL2 = new CommonFunctionFrameDAL();
               try 
               {
                    string HqlQuery = "";

                    _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    HqlQuery = @"select
              mmdetail 
              from
               MMDetail mmdetail 
              where 1=1 and mmdetail.Document.BizTransactionType.Id=:biztransactiontypeid and mmdetail.Document.Store.Id=:storeid and  mmdetail.Item.Id=:itemid and mmdetail.SKU.Id=:skuid  
";
                    string[] paramname = { "biztransactiontypeid", "storeid", "itemid", "skuid" };
                    object[] paramvalue = { BizTransactionTypeId, StoreId, ItemId, SKUId };
                    HqlQuery = _ICommonFunctionFrameDAL1.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                    
                    IList<MMDetail> _MMDetail = _IGenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<MMDetail>(HqlQuery, LoginDTO, 0, 0);
                    // The entity list is converted to DTOs before Commit, so the conversion reads
                    // the entities while the transaction is still open. A second
                    // CommonFunctionFrameDAL instance does the conversion.
                    List<MMDetailDTO> _MMDetailDTO = _ICommonFunctionFrameDAL2.GenericConversionPocoListToDToList<MMDetailDTO>(_MMDetail);
                    _IGenericLazyLoadingFrameDAL.Commit();
                    return _MMDetailDTO;
               }
               catch (Exception ex)
               {
                   if (_IGenericLazyLoadingFrameDAL != null)
                   {
                       // Rollback runs only if the DAL was created, and the exception is rethrown
                       // afterwards.
                       _IGenericLazyLoadingFrameDAL.Rollback();
                   }
                   throw ex;
               }
               finally
               {
                   _IGenericLazyLoadingFrameDAL = null;
                   _ICommonFunctionFrameDAL1 = null;
                   _ICommonFunctionFrameDAL2 = null;
               }
        }
        /// <summary>
        /// Finds the earlier documents that one line of the given document was allotted from. An
        /// allocation of Type 1 identifies the current line through ObjectHeaderId and ObjectId.
        /// Its AllotedAllocation points to an allocation of Type 0, whose header and object are the
        /// earlier MMHead and MMDetail. One row is returned for each such link.
        /// </summary>
        public List<PreDocumentDTO> GetPreviousDocumentNumber(int DocumentId, int DocumentDetailId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
               try 
               {
                    string HqlQuery = " ";                                       

                    // allocation1 is also matched on fixed header-type and object-type ids, so
                    // only links recorded for that kind of header and line are followed. The
                    // BizTransactionType match ties allocation.ObjectHeaderId to an MMHead of the
                    // same type. The join to User supplies the ModifiedBy name, so a head whose
                    // ModifiedById has no User row is dropped.
                    HqlQuery = @"Select
               mmhead.Id as DocumentId,
               mmhead.Date as DocumentDate,
               mmhead.Number as DocumentNumber,
               mmhead.ReferenceNumber as DocumentReferenceNumber,
               mmhead.ReferenceDate as DocumentReferenceDate,
               mmhead.PartyReferenceNumber as PartyReferenceNumber,
               mmhead.PartyReferenceDate as PartyReferenceDate,
               allocation.ObjectId as DocumentDetailId,
               modified.Name as ModifiedBy,
               mmhead.ModifiedOn as ModifiedOn,
               allocation.Quantity as AllocationQuantity,
               mmdetail.TransactionQuantity as TransactionQuantity,
               mmdetail.TransactionActualQuantity as TransactionActualQuantity,
               mmdetail.ActualQuantity as ActualQuantity,
               mmdetail.SlNo as DocumentDetailSlNo 
             from 
               MMHead mmhead,Allocation allocation, Allocation allocation1, 
               MMDetail mmdetail,User modified 
             where 1=1 
               and mmhead.BizTransactionType.Id = allocation.BizTransactionType.Id
               and mmhead.Id = allocation.ObjectHeaderId 
               and mmdetail.Document.Id = mmhead.Id 
               and mmdetail.Id = allocation.ObjectId 
               and allocation.Id = allocation1.AllotedAllocation.Id 
               and mmhead.ModifiedById=modified.Id             
               and allocation1.ObjectHeaderType.Id = -1899997952 
               and allocation1.ObjectType.Id = -1899997854 
               and allocation1.Type = 1 
               and allocation.Type = 0 
               and allocation1.ObjectHeaderId = :documentid 
               and allocation1.ObjectId = :documentdetailid 
";


                    string[] paramname = {"documentid", "documentdetailid" };
                    object[] paramvalue = { DocumentId, DocumentDetailId };
                    HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                                    
                    // The select list, with its aliases, is what comes back, rather than whole
                    // MMHead entities.
                    List<PreDocumentDTO> _PredocumentDTOList = _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<PreDocumentDTO>(HqlQuery,LoginDTO);
                    return (_PredocumentDTOList);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Performs the same allocation-link lookup as GetPreviousDocumentNumber, but the earlier
        /// document is an Indent. There is no detail or user join, so DocumentDetailSlNo is
        /// returned as a constant 0, and no modified-by, modified-on or quantity fields are
        /// selected.
        /// </summary>
        public List<PreDocumentDTO> GetPreviousIndentNumber(int IndentId, int IndentDetailId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string HqlQuery = " ";

                HqlQuery = @"Select
                   indent.Id as DocumentId,
                   indent.IndentDate as DocumentDate,
                   indent.IndentNumber as DocumentNumber,
                   indent.ReferenceNumber as DocumentReferenceNumber,
                   indent.ReferenceDate as DocumentReferenceDate,                
                   allocation.ObjectId as DocumentDetailId,
                   0 as DocumentDetailSlNo 
                 from 
                   Indent indent,Allocation allocation, Allocation allocation1 
                 where 1=1 
                   and indent.BizTransactionType.Id = allocation.BizTransactionType.Id
                   and indent.Id = allocation.ObjectHeaderId 
                   and allocation.Id = allocation1.AllotedAllocation.Id 
                   and allocation1.ObjectHeaderType.Id = -1899997952 
                   and allocation1.ObjectType.Id = -1899997854 
                   and allocation1.Type = 1 
                   and allocation.Type = 0 
                   and allocation1.ObjectHeaderId = :indentid 
                   and allocation1.ObjectId = :indentdetailid 
";

                string[] paramname = { "indentid", "indentdetailid" };
                object[] paramvalue = { IndentId,IndentDetailId };
                HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);

                List<PreDocumentDTO> _PredocumentDTOList = _IGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<PreDocumentDTO>(HqlQuery, LoginDTO);
                return (_PredocumentDTOList);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns the indent links for every line of one document at once, because no detail id is
        /// given. DocumentDetailId comes from allocation1.ObjectId, so the caller can tell which
        /// current line each earlier indent line belongs to.
        /// </summary>
        public List<PreDocumentSimpleDTO> GetPreviousIndentNumberAll(int IndentId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string HqlQuery = " ";

                // This query names tables and columns such as TIndent, TAllocation, AllocationId
                // and AllocationType instead of entity paths. It is run through
                // ExceuteSelectQuery, so a change to the other two link lookups is not carried
                // over here automatically.
                HqlQuery = @"Select
                   indent.IndentId as PreDocumentId,
                   indent.IndentDate as PreDocumentDate,
                   indent.IndentNumber as PreDocumentNumber,
                   indent.ReferenceNumber as PreDocumentReferenceNumber,
                   indent.ReferenceDate as PreDocumentReferenceDate,
                   allocation.ObjectId as PreDocumentDetailId,
                   allocation1.ObjectId as DocumentDetailId
                 from 
                   TIndent indent,TAllocation allocation, TAllocation allocation1 
                 where 1=1 
                   and indent.BizTransactionTypeId = allocation.BizTransactionTypeId
                   and indent.IndentId = allocation.ObjectHeaderId 
                   and allocation.AllocationId = allocation1.AllotedAllocationId 
                   and allocation1.ObjectHeaderTypeId = -1899997952 
                   and allocation1.ObjectTypeId = -1899997854 
                   and allocation1.AllocationType = 1 
                   and allocation.AllocationType = 0 
                   and allocation1.ObjectHeaderId = :indentid
";

                string[] paramname = { "indentid" };
                object[] paramvalue = { IndentId };
                HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);

                List<PreDocumentSimpleDTO> _PredocumentDTOList = _IGenericFrameDAL.ExceuteSelectQuery<PreDocumentSimpleDTO>(HqlQuery, LoginDTO);
                return (_PredocumentDTOList);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Writes the despatch, weight, form-reference, party-reference and transporter fields of
        /// one head row in a single UPDATE on TMMHEAD that names table columns directly. The row is
        /// chosen by document id and business transaction type. The method returns the query text
        /// after substitution, not a row count.
        /// </summary>
        public string UpdateDespatch(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
               try 
               {
                    // Placeholders wrapped in quotes receive text and dates, and the rest are
                    // written bare. A transporter of -1 keeps the stored TRANSPORTERID: -1 leaves
                    // the column unchanged, while 7 sets it to 7.
                    string HqlQuery = @"UPDATE TMMHEAD
        SET    LRNUMBER = ':lrnnumber',
               LRDATE = ':lrndate',
               VEHICLEID = :vehicle,
               DRIVERID = :driver,
               MODEOFDELIVERY = :modeofdelivery,
               VEHICLEEMPTYWEIGHT = :emptyweight,
               VEHICLELOADWEIGHT =:loadweight,
               MATERIALRECEIPTSTATUS = :materialreceiptstatus,
               PARTYMATERIALNUMBER = ':partymaterialnumber',
               PARTYMATERIALDATE = ':partymaterialdate',
               PARTYACCOUNTEDNUMBER = ':partyaccountednumber',
               PARTYACCOUNTEDDATE = ':partyaccounteddate',
               VEHICLENETWEIGHT = :netweight,
               EBNUMBER = ':ebnumber',
               EXCISEREGISTERLASTNO = :exciseregisterlastno,
               GATEENTRYID = :gateentryid,
               MODIFIEDON = ':modifiedon',
               MODIFIEDBYID = :modifiedbyid,
               REFERENCENUMBER = ':referencenumber',
               REFERENCEDATE = ':referencedate',
               PARTYREFERENCENUMBER = ':partyreferencenumber',
               PARTYREFERENCEDATE = ':partyreferencedate',
               CONTAINERNO = ':containerno',
               BILLTOADDRESSID = ':billtoaddressid',
               PARTYBRANCHID = ':partybranchid',
               TRANSPORTERID = case when :transporter=-1 then TRANSPORTERID else  :transporter end 
               where BizTransactionTypeId=:biztransactiontypeid AND DocumentId=:documentid 
";
                       string stylrdate = "";
                       string styreferencedate = "";
                       string stypartyreferencedate = "";
                       string stypartymaterialdate = "";
                       string stypartyaccoundeddate = "";
                       string stymodifiedon = "";
                   // SQL Server gets dates in the yyyy/M/d HH:mm:ss pattern. Every other database
                   // type gets dd-MMM-yyyy, which drops the time, MODIFIEDON included. No format
                   // provider is passed, so the current culture decides the month abbreviation and
                   // the character written for the "/" separator.
                   if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                   {
                       stylrdate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadDTO.MMHeadLRDate);
                       stypartymaterialdate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadDTO.MMHeadPartyMaterialDate);
                       stypartyaccoundeddate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadDTO.MMHeadPartyAccountedDate);
                       // MODIFIEDON is taken from the local clock at the moment of the call, not
                       // from the DTO.
                       stymodifiedon = String.Format("{0:yyyy/M/d HH:mm:ss}", DateTime.Now);
                       styreferencedate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadDTO.MMHeadReferenceDate);
                       stypartyreferencedate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadDTO.MMHeadPartyReferenceDate);
                   }
                   else
                   {
                       stylrdate = MMHeadDTO.MMHeadLRDate.ToString("dd-MMM-yyyy");
                       stypartymaterialdate = MMHeadDTO.MMHeadPartyMaterialDate.ToString("dd-MMM-yyyy");
                       stypartyaccoundeddate = MMHeadDTO.MMHeadPartyAccountedDate.ToString("dd-MMM-yyyy");
                       stymodifiedon = DateTime.Now.ToString("dd-MMM-yyyy");
                       styreferencedate = MMHeadDTO.MMHeadReferenceDate.ToString("dd-MMM-yyyy");
                       stypartyreferencedate = MMHeadDTO.MMHeadPartyReferenceDate.ToString("dd-MMM-yyyy");
                   }
                   // The name order differs from the SET clause; only the position match between
                   // paramname and paramvalue matters. To add or remove a field, insert or remove
                   // the pair at the same index in both arrays.
                   string[] paramname = { "documentid", "biztransactiontypeid", "lrnnumber", "lrndate", "vehicle", "transporter", "driver", "modeofdelivery", "emptyweight", "loadweight", "netweight", "materialreceiptstatus", "partymaterialnumber", "partymaterialdate", "partyaccountednumber", "partyaccounteddate", "ebnumber", "exciseregisterlastno", "gateentryid", "modifiedon", "modifiedbyid", "referencenumber", "referencedate", "partyreferencenumber", "partyreferencedate", "containerno", "billtoaddressid", "partybranchid" };
                   // Text values go through EscapeLiteral, so an embedded quote is doubled inside
                   // the surrounding quotes. The formatted dates are passed as they are, and
                   // MODIFIEDBYID comes from LoginDTO.UserId rather than the DTO.
                   object[] paramvalue = { MMHeadDTO.MMHeadId, MMHeadDTO.BizTransactionTypeId, EscapeLiteral(MMHeadDTO.MMHeadLRNumber), stylrdate, MMHeadDTO.VehicleId, MMHeadDTO.TransporterId, MMHeadDTO.DriverId, MMHeadDTO.MMHeadModeOfDelivery, MMHeadDTO.MMHeadVehicleEmptyWeight, MMHeadDTO.MMHeadVehicleLoadWeight, MMHeadDTO.MMHeadVehicleNetWeight, MMHeadDTO.MMHeadMaterialReceiptStatus, EscapeLiteral(MMHeadDTO.MMHeadPartyMaterialNumber), stypartymaterialdate, EscapeLiteral(MMHeadDTO.MMHeadPartyAccountedNumber), stypartyaccoundeddate, EscapeLiteral(MMHeadDTO.EBNumber), MMHeadDTO.MMHeadExciseRegisterLastNo, MMHeadDTO.GateEntryId, stymodifiedon, LoginDTO.UserId, EscapeLiteral(MMHeadDTO.MMHeadReferenceNumber), styreferencedate, EscapeLiteral(MMHeadDTO.MMHeadPartyReferenceNumber), stypartyreferencedate, EscapeLiteral(MMHeadDTO.MMHeadContainerNo), EscapeLiteral(MMHeadDTO.BillToAddressId), EscapeLiteral(MMHeadDTO.PartyBranchId) };
                   HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                   // The text runs as given. The value returned next is that same text, which can
                   // be logged to see the exact statement executed.
                   _IGenericFrameDAL.ExceuteQuery(HqlQuery, LoginDTO);
                   return HqlQuery;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Copies form follow-up data onto MMHead rows, one update per qualifying list entry.
        /// Entries with FormNature 0 set the issued-form fields and entries with FormNature 1 set
        /// the received-form fields. Any other nature, or a FormNumber equal to "", is skipped; a
        /// null FormNumber is not equal to "" and is still written. Returns true when no update
        /// throws, including for an empty list.
        /// </summary>
        public bool UpdateIssuedandReceived(List<MMHeadFormFollowUpDTO> MMHeadFormFollowUpDTOs, LoginDTO LoginDTO)
        {
            IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
               try 
               {
                   // All issued entries are written before any received entry. Both passes also
                   // write PartyReferenceNumber and PartyReferenceDate, so for a document with one
                   // entry of each nature, the received entry's values are the ones left.
                   for (int i = 0; i < MMHeadFormFollowUpDTOs.Count; i++)
                   {
                       if (MMHeadFormFollowUpDTOs[i].FormNature == 0 && MMHeadFormFollowUpDTOs[i].FormNumber!="")
                       {
                            // This is an update on the MMHead entity rather than a table, unlike
                            // the column-level UPDATE in UpdateDespatch, and it runs through
                            // ExceuteUpdateHqlQuery.
                            String HqlQuery = @"UPDATE MMHead mmhead SET mmhead.FormsIssuedNumber=':formsissuednumber',
             mmhead.FormsIssuedType=':formsissuedtype',
             mmhead.FormsIssuedStatus=:formissuedstatus,
             mmhead.PartyReferenceNumber=':partyreferencenumber',
             mmhead.PartyReferenceDate=':partyreferencedate',
             mmhead.FormsIssuedDate=':formsissueddate'
            where mmhead.Id=:documentid 
";
                           string stformsdate = "";
                           string strparydate = "";
                           // Dates are formatted in the yyyy/M/d HH:mm:ss pattern here whatever
                           // LoginDTO.DatabaseType is.
                           stformsdate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadFormFollowUpDTOs[i].FormsDate);
                              strparydate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadFormFollowUpDTOs[i].PartyReferenceDate);
                           string[] paramname = {"documentid", "formsissuedtype", "formsissuednumber", "formsissueddate", "formissuedstatus","partyreferencedate","partyreferencenumber"};
                           // FormType, FormNumber and PartyReferenceNumber are escaped because
                           // they sit inside quotes. DocumentId and FormStatus are written bare.
                           object[] paramvalue = {MMHeadFormFollowUpDTOs[i].DocumentId, EscapeLiteral(MMHeadFormFollowUpDTOs[i].FormType), EscapeLiteral(MMHeadFormFollowUpDTOs[i].FormNumber), stformsdate, MMHeadFormFollowUpDTOs[i].FormStatus,strparydate, EscapeLiteral(MMHeadFormFollowUpDTOs[i].PartyReferenceNumber) };
                           HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                           _IGenericFrameDAL.ExceuteUpdateHqlQuery(HqlQuery, LoginDTO);
                       }
                   }
                   // The second pass mirrors the first but targets the received-form columns. It
                   // runs only after every issued update has been executed.
                   for (int i = 0; i < MMHeadFormFollowUpDTOs.Count; i++)
                   {
                       if (MMHeadFormFollowUpDTOs[i].FormNature == 1 && MMHeadFormFollowUpDTOs[i].FormNumber != "")
                       {
                           String HqlQuery = @"UPDATE MMHead mmhead SET mmhead.FormsReceivedDate=':formsreceiveddate',
               mmhead.FormsReceivedType=':formsreceivedtype',
               mmhead.FormsReceivedStatus=:formsreceivedstatus,
               mmhead.PartyReferenceNumber=':partyreferencenumber',
               mmhead.PartyReferenceDate=':partyreferencedate',
               mmhead.FormsReceivedNumber=':formsreceivednumber'
               where mmhead.Id=:documentid  
";
                           string stformsdate = "";
                           string strparydate = "";
                           stformsdate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadFormFollowUpDTOs[i].FormsDate);
                           strparydate = String.Format("{0:yyyy/M/d HH:mm:ss}", MMHeadFormFollowUpDTOs[i].PartyReferenceDate);
                           string[] paramname = { "documentid", "formsreceivedtype", "formsreceivednumber", "formsreceiveddate", "formsreceivedstatus", "partyreferencedate", "partyreferencenumber" };
                           object[] paramvalue = { MMHeadFormFollowUpDTOs[i].DocumentId, EscapeLiteral(MMHeadFormFollowUpDTOs[i].FormType), EscapeLiteral(MMHeadFormFollowUpDTOs[i].FormNumber), stformsdate, MMHeadFormFollowUpDTOs[i].FormStatus, strparydate, EscapeLiteral(MMHeadFormFollowUpDTOs[i].PartyReferenceNumber) };
                           HqlQuery = _ICommonFunctionFrameDAL.ChangedByNamedParam(HqlQuery, paramname, paramvalue);
                           _IGenericFrameDAL.ExceuteUpdateHqlQuery(HqlQuery, LoginDTO);
                       }
                   }
                   return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Doubles every single quote in a string so it can sit inside a quoted literal; for
        /// example, AB'12 becomes AB''12. Any other value, null included, is returned unchanged, so
        /// numbers and ids keep their type.
        /// </summary>
        private static object EscapeLiteral(object value)
        {
            string text = value as string;
            return text == null ? value : text.Replace("'", "''");
        }
    }
}
