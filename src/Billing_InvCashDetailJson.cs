/*
 * Describes one invoice or payment in detail. Each constructor fills a different subset of
 * properties and leaves the rest at their defaults, so which fields are meaningful depends on the
 * constructor that built the instance.
 */
using AmiLite.Enums;
using System;
using System.Collections.Generic;

namespace wPostGet_All;

public class Billing_InvCashDetailJson
{
    public string Address { get; set; }
    public DateTime TermDate { get; set; }
    public decimal Total { get; set; }
    public int Id { get; set; }
    public string Label { get; set; }
    public string Bank { get; set; }
    public string Name { get; set; }
    public string CheckNb { get; set; }
    public TypeEncaissement TypeEnc { get; set; }
    public string TypeStr { get; set; }
    public bool Printable { get; set; }
    public BillingPaymentStatus PaymentStatus { get; set; }
    public int GovId { get; set; }
    public List<LInvoiceLineServiceJson> InvCashLines { get; set; }

    public Billing_InvCashDetailJson()
    {
    }
    /// <summary>
    /// Lines and total only; Id and GovId stay 0 and the text fields stay null.
    /// </summary>
    public Billing_InvCashDetailJson(List<LInvoiceLineServiceJson> invCashLines, decimal total)
    {
        InvCashLines = invCashLines;
        Total = total;
    }
    /// <summary>
    /// Payment form: desc becomes Label and dateAccount becomes TermDate. InvCashLines stays null
    /// and Printable stays false.
    /// </summary>
    public Billing_InvCashDetailJson(string desc, DateTime dateAccount, decimal amount, string bank, int id, TypeEncaissement typeEnc, string typeStr, string name, string checkNb, int govId)
    {
        Label = desc;
        TermDate = dateAccount;
        Total = amount;
        Bank = bank;
        Id = id;
        TypeEnc = typeEnc;
        TypeStr = typeStr;
        Name = name;
        CheckNb = checkNb;
        GovId = govId;
    }
    /// <summary>
    /// Invoice form: only this constructor sets Printable and PaymentStatus. Label, Bank and the
    /// payment fields stay null.
    /// </summary>
    public Billing_InvCashDetailJson(decimal total, int id, bool printable, DateTime termDate, BillingPaymentStatus paymentStatus, int govId, List<LInvoiceLineServiceJson> invoiceLineService)
    {
        Total = total;
        Id = id;
        Printable = printable;
        TermDate = termDate;
        PaymentStatus = paymentStatus;
        GovId = govId;
        InvCashLines = invoiceLineService;
    }
}
