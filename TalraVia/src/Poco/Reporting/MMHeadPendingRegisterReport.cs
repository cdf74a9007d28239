namespace TalraVia.Poco.Reporting
{
using System;
using System.Runtime.Serialization;

using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;
using Evrenia.LogisticsDAL.Poco.Reporting;
using TalraVia.Poco.Reporting;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
/// <summary>
/// Purpose: To map database table(MIHeadPendingRegister) to Poco class.
/// </summary>

	[Serializable]
	[DataContract]
	public class MMHeadPendingRegisterReport
	{
        /// <summary>
        /// Shared helper used only to write the net total in words. It is
        /// not a data member, so it is never serialized.
        /// </summary>
        ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Common = new CommonFunctionFrameDAL();
            if (this.currency != null)
                TotalNetValueInWords = Common.ChangeToWords(Convert.ToString(TotalNetValue), this.currency.Code);
        }
        
		/// <summary>
		/// To get or set Id.
		/// </summary>
		[DataMember]
		public virtual int Id
		{
			get
			{
				return this.id;
			}

			set
			{
				this.id = value;
			}
		}
		/// <summary>
		/// To set or get BIZTransactionType Id.
		/// </summary>
		[DataMember]
		public virtual BIZTransactionTypeReport BIZTransactionType
		{
			get
			{
				return this.biztransactiontype;
			}

			set
			{
				this.biztransactiontype = value;
			}
		}
		/// <summary>
		/// To get or set OrganizationUnit Id.
		/// </summary>
		[DataMember]
		public virtual OrganizationUnitReport OrganizationUnit
		{
			get
			{
				return this.organizationunit;
			}

			set
			{
				this.organizationunit = value;
			}
		}
		/// <summary>
		/// To get or set PeriodId.
		/// </summary>
		[DataMember]
		public virtual int PeriodId
		{
			get
			{
				return this.periodid;
			}

			set
			{
				this.periodid = value;
			}
		}
		/// <summary>
		/// To get or set DocumentDate.
		/// </summary>
		[DataMember]
		public virtual DateTime DocumentDate
		{
			get
			{
				return this.documentdate;
			}

			set
			{
				this.documentdate = value;
			}
		}
		/// <summary>
		/// To get or set DocumentNumber.
		/// </summary>
		[DataMember]
		public virtual string DocumentNumber
		{
			get
			{
				return this.documentnumber;
			}

			set
			{
				this.documentnumber = value;
			}
		}
		/// <summary>
		/// To get or set ReferenceNumber.
		/// </summary>
		[DataMember]
		public virtual string ReferenceNumber
		{
			get
			{
				return this.referencenumber;
			}

			set
			{
				this.referencenumber = value;
			}
		}
		/// <summary>
		/// To get or set ReferenceDate.
		/// </summary>
		[DataMember]
		public virtual DateTime ReferenceDate
		{
			get
			{
				return this.referencedate;
			}

			set
			{
				this.referencedate = value;
			}
		}
		/// <summary>
		/// To set or get Party Id.
		/// </summary>
		[DataMember]
		public virtual PartyReport Party
		{
			get
			{
				return this.party;
			}

			set
			{
				this.party = value;
			}
		}
		/// <summary>
		/// To set or get PartyBranch Id.
		/// </summary>
		[DataMember]
		public virtual PartyBranchReport PartyBranch
		{
			get
			{
				return this.partybranch;
			}

			set
			{
				this.partybranch = value;
			}
		}
		/// <summary>
		/// To set or get PartyContact Id.
		/// </summary>
		[DataMember]
		public virtual ContactReport PartyContact
		{
			get
			{
				return this.partycontact;
			}

			set
			{
				this.partycontact = value;
			}
		}
		/// <summary>
		/// To set or get PartyAgent Id.
		/// </summary>
		[DataMember]
		public virtual PartyReport PartyAgent
		{
			get
			{
				return this.partyagent;
			}

			set
			{
				this.partyagent = value;
			}
		}
		/// <summary>
		/// To set or get Store Id.
		/// </summary>
		[DataMember]
		public virtual StoreReport Store
		{
			get
			{
				return this.store;
			}

			set
			{
				this.store = value;
			}
		}
		/// <summary>
		/// To set or get FromStore Id.
		/// </summary>
		[DataMember]
		public virtual StoreReport FromStore
		{
			get
			{
				return this.fromstore;
			}

			set
			{
				this.fromstore = value;
			}
		}
		/// <summary>
		/// To set or get ToStore Id.
		/// </summary>
		[DataMember]
		public virtual StoreReport ToStore
		{
			get
			{
				return this.tostore;
			}

			set
			{
				this.tostore = value;
			}
		}
		/// <summary>
		/// To set or get Department Id.
		/// </summary>
		[DataMember]
		public virtual DepartmentReport Department
		{
			get
			{
				return this.department;
			}

			set
			{
				this.department = value;
			}
		}
		/// <summary>
		/// To set or get Allocation Id.
		/// </summary>
		[DataMember]
		public virtual MAllocationReport Allocation
		{
			get
			{
				return this.allocation;
			}

			set
			{
				this.allocation = value;
			}
		}
		/// <summary>
		/// To get or set TotalQuantity.
		/// </summary>
		[DataMember]
		public virtual double TotalQuantity
		{
			get
			{
				return this.totalquantity;
			}

			set
			{
				this.totalquantity = value;
			}
		}
		/// <summary>
		/// To get or set TotalPacks.
		/// </summary>
		[DataMember]
		public virtual double TotalPacks
		{
			get
			{
				return this.totalpacks;
			}

			set
			{
				this.totalpacks = value;
			}
		}
		/// <summary>
		/// To get or set TotalItemBasicValue.
		/// </summary>
		[DataMember]
		public virtual double TotalItemBasicValue
		{
			get
			{
				return this.totalitembasicvalue;
			}

			set
			{
				this.totalitembasicvalue = value;
			}
		}
		/// <summary>
		/// To get or set TotalItemAmountPlus.
		/// </summary>
		[DataMember]
		public virtual double TotalItemAmountPlus
		{
			get
			{
				return this.totalitemamountplus;
			}

			set
			{
				this.totalitemamountplus = value;
			}
		}
		/// <summary>
		/// To get or set TotalItemAmountMinus.
		/// </summary>
		[DataMember]
		public virtual double TotalItemAmountMinus
		{
			get
			{
				return this.totalitemamountminus;
			}

			set
			{
				this.totalitemamountminus = value;
			}
		}
		/// <summary>
		/// To get or set TotalOtherAmountPlus.
		/// </summary>
		[DataMember]
		public virtual double TotalOtherAmountPlus
		{
			get
			{
				return this.totalotheramountplus;
			}

			set
			{
				this.totalotheramountplus = value;
			}
		}
		/// <summary>
		/// To get or set TotalOtherAmountMinus.
		/// </summary>
		[DataMember]
		public virtual double TotalOtherAmountMinus
		{
			get
			{
				return this.totalotheramountminus;
			}

			set
			{
				this.totalotheramountminus = value;
			}
		}
		/// <summary>
		/// To get or set TotalNetValue.
		/// </summary>
		[DataMember]
		public virtual double TotalNetValue
		{
			get
			{
				return this.totalnetvalue;
			}

			set
			{
				this.totalnetvalue = value;
			}
		}
		/// <summary>
		/// To get or set RoundOff.
		/// </summary>
		[DataMember]
		public virtual double RoundOff
		{
			get
			{
				return this.roundoff;
			}

			set
			{
				this.roundoff = value;
			}
		}
		/// <summary>
		/// To get or set Value.
		/// </summary>
		[DataMember]
		public virtual double Value
		{
			get
			{
				return this.valuevalue;
			}

			set
			{
				this.valuevalue = value;
			}
		}
		/// <summary>
		/// To get or set CostValue.
		/// </summary>
		[DataMember]
		public virtual double CostValue
		{
			get
			{
				return this.costvalue;
			}

			set
			{
				this.costvalue = value;
			}
		}
		/// <summary>
		/// To get or set RealisationValue.
		/// </summary>
		[DataMember]
		public virtual double RealisationValue
		{
			get
			{
				return this.realisationvalue;
			}

			set
			{
				this.realisationvalue = value;
			}
		}
		/// <summary>
		/// To set or get Currency Id.
		/// </summary>
		[DataMember]
		public virtual CurrencyReport Currency
		{
			get
			{
				return this.currency;
			}

			// Once a non-null currency is assigned, the property always returns that same object,
			// even though the setter also refreshes TotalNetValueInWords.
			set
			{
				this.currency = value;
                // The words are built from TotalNetValue as it is at this moment. If TotalNetValue
                // is set or changed after Currency, TotalNetValueInWords still holds the old
                // amount. Set TotalNetValue first, or set Currency again afterwards.
                if (value != null && Common != null)
                    TotalNetValueInWords = Common.ChangeToWords(Convert.ToString(TotalNetValue), value.Code);
			}
		}
		/// <summary>
		/// To get or set CurrencyConversion.
		/// </summary>
		[DataMember]
		public virtual double CurrencyConversion
		{
			get
			{
				return this.currencyconversion;
			}

			set
			{
				this.currencyconversion = value;
			}
		}
		/// <summary>
		/// To get or set TotalItemBasicValueFC.
		/// </summary>
		[DataMember]
		public virtual double TotalItemBasicValueFC
		{
			get
			{
				return this.totalitembasicvaluefc;
			}

			set
			{
				this.totalitembasicvaluefc = value;
			}
		}
		/// <summary>
		/// To get or set TotalItemAmountPlusFC.
		/// </summary>
		[DataMember]
		public virtual double TotalItemAmountPlusFC
		{
			get
			{
				return this.totalitemamountplusfc;
			}

			set
			{
				this.totalitemamountplusfc = value;
			}
		}
		/// <summary>
		/// To get or set TotalItemAmountMinusFC.
		/// </summary>
		[DataMember]
		public virtual double TotalItemAmountMinusFC
		{
			get
			{
				return this.totalitemamountminusfc;
			}

			set
			{
				this.totalitemamountminusfc = value;
			}
		}
		/// <summary>
		/// To get or set TotalOtherAmountPlusFC.
		/// </summary>
		[DataMember]
		public virtual double TotalOtherAmountPlusFC
		{
			get
			{
				return this.totalotheramountplusfc;
			}

			set
			{
				this.totalotheramountplusfc = value;
			}
		}
		/// <summary>
		/// To get or set TotalOtherAmountMinusFC.
		/// </summary>
		[DataMember]
		public virtual double TotalOtherAmountMinusFC
		{
			get
			{
				return this.totalotheramountminusfc;
			}

			set
			{
				this.totalotheramountminusfc = value;
			}
		}
		/// <summary>
		/// To get or set TotalNetValueFC.
		/// </summary>
		[DataMember]
		public virtual double TotalNetValueFC
		{
			get
			{
				return this.totalnetvaluefc;
			}

			set
			{
				this.totalnetvaluefc = value;
			}
		}
		/// <summary>
		/// To get or set RoundOffFC.
		/// </summary>
		[DataMember]
		public virtual double RoundOffFC
		{
			get
			{
				return this.roundofffc;
			}

			set
			{
				this.roundofffc = value;
			}
		}
		/// <summary>
		/// To get or set ValueFC.
		/// </summary>
		[DataMember]
		public virtual double ValueFC
		{
			get
			{
				return this.valuefc;
			}

			set
			{
				this.valuefc = value;
			}
		}
		/// <summary>
		/// To get or set TotalGrossWeight.
		/// </summary>
		[DataMember]
		public virtual double TotalGrossWeight
		{
			get
			{
				return this.totalgrossweight;
			}

			set
			{
				this.totalgrossweight = value;
			}
		}
		/// <summary>
		/// To get or set TotalTareWeight.
		/// </summary>
		[DataMember]
		public virtual double TotalTareWeight
		{
			get
			{
				return this.totaltareweight;
			}

			set
			{
				this.totaltareweight = value;
			}
		}
		/// <summary>
		/// To get or set TotalNetWeight.
		/// </summary>
		[DataMember]
		public virtual double TotalNetWeight
		{
			get
			{
				return this.totalnetweight;
			}

			set
			{
				this.totalnetweight = value;
			}
		}
		/// <summary>
		/// To get or set NoOfOrginalCopy.
		/// </summary>
		[DataMember]
		public virtual short NoOfOrginalCopy
		{
			get
			{
				return this.nooforginalcopy;
			}

			set
			{
				this.nooforginalcopy = value;
			}
		}
		/// <summary>
		/// To get or set NoOfCopyTaken.
		/// </summary>
		[DataMember]
		public virtual short NoOfCopyTaken
		{
			get
			{
				return this.noofcopytaken;
			}

			set
			{
				this.noofcopytaken = value;
			}
		}
		/// <summary>
		/// To set or get PaymentTerms Id.
		/// </summary>
		[DataMember]
		public virtual PaymentTermReport PaymentTerms
		{
			get
			{
				return this.paymentterms;
			}

			set
			{
				this.paymentterms = value;
			}
		}
		/// <summary>
		/// To get or set ModeOfPayment.
		/// </summary>
		[DataMember]
		public virtual byte ModeOfPayment
		{
			get
			{
				return this.modeofpayment;
			}

			set
			{
				this.modeofpayment = value;
                // Casting the byte to the enum always succeeds. A number with no matching member
                // gives its digits from ToString, so 7 becomes "7" rather than a name. Assigning
                // ModeofPaymentName directly afterwards replaces this derived text.
                ModeofPaymentName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfPayment)modeofpayment).ToString();
			}
		}
		/// <summary>
		/// To get or set ModeofPaymentName.
		/// </summary>
		[DataMember]
		public virtual string ModeofPaymentName
		{
			get
			{
				return this.modeofpaymentname;
			}

			set
			{
				this.modeofpaymentname = value;
			}
		}
		/// <summary>
		/// To get or set Remarks.
		/// </summary>
		[DataMember]
		public virtual string Remarks
		{
			get
			{
				return this.remarks;
			}

			set
			{
				this.remarks = value;
			}
		}
		/// <summary>
		/// To set or get Incharge Id.
		/// </summary>
		[DataMember]
		public virtual UserReport Incharge
		{
			get
			{
				return this.incharge;
			}

			set
			{
				this.incharge = value;
			}
		}
		/// <summary>
		/// To get or set SpecialInstruction.
		/// </summary>
		[DataMember]
		public virtual string SpecialInstruction
		{
			get
			{
				return this.specialinstruction;
			}

			set
			{
				this.specialinstruction = value;
			}
		}
		/// <summary>
		/// To get or set IsAccountPost.
		/// </summary>
		[DataMember]
		public virtual byte IsAccountPost
		{
			get
			{
				return this.isaccountpost;
			}

			set
			{
				this.isaccountpost = value;
                // Keeps IsAccountPostName in step with the raw code each time it is set. A code
                // with no matching enum member gives its digits instead of a name.
                IsAccountPostName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsAccountPost)isaccountpost).ToString();
			}
		}
		/// <summary>
		/// To get or set IsAccountPostName.
		/// </summary>
		[DataMember]
		public virtual string IsAccountPostName
		{
			get
			{
				return this.isaccountpostname;
			}

			set
			{
				this.isaccountpostname = value;
			}
		}
		/// <summary>
		/// To set or get TaxTransactionType Id.
		/// </summary>
		[DataMember]
		public virtual TransactionTypeReport TaxTransactionType
		{
			get
			{
				return this.taxtransactiontype;
			}

			set
			{
				this.taxtransactiontype = value;
			}
		}
		/// <summary>
		/// To set or get DutyTransactionType Id.
		/// </summary>
		[DataMember]
		public virtual TransactionTypeReport DutyTransactionType
		{
			get
			{
				return this.dutytransactiontype;
			}

			set
			{
				this.dutytransactiontype = value;
			}
		}
		/// <summary>
		/// To get or set ShipmentType.
		/// </summary>
		[DataMember]
		public virtual byte ShipmentType
		{
			get
			{
				return this.shipmenttype;
			}

			set
			{
				this.shipmenttype = value;
                // Keeps ShipmentTypeName in step with the raw code. An unmatched code gives its
                // digits, and a later direct assignment to ShipmentTypeName overrides this value.
                ShipmentTypeName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ShipmentType)shipmenttype).ToString();
			}
		}
		/// <summary>
		/// To get or set ShipmentTypeName.
		/// </summary>
		[DataMember]
		public virtual string ShipmentTypeName
		{
			get
			{
				return this.shipmenttypename;
			}

			set
			{
				this.shipmenttypename = value;
			}
		}
		/// <summary>
		/// To set or get Transporter Id.
		/// </summary>
		[DataMember]
		public virtual PartyReport Transporter
		{
			get
			{
				return this.transporter;
			}

			set
			{
				this.transporter = value;
			}
		}
		/// <summary>
		/// To set or get Vehicle Id.
		/// </summary>
		[DataMember]
		public virtual VehicleReport Vehicle
		{
			get
			{
				return this.vehicle;
			}

			set
			{
				this.vehicle = value;
			}
		}
		/// <summary>
		/// To get or set VehicleEmptyWeight.
		/// </summary>
		[DataMember]
		public virtual double VehicleEmptyWeight
		{
			get
			{
				return this.vehicleemptyweight;
			}

			set
			{
				this.vehicleemptyweight = value;
			}
		}
		/// <summary>
		/// To get or set VehicleLoadWeight.
		/// </summary>
		[DataMember]
		public virtual double VehicleLoadWeight
		{
			get
			{
				return this.vehicleloadweight;
			}

			set
			{
				this.vehicleloadweight = value;
			}
		}
		/// <summary>
		/// To get or set VehicleNetWeight.
		/// </summary>
		[DataMember]
		public virtual double VehicleNetWeight
		{
			get
			{
				return this.vehiclenetweight;
			}

			set
			{
				this.vehiclenetweight = value;
			}
		}
		/// <summary>
		/// To set or get Driver Id.
		/// </summary>
		[DataMember]
		public virtual UserReport Driver
		{
			get
			{
				return this.driver;
			}

			set
			{
				this.driver = value;
			}
		}
		/// <summary>
		/// To get or set ModeOfDelivery.
		/// </summary>
		[DataMember]
		public virtual byte ModeOfDelivery
		{
			get
			{
				return this.modeofdelivery;
			}

			set
			{
				this.modeofdelivery = value;
                // Keeps ModeOfDeliveryName in step with the raw code. An unmatched code gives its
                // digits as the name.
                ModeOfDeliveryName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfDelivery)modeofdelivery).ToString();
			}
		}
		/// <summary>
		/// To get or set ModeOfDeliveryName.
		/// </summary>
		[DataMember]
		public virtual string ModeOfDeliveryName
		{
			get
			{
				return this.modeofdeliveryname;
			}

			set
			{
				this.modeofdeliveryname = value;
			}
		}
		/// <summary>
		/// To get or set LRNumber.
		/// </summary>
		[DataMember]
		public virtual string LRNumber
		{
			get
			{
				return this.lrnumber;
			}

			set
			{
				this.lrnumber = value;
			}
		}
		/// <summary>
		/// To get or set LRDate.
		/// </summary>
		[DataMember]
		public virtual DateTime LRDate
		{
			get
			{
				return this.lrdate;
			}

			set
			{
				this.lrdate = value;
			}
		}
		/// <summary>
		/// To get or set TripId.
		/// </summary>
		[DataMember]
		public virtual int TripId
		{
			get
			{
				return this.tripid;
			}

			set
			{
				this.tripid = value;
			}
		}
		/// <summary>
		/// To get or set DeliveryTerms.
		/// </summary>
		[DataMember]
		public virtual string DeliveryTerms
		{
			get
			{
				return this.deliveryterms;
			}

			set
			{
				this.deliveryterms = value;
			}
		}
		/// <summary>
		/// To get or set DeliveryInstructions.
		/// </summary>
		[DataMember]
		public virtual string DeliveryInstructions
		{
			get
			{
				return this.deliveryinstructions;
			}

			set
			{
				this.deliveryinstructions = value;
			}
		}
		/// <summary>
		/// To get or set IsCapitalUse.
		/// </summary>
		[DataMember]
		public virtual byte IsCapitalUse
		{
			get
			{
				return this.iscapitaluse;
			}

			set
			{
				this.iscapitaluse = value;
                // Keeps IsCapitalUseName in step with the raw code. An unmatched code gives its
                // digits as the name.
                IsCapitalUseName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsCapitalUse)iscapitaluse).ToString();
			}
		}
		/// <summary>
		/// To get or set IsCapitalUseName.
		/// </summary>
		[DataMember]
		public virtual string IsCapitalUseName
		{
			get
			{
				return this.iscapitalusename;
			}

			set
			{
				this.iscapitalusename = value;
			}
		}
		/// <summary>
		/// To get or set Nature.
		/// </summary>
		[DataMember]
		public virtual byte Nature
		{
			get
			{
				return this.nature;
			}

			set
			{
				this.nature = value;
                // The enum used here is DocumentNature, not one named after the property. An
                // unmatched code gives its digits as NatureName.
                NatureName = ((Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.DocumentNature)nature).ToString();
			}
		}
		/// <summary>
		/// To get or set NatureName.
		/// </summary>
		[DataMember]
		public virtual string NatureName
		{
			get
			{
				return this.naturename;
			}

			set
			{
				this.naturename = value;
			}
		}
		/// <summary>
		/// To set or get Country Id.
		/// </summary>
		[DataMember]
		public virtual CountryReport Country
		{
			get
			{
				return this.country;
			}

			set
			{
				this.country = value;
			}
		}
		/// <summary>
		/// To set or get FromPort Id.
		/// </summary>
		[DataMember]
		public virtual PortReport FromPort
		{
			get
			{
				return this.fromport;
			}

			set
			{
				this.fromport = value;
			}
		}
		/// <summary>
		/// To set or get ToPort Id.
		/// </summary>
		[DataMember]
		public virtual PortReport ToPort
		{
			get
			{
				return this.toport;
			}

			set
			{
				this.toport = value;
			}
		}
		/// <summary>
		/// To set or get Merchandiser Id.
		/// </summary>
		[DataMember]
		public virtual UserReport Merchandiser
		{
			get
			{
				return this.merchandiser;
			}

			set
			{
				this.merchandiser = value;
			}
		}
		/// <summary>
		/// To set or get ParameterSet Id.
		/// </summary>
		[DataMember]
		public virtual ParameterSetReport ParameterSet
		{
			get
			{
				return this.parameterset;
			}

			set
			{
				this.parameterset = value;
			}
		}
		/// <summary>
		/// To get or set DocumentChargesId.
		/// </summary>
		[DataMember]
		public virtual int DocumentChargesId
		{
			get
			{
				return this.documentchargesid;
			}

			set
			{
				this.documentchargesid = value;
			}
		}
		/// <summary>
		/// To get or set Season.
		/// </summary>
		[DataMember]
		public virtual string Season
		{
			get
			{
				return this.season;
			}

			set
			{
				this.season = value;
			}
		}
		/// <summary>
		/// To set or get CreatedBy Id.
		/// </summary>
		[DataMember]
		public virtual UserReport CreatedBy
		{
			get
			{
				return this.createdby;
			}

			set
			{
				this.createdby = value;
			}
		}
		/// <summary>
		/// To get or set CreatedOn.
		/// </summary>
		[DataMember]
		public virtual DateTime CreatedOn
		{
			get
			{
				return this.createdon;
			}

			set
			{
				this.createdon = value;
			}
		}
		/// <summary>
		/// To set or get ModifiedBy Id.
		/// </summary>
		[DataMember]
		public virtual UserReport ModifiedBy
		{
			get
			{
				return this.modifiedby;
			}

			set
			{
				this.modifiedby = value;
			}
		}
		/// <summary>
		/// To get or set ModifiedOn.
		/// </summary>
		[DataMember]
		public virtual DateTime ModifiedOn
		{
			get
			{
				return this.modifiedon;
			}

			set
			{
				this.modifiedon = value;
			}
		}
		/// <summary>
		/// To get or set Status.
		/// </summary>
		[DataMember]
		public virtual byte Status
		{
			get
			{
				return this.status;
			}

			// Unlike the other coded fields, setting Status does not update StatusName. The two
			// must be assigned separately to agree.
			set
			{
				this.status = value;
			}
		}
		/// <summary>
		/// To get or set StatusName.
		/// </summary>
		[DataMember]
		public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.Status StatusName
		{
			get
			{
				return this.statusname;
			}

			// Holds the enum value itself rather than its text, so it serializes as the enum and
			// is independent of the Status byte.
			set
			{
				this.statusname = value;
			}
		}
		/// <summary>
		/// To get or set Version.
		/// </summary>
		[DataMember]
		public virtual short Version
		{
			get
			{
				return this.version;
			}

			set
			{
				this.version = value;
			}
		}
		/// <summary>
		/// To get or set PendingQuantity.
		/// </summary>
		[DataMember]
		public virtual double PendingQuantity
		{
			get
			{
				return this.pendingquantity;
			}

			set
			{
				this.pendingquantity = value;
			}
		}
		/// <summary>
		/// To get or set RequiredDeliveryDate.
		/// </summary>
		[DataMember]
		public virtual DateTime RequiredDeliveryDate
		{
			get
			{
				return this.requireddeliverydate;
			}

			set
			{
				this.requireddeliverydate = value;
			}
		}
		/// <summary>
		/// To get or set PlanDeliveryDate.
		/// </summary>
		[DataMember]
		public virtual DateTime PlanDeliveryDate
		{
			get
			{
				return this.plandeliverydate;
			}

			set
			{
				this.plandeliverydate = value;
			}
		}

		/// <summary>
		/// Backing fields for the properties above. Each property reads and writes only its own
		/// field, apart from the setters that also fill a matching name or the words text.
		/// </summary>
		private int id;
		private BIZTransactionTypeReport biztransactiontype;
		private OrganizationUnitReport organizationunit;
		private int periodid;
		/// <summary>
		/// An unset DateTime field holds DateTime.MinValue, so a report may show that value for a
		/// date that was never loaded.
		/// </summary>
		private DateTime documentdate;
		private string documentnumber;
		private string referencenumber;
		/// <summary>
		/// Defaults to DateTime.MinValue when no reference date is supplied.
		/// </summary>
		private DateTime referencedate;
		/// <summary>
		/// Party, PartyAgent and Transporter share the PartyReport type but are separate
		/// references. Each may be null independently.
		/// </summary>
		private PartyReport party;
		private PartyBranchReport partybranch;
		private ContactReport partycontact;
		private PartyReport partyagent;
		/// <summary>
		/// Store, FromStore and ToStore are separate references of the same type. None is filled
		/// from another.
		/// </summary>
		private StoreReport store;
		private StoreReport fromstore;
		private StoreReport tostore;
		private DepartmentReport department;
		private MAllocationReport allocation;
		private double totalquantity;
		private double totalpacks;
		private double totalitembasicvalue;
		private double totalitemamountplus;
		private double totalitemamountminus;
		private double totalotheramountplus;
		private double totalotheramountminus;
		/// <summary>
		/// Only this local-currency net total feeds TotalNetValueInWords. TotalNetValueFC is never
		/// turned into words.
		/// </summary>
		private double totalnetvalue;
		private double roundoff;
		private double valuevalue;
		private double costvalue;
		private double realisationvalue;
		/// <summary>
		/// Setting this field directly bypasses the words refresh that the Currency setter
		/// performs.
		/// </summary>
		private CurrencyReport currency;
		/// <summary>
		/// Stored as given. No property in this class multiplies or divides by it.
		/// </summary>
		private double currencyconversion;
		private double totalitembasicvaluefc;
		private double totalitemamountplusfc;
		private double totalitemamountminusfc;
		private double totalotheramountplusfc;
		private double totalotheramountminusfc;
		/// <summary>
		/// Stored as given. Nothing here converts between the local and FC totals using
		/// CurrencyConversion.
		/// </summary>
		private double totalnetvaluefc;
		private double roundofffc;
		private double valuefc;
		private double totalgrossweight;
		private double totaltareweight;
		/// <summary>
		/// Stored as given. Nothing here computes it from TotalGrossWeight and TotalTareWeight.
		/// </summary>
		private double totalnetweight;
		private short nooforginalcopy;
		/// <summary>
		/// Stored independently of nooforginalcopy. No limit between the two is enforced here.
		/// </summary>
		private short noofcopytaken;
		private PaymentTermReport paymentterms;
		/// <summary>
		/// Raw code. Writing the field directly, rather than through ModeOfPayment, leaves
		/// modeofpaymentname unchanged.
		/// </summary>
		private byte modeofpayment;
		private string modeofpaymentname;
		private string remarks;
		private UserReport incharge;
		private string specialinstruction;
		/// <summary>
		/// Raw code whose readable form is isaccountpostname. Writing the field directly leaves the
		/// name stale.
		/// </summary>
		private byte isaccountpost;
		private string isaccountpostname;
		private TransactionTypeReport taxtransactiontype;
		private TransactionTypeReport dutytransactiontype;
		/// <summary>
		/// Raw code whose readable form is shipmenttypename. Writing the field directly leaves the
		/// name stale.
		/// </summary>
		private byte shipmenttype;
		private string shipmenttypename;
		private PartyReport transporter;
		private VehicleReport vehicle;
		private double vehicleemptyweight;
		private double vehicleloadweight;
		/// <summary>
		/// Stored as given. Nothing here computes it from VehicleLoadWeight and VehicleEmptyWeight.
		/// </summary>
		private double vehiclenetweight;
		private UserReport driver;
		/// <summary>
		/// Raw code whose readable form is modeofdeliveryname. Writing the field directly leaves
		/// the name stale.
		/// </summary>
		private byte modeofdelivery;
		private string modeofdeliveryname;
		private string lrnumber;
		/// <summary>
		/// Defaults to DateTime.MinValue when no LR date is supplied.
		/// </summary>
		private DateTime lrdate;
		private int tripid;
		private string deliveryterms;
		private string deliveryinstructions;
		/// <summary>
		/// Raw code whose readable form is iscapitalusename. Writing the field directly leaves the
		/// name stale.
		/// </summary>
		private byte iscapitaluse;
		private string iscapitalusename;
		/// <summary>
		/// Raw code whose readable form is naturename, taken from the DocumentNature enum.
		/// </summary>
		private byte nature;
		private string naturename;
		private CountryReport country;
		private PortReport fromport;
		private PortReport toport;
		private UserReport merchandiser;
		private ParameterSetReport parameterset;
		private int documentchargesid;
		private string season;
		private UserReport createdby;
		private DateTime createdon;
		private UserReport modifiedby;
		private DateTime modifiedon;
		/// <summary>
		/// Raw status code. No setter derives statusname from it.
		/// </summary>
		private byte status;
		private Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.Status statusname;
		private short version;
		/// <summary>
		/// Stored as given. The class does not derive it from TotalQuantity or check it against any
		/// other field.
		/// </summary>
		private double pendingquantity;
		/// <summary>
		/// Defaults to DateTime.MinValue when no required delivery date is supplied.
		/// </summary>
		private DateTime requireddeliverydate;
		/// <summary>
		/// Defaults to DateTime.MinValue when no planned delivery date is supplied.
		/// </summary>
		private DateTime plandeliverydate;

		/// <summary>
		/// A plain public field with no DataMember attribute, so the data contract serializer
		/// neither writes nor reads it. It is filled by the Currency setter and after deserialization.
		/// </summary>
		public string TotalNetValueInWords;
	}
}
