/*
 * Holds one invoice line: who it is for, its type and description, and its quantity, price and
 * total as given. Nothing here computes Total from Qty and Price. IdE and Pack are nullable, so a
 * line can leave them unset.
 */
using AmiLite.Enums;

namespace wPostGet_All;

public class LInvoiceLineServiceJson
{
    public int? IdE { get; set; }
    public string NameFirstName { get; set; }
    public string ErrorMessage { get; set; }
    public bool? Pack { get; set; }
    public Type_InvoiceLine TypeFL_ { get; set; }
    public string Desc { get; set; }
    public bool NoCharg { get; set; }
    public decimal Qty { get; set; }
    public decimal Total { get; set; }
    public decimal Price { get; set; }

    public LInvoiceLineServiceJson()
    {
    }
    public LInvoiceLineServiceJson(int? ide, string nameFirstName, string errorMsg, bool? pack, Type_InvoiceLine typeFL_, string desc, bool noCharg, decimal qty, decimal total, decimal price)
    {
        IdE = ide;
        NameFirstName = nameFirstName;
        ErrorMessage = errorMsg;
        Pack = pack;
        TypeFL_ = typeFL_;
        Desc = desc;
        NoCharg = noCharg;
        Qty = qty;
        Total = total;
        Price = price;
    }
}
