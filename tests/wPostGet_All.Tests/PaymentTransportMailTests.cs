/*
 * Unit tests for card-payment references and results, school transport and contract data, mail
 * campaigns, and portal navigation helpers. Each test builds values from constructors or object
 * initialisers, calls a validation or formatting member, and compares exact strings, enums or
 * tuples, so message wording and order are part of what is checked. BankRef is tested both ways,
 * parsing text into a type and ids and writing it back, then formatting debt references. Contract
 * types go through an XmlSerializer round trip that checks which attributes are written, which
 * defaults are left out and that values survive.
 */
using System.Xml.Serialization;
using AmiLite;
using AmiLite.Enums;
using Microsoft.AspNetCore.Components;
using wPostGet_All;
using static wPostGet_All.Bank;

namespace wPostGet_All.Tests;

public class PaymentTransportMailTests
{
    [Fact]
    public void CardPayment_ReferencesParseAndWriteBack()
    {
        // Each reference text parses to its type and Ref() rebuilds the exact same text, so
        // parsing and writing must stay symmetric for every prefix listed.
        foreach (var (text, type) in new[] { ("WBDT 12 345", Objtype.WBDT), ("WBDTS 3 9", Objtype.WBDTS), ("WBP 4 7", Objtype.WBP),
                                             ("WBB 5", Objtype.WBB), ("WBBR 6", Objtype.WBBR), ("WACTIVATION 8", Objtype.WACTIVATION) })
        {
            var reference = new BankRef(text);
            Assert.Equal(type, reference.ReturnType);
            Assert.Equal(text, reference.Ref());
        }
        // For WBP the two numbers fill wCashId and wInvoiceId, leaving InvoiceId at 0.
        var wbp = new BankRef("WBP 4 7");
        Assert.Equal((4, 0, 7), (wbp.wCashId, wbp.InvoiceId, wbp.wInvoiceId));
        // An unknown prefix falls back to WBB with only the first number kept, so CHQ 5 6 writes
        // back as WBB 5.
        var unknown = new BankRef("CHQ 5 6");
        Assert.Equal((Objtype.WBB, "WBB 5"), (unknown.ReturnType, unknown.Ref()));

        // The numeric constructor derives the type from its four arguments. These cases pin one
        // combination for each type except WACTIVATION.
        Assert.Equal(Objtype.WBDT, new BankRef(345, 7, false, true).ReturnType);
        Assert.Equal(Objtype.WBDTS, new BankRef(345, 0, true, false).ReturnType);
        Assert.Equal(Objtype.WBP, new BankRef(0, 7, true, true).ReturnType);
        Assert.Equal(Objtype.WBBR, new BankRef(0, 0, false, true).ReturnType);
        Assert.Equal(Objtype.WBB, new BankRef(0, 0, true, false).ReturnType);
    }

    [Fact]
    public void CardPayment_TreasuryDebtReferences()
    {
        // For WBDT, both flags true give the hyphenated form of year, code, 00 and the number
        // padded to five digits. The first flag alone gives the compact form, and a false first
        // flag gives the compact form prefixed with WBDT, even with the second flag true.
        var wbdt = new BankRef("WBDT 12 345");
        Assert.Equal("2023-AB-00-00345", wbdt.TipiRefDette("AB", 2023, true, true));
        Assert.Equal("2023AB0000345", wbdt.TipiRefDette("AB", 2023, true));
        Assert.Equal("WBDT2023AB0000345", wbdt.TipiRefDette("AB", 2023, false, true));
        // These types keep their prefix even with both flags true. WBDTS and WBP embed the year
        // and code, WACTIVATION embeds only the code, WBB pads its number to five digits, and WBBR
        // leaves a six-digit number as it is.
        Assert.Equal("WBDTS2023AB0000009", new BankRef("WBDTS 3 9").TipiRefDette("AB", 2023, true, true));
        Assert.Equal("WBP2023AB0000007", new BankRef("WBP 4 7").TipiRefDette("AB", 2023, true, true));
        Assert.Equal("WACTIVATIONAB00008", new BankRef("WACTIVATION 8").TipiRefDette("AB", 2023, true, true));
        Assert.Equal("WBB00005", new BankRef("WBB 5").TipiRefDette("AB", 2023, true, true));
        Assert.Equal("WBBR123456", new BankRef("WBBR 123456").TipiRefDette("AB", 2023, true, true));
    }

    [Fact]
    public void CardPayment_ResultsCodesAndMessages()
    {
        // ErrorCode is empty for success and gives a fixed code for each failure kind; Cancel maps
        // to the refusal code, not the error code.
        Assert.Equal("", new CashResult(1, PaymentResult.Success, "", 10m, 2).ErrorCode());
        Assert.Equal("PAYMENT_HACKED", new CashResult(1, PaymentResult.Hack, "", 10m, 2).ErrorCode());
        Assert.Equal("PAYMENT_ERROR", new CashResult(1, PaymentResult.TransErr, "", 10m, 2).ErrorCode());
        Assert.Equal("PAYMENT_REFUSED", new CashResult(1, PaymentResult.Cancel, "", 10m, 2).ErrorCode());

        // Message starts from the result's description, Plafond dépassé for Over. It can be
        // overwritten, and it is empty on success.
        var result = new CashResult(1, PaymentResult.Over, "", 10m, 2);
        Assert.Equal("Plafond dépassé", result.Message);
        result.Message = "Refus de la banque";
        Assert.Equal("Refus de la banque", result.Message);
        Assert.Equal("", new CashResult(1, PaymentResult.Success, "", 10m, 2).Message);

        // Exactly these five codes count as refused by the card holder. Every code must have a
        // description that is not its enum name. The HTML text differs by group: Success is plain,
        // holder refusals have no line break, and all others start with the generic
        // transaction-failure sentence.
        var refusedByHolder = new[] { PaymentResult.Over, PaymentResult.Refused, PaymentResult.Secure3D, PaymentResult.refdet, PaymentResult.Cancel };
        foreach (var code in Enum.GetValues<PaymentResult>())
        {
            Assert.Equal(refusedByHolder.Contains(code), refused(code));
            Assert.NotEqual(code.ToString(), CashDesc(code, "OK"));
            if (code == PaymentResult.Success)
                Assert.Equal(("OK", "Success"), (CashDesc(code, "OK"), HtmlDesc(code)));
            else if (refusedByHolder.Contains(code))
                Assert.DoesNotContain("<br />", HtmlDesc(code));
            else
                Assert.StartsWith("Le paiement n'a pas été validé lors de la transaction", HtmlDesc(code));
        }
        // Two failure labels are pinned verbatim.
        Assert.Equal("Validation Secure 3D refusée", CashDesc(PaymentResult.Secure3D, ""));
        Assert.Equal("Paiement en attente", CashDesc(PaymentResult.WaitingPayment, ""));

        // The balance shows for the default payment type and is hidden when payment goes through
        // another body or through the school.
        Assert.True(new Billing_GovWithBalanceJson("Mairie", 12.5m, false, 1, default, false).ShowBalance);
        Assert.False(new Billing_GovWithBalanceJson("Mairie", 12.5m, false, 1, Payment_Type.Through_Other, false).ShowBalance);
        Assert.False(new Billing_GovWithBalanceJson("Mairie", 12.5m, false, 1, Payment_Type.Through_School, false).ShowBalance);
    }

    [Fact]
    public void TransportChecks()
    {
        // The route keys are times of day on the minimal date. A key of DateTime.MinValue marks a
        // stop with no time and triggers the hours message.
        var stopA = new ArretBus(1, "Mairie", "Lyon", 69001, 0, 4.83, 45.76, PathType.AM);
        var stopB = new ArretBus(2, "Collège", "Lyon", 69001, 5, 4.84, 45.77, PathType.AM);
        var route = new Dictionary<DateTime, ArretBus> { [new DateTime(1, 1, 1, 7, 30, 0)] = stopA, [new DateTime(1, 1, 1, 7, 50, 0)] = stopB };
        Assert.Empty(new Ligne(1, "L1", new ObjetId("Cars du Rhône", 3), route, PathType.AMPM, "").GetListError());
        // An empty line built with the constructor that takes no carrier reports all five
        // messages, in this order.
        Assert.Equal(
            ["Merci de renseigner le nom de la ligne.", "Merci de renseigner le transporteur", "Merci de renseigner un trajet pour la ligne",
             "Merci de renseigner le type de trajet de la ligne", "Merci de renseigner les heures de passage pour chaque arrêt"],
            new Ligne(2, "", new Dictionary<DateTime, ArretBus> { [DateTime.MinValue] = stopA }, PathType.None, "").GetListError());
        // A carrier with an empty name is reported even though its id is set.
        Assert.Equal(["Merci de renseigner le transporteur"], new Ligne(3, "L3", new ObjetId("", 3), route, PathType.PM, "").GetListError());
        // A single stop missing its time is enough for the hours message.
        Assert.Equal(["Merci de renseigner les heures de passage pour chaque arrêt"],
            new Ligne(4, "L4", new ObjetId("Cars du Rhône", 3), new Dictionary<DateTime, ArretBus> { [DateTime.MinValue] = stopA, [new DateTime(1, 1, 1, 7, 50, 0)] = stopB }, PathType.AM, "").GetListError());

        // Clone with a time gives a copy at 08:00 while the original keeps DateTime.MinValue, so a
        // stop's time within a route comes from the dictionary key, not from the stop.
        var atEight = stopA.Clone(new DateTime(1, 1, 1, 8, 0, 0));
        Assert.Equal(("Mairie", 8, DateTime.MinValue), (atEight.Nom, atEight.Hour.Hour, stopA.Hour));
        Assert.Empty(stopA.GetListError());
        // The two-argument constructor still yields the commune message, and a default stop lacks
        // both name and commune.
        Assert.Equal(["Merci de renseigner la commune où se situe l'arrêt"], new ArretBus("Église", "Lyon").GetListError());
        Assert.Equal(["Merci de renseigner le nom de l'arrêt", "Merci de renseigner la commune où se situe l'arrêt"], new ArretBus().GetListError());

        // A default carrier misses name, address and establishment type; no message is expected
        // for email or phone.
        Assert.Empty(new Transporteur(1, "Cars du Rhône", "cars@example.org", "2 rue du Port", "0478000000").GetListError());
        Assert.Equal(["Merci de renseigner le nom", "Merci de renseigner l'adresse", "Merci de renseigner le type d'établissement"], new Transporteur().GetListError());

        // ToString gives the first name, the last name and the last argument in parentheses.
        Assert.Equal("Léa Martin (7)", new BusJson.BusChildJson("Martin", "Léa", new DateTime(2017, 4, 2), 9, "7").ToString());
        // In these cases AdrEmpty follows the second argument alone: when it is set the result is
        // false even with no address, and when it is empty the result is true even with a full
        // address.
        Assert.True(new BusJson.BusFamilyJson(1).AdrEmpty());
        Assert.False(new BusJson.BusFamilyJson(1, "Martin", "Paul", "", "", "", "", "", "").AdrEmpty());
        Assert.True(new BusJson.BusFamilyJson(1, "", "Paul", "", "", "", "", "", "").AdrEmpty());
        Assert.True(new BusJson.BusFamilyJson(1, "", "", "1 rue", "", "Lyon", "69001", "0478000000", "m@example.org").AdrEmpty());
    }

    /// <summary>
    /// A valid request paid by card; the two nulls and the empty list stay empty and the request
    /// still passes.
    /// </summary>
    static Sub140Json TransportRequest() => new(new BusJson.BusChildJson("Martin", "Léa", 9),
        new Sub140 { BusDepart = 1, BusArrive = 2, BusLines = [3], Classe = Sub140.Grade.CM1, VilleEtablissement = "Lyon", PaymentMode = Sub140.TransportContract_Payment.CB },
        null, null, [], DateTime.Today, DateTime.Today, 1, DateTime.Today, DateTime.Today.AddMonths(10));

    [Fact]
    public void TransportRequestChecks()
    {
        // A complete card request passes both the general and the payment checks.
        Assert.Empty(TransportRequest().GetListError());
        Assert.Empty(TransportRequest().GetListErrorPayment());

        // A blank request gets three general messages, and the payment-mode message comes only
        // from GetListErrorPayment.
        var empty = new Sub140Json { Child = new BusJson.BusChildJson() };
        Assert.Equal(["Merci de renseigner l'enfant concerné par la demande", "Merci de renseigner le trajet de l'enfant", "Merci de renseigner l'établissement et la classe de l'enfant"], empty.GetListError());
        Assert.Equal(["Merci de choisir votre mode de paiement"], empty.GetListErrorPayment());

        // Monthly payment needs a full RIB. An IBAN alone is rejected, the RIB message appears in
        // both lists, and adding the BIC clears the payment check.
        var monthly = TransportRequest();
        monthly.A140.PaymentMode = Sub140.TransportContract_Payment.MonthlyPayment;
        monthly.A140.IBAN = "FR7630006000011234567890189";
        Assert.Equal(["Merci de renseigner votre RIB"], monthly.GetListError());
        Assert.Equal(["Merci de renseigner votre RIB"], monthly.GetListErrorPayment());
        monthly.A140.BIC = "AGRIFRPP";
        Assert.Empty(monthly.GetListErrorPayment());
    }

    /// <summary>
    /// Serialises the value to a string and reads the same text back, returning both so a test can
    /// inspect attributes and compare fields.
    /// </summary>
    static (string Xml, T Back) XmlRoundTrip<T>(T value)
    {
        var serializer = new XmlSerializer(typeof(T));
        var writer = new StringWriter();
        serializer.Serialize(writer, value);
        return (writer.ToString(), (T)serializer.Deserialize(new StringReader(writer.ToString()))!);
    }

    [Fact]
    public void Contracts_StoredAsXml()
    {
        // VATStr set to 20% yields VAT 0.2. The whole contract must survive the round trip under
        // an Abo root element, with its status written as a number.
        var maintenance = new Sub130
        {
            ContactName = "M. Blanc", Status = Sub130.MaintenanceContract_Status.Accepte, Object = Sub130.MaintenanceContract_Object.Progiciel_Materiel,
            RenewalMode = Sub130.MaintenanceContract_RenewalMode.Tacite, Price = 1250.5m, IndiceSyntecDate = new DateTime(2024, 1, 1), VATStr = "20%",
        };
        Assert.Equal((0.2m, "20%"), (maintenance.VAT, maintenance.VATStr));
        var (xml, back) = XmlRoundTrip(maintenance);
        Assert.StartsWith("<Abo ", xml[(xml.IndexOf("?>") + 2)..].TrimStart());
        Assert.Equal((maintenance.Status, maintenance.Object, maintenance.RenewalMode, 1250.5m, maintenance.IndiceSyntecDate, 0.2m, "M. Blanc"),
                     (back.Status, back.Object, back.RenewalMode, back.Price, back.IndiceSyntecDate, back.VAT, back.ContactName));
        Assert.Contains("Status=\"4\"", xml);

        // A contract with only VAT set writes none of the optional attributes, yet VAT 4 comes
        // back, so the value survives without a VAT= attribute.
        var (emptyXml, emptyBack) = XmlRoundTrip(new Sub130 { VAT = 4 });
        foreach (var attribute in new[] { "Status=", "Object=", "Renew=", "Price=", "Indice=", "IndiceDate=", "VAT=" })
            Assert.DoesNotContain(attribute, emptyXml);
        Assert.Equal(4m, emptyBack.VAT);

        // BusLines is written as one space-separated attribute and read back as a list. After the
        // round trip Price reads 225 for these settings, and unset fields and a default Grade are
        // left out.
        var transport = new Sub140 { BusLines = [3, 5], Classe = Sub140.Grade.Sixieme, PaymentMode = Sub140.TransportContract_Payment.MonthlyPayment, Pricetype = Sub140.PriceType.Half, BusDepart = 8 };
        var (transportXml, transportBack) = XmlRoundTrip(transport);
        Assert.Contains("BusLines=\"3 5\"", transportXml);
        Assert.Equal([3, 5], transportBack.BusLines);
        Assert.Equal((Sub140.Grade.Sixieme, Sub140.TransportContract_Payment.MonthlyPayment, Sub140.PriceType.Half, 8, 225m),
                     ( transportBack.Classe, transportBack.PaymentMode, transportBack.Pricetype, transportBack.BusDepart, transportBack.Price));
        foreach (var attribute in new[] { "BusArrival=", "BusStart2=", "Status=", "Parent2Id=" })
            Assert.DoesNotContain(attribute, transportXml);
        Assert.DoesNotContain("Grade=", XmlRoundTrip(new Sub140()).Xml);
    }

    /// <summary>
    /// A complete, ready-to-send campaign with one attached file, rebuilt on each call so tests get
    /// separate instances.
    /// </summary>
    static MailCampaignJson Campaign() => new(3, 1, "NEWS-12", "Inscriptions d'été", "<p>Bonjour</p>", true, new DateTime(2025, 5, 1), "mairie@example.org", MailCampaignJson.MailCampaignStatus.ReadyToSend)
    { FilesUploaded = [new Base_StrLong { Str = "programme.pdf", Long = 1200 }] };

    [Fact]
    public void MailCampaigns()
    {
        // Id -1 means no campaign is chosen, and a MailRef of a single space counts as empty.
        Assert.Empty(Campaign().GetErrors());
        Assert.Equal(
            ["Veuillez choisir une campagne de mail.", "La référence de la campagne de mail est vide.", "Le sujet de la campagne de mail est vide.",
             "Le message de la campagne de mail est vide.", "L'expéditeur n'a pas été renseigné."],
            new MailCampaignJson { Id = -1, MailRef = " " }.GetErrors());

        // Equals is not met by a separately built identical campaign, only after FillFrom copies
        // that same instance, and a changed MailSub breaks it again.
        var copy = new MailCampaignJson();
        copy.FillFrom(Campaign());
        Assert.False(copy.Equals(Campaign()));
        var source = Campaign();
        copy.FillFrom(source);
        Assert.True(copy.Equals(source));
        copy.MailSub = "Autre sujet";
        Assert.False(copy.Equals(source));

        // Update copies the id, client, project, validity, client name and parent, but keeps the
        // existing CryptKey, Comment and Ord.
        var project = new MailProjectJson(1, 2, "Lettre", true, "Mairie", 0, "clé", "note", 4);
        project.Update(new MailProjectJson(5, 6, "Journal", false, "Ville", 9, "autre", "autre", 8));
        Assert.Equal((5, 6, "Journal", false, "Ville", 9, "clé", "note", 4),
                     (project.Id, project.ClientId, project.Project, project.Valid, project.ClientName, project.ParentId, project.CryptKey, project.Comment, project.Ord));
        // The unsubscribe Update copies all three values.
        var unsubscribe = new MailUnsubscribeJson();
        unsubscribe.Update(new MailUnsubscribeJson(2, 5, "a@example.org"));
        Assert.Equal((2, 5, "a@example.org"), (unsubscribe.Id, unsubscribe.MailProjectId, unsubscribe.Mail));

        // The last constructor value 2 reads back as Unsubscribed, and setting Status_ to
        // WrongAddress stores 6 in Status.
        var to = new MailTo(4, 3, "a@example.org", 2);
        Assert.Equal(MailTo.MailUserStatus.Unsubscribed, to.Status_);
        to.Status_ = MailTo.MailUserStatus.WrongAddress;
        Assert.Equal(6, to.Status);

        // The select list holds its items as UTLite.BaseObject.
        UTLite.BaseObject named = new MailsFromToSelect_Model(1, 2, "a@example.org", "DURAND Marie", false);
        // Items render the name followed by the address in a right-floated span, identically
        // whether selected or not, with both parts HTML-escaped. An empty name is replaced by an
        // italic placeholder.
        Assert.Equal("DURAND Marie <span class=\"float-end\">[a@example.org]</span>", named.SelectedItemToString());
        Assert.Equal(named.SelectedItemToString(), named.UnselectedItemToString());
        Assert.Equal("D &lt;b&gt; <span class=\"float-end\">[c&lt;i&gt;@example.org]</span>", new MailsFromToSelect_Model(1, 2, "c<i>@example.org", "D <b>", false).UnselectedItemToString());
        UTLite.BaseObject unnamed = new MailsFromToSelect_Model(1, 2, "b@example.org", "", false);
        Assert.StartsWith("<span class=\"fst-italic\" style=\"font-weight:500;\">Famille hors filtre</span>", unnamed.UnselectedItemToString());
        Assert.EndsWith("[b@example.org]</span>", unnamed.SelectedItemToString());

        // DateMinMaxStr is empty when the first date is Date1900, gives one short date when both
        // dates are equal, and otherwise joins both dates with a hyphen.
        var min = new DateTime(2024, 9, 1);
        Assert.Equal("", new MailFilter(1, AmiCommun.DateHours.Date1900, min).DateMinMaxStr());
        Assert.Equal(min.ToShortDateString(), new MailFilter(1, min, min).DateMinMaxStr());
        Assert.Equal(min.ToShortDateString() + "-" + min.AddMonths(1).ToShortDateString(), new MailFilter(1, min, min.AddMonths(1)).DateMinMaxStr());
    }

    /// <summary>
    /// A minimal NavigationManager with a fixed base and the given URI, so GetParameters can run
    /// without a running app.
    /// </summary>
    class PortalNavigation : NavigationManager
    {
        public PortalNavigation(string uri) => Initialize("https://portail.test/", uri);
    }

    [Fact]
    public void NavigationPanelsAndPeriods()
    {
        // Query parameters become a dictionary keyed by name; a URI without a query gives an empty
        // one.
        var parameters = new PortalNavigation("https://portail.test/page?a=1&b=deux").GetParameters();
        Assert.Equal(("1", "deux", 2), (parameters["a"], parameters["b"], parameters.Count));
        Assert.Empty(new PortalNavigation("https://portail.test/page").GetParameters());

        // ParamsStr turns Params into the fixed string compared here, so any change to its
        // encoding fails this line.
        Assert.Equal("aWQ9NyZzYWlzb249w6l0w6k=", new NavBarItemJson("Accueil", "Acc", Params: "id=7&saison=été").ParamsStr());

        // PanelKey_ turns the stored number 3 into the enum, and Clone gives a copy whose edits
        // leave the source intact.
        var panel = new PanelJson(3, "Titre", "Message", "Portail");
        Assert.Equal(3, (int)panel.PanelKey_());
        var panelCopy = panel.Clone();
        panelCopy.Title = "Autre";
        Assert.Equal(("Titre", "Message", 3), (panel.Title, panelCopy.Msg, panelCopy.PanelKey));

        // Date1900 stands for an empty date field. Each empty part gets its own message, and an
        // end before the start gets a single separate message.
        var date1900 = AmiCommun.DateHours.Date1900;
        Assert.Empty(new ConfigPeriod_Json(1, 0, 0, "Année scolaire", new DateTime(2024, 9, 2), new DateTime(2025, 7, 4)).GetErrorList());
        Assert.Equal(["L'appellation est vide.", "Le champ de la date de début est vide.", "Le champ de la date de fin est vide."],
                     new ConfigPeriod_Json(1, 0, 0, "", date1900, date1900).GetErrorList());
        Assert.Equal(["La date de fin est inférieure à la date du début."],
                     new ConfigPeriod_Json(1, 0, 0, "Été", new DateTime(2025, 7, 4), new DateTime(2025, 7, 1)).GetErrorList());
    }
}
