/*
 * Amended business-to-business section for one counterparty. ctin holds its GST identification
 * number, GSTId is a numeric key, and inv is its GSTRB2BAINVOICEDTO list, null until assigned.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.GSTR
{
	public class GSTRB2BADTO{
        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
		
		/// <summary>
		/// GST Identification number.
		/// </summary>
		private string CTIN;
		public string ctin{
			get{ return CTIN;}
			set { CTIN = value;}
		}

		private IList<GSTRB2BAINVOICEDTO> INV;
		public IList<GSTRB2BAINVOICEDTO> inv{
			get { return INV;}
			set { INV = value;}
		}
	}
}
