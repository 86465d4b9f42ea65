/*
 * Carries one balance line for display, with ShowActivation set by the caller. ShowBalance is
 * computed on each read and is false only when PaymentType is Through_Other or Through_School.
 */
using AmiLite.Enums;

namespace wPostGet_All;

public class Billing_GovWithBalanceJson
{
    public int GovId { get; set; }
    public string GovName { get; set; }
    public decimal Amount { get; set; }
    public bool Anomaly { get; set; }
    public bool ShowActivation { get; set; }
    public bool ShowBalance => PaymentType != Payment_Type.Through_Other && PaymentType != Payment_Type.Through_School;
    public Payment_Type PaymentType { get; set; }
    public Billing_GovWithBalanceJson()
    {
    }
    public Billing_GovWithBalanceJson(string govName, decimal amount, bool ano, int govId, Payment_Type paymentType, bool showActivation)
    {
        GovName = govName;
        Amount = amount;
        Anomaly = ano;
        GovId = govId;
        PaymentType = paymentType;
        ShowActivation = showActivation;
    }
}
