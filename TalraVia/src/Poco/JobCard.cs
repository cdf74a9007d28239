/*
 * Represents a job card document. It holds the card's number and date, a BIZTransactionType, an
 * OU, an optional reference number and date, and a byte Type. It also records a WorkCenter and
 * Machine, a source Store and a ToStore, lot details, a scheduled window with a Duration, an
 * in-charge User, a Process and remarks. It owns two child lists, JobCardDetailArray and
 * JobCardProcessArray, and JobCardProcess rows point back to it through their JobCard property.
 * The class derives from GB4Transaction and is [Serializable]. Each property is a virtual get/set
 * over a private field, so no number is generated and no date or store is checked here.
 */
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;

namespace TalraVia.Poco
{
    [Serializable]
    public class JobCard : GB4Transaction
    {
        #region -Private Declarations-
			/// <summary>
			/// On a new instance every DateTime is DateTime.MinValue, Type and LotType are 0, and
			/// every reference, including both child lists, is null.
			/// </summary>
			private int id; private OrganizationUnit ou; private BIZTransactionType biztransactiontype; private DateTime jobcarddate; private string jobcardnumber; private string referencenumber; private DateTime referencedate; private byte type; private WorkCenter workcenter; private Machine machine; private Store store; private Store tostore; private byte lottype; private Lot lot; private string lotnumber; private DateTime schedulefrom; private DateTime scheduleto; private DateTime duration; private User incharge; private string remarks; private Process process;private IList<JobCardDetail> jobcarddetail //Referencing
            ;private IList<JobCardProcess> jobcardprocess //Referencing
            ; 
        #endregion
        #region -Public properties Delarations-
			public virtual int Id 
			{
				get 
                { 
                return id;
                }

				set 
                { 
                id = value; 
                }
            }
			public virtual OrganizationUnit OU
			{
				get 
                { 
                return ou;
                }

				set 
                { 
                ou = value; 
                }
            }
			public virtual BIZTransactionType BizTransactionType
			{
				get 
                { 
                return biztransactiontype;
                }

				set 
                { 
                biztransactiontype = value; 
                }
            }
			public virtual DateTime JobCardDate
			{
				get 
                { 
                return jobcarddate;
                }

				set 
                { 
                jobcarddate = value; 
                }
            }
			/// <summary>
			/// JobCardNumber and ReferenceNumber are plain strings; nothing here makes the number
			/// unique or non-empty.
			/// </summary>
			public virtual string JobCardNumber
			{
				get 
                { 
                return jobcardnumber;
                }

				set 
                { 
                jobcardnumber = value; 
                }
            }
			public virtual string ReferenceNumber
			{
				get 
                { 
                return referencenumber;
                }

				set 
                { 
                referencenumber = value; 
                }
            }
			public virtual DateTime ReferenceDate
			{
				get 
                { 
                return referencedate;
                }

				set 
                { 
                referencedate = value; 
                }
            }
			public virtual byte Type
			{
				get 
                { 
                return type;
                }

				set 
                { 
                type = value; 
                }
            }
			public virtual WorkCenter WorkCenter
			{
				get 
                { 
                return workcenter;
                }

				set 
                { 
                workcenter = value; 
                }
            }
			public virtual Machine Machine
			{
				get 
                { 
                return machine;
                }

				set 
                { 
                machine = value; 
                }
            }
			/// <summary>
			/// Store and ToStore are two independent references of the same type; nothing stops
			/// them being the same store or either being null.
			/// </summary>
			public virtual Store Store
			{
				get 
                { 
                return store;
                }

				set 
                { 
                store = value; 
                }
            }
			public virtual Store ToStore
			{
				get 
                { 
                return tostore;
                }

				set 
                { 
                tostore = value; 
                }
            }
			/// <summary>
			/// LotType is a byte code. Lot and LotNumber are stored separately, so the string is
			/// not derived from the Lot and the two can differ unless callers set both.
			/// </summary>
			public virtual byte LotType
			{
				get 
                { 
                return lottype;
                }

				set 
                { 
                lottype = value; 
                }
            }
			public virtual Lot Lot
			{
				get 
                { 
                return lot;
                }

				set 
                { 
                lot = value; 
                }
            }
			public virtual string LotNumber
			{
				get 
                { 
                return lotnumber;
                }

				set 
                { 
                lotnumber = value; 
                }
            }
			/// <summary>
			/// ScheduleFrom and ScheduleTo are not ordered by this class, and Duration is not
			/// computed from them.
			/// </summary>
			public virtual DateTime ScheduleFrom
			{
				get 
                { 
                return schedulefrom;
                }

				set 
                { 
                schedulefrom = value; 
                }
            }
			public virtual DateTime ScheduleTo
			{
				get 
                { 
                return scheduleto;
                }

				set 
                { 
                scheduleto = value; 
                }
            }
			/// <summary>
			/// Typed as DateTime, not TimeSpan. ScheduleTo minus ScheduleFrom yields a TimeSpan, so
			/// a window from 09:00 to 17:30 gives 8 hours 30 minutes, which cannot be assigned here
			/// directly and must first be turned into a DateTime.
			/// </summary>
			public virtual DateTime Duration
			{
				get 
                { 
                return duration;
                }

				set 
                { 
                duration = value; 
                }
            }
			/// <summary>
			/// The in-charge User is optional here and null until set.
			/// </summary>
			public virtual User Incharge
			{
				get 
                { 
                return incharge;
                }

				set 
                { 
                incharge = value; 
                }
            }
			public virtual string Remarks
			{
				get 
                { 
                return remarks;
                }

				set 
                { 
                remarks = value; 
                }
            }
			public virtual Process Process
			{
				get 
                { 
                return process;
                }

				set 
                { 
                process = value; 
                }
            }
			/// <summary>
			/// Both child lists return the field itself, so changes made through them affect this
			/// card, and they are null until assigned.
			/// </summary>
			public virtual IList<JobCardDetail> JobCardDetailArray
			{
				get 
                { 
                return jobcarddetail;
                }

				set 
                { 
                jobcarddetail = value; 
                }
            }
			/// <summary>
			/// Rows added here still need their JobCard property set to this card, since neither
			/// side updates the other.
			/// </summary>
			public virtual IList<JobCardProcess> JobCardProcessArray
			{
				get 
                { 
                return jobcardprocess;
                }

				set 
                { 
                jobcardprocess = value; 
                }
            }
        #endregion
    }
}
