/*
 * Holds one process step of a JobCard. It records a byte Type, a ProcessType, a Process, a rate,
 * and the WorkCenter and Machine for the step, and SlNo orders it under the card. It points back
 * to JobCard, whose JobCardProcessArray holds such rows. The class is [Serializable], and every
 * property is a virtual get/set over a private field.
 */
using Evrenia.FrameworkDAL.Poco.Entity;
using System;

namespace TalraVia.Poco
{
    [Serializable]
    public class JobCardProcess
    {
        #region -Private Declarations-
			private int id; private JobCard jobcard; private short slno; private byte type; private ProcessType processtype; private Process process; private double rate; private WorkCenter workcenter; private Machine machine;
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
			/// <summary>
			/// Setting this does not add the row to the card's JobCardProcessArray, so callers keep
			/// both sides consistent.
			/// </summary>
			public virtual JobCard JobCard
			{
				get 
                { 
                return jobcard;
                }

				set 
                { 
                jobcard = value; 
                }
            }
			public virtual short SlNo
			{
				get 
                { 
                return slno;
                }

				set 
                { 
                slno = value; 
                }
            }
			/// <summary>
			/// Type is a byte code the class does not interpret. It is stored alongside the
			/// ProcessType reference, and nothing checks that Process belongs to ProcessType.
			/// </summary>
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
			public virtual ProcessType ProcessType
			{
				get 
                { 
                return processtype;
                }

				set 
                { 
                processtype = value; 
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
			/// Rate is a stored double with no unit or currency attached, and it is not derived
			/// from the Process.
			/// </summary>
			public virtual double Rate
			{
				get 
                { 
                return rate;
                }

				set 
                { 
                rate = value; 
                }
            }
			/// <summary>
			/// This WorkCenter and Machine are separate from the card's own. Nothing is copied from
			/// the card, so both are null on a new row until set.
			/// </summary>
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
        #endregion
    }
}
