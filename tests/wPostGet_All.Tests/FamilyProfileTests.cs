/*
 * Tests of the family-profile model. Each check test starts from a family that passes, changes one
 * thing and then expects exact French messages, in order, from GetErrorList on a
 * FamilyProfiles_with_paramsJson. The summary tests compare pieces of the HTML that the profile
 * parts produce: labels taken from enum descriptions, encoded free text and phones grouped in
 * pairs. One test writes a whole family through XmlSerializer and reads it back. Others cover the
 * allergies timeline text, the cleanup of a health card, and the childminder check.
 */
using System.Xml.Serialization;
using AmiLite;
using AmiLite.Enums;
using wPostGet_All;
using static wPostGet_All.FamilyProfile_Child_FoodJson;
using ChildRight = wPostGet_All.FamilyProfile_wContact_Link.ChildRightEnum;

namespace wPostGet_All.Tests;

public class FamilyProfileTests
{
    /// <summary>
    /// Organisation list passed to every check and home summary. The tests show that the
    /// seven-digit allowance rule applies to id 1 (CAF) and not to id 2 (MSA).
    /// </summary>
    static readonly ObjetIdPlus[] Organismes = [new ObjetIdPlus { Id = 1, Str1 = "CAF" }, new ObjetIdPlus { Id = 2, Str1 = "MSA" }];

    /// <summary>
    /// A first responsible holding every field the check requires, including a valid ten-digit
    /// phone. The birth date is relative to today, so the age stays the same on any run.
    /// </summary>
    internal static FamilyProfile_RespConjJson CompleteResponsible() => new("marie.durand@example.org")
    {
        Quality = Quality.Mere,
        Name = "Durand",
        Firstname = "Marie",
        Address1 = "1 rue de la Paix",
        CP = 75001,
        Town = "Paris",
        Phone = "0102030405",
        BirthDate = DateTime.Today.AddYears(-40),
    };

    /// <summary>
    /// Smallest family that passes GetErrorList(false) with no message: one responsible, one child
    /// and organisation 1.
    /// </summary>
    internal static FamilyProfilesJson CompleteFamily()
    {
        var family = new FamilyProfilesJson
        {
            Entities = [CompleteResponsible()],
            Childs = [new FamilyProfile_ChildJson { Name = "Durand", Firstname = "Léa", BirthDate = DateTime.Today.AddYears(-6) }],
        };
        family.Home.Organisme = "1";
        return family;
    }

    /// <summary>
    /// A new wrapper on each call: id 7, the organisation list, current and next seasons, one
    /// contact quality (Grand-parent = 18) and five NonOui.Non flags. Tests that keep one wrapper
    /// and edit the family afterwards expect it to see those edits.
    /// </summary>
    static FamilyProfiles_with_paramsJson WithParams(FamilyProfilesJson family) =>
        new(7, family, Organismes, "2024-2025", "2025-2026", [new ObjetId("Grand-parent", 18)],
            NonOui.Non, NonOui.Non, NonOui.Non, NonOui.Non, NonOui.Non);

    [Fact]
    public void ProfileCheck_CompleteFamilyPasses_MistakesAreNamed()
    {
        Assert.Empty(WithParams(CompleteFamily()).GetErrorList(false));

        var family = CompleteFamily();
        family.Entities[0].Firstname = "";
        family.Entities[0].Phone = "012345678";
        // An empty first name and a nine-digit phone give three messages. The third appears
        // because the only phone no longer counts as valid.
        Assert.Equal(
            ["Responsable : Champ Prénom non valide", "Responsable : Téléphone fixe non valide", "Responsable : Il faut au moins un numéro de téléphone valide"],
            WithParams(family).GetErrorList(false));
    }

    [Fact]
    public void ProfileCheck_AllowanceNumberRules()
    {
        var letters = CompleteFamily();
        letters.Home.Matricule = "12AB";
        // Letters in the allowance number are reported even when no child needs the number.
        Assert.Equal(["Foyer : Le numéro d'allocataire ne doit contenir que des chiffres"], WithParams(letters).GetErrorList(false));

        // A child that needs the number makes it required; organisation 1 is the CAF.
        var caf = CompleteFamily();
        // A child that needs the number makes it required for the home.
        caf.Childs[0].CafNbNeeded = CafNbEnum.Obligatoire;
        caf.Home.Matricule = "123456";
        // Six digits fail the seven-digit rule that applies to organisation 1.
        Assert.Equal(["Foyer : Le numéro d'allocataire CAF doit contenir 7 chiffres"], WithParams(caf).GetErrorList(false));
        caf.Home.Organisme = "2";
        // With organisation 2 the same six digits pass, so the length rule is tied to organisation
        // 1.
        Assert.Empty(WithParams(caf).GetErrorList(false));
        caf.Home.Matricule = "1234567";
        caf.Home.Organisme = "";
        // Seven digits are accepted, but an empty organisation gets its own message.
        Assert.Equal(["Foyer : Organisme non renseigné"], WithParams(caf).GetErrorList(false));

        var noNumber = CompleteFamily();
        noNumber.Childs[0].CafNbNeeded = CafNbEnum.Obligatoire;
        noNumber.Home.NoMatriculeForView = true;
        // Declaring that there is no number asks for three details: one message each while the
        // reason, date and motive are empty.
        Assert.Equal(3, WithParams(noNumber).GetErrorList(false).Count(x => x.StartsWith("Foyer : Merci de renseigner")));
        noNumber.Home.NoMatriculeWhy = "Arrivée récente";
        noNumber.Home.NoMatriculeDate = "01/09/2024";
        noNumber.Home.NoMatriculeMotif = "Dossier déposé";
        // Once the reason, date and motive are all filled, the check passes.
        Assert.Empty(WithParams(noNumber).GetErrorList(false));
    }

    [Fact]
    public void ProfileCheck_PartnerContactsAndChildren()
    {
        var family = CompleteFamily();
        // An added blank entity becomes the partner (role Conjoint), and an unnamed partner is not
        // checked.
        family.Entities.Add(new FamilyProfile_RespConjJson());
        var withParams = WithParams(family);
        Assert.Equal(ForWho.Conjoint, family.Entities[1].Role);
        Assert.Empty(withParams.GetErrorList(false));

        // Once named, the partner is checked without address, mail or phone requirements.
        family.Entities[1].Name = "Martin";
        // Once named, the partner gets only quality and first-name messages, so address, mail and
        // phone are not required of a partner.
        Assert.Equal(["Conjoint : Qualité non renseignée", "Conjoint : Champ Prénom non valide"], withParams.GetErrorList(false));
        // The partner is removed so that the contact and child checks below are seen alone.
        family.Entities.RemoveAt(1);

        // Arguments: name, first name, phone 1, phone 2, administrative contact, child right,
        // quality id 18, comment, and 0. With both phones empty the contact fails, and it is
        // numbered from 1.
        family.ContactList.ContactList.Add(new FamilyProfile_wContactJson("Dupont", "Jean", "", "", NonOui.Non, ChildRight.Contacter, 18, null, 0));
        Assert.Equal(["Contact 1 : Il faut au moins un numéro de téléphone valide"], withParams.GetErrorList(false));
        // A valid mobile number clears the contact message, so only the child rule is left below.
        family.ContactList.ContactList[0].Phone = "0601020304";

        family.Childs.Clear();
        Assert.Equal(["Enfants : vous devez créer au moins un enfant"], withParams.GetErrorList(false));
        // The same family passes with true, which skips the at-least-one-child rule.
        Assert.Empty(withParams.GetErrorList(true));
    }

    [Fact]
    public void ProfileCheck_CardsMustBeValidatedAndComplete()
    {
        var family = CompleteFamily();
        var child = family.Childs[0];
        child.HealthCardNeeded = true;
        child.FoodCardNeeded = true;
        // A single wrapper is reused, so the edits to the cards below are seen by later checks.
        var withParams = WithParams(family);

        // Cards that are needed but not validated by the family give one message per card, named
        // "Enfant 1".
        Assert.Equal(["Enfant 1 : Fiche sanitaire non validée", "Enfant 1 : Fiche restauration non validée"], withParams.GetErrorList(false));
        // Passing true skips the card-validation messages.
        Assert.Empty(withParams.GetErrorList(true));

        child.HealthCard.ValidatedByFamily = NonOui.Oui;
        child.FoodCard.ValidatedByFamily = NonOui.Oui;
        child.HealthCard.Dr = "Dr Petit";
        // Both cards are validated. A doctor with no doctor phone leaves the health card
        // incomplete, while the food card with no restriction passes.
        Assert.Equal(["Enfant 1 : Fiche sanitaire incomplète"], withParams.GetErrorList(false));
        child.HealthCard.DrPhone = "0145454545";
        // Adding the doctor's phone completes the health card.
        Assert.Empty(withParams.GetErrorList(false));
    }

    [Fact]
    public void Summaries_ShowLabelsEncodeTextAndFormatPhones()
    {
        var resp = CompleteResponsible();
        resp.Address1 = "1 rue <b>";
        // The wide summary shows the description of the quality and encodes "<b>" in the address.
        // The postcode and town follow with a non-breaking space, the town in upper case. An empty
        // second phone shows "(vide)", and CatSocPro's zero value shows its "Non renseignée"
        // description.
        var wide = resp.Summary(false);
        Assert.Contains("Qualité : <b>Mère</b>", wide);
        Assert.Contains("Adresse : <b>1 rue &lt;b&gt;<br />75001&nbsp;PARIS</b>", wide);
        Assert.Contains("Téléphone 1 : <b>01 02 03 04 05</b> - Téléphone 2 : <b>(vide)</b>", wide);
        Assert.Contains("Catégorie socio-professionnelle : <b>Non renseignée</b>", wide);
        // With true, the two phones are separated by a line break instead of " - ".
        Assert.Contains("Téléphone 1 : <b>01 02 03 04 05</b><br />Téléphone 2", resp.Summary(true));

        // Arguments: organisation, allowance number, a NonOui flag, three strings and the
        // situation. The home summary uses <strong>, not <b>.
        var home = new FamilyProfile_HomeJson("1", "1234567", NonOui.Non, "", "", "", Situation.Marie);
        Assert.Equal("Situation familiale : <strong>Marié(e)</strong><br />Organisme : <strong>CAF (1234567)</strong><br />", home.Summary(Organismes));
        home.Organisme = "9";
        // An organisation id missing from the list shows as "inconnu", and an empty id is shown
        // the same way.
        Assert.Contains("Organisme : <strong>inconnu (1234567)", home.Summary(Organismes));
        home.Organisme = "";
        Assert.Contains("Organisme : <strong>inconnu (1234567)", home.Summary(Organismes));
    }

    [Fact]
    public void Summaries_ChildSchoolNeedsAndCards()
    {
        var child = new FamilyProfile_ChildJson { Name = "Durand", Firstname = "emma", Gender = Gender.Garcon };
        // Called before ProfileSchool and AbosAndNeedsList are used, because the test never
        // creates them itself.
        child.InitNotNullableValues();
        child.ProfileSchool.School = 3;
        child.ProfileSchool.SchoolName = "Jules Ferry";
        // The last argument true marks the entry as a pre-registration. The Garderie entry below
        // has false.
        child.AbosAndNeedsList.AbosAndNeedsList.Add(new ProfileAboJson(5, 10, "Cantine", "PSU", 0, 0, true));
        child.AbosAndNeedsList.AbosAndNeedsList.Add(new ProfileAboJson(0, 11, "Garderie", "", 0, 0, false));

        var summary = child.SummaryChildSchoolsNeeds("2024-2025", "2025-2026");
        // The name is upper-cased, the lower-case first name comes out capitalised, and
        // Gender.Garcon shows as "(garçon)".
        Assert.StartsWith("<strong>DURAND Emma</strong> (garçon)", summary);
        Assert.Contains("<strong>Saison 2024-2025 :</strong><br />Ecole : <strong>Jules Ferry</strong><br /><ul class='abo'><li>Cantine PSU<small class='text-warning'", summary);
        // While the child's Id is 0, the Garderie entry carries the pending-validation note.
        Assert.Contains("Préinscription</small></li><li class='abo'>Garderie<small class='text-warning ps-1'>(en attente de validation)</small></li></ul>", summary);
        child.Id = 5;
        // Once the child has Id 5, the Garderie line is shown without the pending note.
        Assert.Contains("Préinscription</small></li><li class='abo'>Garderie</li></ul>", child.SummaryChildSchoolsNeeds("2024-2025", "2025-2026"));
        // Still the summary taken before the Id changed. The next season has no entries and shows
        // "(vide)".
        Assert.EndsWith("<strong>Saison 2025-2026 :</strong> (vide)", summary);

        Assert.Contains("- non validée par la famille -", child.Summary_Health());
        Assert.Contains("- non validée par la famille -", child.Summary_Food());
        var built = new FamilyProfile_ChildJson("Durand", "Léo", new DateTime(2018, 3, 1), Gender.Garcon, NonOui.Non, NonOui.Non, NonOui.Non);
        // A child built through the full constructor also starts with both cards not validated by
        // the family.
        Assert.Contains("- non validée par la famille -", built.Summary_Health() + built.Summary_Food());

        child.HealthCard.ValidatedByFamily = NonOui.Oui;
        child.HealthCard.Dr = "Petit";
        // The exact output of a validated health card with a doctor but no phone, ending in the
        // incomplete marker.
        Assert.Equal("Fiche sanitaire :<br />Médecin : Petit <span class='text-danger'>**  Fiche incomplète ! **</span><br />", child.Summary_Health());
        child.FoodCard.ValidatedByFamily = NonOui.Oui;
        Assert.Contains("(aucune restriction alimentaire)", child.Summary_Food());
        child.FoodCard.Restrict = FoodRestriction.Sans_Porc;
        // Sans_Porc is shown as its label "Sans porc".
        Assert.Equal("Fiche restauration :<br />Restriction alimentaires : Sans porc<br />", child.Summary_Food());
    }

    [Fact]
    public void Summaries_Contacts()
    {
        var list = new FamilyProfile_wContactListJson();
        // An empty list gives the heading with "(aucun contact renseigné)".
        Assert.Equal("<h4>Fiche contacts</h4><small>(aucun contact renseigné)</small><br />", list.ToHtmlString());

        var contact = new FamilyProfile_wContactJson("Dupont", "Jean", "0601020304", "", NonOui.Non, ChildRight.Contacter, 18, "Voisin <b>", 0);
        list.ContactList.Add(contact);
        list.ContactList.Add(new FamilyProfile_wContactJson { Name = " ", Firstname = "" });
        // The contact with a blank name and first name is left out. The list shows the quality id
        // (18) and the name of the child right.
        Assert.Equal("<h4>Fiche contacts</h4><ul><li>Dupont Jean (18) : Contacter</li></ul>", list.ToHtmlString());

        // The quality id 18 is looked up in the given list. An empty list gives "inconnue", and
        // the comment text is HTML-encoded.
        var summary = contact.Summary([new ObjetId("Grand-parent", 18)]);
        Assert.Contains("Téléphone 1 : 06 01 02 03 04<br />", summary);
        Assert.Contains("Qualité : <strong>Grand-parent</strong>", summary);
        Assert.Contains("Commentaire : Voisin &lt;b&gt;<br />", summary);
        Assert.Contains("Autorisation : <strong>Contacter</strong>", summary);
        Assert.Contains("Qualité : <strong>inconnue</strong>", contact.Summary([]));
    }

    [Fact]
    public void XmlStorage_RoundTripKeepsTheFamilyAndLeavesDefaultsOut()
    {
        var family = CompleteFamily();
        // The home is replaced here, so the situation and organisation checked after the round
        // trip come from this instance.
        family.Home = new FamilyProfile_HomeJson("1", "1234567", NonOui.Non, "", "", "", Situation.Celibataire);
        family.Msg = new ApiMsg();
        // The partner has no quality, and only Phone2 is set.
        family.Entities.Add(new FamilyProfile_RespConjJson { Name = "Martin", Firstname = "Paul", Phone2 = "0601020304" });
        var child = family.Childs[0];
        child.HealthCard.ValidatedByFamily = NonOui.Oui;
        child.HealthCard.Dr = "Petit";
        child.HealthCard.Allergies.Asthme = NonOui.Oui;
        child.HealthCard.Allergies.FoodPbs.Add(new AllergyPbSol { Pb = "Arachide", Solution = "Éviction" });
        child.FoodCard.ValidatedByFamily = NonOui.Oui;
        child.FoodCard.Restrict = FoodRestriction.Sans_Viande;
        child.FutureFamilyNeedsList = [new ProfileAboJson(0, 10, "Cantine", "", 4, 0, true)];
        child.FutureFamilyNeedsListNextSeason = [new ProfileAboJson(0, 11, "Garderie", "", 0, 2, false)];
        family.ContactList.ContactList.Add(new FamilyProfile_wContactJson("Dupont", "Jean", "0601020304", "", NonOui.Oui, ChildRight.Interdire, 18, "Voisin", 0));
        family.ContactList.ContactList.Add(new FamilyProfile_wContactJson("Leroy", "Anne", "", "0708091011", NonOui.Non, ChildRight.Emmener_seul, 3, null, 0));

        var serializer = new XmlSerializer(typeof(FamilyProfilesJson));
        var writer = new StringWriter();
        serializer.Serialize(writer, family);
        var xml = writer.ToString();
        // The XmlSerializer round trip needs nothing beyond the public properties to rebuild the
        // family.
        var back = (FamilyProfilesJson)serializer.Deserialize(new StringReader(xml))!;

        // Enums such as Situation are written as attributes holding their names.
        Assert.Contains("Situation=\"Celibataire\"", xml);
        // The empty ApiMsg is still written as an empty element.
        Assert.Contains("<Msg />", xml);
        Assert.DoesNotContain(" OK=", xml);
        Assert.Single(back.Entities, x => x.Quality == Quality.Mere);
        // Only the mother's quality is written as a Qual attribute, and the partner's zero value
        // is left out.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(xml, " Qual="));

        Assert.Equal(("1", "1234567", Situation.Celibataire), (back.Home.Organisme, back.Home.Matricule, back.Home.Situation));
        // Names come back in upper case. Each row joins Phone and Phone2 because only one of the
        // two is set.
        Assert.Equal(["DURAND Marie 0102030405", "MARTIN Paul 0601020304"], back.Entities.Select(x => x.NameFirstname() + " " + x.Phone + x.Phone2));
        var backChild = back.Childs.Single();
        Assert.Equal("DURAND Léa", backChild.Name + " " + backChild.Firstname);
        // Allergies.ToString lists asthma first, then the food problem.
        Assert.Equal(("Petit", NonOui.Oui, "Asthme, Arachide"), (backChild.HealthCard.Dr, backChild.HealthCard.ValidatedByFamily, backChild.HealthCard.Allergies.ToString()));
        Assert.Equal("Éviction", backChild.HealthCard.Allergies.FoodPbs.Single().Solution);
        Assert.Equal((FoodRestriction.Sans_Viande, NonOui.Oui), (backChild.FoodCard.Restrict, backChild.FoodCard.ValidatedByFamily));
        // In ProfileAboJson(0, 10, "Cantine", "", 4, 0, true), 10 is ServiceId, 4 is PeriodId, and
        // true comes back as Pre = Oui.
        Assert.Equal((10, 4, NonOui.Oui), backChild.FutureFamilyNeedsList.Select(x => (x.ServiceId, x.PeriodId, x.Pre)).Single());
        // Here the sixth argument 2 is read back as ContratPerisco, and false as Pre = Non.
        Assert.Equal((11, 2, NonOui.Non), backChild.FutureFamilyNeedsListNextSeason.Select(x => (x.ServiceId, x.ContratPerisco, x.Pre)).Single());
        // A null comment comes back empty, which leaves the trailing space in the second row.
        Assert.Equal(["Dupont Jean 0601020304 Oui Interdire 18 Voisin", "Leroy Anne 0708091011 Non Emmener_seul 3 "],
            back.ContactList.ContactList.Select(x => $"{x.Name} {x.Firstname} {x.Phone}{x.Phone2} {x.ContactLink.AdministrativeContact} {x.ContactLink.ChildRight} {x.ContactLink.Qualif} {x.ContactLink.Comment}"));
    }

    [Fact]
    public void HealthCard_AllergiesTimelineRoundTripAndDisplay()
    {
        var allergy = new FamilyProfile_Child_HealthJson.Allergy { Asthme = NonOui.Oui };
        allergy.FoodPbs.Add(new AllergyPbSol { Pb = "Arachide", Solution = "Pas de cacahuète" });
        allergy.MedPbs.Add(new AllergyPbSol { Pb = "Pénicilline", Solution = "Autre antibiotique" });
        allergy.OtherPbs.Add(new AllergyPbSol { Pb = "Guêpe", Solution = "Appeler le 15" });

        var read = new FamilyProfile_Child_HealthJson.Allergy();
        // The timeline text written by one Allergy fills another with the same asthma flag and all
        // three lists.
        read.AllergyFillFrom(allergy.AllergiesStrForTimeLine());
        Assert.Equal(NonOui.Oui, read.Asthme);
        // Each AllergyPbSol prints as "problem => solution".
        Assert.Equal(["Arachide => Pas de cacahuète"], read.FoodPbs.Select(x => x.ToString()));
        Assert.Equal(["Pénicilline => Autre antibiotique"], read.MedPbs.Select(x => x.ToString()));
        Assert.Equal(["Guêpe => Appeler le 15"], read.OtherPbs.Select(x => x.ToString()));
        read.AllergyFillFrom("Asthme : Non\r\nAllergie_Autre : Pollen => Masque\r\n");
        // Filling again replaces the earlier content: only the Pollen entry is left in OtherPbs.
        Assert.Equal((NonOui.Non, "Pollen"), (read.Asthme, read.OtherPbs.Single().Pb));
        var sheet = new FamilyProfile_Child_HealthJson { Allergies = read };
        ((FamilyProfile_Child_HealthJson)((ICloneable)sheet).Clone()).Allergies.AllergyFillFrom("");
        // Filling the clone with "" leaves the source's allergies unchanged, so Clone gives the
        // clone its own Allergies.
        Assert.Equal("Pollen", read.OtherPbs.Single().Pb);

        var card = new FamilyProfile_Child_HealthJson { Allergies = allergy, Dr = " Petit ", PAI = "Trousse <urgence> ", MDPH = NonOui.Oui };
        card.Allergies.FoodPbs.Add(new AllergyPbSol { Pb = "  ", Solution = "rien" });
        card.Allergies.MedPbs[0].Pb = " Aspirine ";
        card.Allergies.MedPbs[0].Solution = null;
        // MinifyValues drops the food entry whose problem is blank and trims the problem and
        // doctor texts. It also turns the null solution into "" and trims the PAI text.
        card.MinifyValues();
        Assert.Single(card.Allergies.FoodPbs);
        Assert.Equal(("Aspirine", ""), (card.Allergies.MedPbs[0].Pb, card.Allergies.MedPbs[0].Solution));
        Assert.Equal(("Petit", "Trousse <urgence>"), (card.Dr, card.PAI));

        // ToString lists the flags in use in this order, followed by the doctor.
        Assert.Equal("MDPH, Allergies, PAI, Dr Petit ", card.ToString());
        // The HTML is empty while the family has not validated the card.
        Assert.Equal("", card.ToHtmlString());
        card.ValidatedByFamily = NonOui.Oui;
        var html = card.ToHtmlString();
        Assert.StartsWith("Médecin : Petit <span class='text-danger'>**  Fiche incomplète ! **</span><br />Handicap reconnu MDPH : Oui<br />", html);
        // The medicine allergy with an empty solution still prints its " - " separator.
        Assert.Contains("<li><strong>Asthme</strong></li><li><strong>Aspirine</strong> - </li>", html);
        Assert.EndsWith("PAI : Trousse &lt;urgence&gt;<br />", html);
        card.DrPhone = "0145454545";
        // With the doctor's phone given, it is shown in pairs and the incomplete marker
        // disappears.
        Assert.StartsWith("Médecin : Petit 01 45 45 45 45<br />", card.ToHtmlString());
    }

    [Fact]
    public void ChildminderCheck()
    {
        ChildminderProfileJson Complete() => new()
        {
            Name = "Bernard", Firstname = "Sophie", BirthDate = new DateTime(1980, 5, 4),
            Address1 = "3 place du Marché", CP = 69001, Town = "Lyon", Phone = "0478000000",
        };
        Assert.Empty(new ChildminderProfile_with_paramsJson(Complete()).GetErrorList(false));

        var noPhone = Complete();
        noPhone.PhoneStr = "";
        // Clearing PhoneStr leaves the profile with no phone number, even though Phone was set.
        Assert.Equal(["vous devez renseigner un numéro de téléphone"], new ChildminderProfile_with_paramsJson(noPhone).GetErrorList(false));

        var agreement = Complete();
        agreement.AgreementOk = NonOui.Oui;
        agreement.AgreementNb = "A-123";
        agreement.Agreement = 6;
        // An agreement declared with 6 children is rejected, and 4 is accepted.
        Assert.Equal(["Votre agrément n'est pas valide, contrôlez votre numéro et le nombre d'enfants"], new ChildminderProfile_with_paramsJson(agreement).GetErrorList(false));
        agreement.Agreement = 4;
        // Called on the profile directly, without the wrapper.
        Assert.Empty(agreement.GetErrorList(false));

        var noPostcode = Complete();
        // An empty postcode is reported as a missing address.
        noPostcode.CP_ = "";
        Assert.Equal(["vous devez renseigner votre adresse"], new ChildminderProfile_with_paramsJson(noPostcode).GetErrorList(false));
    }
}
