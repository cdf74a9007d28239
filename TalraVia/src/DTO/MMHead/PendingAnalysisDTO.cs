/*
 * Holds one party's row of a pending analysis: party id, code and name, plus a set of decimal
 * amounts, all read and written directly through properties. The class does nothing to the values;
 * for example, BasicAfterDisc is not computed from ItemBasicValue and ItemMinus.
 */
using System;


namespace TalraVia.DTO.MMHead
{
    
    /// <summary>
	///	This DTO Class Represents the Object to be Transferred Between MMDAL.
	///	This Class is Used for Storing Fields of PendingAnalysis
    ///	</summary>
	public class PendingAnalysisDTO
    {
		#region Constructors
	
		
        /// <summary>
        /// PendingAnalysisDTO - Default Constructor Initialises the memory for PendingAnalysisDTO
        /// </summary>
        public PendingAnalysisDTO()
        {

        }
		#endregion
		
        #region Declarations

		/// <summary>
		/// Defaults to 0, and the strings below default to null, because no initializer is given.
		/// </summary>
		private Int32		partyid;
		private String		partycode;
		private String		partyname;
		/// <summary>
		/// All amounts are decimal and start at 0. Each is independent, so stock and process
		/// pending values must be summed by the caller if a total is wanted.
		/// </summary>
		private Decimal		realisationvalue;
		private Decimal		pendingsalesordervaluestock;
		private Decimal		pendingsalesordervalueprocess;
		private Decimal		itembasicvalue;
		private Decimal		itemminus;
		private Decimal		basicafterdisc;

        #endregion

        #region Properties

		public Int32 PartyId       
		{
			get{ return partyid;}
			set{ partyid = value;}
		}	
		
		public String PartyCode    
		{
			get{ return partycode;}
			set{ partycode = value;}
		}	
		
		public String PartyName    
		{
			get{ return partyname;}
			set{ partyname = value;}
		}	
		
		public Decimal RealisationValue  
		{
			get{ return realisationvalue;}
			set{ realisationvalue = value;}
		}	
		
		public Decimal PendingSalesOrderValueStock    
		{
			get{ return pendingsalesordervaluestock;}
			set{ pendingsalesordervaluestock = value;}
		}	
		
		public Decimal PendingSalesOrderValueProcess   
		{
			get{ return pendingsalesordervalueprocess;}
			set{ pendingsalesordervalueprocess = value;}
		}	
		
		public Decimal ItemBasicValue     
		{
			get{ return itembasicvalue;}
			set{ itembasicvalue = value;}
		}	
		
		public Decimal ItemMinus     
		{
			get{ return itemminus;}
			set{ itemminus = value;}
		}	
		
		/// <summary>
		/// A stored value. The getter does not subtract ItemMinus from ItemBasicValue.
		/// </summary>
		public Decimal BasicAfterDisc    
		{
			get{ return basicafterdisc;}
			set{ basicafterdisc = value;}
		}	
        #endregion
    }
}
