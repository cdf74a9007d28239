/*
 * Holds a pattern master record as plain virtual properties. These cover its identity and type,
 * the owning Party and Item, grade and material references, several parameter sets, weights and
 * yield, core box details, life counts and its list of detail lines. It derives from GB4Master. No
 * accessor computes or checks anything, so YieldPercentage, BalanceCount and the weights are
 * stored exactly as set and are not tied to one another.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.CostingDAL.Poco;


namespace TalraVia.Poco {
 	public class Pattern : GB4Master {
		private int id;
		private string code;
		private string name;
		private byte type;
		private Party party;
		/// <summary>
		/// ParameterSet, UOM and Gcm are written with their full namespaces because none of the
		/// using directives in this file imports those namespaces.
		/// </summary>
		private Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet parameterset;
		private double pouringweight;
		private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;
		/// <summary>
		/// Grade and the three pattern material fields all hold Gcm objects. They are independent
		/// references, so the top and bottom materials do not fall back to PatternMaterial.
		/// </summary>
		private Evrenia.FrameworkDAL.Poco.Gcm.Gcm grade;
		private double totalweight;
		private double runnerweight;
		private string remarks;
		private Item item;
		private byte approvestatus;
		/// <summary>
		/// The setter accepts a value such as 120 or -5 unchanged. The class does not derive the
		/// yield from PouringWeight, RunnerWeight or TotalWeight.
		/// </summary>
		private double yieldpercentage;
		private string boxsize;
		private string sprucecupsize;
		/// <summary>
		/// An unset DateTime reads as DateTime.MinValue, so that is how a missing first sample date
		/// or Start date appears here.
		/// </summary>
		private DateTime firstsamplemadeon;
		private double corelabourcharge;
		/// <summary>
		/// A short, so the count can be at most 32767.
		/// </summary>
		private short numberofcorebox;
		private Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet gradeparameterset;
		private Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet pouringparameterset;
		private Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet knockoutparameterset;
		private Evrenia.FrameworkDAL.Poco.Gcm.Gcm patternmaterial;
		private Evrenia.FrameworkDAL.Poco.Gcm.Gcm patternmaterialtop;
		private Evrenia.FrameworkDAL.Poco.Gcm.Gcm patternmaterialbottom;
		private byte nature;
		/// <summary>
		/// The four count fields are doubles that start at 0. BalanceCount is not derived from
		/// OpeningCount, TransactionCount or LifeCount, so a caller that changes one of those must
		/// set the balance itself if it should follow.
		/// </summary>
		private double lifecount;
		private DateTime start;
		private double transactioncount;
		private double openingcount;
		private double balancecount;
		/// <summary>
		/// Null until assigned. The constructor creates no list, so callers must set
		/// PatternDetailArray before adding detail lines.
		/// </summary>
		private IList<PatternDetail> patterndetailarray;
		public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm PatternMaterial {
			get {return patternmaterial;}
			set {patternmaterial = value;}
		}

		public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm PatternMaterialTop {
			get {return patternmaterialtop;}
			set {patternmaterialtop = value;}
		}

		public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm PatternMaterialBottom {
			get {return patternmaterialbottom;}
			set {patternmaterialbottom = value;}
		}

		public virtual Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet GradeParameterSet {
			get {return gradeparameterset;}
			set {gradeparameterset = value;}
		}
		public virtual Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet PouringParameterSet {
			get {return pouringparameterset;}
			set {pouringparameterset = value;}
		}

		public virtual Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet KnockoutParameterSet {
			get {return knockoutparameterset;}
			set {knockoutparameterset = value;}
		}

		public virtual byte ApproveStatus {
			get {return approvestatus;}
			set {approvestatus = value;}
		}

		public virtual double YieldPercentage {
			get {return yieldpercentage;}
			set {yieldpercentage = value;}
		}

		public virtual string BoxSize {
			get {return boxsize;}
			set {boxsize = value;}
		}

		public virtual string SpruceCupSize {
			get {return sprucecupsize;}
			set {sprucecupsize = value;}
		}

		public virtual DateTime FirstSampleMadeOn {
			get {return firstsamplemadeon;}
			set {firstsamplemadeon = value;}
		}

		public virtual double CoreLabourCharge {
			get {return corelabourcharge;}
			set {corelabourcharge = value;}
		}

		public virtual short NumberofCoreBox {
			get {return numberofcorebox;}
			set {numberofcorebox = value;}
		}

		public virtual Item Item {
			get {return item;}
			set {item = value;}
		}

		public virtual int Id {
			get {return id;}
			set {id = value;}
		}

		public virtual string Code {
			get {return code;}
			set {code = value;}
		}

		public virtual string Name {
			get {return name;}
			set {name = value;}
		}

		public virtual byte Type {
			get {return type;}
			set {type = value;}
		}

		public virtual Party Party {
			get {return party;}
			set {party = value;}
		}

		public virtual Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet ParameterSet {
			get {return parameterset;}
			set {parameterset = value;}
		}

		public virtual double PouringWeight {
			get {return pouringweight;}
			set {pouringweight = value;}
		}

		public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM UOM {
			get {return uom;}
			set {uom = value;}
		}
					
		public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm Grade {
			get {return grade;}
			set {grade = value;}
		}

		public virtual double TotalWeight {
			get {return totalweight;}
			set {totalweight = value;}
		}

		public virtual double RunnerWeight {
			get {return runnerweight;}
			set {runnerweight = value;}
		}

		public virtual string Remarks {
			get {return remarks;}
			set {remarks = value;}
		}

		public virtual byte Nature {
			get {return nature;}
			set {nature = value;}
		}

		public virtual double LifeCount {
			get {return lifecount;}
			set {lifecount = value;}
		}

		public virtual DateTime Start {
			get {return start;}
			set {start = value;}
		}

		public virtual double OpeningCount {
			get {return openingcount;}
			set {openingcount = value;}
		}

		public virtual double TransactionCount {
			get {return transactioncount;}
			set {transactioncount = value;}
		}

		public virtual double BalanceCount {
			get {return balancecount;}
			set {balancecount = value;}
		}

		public virtual IList<PatternDetail> PatternDetailArray {
			get {return patterndetailarray;}
			set {patterndetailarray = value;}
		}
		public Pattern() {}		
	}
}
