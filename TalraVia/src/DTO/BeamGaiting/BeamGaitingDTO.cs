/*
 * Holds one beam gaiting record as plain properties over private fields with no initializers or
 * logic, plus a three-field struct for picklists. The class carries the record's number, date,
 * status and version. It also holds the OU, transaction type, work center and machine, each as id,
 * code and name, and the indent detail it refers to. The remaining fields are the upper and lower
 * beam lot ids, running figures such as speed, warp meters, picks per inch and wage per pick, the
 * expected output and dates, the update type and date, and the created and modified audit fields.
 * Every value is stored and returned unchanged, so keeping them consistent rests with whoever
 * fills the object.
 */
using System;

namespace TalraVia.DTO.BeamGaiting
{
    public class BeamGaitingDTO
    {
        private int beamgaitingid;
        private int ouid;
        private string oucode;
        private string ouname;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private string beamgaitingnumber;
        private DateTime beamgaitingbeamgaitingdate;
        private int machineid;
        private string machinecode;
        private string machinename;
        private int indentdetailid;
        private int indentdetailindentid;
        private string indentdetailindentindentnumber;
        private int indentdetailbeamid;
        private int indentdetailbeamlotid;
        private int indentdetailitemid;
        private string indentdetailitemname;
        private string indentdetailmmdetaildocumentmerchandisername;
        /// <summary>
        /// Upper and lower beam lot ids are independent ints. Nothing here stops both from holding
        /// the same lot or checks them against IndentDetailBeamLotId.
        /// </summary>
        private int upperbeamlotid;
        private int lowerbeamlotid;
        private DateTime beamgaitingfromdate;
        /// <summary>
        /// A short, so the speed must lie between -32768 and 32767. An int assigned here needs a
        /// cast, which wraps silently when unchecked.
        /// </summary>
        private short beamgaitingspeed;
        /// <summary>
        /// Warp meters, picks per inch, wage per pick and expected production per day are
        /// independent doubles. The class derives none of them from the others.
        /// </summary>
        private double beamgaitingwarpmeters;
        private double beamgaitingpickperinch;
        private double beamgaitingwageperpick;
        private double beamgaitingexpectedproductionperday;
        /// <summary>
        /// Stored as given and not computed from the from-date and the expected production per day,
        /// so the two can disagree unless the caller keeps them aligned.
        /// </summary>
        private DateTime beamgaitingexpectedtodate;
        /// <summary>
        /// A byte code from 0 to 255 with no meaning assigned in this class, paired with the update
        /// date that follows.
        /// </summary>
        private byte beamgaitingupdatetype;
        private DateTime beamgaitingupdatedate;
        private string beamgaitingremarks;
        /// <summary>
        /// A separate stored value that the caller must set. It is not calculated from warp meters
        /// or any other field here.
        /// </summary>
        private double calcmeters;
        /// <summary>
        /// The created and modified ids and times are ordinary settable properties. Nothing stamps
        /// them when values change, and the dates start at DateTime.MinValue with Kind Unspecified.
        /// </summary>
        private int beamgaitingcreatedbyid;
        private DateTime beamgaitingcreatedon;
        private int beamgaitingmodifiedbyid;
        private DateTime beamgaitingmodifiedon;
        /// <summary>
        /// Status is a byte from 0 to 255, and version is a short that starts at 0. Neither is
        /// incremented or checked by this class.
        /// </summary>
        private byte beamgaitingstatus;
        private short beamgaitingversion;
        public int BeamGaitingId { get => beamgaitingid; set => beamgaitingid = value; }
        public int OUId { get => ouid; set => ouid = value; }
        public string OUCode { get => oucode; set => oucode = value; }
        public string OUName { get => ouname; set => ouname = value; }
        public int BizTransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public string BizTransactionTypeCode { get => biztransactiontypecode; set => biztransactiontypecode = value; }
        public string BizTransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }
        public int WorkCenterId { get => workcenterid; set => workcenterid = value; }
        public string WorkCenterCode { get => workcentercode; set => workcentercode = value; }
        public string WorkCenterName { get => workcentername; set => workcentername = value; }
        public string BeamGaitingNumber { get => beamgaitingnumber; set => beamgaitingnumber = value; }
        public DateTime BeamGaitingBeamGaitingDate { get => beamgaitingbeamgaitingdate; set => beamgaitingbeamgaitingdate = value; }
        public int MachineId { get => machineid; set => machineid = value; }
        public string MachineCode { get => machinecode; set => machinecode = value; }
        public string MachineName { get => machinename; set => machinename = value; }
        public int IndentDetailId { get => indentdetailid; set => indentdetailid = value; }
        public int IndentDetailIndentId { get => indentdetailindentid; set => indentdetailindentid = value; }
        public string IndentDetailIndentIndentNumber { get => indentdetailindentindentnumber; set => indentdetailindentindentnumber = value; }
        public int IndentDetailBeamId { get => indentdetailbeamid; set => indentdetailbeamid = value; }
        public int IndentDetailBeamLotId { get => indentdetailbeamlotid; set => indentdetailbeamlotid = value; }
        public int IndentDetailItemId { get => indentdetailitemid; set => indentdetailitemid = value; }
        public string IndentDetailItemName { get => indentdetailitemname; set => indentdetailitemname = value; }
        public string IndentDetailMMDetailDocumentMerchandiserName { get => indentdetailmmdetaildocumentmerchandisername; set => indentdetailmmdetaildocumentmerchandisername = value; }
        public int UpperBeamLotId { get => upperbeamlotid; set => upperbeamlotid = value; }
        public int LowerBeamLotId { get => lowerbeamlotid; set => lowerbeamlotid = value; }
        public DateTime BeamGaitingFromDate { get => beamgaitingfromdate; set => beamgaitingfromdate = value; }
        public short BeamGaitingSpeed { get => beamgaitingspeed; set => beamgaitingspeed = value; }
        public double BeamGaitingWarpMeters { get => beamgaitingwarpmeters; set => beamgaitingwarpmeters = value; }
        public double BeamGaitingPickPerInch { get => beamgaitingpickperinch; set => beamgaitingpickperinch = value; }
        public double BeamGaitingWagePerPick { get => beamgaitingwageperpick; set => beamgaitingwageperpick = value; }
        public double BeamGaitingExpectedProductionPerDay { get => beamgaitingexpectedproductionperday; set => beamgaitingexpectedproductionperday = value; }
        public DateTime BeamGaitingExpectedToDate { get => beamgaitingexpectedtodate; set => beamgaitingexpectedtodate = value; }
        public byte BeamGaitingUpdateType { get => beamgaitingupdatetype; set => beamgaitingupdatetype = value; }
        public DateTime BeamGaitingUpdateDate { get => beamgaitingupdatedate; set => beamgaitingupdatedate = value; }
        public string BeamGaitingRemarks { get => beamgaitingremarks; set => beamgaitingremarks = value; }
        public double CalcMeters { get => calcmeters; set => calcmeters = value; }
        public int BeamGaitingCreatedById { get => beamgaitingcreatedbyid; set => beamgaitingcreatedbyid = value; }
        public DateTime BeamGaitingCreatedOn { get => beamgaitingcreatedon; set => beamgaitingcreatedon = value; }
        public int BeamGaitingModifiedById { get => beamgaitingmodifiedbyid; set => beamgaitingmodifiedbyid = value; }
        public DateTime BeamGaitingModifiedOn { get => beamgaitingmodifiedon; set => beamgaitingmodifiedon = value; }
        public byte BeamGaitingStatus { get => beamgaitingstatus; set => beamgaitingstatus = value; }
        public short BeamGaitingVersion { get => beamgaitingversion; set => beamgaitingversion = value; }
    }
    /// <summary>
    /// Only an id, a date and a number, so copies are cheap. The default value has Id 0, a null
    /// Number and the date at DateTime.MinValue. The date property is named BeamGettingDate, not
    /// BeamGaitingBeamGaitingDate as in the class, so copying between the two by property name
    /// leaves it unmatched.
    /// </summary>
    public struct BeamGaitingPicklistDTO
    {
        private int id;
        private DateTime beamgettingdate;
        private string number;

        public int Id { get => id; set => id = value; }
        public DateTime BeamGettingDate { get => beamgettingdate; set => beamgettingdate = value; }
        public string Number { get => number; set => number = value; }
    }


}
