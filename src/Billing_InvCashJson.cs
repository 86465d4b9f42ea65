/*
 * Holds one labelled, dated amount of a billing list, with its status, display type and a second
 * date.
 */
using AmiLite.Enums;
using System;

namespace wPostGet_All;

public class Billing_InvCashJson
{
    public string Label { get; set; }
    public decimal Amount { get; set; }
    public DateTime Date { get; set; }
    public int Id { get; set; }
    public DateTime DateTresorerie { get; set; }
    public int GovId { get; set; }
    public BillingPaymentStatus Status { get; set; }
    public BillingDisplayType DisplayType { get; set; }

    public Billing_InvCashJson()
    {
    }
    /// <summary>
    /// Several parameters share their property's name, so those assignments need this. to reach the
    /// property rather than the parameter.
    /// </summary>
    public Billing_InvCashJson(string Label, DateTime Date, decimal amount, BillingPaymentStatus status, int Id, BillingDisplayType displayType, int govId, DateTime DateTresorerie)
    {
        this.Label = Label;
        this.Date = Date;
        Amount = amount;
        Status = status;
        this.Id = Id;
        GovId = govId;
        DisplayType = displayType;
        this.DateTresorerie = DateTresorerie;
    }
}
