/*
 * Represents a nesting plan header for reporting. It carries the sheet (identified by item, SKU
 * and dimension), the sheet's weight against the total weight of its components, the wastage
 * figures, who prepared and approved the plan, and its list of NestingPlanDetailReport lines.
 * Every property stores and returns its field as is, so changing one figure never recalculates
 * another.
 */
namespace TalraVia.Poco.Reporting
{
    using System;
    using System.Collections.Generic;
    using Evrenia.PayrollDAL.Poco.Reporting;

    public class NestingPlanReport
    {
        int id;         //Stid
        string code;    //Stcode
        /// <summary>
        /// PlanDate and ReferenceDate stay at DateTime.MinValue on a new instance until a value is
        /// assigned.
        /// </summary>
        DateTime plandate;
        byte plantype;
        ItemReport sheetitem;  //Stsheetitem
        SKUReport sheetsku;     //Stsheetsku
        string sheetdimension;  //Stsheetdimension
        string referencenumber;
        DateTime referencedate;
        /// <summary>
        /// The weight and wastage figures are independent fields: setting SheetWeight to 100 and
        /// TotalComponentWeight to 80 leaves Wastage and WastagePercentage at 0 until they are
        /// assigned too.
        /// </summary>
        double sheetweight;     //Stsheetweight
        double totalcomponentweight;    //Sttotalcomponentweight
        double wastage; //Stwastage
        double wastagepercentage;
        /// <summary>
        /// Both employee references are EmployeeReport objects and may be null; the class does not
        /// require either one to be set.
        /// </summary>
        EmployeeReport planpreparedby;
        EmployeeReport planapprovedby;
        /// <summary>
        /// Null until a list is assigned. The getter returns the same list object, so adding or
        /// removing lines through it changes this plan's contents, and TotalComponentWeight is not
        /// updated in step.
        /// </summary>
        IList<NestingPlanDetailReport> nestingplandetailreportarray;

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public virtual string Code
        {
            get { return code; }
            set { this.code = value; }
        }
        public virtual DateTime PlanDate
        {
            get { return plandate; }
            set { this.plandate = value; }
        }
        public virtual byte PlanType
        {
            get { return plantype; }
            set { this.plantype = value; }
        }
        public virtual ItemReport SheetItem
        {
            get { return sheetitem; }
            set { this.sheetitem = value; }
        }
        public virtual SKUReport SheetSKU
        {
            get { return sheetsku; }
            set { this.sheetsku = value; }
        }
        public virtual string SheetDimension
        {
            get { return sheetdimension; }
            set { this.sheetdimension = value; }
        }
        public virtual string ReferenceNumber
        {
            get { return referencenumber; }
            set { this.referencenumber = value; }
        }
        public virtual DateTime ReferenceDate
        {
            get { return referencedate; }
            set { this.referencedate = value; }
        }
        public virtual double SheetWeight
        {
            get { return sheetweight; }
            set { this.sheetweight = value; }
        }
        public virtual double TotalComponentWeight
        {
            get { return totalcomponentweight; }
            set { this.totalcomponentweight = value; }
        }
        public virtual double Wastage
        {
            get { return wastage; }
            set { this.wastage = value; }
        }
        public virtual double WastagePercentage
        {
            get { return wastagepercentage; }
            set { this.wastagepercentage = value; }
        }
        public virtual EmployeeReport PlanPreparedBy
        {
            get { return planpreparedby; }
            set { this.planpreparedby = value; }
        }
        public virtual EmployeeReport PlanApprovedBy
        {
            get { return planapprovedby; }
            set { this.planapprovedby = value; }
        }
        public virtual IList<NestingPlanDetailReport> NestingPlanDetailReportArray
        {
            get
            {
                return nestingplandetailreportarray;
            }
            set
            {
                nestingplandetailreportarray = value;
            }
        }
    }
}
