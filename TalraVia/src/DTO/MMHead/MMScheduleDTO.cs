/*
 * Holds one schedule line attached to a document detail, with party and branch identity, a
 * schedule date, and scheduled, good, rejected, rework and other quantities. All members are
 * virtual pass-through properties over private fields, and the class has no logic, so nothing here
 * checks that the quantities add up.
 */
using System;
namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Declares no constructor, so the field initializers set the starting state: -1 for the party
    /// and branch ids, the local current time for the schedule date, and an empty item name.
    /// </summary>
    public class MMScheduleDTO
    {

    #region Declaration
        
        private int       mmscheduleid;
        private int       documentid;
        private int       documentdetailid;
        private short     mmscheduleslno;
        /// <summary>
        /// Starts at -1 rather than the int default of 0; partybranchid does the same. A check for
        /// 0 therefore does not match a fresh instance.
        /// </summary>
        private int       partyid		          = -1;
        private string    partycode;
        private string    partyname;
        private int       partybranchid	          = -1;
        private string    partybranchcode;
        private string    partybranchname;
        /// <summary>
        /// Uses DateTime.Now, so the default carries local time with DateTimeKind.Local, taken when
        /// the instance is created.
        /// </summary>
        private DateTime  mmschedulescheduledate = DateTime.Now;
        /// <summary>
        /// The quantities are double. Converting one to decimal for code that uses decimal needs an
        /// explicit cast, which throws OverflowException for NaN, infinity or values outside the
        /// decimal range.
        /// </summary>
        private double    mmscheduleschedulequantity;
        private double    mmschedulegoodquantity;
        private double    mmschedulerejectedquantity;
        private double    mmschedulereworkquantity;
        private double    mmscheduleotherquantity;
        private string    mmscheduleremarks;
        /// <summary>
        /// Defaults to an empty string, while the other strings here, such as partycode and
        /// mmscheduleremarks, start as null.
        /// </summary>
        private string    itemname	          = "";
                

    #endregion

    #region Properties
    	
       	/// <summary>
       	/// Each property is virtual, so a derived type can override the getter and setter; the base
       	/// versions only read and write the field.
       	/// </summary>
       	public virtual int MMScheduleId
    	{
    		get {return mmscheduleid;}
    		set{mmscheduleid = value;}
    	}
        
       	public virtual int DocumentId
    	{
    		get {return documentid;}
    		set{documentid = value;}
    	}
        
       	public virtual int DocumentDetailId
    	{
    		get {return documentdetailid;}
    		set{documentdetailid = value;}
    	}
        
       	public virtual short MMScheduleSlNo
    	{
    		get {return mmscheduleslno;}
    		set{mmscheduleslno = value;}
    	}
        
       	public virtual int PartyId
    	{
    		get {return partyid;}
    		set{partyid = value;}
    	}
        
       	public virtual string PartyCode
    	{
    		get {return partycode;}
    		set{partycode = value;}
    	}
        
       	public virtual string PartyName
    	{
    		get {return partyname;}
    		set{partyname = value;}
    	}
        
       	public virtual int PartyBranchId
    	{
    		get {return partybranchid;}
    		set{partybranchid = value;}
    	}
        
       	public virtual string PartyBranchCode
    	{
    		get {return partybranchcode;}
    		set{partybranchcode = value;}
    	}
        
       	public virtual string PartyBranchName
    	{
    		get {return partybranchname;}
    		set{partybranchname = value;}
    	}
        
       	public virtual DateTime MMScheduleScheduleDate
    	{
    		get {return mmschedulescheduledate;}
    		set{mmschedulescheduledate = value;}
    	}
        
       	public virtual double MMScheduleScheduleQuantity
    	{
    		get {return mmscheduleschedulequantity;}
    		set{mmscheduleschedulequantity = value;}
    	}
        
       	public virtual double MMScheduleGoodQuantity
    	{
    		get {return mmschedulegoodquantity;}
    		set{mmschedulegoodquantity = value;}
    	}
        
       	public virtual double MMScheduleRejectedQuantity
    	{
    		get {return mmschedulerejectedquantity;}
    		set{mmschedulerejectedquantity = value;}
    	}
        
       	public virtual double MMScheduleReworkQuantity
    	{
    		get {return mmschedulereworkquantity;}
    		set{mmschedulereworkquantity = value;}
    	}
        
       	public virtual double MMScheduleOtherQuantity
    	{
    		get {return mmscheduleotherquantity;}
    		set{mmscheduleotherquantity = value;}
    	}
        
       	public virtual string MMScheduleRemarks
    	{
    		get {return mmscheduleremarks;}
    		set{mmscheduleremarks = value;}
    	}

        /// <summary>
        /// Returns an empty string until assigned, because of its initializer.
        /// </summary>
        public virtual string ItemName
        {
            get {return itemname;}
            set{itemname = value;}
        }

    #endregion
    }
}
