/*
 * Carries one claim detail line for an invoice annexure: claim identity and period, employee,
 * claim head and activity, currency, product text and several decimal amounts. Each property
 * simply gets or sets its own private field with no checks or calculations. The class has no base
 * type and no constructor, so unset numbers read 0, dates read DateTime.MinValue and strings read
 * null.
 */
using System;

using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;



namespace TalraVia.DTO.MMReports

{
public class InvoiceWithAnnexureClaimDetailDTO
{
private int 	claimid 		;
private string 	claimnumber		;
private DateTime claimdate		;
/// <summary>
/// PeriodFrom and PeriodTo are never compared, so a PeriodTo earlier than PeriodFrom is stored as
/// given.
/// </summary>
private DateTime periodfrom		;
private DateTime periodto		;
private int 	documentid		;
private int 	employeeid		;
private string 	employeecode	;
private string 	employeename	;
private int 	claimheadid		;
private string 	activitycode	;
private string 	activityname	;
/// <summary>
/// CurrencyId, CurrencyCode and CurrencyName are set independently and are not looked up from one
/// another.
/// </summary>
private int 	currencyid		;
private string 	currencycode	;
private string 	currencyname	;
private string 	productdescription;
/// <summary>
/// The decimal amounts are independent of each other. With ClaimQty 3 and Rate 2.50, Amount stays
/// at whatever was set rather than becoming 7.50, and ApprovedAmount is not capped by ClaimAmount
/// or BillAmount.
/// </summary>
private decimal 	amount		;
private decimal 	billamount	;
private decimal	claimamount	;
private decimal	approvedamount	;
private decimal 	claimqty	;
private decimal	rate		;

public int 			DocumentId
		{
			get { return documentid; }
			set { this.documentid = value; }
		}

public int 			ClaimId
		{
			get { return claimid; }
			set { this.claimid = value; }
		}

public string		ClaimNumber
		{
			get { return claimnumber; }
			set { this.claimnumber = value; }
		}
public DateTime 		ClaimDate
		{
				get { return claimdate; }
				set { this.claimdate = value; }
		}
		

public DateTime 		PeriodFrom
		{
				get { return periodfrom; }
				set { this.periodfrom = value; }
		
		}
		

public DateTime 		PeriodTo
		{
				get { return periodto; }
				set { this.periodto = value; }
		
		}

public int 			EmployeeId
		{
			get { return employeeid; }
			set { this.employeeid = value; }
		}

public string 		EmployeeCode
		{
			get { return employeecode; }
			set { this.employeecode = value; }
		}

public string		EmployeeName
		{
			get { return employeename; }
			set { this.employeename = value; }
		}

public int 			ClaimHeadId
		{
			get { return claimheadid; }
			set { this.claimheadid = value; }
		}

public string 		ActivityCode
		{
			get { return activitycode; }
			set { this.activitycode = value; }
		}

public string 		ActivityName
		{
			get { return activityname; }
			set { this.activityname = value; }
		}

public int 			CurrencyId
		{
			get { return currencyid; }
			set { this.currencyid = value; }
		}

public string 		CurrencyCode
		{
			get { return currencycode; }
			set { this.currencycode = value; }
		}

public string 		CurrencyName
		{
			get { return currencyname; }
			set { this.currencyname = value; }
		}

public string 		ProductDescription
		{
			get { return productdescription; }
			set { this.productdescription = value; }
		}

public decimal 			Amount
		{
			get { return amount; }
			set { this.amount = value; }
		}

public decimal 			BillAmount
		{
			get { return billamount; }
			set { this.billamount = value; }
		}

public decimal 			ClaimAmount
		{
			get { return claimamount; }
			set { this.claimamount = value; }
		}
public decimal		ApprovedAmount
		{
			get { return approvedamount; }
			set { this.approvedamount = value; }
		}

public decimal 			ClaimQty
		{
			get { return claimqty; }
			set { this.claimqty = value; }
		}
public decimal 			Rate
		{
			get { return rate; }
			set { this.rate = value; }
		}

}
}
