/*
 * Top-level export containers, each holding an exp_typ string, a numeric GSTId and an inv list;
 * they differ only in invoice type. GSTR1EXPAARRAYDTO lists GSTR1EXPAINVOICEDTO entries, which add
 * the original invoice number and date. GSTR1EXPARRAYDTO lists GSTR1EXPINVOICEDTO entries without
 * them.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.GSTR
{
    public class GSTR1EXPAARRAYDTO
    {
        /// <summary>
        /// Export Type
        /// </summary>
        private string EXP_TYP;
        public string exp_typ
        {
            get { return EXP_TYP; }
            set { EXP_TYP = value; }
        }

        /// <summary>
        /// Null until assigned; each invoice in it carries its own itms list of amounts.
        /// </summary>
        private IList<GSTR1EXPAINVOICEDTO> INV;
        public IList<GSTR1EXPAINVOICEDTO> inv
        {
            get { return INV; }
            set { INV = value; }
        }

        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }

    }
    public class GSTR1EXPARRAYDTO
    {
        /// <summary>
        /// Export Type
        /// </summary>
        private string EXP_TYP;
        public string exp_typ
        {
            get { return EXP_TYP; }
            set { EXP_TYP = value; }
        }

        private int gstid;

        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }

        private IList<GSTR1EXPINVOICEDTO> INV;
        public IList<GSTR1EXPINVOICEDTO> inv
        {
            get { return INV; }
            set { INV = value; }
        }
    }
}
