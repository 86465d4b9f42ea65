/*
 * Holds the card-payment vocabulary: result codes with their French short and HTML descriptions, a
 * per-payment result record, and a reference object passed to and from the payment provider.
 * BankRef is built either from invoice ids, choosing its Objtype by which id is set, or by parsing
 * a reference string. Ref writes the string form that the parsing constructor reads back, and
 * TipiRefDette builds a separate debt reference. CashResult falls back to CashDesc when no message
 * was given. refused marks the same five results for which HtmlDesc has a specific text.
 */
using System;
using AmiLite;
using AmiLite.Enums;

namespace wPostGet_All;

public static class Bank
{
    public static string CBSendingmessage = "Demande de paiement via CB";
    public static string CBPaymentmessage = "Paiement via CB en cours";
    public enum BankType {
        SystemPay = 0,
        TIPI = 1
    };
    public enum Objtype { WBDT, WBDTS, WBP, WBB, WBBR, WACTIVATION }
    /// <summary>
    /// Each member has an explicit number, so a value's integer does not depend on its position in
    /// the list.
    /// </summary>
    public enum PaymentResult
    {
        IdeError = 0,
        Error = 1,
        Success = 2,
        Refused = 3,
        Secure3D = 4,
        Over = 5,
        WaitingPayment = 6,
        refdet = 7,
        Trans_Id = 8,
        Trans_Date = 9,
        Amount = 10,
        Email = 11,
        SignatureError = 12,
        SiteId = 13,
        OrderId = 14,
        Hack = 15,
        Cancel = 16,
        Prod = 17,
        TransErr = 18
    }
    public class CashResult
    {
        public int CashId { get; set; }
        public PaymentResult Result { get; set; }
        private string _Message { get; set; }
        public decimal Amount { get; set; }
        public int GovId { get; set; }

        public CashResult(int cashId, PaymentResult result, string message, decimal amount, int govId)
        {
            CashId = cashId;
            Result = result;
            _Message = message;
            Amount = amount;
            GovId = govId;
        }
        /// <summary>
        /// Only Success gives an empty code. Hack and TransErr get their own codes, and every other
        /// result, including WaitingPayment and Cancel, maps to PAYMENT_REFUSED.
        /// </summary>
        public string ErrorCode()
        {
            if (Result == PaymentResult.Success)
            {
                return "";
            }
            else
            {
                if (Result == PaymentResult.Hack)
                {
                    return "PAYMENT_HACKED";
                }
                else if (Result == PaymentResult.TransErr)
                {
                    return "PAYMENT_ERROR";
                }
                return "PAYMENT_REFUSED";
            }
        }
        public string Message
        {
            get
            {
                // Only an empty string triggers the fallback to the standard text, which for
                // Success is itself empty. A null message is returned as null.
                if (_Message == "")
                {
                    return CashDesc(Result, "");
                }
                else
                {
                    return _Message;
                }
            }
            set
            {
                _Message = value;
            }
        }
    }

    public class BankRef
    {
        public Objtype ReturnType;
        public int wCashId;
        public int InvoiceId;
        public int wInvoiceId;
        public BankRef()
        {
        }
        /// <summary>
        /// Parses the space-separated form written by Ref. The first word picks the type and the
        /// second is always wCashId. The third is InvoiceId for WBDT and WBDTS, or wInvoiceId for
        /// WBP. Any unlisted first word, WBB included, falls into the default branch. With fewer
        /// words than a branch reads, indexing throws IndexOutOfRangeException, and a non-numeric
        /// part makes Convert.ToInt32 throw FormatException. Example: "WBP 12 77" gives wCashId 12
        /// and wInvoiceId 77.
        /// </summary>
        public BankRef(string refObjet)
        {
            string[] parts = refObjet.Split(' ');
            switch (parts[0])
            {
                case "WBDT":
                    {
                        ReturnType = Objtype.WBDT;
                        wCashId = Convert.ToInt32(parts[1]);
                        InvoiceId = Convert.ToInt32(parts[2]);
                        wInvoiceId = 0;
                        break;
                    }
                case "WBDTS":
                    {
                        ReturnType = Objtype.WBDTS;
                        wCashId = Convert.ToInt32(parts[1]);
                        InvoiceId = Convert.ToInt32(parts[2]);
                        wInvoiceId = 0;
                        break;
                    }
                case "WBP":
                    {
                        ReturnType = Objtype.WBP;
                        wCashId = Convert.ToInt32(parts[1]);
                        InvoiceId = 0;
                        wInvoiceId = Convert.ToInt32(parts[2]);
                        break;
                    }
                case "WACTIVATION":
                    {
                        ReturnType = Objtype.WACTIVATION;
                        wCashId = Convert.ToInt32(parts[1]);
                        InvoiceId = 0;
                        wInvoiceId = 0;
                        break;
                    }
                case "WBBR":
                    {
                        ReturnType = Objtype.WBBR;
                        wCashId = Convert.ToInt32(parts[1]);
                        InvoiceId = 0;
                        wInvoiceId = 0;
                        break;
                    }
                default:
                    {
                        ReturnType = Objtype.WBB;
                        wCashId = Convert.ToInt32(parts[1]);
                        InvoiceId = 0;
                        wInvoiceId = 0;
                        break;
                    }
            }
        }
        /// <summary>
        /// Picks the type by precedence: a positive invoiceId gives WBDTS or WBDT depending on
        /// payMultipleInvoices; otherwise a positive winvoiceId gives WBP; otherwise withResas
        /// gives WBBR; otherwise WBB. wCashId is not set here and stays 0 until assigned.
        /// </summary>
        public BankRef(int invoiceId, int winvoiceId, bool payMultipleInvoices, bool withResas)
        {
            InvoiceId = invoiceId;
            wInvoiceId = winvoiceId;
            if (invoiceId > 0)
            {
                if (payMultipleInvoices)
                {
                    ReturnType = Objtype.WBDTS;
                }
                else
                {
                    ReturnType = Objtype.WBDT;
                }
            }
            else if (winvoiceId > 0)
            {
                ReturnType = Objtype.WBP;
            }
            else if (withResas)
            {
                ReturnType = Objtype.WBBR;
            }
            else
            {
                ReturnType = Objtype.WBB;
            }
        }
        public string Ref()
        {
            // Appends InvoiceId when non-zero, otherwise wInvoiceId when non-zero, otherwise
            // nothing. For example, WBDT with wCashId 12 and InvoiceId 345 gives "WBDT 12 345",
            // which the string constructor parses back to the same fields.
            return ReturnType.ToString() + " " + wCashId.ToString() + (InvoiceId == 0 ? (wInvoiceId == 0 ? "" : " " + wInvoiceId.ToString()) : " " + InvoiceId.ToString());
        }
        /// <summary>
        /// Builds the debt reference from the type, the exercise number, HeliosCPL and the id
        /// padded to five digits. PadLeft only widens, so ids longer than five digits are not cut.
        /// The dash separator applies only when IsTitre and withDash are both true, and only in the
        /// WBDT branch, which also drops the type prefix when IsTitre is set. Example: WBDT,
        /// exercice 15, HeliosCPL "X", InvoiceId 42 gives "15-X-00-00042" with both flags and
        /// "WBDT15X0000042" with neither.
        /// </summary>
        public string TipiRefDette(string HeliosCPL, int exercice, bool IsTitre, bool withDash = false)
        {
            string separator = (IsTitre && withDash ? "-" : "");
            switch (ReturnType)
            {
                case Objtype.WACTIVATION:
                    {
                        return ReturnType.ToString() + HeliosCPL + wCashId.ToString().PadLeft(5, '0');
                    }
                case Objtype.WBDT:
                    {
                        return (IsTitre ? "" : ReturnType.ToString()) + exercice.ToString() + separator + HeliosCPL + separator + "00" + separator + InvoiceId.ToString().PadLeft(5, '0');
                    }
                case Objtype.WBDTS:
                    {
                        return ReturnType.ToString() + exercice.ToString() + HeliosCPL + "00" + InvoiceId.ToString().PadLeft(5, '0');
                    }
                case Objtype.WBP:
                    {
                        return ReturnType.ToString() + exercice.ToString() + HeliosCPL + "00" + wInvoiceId.ToString().PadLeft(5, '0');
                    }
                default:
                    {
                        // WBB and WBBR use only the padded wCashId, with no exercise or HeliosCPL.
                        return ReturnType.ToString() + wCashId.ToString().PadLeft(5, '0');
                    }
            }
        }
    }
    /// <summary>
    /// Short French label for a result. Success returns the caller's valueIfSuccess instead of
    /// fixed text. Every member has a case, so the default only handles integers cast to the enum
    /// outside its list, returning the number as text.
    /// </summary>
    public static string CashDesc(PaymentResult bankCode, string valueIfSuccess)
    {
        switch (bankCode)
        {
            case PaymentResult.Success:
                return valueIfSuccess;
            case PaymentResult.Amount:
                return "Montant incorrect";
            case PaymentResult.SignatureError:
                return "Erreur de signature électronique";
            case PaymentResult.Prod:
                return "Anomalie mode test et production";
            case PaymentResult.IdeError:
                return "Erreur numéro de client";
            case PaymentResult.Email:
                return "Erreur adresse mail";
            case PaymentResult.Error:
                return "Paiement refusé ou retour anormal";
            case PaymentResult.Hack:
                return "Transaction anormale";
            case PaymentResult.TransErr:
                return "Erreur durant le transmission";
            case PaymentResult.OrderId:
                return "Erreur numéro de règlement";
            case PaymentResult.Over:
                return "Plafond dépassé";
            case PaymentResult.Refused:
                return "Paiement refusé";
            case PaymentResult.Secure3D:
                return "Validation Secure 3D refusée";
            case PaymentResult.refdet:
                return "Erreur de référence de la dette";
            case PaymentResult.SiteId:
                return "Erreur numéro de site";
            case PaymentResult.Trans_Date:
                return "Erreur date de transmission";
            case PaymentResult.Trans_Id:
                return "Erreur numéro de transaction";
            case PaymentResult.WaitingPayment:
                return "Paiement en attente";
            case PaymentResult.Cancel:
                return "Paiement annulé";
            default:
                return bankCode.ToString();
        }
    }
    /// <summary>
    /// Five results get a specific explanation, and the other failures share one generic HTML text
    /// with line breaks. Success has no case, so it returns its enum name.
    /// </summary>
    public static string HtmlDesc(PaymentResult bankCode)
    {
        switch (bankCode)
        {
            case PaymentResult.Over:
                return "Votre carte bancaire présente un débit maximum sur un période, par exemple 1.000 € sur 7 jours ; ce montant est dépassé !";
            case PaymentResult.Refused:
                return "Paiement refusé par le service de télépaiement ; si ce refus vous semble anormal, contactez votre banque.";
            case PaymentResult.Secure3D:
                return "Paiement non validé par votre authentification 'Secure 3D' ; si ce refus vous semble anormal, contactez votre banque.";
            case PaymentResult.refdet:
                return "La référence de la dette que vous souhaitez payer n'est pas connue par la trésorerie";
            case PaymentResult.Cancel:
                return "Paiement annulé par l'utilisateur ou délai trop long";
            case PaymentResult.IdeError:
            case PaymentResult.Error:
            case PaymentResult.WaitingPayment:
            case PaymentResult.Trans_Id:
            case PaymentResult.Trans_Date:
            case PaymentResult.Amount:
            case PaymentResult.Email:
            case PaymentResult.SignatureError:
            case PaymentResult.SiteId:
            case PaymentResult.OrderId:
            case PaymentResult.Hack:
            case PaymentResult.Prod:
            case PaymentResult.TransErr:
                return "Le paiement n'a pas été validé lors de la transaction avec le service de télépaiement<br />Si vous pensez que la transaction aurait dû aboutir, merci de nous contacter en nous précisant<br /> - la date et l'heure de la transaction,<br /> - le montant,<br /> - l'erreur rencontrée sur le site de la banque.";
            default:
                return bankCode.ToString();
        }
    }

    /// <summary>
    /// True for exactly the five results that HtmlDesc explains one by one; false for all others,
    /// Success included.
    /// </summary>
    public static bool refused(PaymentResult bankCode)
    {
        return bankCode switch
        {
            PaymentResult.Over or PaymentResult.Refused or PaymentResult.Secure3D or PaymentResult.refdet or PaymentResult.Cancel => true,
            _ => false,
        };
    }
}
