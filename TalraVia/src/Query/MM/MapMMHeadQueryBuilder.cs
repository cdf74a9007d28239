/*
 * Looks up ids from codes and names: a document number to its TMMHEAD id, and OU code, item code,
 * party code or name and UOM code to their master rows. It also lists the business transaction
 * types of one class for an OU and period. Each text is a single lookup; the text placeholders sit
 * in single quotes, the numeric ones do not.
 */
namespace TalraVia.Query.MM
{
    //Select Statements

    public class MapMMHeadQueryBuilder
    {
        public MapMMHeadQueryBuilder()
        {
        }

        
        public const string GET_MMDOCUMENT = @"SELECT DOCUMENTID as DocumentId
                From 
                TMMHEAD where 1=1 
                and DOCUMENTNUMBER =':predocumentnumber' 
";


        /// <summary>
        /// All transaction types of one class for an OU and period, with their store, process, work
        /// center, party and charge ids and their selection type.
        /// </summary>
        public const string GET_BIZTRANSACTIONTYPE = @"SELECT BIZTRANSACTIONTYPEID as BizTransactionTypeId,
                BIZTRANSACTIONTYPECODE as BizTransactionTypeCode,
                BIZTRANSACTIONTYPENAME as BizTransactionTypeName,
                STOREID as StoreId,
                ProcessId as ProcessId,
                WorkCenterId as WorkCenterId,
                PartyId as PartyId,
                ADDITIONALCHARGEID as AdditionalChargesId,
                OTHERCHARGEID as OtherChargesId,
                SELECTIONTYPE as SelectionType
                From 
                MBIZTRANSACTIONTYPE Where 1=1
                and BIZTRANSACTIONCLASSID =:biztransactionclassid 
                and OUID =:ouid
                and PERIODID =:periodid 
";

        /// <summary>
        /// Same columns and filters, limited to types whose sortorder is 2.
        /// </summary>
        public const string GET_BIZTRANSACTIONTYPE_DURING_DELIVERYORDER = @"SELECT BIZTRANSACTIONTYPEID as BizTransactionTypeId,
                BIZTRANSACTIONTYPECODE as BizTransactionTypeCode,
                BIZTRANSACTIONTYPENAME as BizTransactionTypeName,
                STOREID as StoreId,
                ProcessId as ProcessId,
                WorkCenterId as WorkCenterId,
                PartyId as PartyId,
                ADDITIONALCHARGEID as AdditionalChargesId,
                OTHERCHARGEID as OtherChargesId,
                SELECTIONTYPE as SelectionType
                From 
                MBIZTRANSACTIONTYPE Where 1=1
                and BIZTRANSACTIONCLASSID =:biztransactionclassid 
                and OUID =:ouid
                and PERIODID =:periodid and sortorder=2 
";

        public const string GET_OU = @"select OUID as OUId,
             ORGANIZATIONUNITCODE as OUCode,
             ORGANIZATIONUNITNAME as OUName,
             ORGANIZATIONUNITSHORTNAME as OUShortName
             from MORGANIZATIONUNIT where ORGANIZATIONUNITCODE =':oucode' 
";
        public const string GET_ITEM = @"select ITEMID as ItemId,
             ITEMCODE as ItemCode,
             ITEMNAME as ItemName,
             ITEMSHORTNAME as ItemShortName,
             ITEMDESCRIPTION as ItemDescription
             from MITEM where ItemCode =':itemcode' 
";
        public const string GET_PARTY = @"SELECT PARTYID as PartyId
               From 
             MPARTY where 1=1 
              and PARTYCODE =':partycode' 
";
        /// <summary>
        /// Same lookup as GET_PARTY but matched on PARTYNAME, so all parties sharing a name come
        /// back.
        /// </summary>
        public const string GET_TRANSPORTER = @"SELECT PARTYID as PartyId
               From 
             MPARTY where 1=1 
              and PARTYNAME =':partyname' 
";
        public const string GET_UOM = @"SELECT UOMID as UOMId
               From 
             MUOM where 1=1 
              and UOMCODE =':uomcode' 
";



    }
}
