using System.Collections.Generic;


namespace TalraVia.DTO.GSTR{

	/// <summary>
	/// Nil-rated, exempt and non-GST supplies section. Its rows are exposed as inv although the
	/// field is named DATA.
	/// </summary>
	public class GSTR1NILDTO{
        private int gstid;
		/// <summary>
		/// Null until assigned.
		/// </summary>
		private IList<GSTR1NILDATADTO> DATA;
		public IList<GSTR1NILDATADTO> inv {
			get { return DATA;}
			set { DATA = value;}
		}

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }

    }

    /// <summary>
    /// One row per supply type. It totals three turnover kinds separately rather than one combined
    /// amount.
    /// </summary>
    public class GSTR1NILDATADTO{
		
		/// <summary>
		/// Nature of supply like Inter State, Intra State..etc
		/// </summary>
		private string SPLY_TY;
		public string sply_ty{
			get{ return SPLY_TY;}
			set { SPLY_TY = value;}
		}

		/// <summary>
		/// Total Exempted turn over for nature of supply selected.
		/// </summary>
		private decimal EXPT_AMT;
		/// <summary>
		/// Exempt turnover only. It must not also be counted in nil_amt or ngsup_amt.
		/// </summary>
		public decimal expt_amt{
			get{ return EXPT_AMT;}
			set { EXPT_AMT = value;}
		}

		/// <summary>
		/// Total Nil-Rated turnover for nature of supply selected
		/// </summary>
		private decimal NIL_AMT;
		public decimal nil_amt{
			get{ return NIL_AMT;}
			set { NIL_AMT = value;}
		}

		/// <summary>
		/// Total Non-GST turnover for natute of supply selected
		/// </summary>
		private decimal NGSUP_AMT;
		public decimal ngsup_amt{
			get{ return NGSUP_AMT;}
			set { NGSUP_AMT = value;}
		}
	}

}
