/*
 * Carries a call's id, transaction type and total, with the document it is allotted to. That
 * document is described by a transaction type, a header type and object, and an object type and
 * object id.
 */
using System;

namespace Evrenia.CRMDAL.DTO.Call
{
    /// <summary>
    /// A call and the document it is allotted to.
    /// </summary>
    public class CallDTO
    {
        int callid;
        int biztransactiontypeid;
        /// <summary>
        /// A double, so totals carry binary floating-point rounding.
        /// </summary>
        double calltotalamount;
        /// <summary>
        /// Each Alloted id stays 0 when it is not set, since int fields default to 0.
        /// </summary>
        int allotedbiztransactiontypeid;
        int allotedheadertypeid;
        int allotedheaderobjectid;
        int allotedobjecttypeid;
        int allotedobjectid;

        public int CallId { get { return callid; } set { callid = value; } }
        public int BIZTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public double CallTotalAmount { get { return calltotalamount; } set { calltotalamount = value; } }
        public int AllotedBizTransactionTypeId { get { return allotedbiztransactiontypeid; } set { allotedbiztransactiontypeid = value; } }
        public int AllotedHeaderTypeId { get { return allotedheadertypeid; } set { allotedheadertypeid = value; } }
        public int AllotedHeaderObjectId { get { return allotedheaderobjectid; } set { allotedheaderobjectid = value; } }
        public int AllotedObjectTypeId { get { return allotedobjecttypeid; } set { allotedobjecttypeid = value; } }
        public int AllotedObjectId { get { return allotedobjectid; } set { allotedobjectid = value; } }
    }
}
