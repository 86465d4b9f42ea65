/*
 * Unit tests that pin the validation and display rules of the nursery pre-registration data types.
 * A shared set of three structures and a complete request, built fresh by CompleteRequest, serve
 * as the valid baseline. Each test then blanks or flips answers and compares the exact French
 * messages returned. Request-wide checks go through ErrorsListGet and per-question checks go
 * through UpdateFillError via the Check helper. Because UpdateFillError can also rewrite the
 * request in place, several tests assert on fields after the call. Further tests cover commission
 * date ordering, list status labels, relative history timestamps and structure checks.
 */
using AmiLite;
using AmiLite.Enums;
using MaliceLite;
using wPostGet_All;
using Key = MaliceLite.NurseryPreRegItem.NurseryPreRegItem_Key;

namespace wPostGet_All.Tests;

public class NurseryTests
{
    /// <summary>
    /// Shared fixture in which only structure 2 carries NonOui.Oui. The tests rely on that: a
    /// selection including it makes AssMatTown mandatory, and a selection holding only it lifts the
    /// commission lock.
    /// </summary>
    static readonly NurseryPreRegStructureJson[] Structures =
    [
        new(1, "Crèche des Lilas", NonOui.Non, "Lyon"),
        new(2, "Assistantes maternelles", NonOui.Oui, ""),
        new(3, "Halte-garderie", NonOui.Non, "Lyon"),
    ];

    /// <summary>
    /// Builds a question item whose error text ends with the key's name, as in "Réponse attendue :
    /// Needs", so a test can tell from the returned string which question produced it.
    /// </summary>
    static NurseryPreRegItem Question(Key key) => new() { ItemKey = key, ErrorMsg = "Réponse attendue : " + key };

    /// <summary>
    /// A request that passes every check. Its dates lie two and three months ahead, inside the
    /// window that the far-date test closes at thirteen months, and both work towns hold code
    /// 69123, which the lookup resolves to Lyon.
    /// </summary>
    static NurseryPreRegJson CompleteRequest() => new()
    {
        ChildId = 5,
        SelectedStructures = [1],
        BeginDate = DateTime.Now.AddMonths(3),
        AssMatDate = DateTime.Now.AddMonths(2),
        AssMatTown = "Lyon",
        Needs = "Lundi et mardi",
        RespWorkTown = "69123",
        ConjWorkTown = "69123",
        ConjWorkTownStr = "Lyon",
    };

    [Fact]
    public void RequestCheck_CompleteRequestPasses_MissingAnswersAreNamed()
    {
        // With an empty question list, the complete request yields no errors.
        Assert.Empty(CompleteRequest().ErrorsListGet(Structures, []));

        // A blank request gets exactly these four core messages in this order even though no
        // question items are passed, so these checks do not depend on the question list; work
        // towns, partner and sibling details are not reported.
        Assert.Equal(
            ["Vous devez sélectionner au moins un enfant concerné par cette demande",
             "Vous devez sélectionner au moins une structure d'accueil",
             "La date de début d'accueil souhaitée est incorrecte",
             "Veuillez renseigner la rubrique besoin."],
            new NurseryPreRegJson().ErrorsListGet(Structures, []));

        // Adding structure 2, the Oui structure, with an empty AssMatTown produces only the town
        // message; AssMatDate is still filled, so no date message joins it.
        var assmat = CompleteRequest();
        assmat.SelectedStructures = [1, 2];
        assmat.AssMatTown = "";
        Assert.Equal(["Veuillez renseigner une ville pour les assistant(e)s maternel(le)s"], assmat.ErrorsListGet(Structures, []));
    }

    [Fact]
    public void RequestCheck_WorkTownsAndSiblingsOnlyWhenAsked()
    {
        // Every conditional answer is switched on and the towns are blanked, yet with only the
        // Needs question in the list no error comes back: these conditional checks run only for
        // questions present in the list.
        var request = CompleteRequest();
        request.RespWork = NonOui.Oui;
        request.Conj = NonOui.Oui;
        request.ConjWork = NonOui.Oui;
        request.RespWorkTown = request.ConjWorkTown = "";
        request.OtherChildInSameTown = NonOui.Oui;
        Assert.Empty(request.ErrorsListGet(Structures, [Question(Key.Needs)]));

        // Passing the matching question items brings the two work-town messages. Because
        // OtherChildInSameTown is Oui while the details are empty, the siblings message appears as
        // well.
        Assert.Equal(
            ["Veuillez indiquer l'adresse où travail le responsable",
             "Veuillez indiquer l'adresse où travail le conjoint",
             "Veuillez renseigner les noms et structures d'accueils des autres enfants inscrits dans une structure."],
            request.ErrorsListGet(Structures, [Question(Key.RespWorkTown), Question(Key.ConjWorkTown), Question(Key.OtherChildInDetails)]));
    }

    /// <summary>
    /// Runs the per-question check through UpdateFillError and reads its task result. The defaults
    /// describe a new family request in mode 0 with an existing partner and a minimum begin date of
    /// now, which the fixture's dates clear.
    /// </summary>
    static string Check(NurseryPreRegJson request, Key key, int mode = 0, bool isManager = false, bool isNew = true, bool conjExists = true, DateTime? beginDateMin = null) =>
        request.UpdateFillError(Question(key), mode, beginDateMin ?? DateTime.Now, isManager, isNew, conjExists, Structures).Result;

    [Fact]
    public void QuestionCheck_EachQuestionReportsItsMissingAnswer()
    {
        // Every key of the enum must pass on the complete request, so adding a key that the
        // fixture does not answer will fail this loop.
        foreach (var key in Enum.GetValues<Key>())
            Assert.Equal("", Check(CompleteRequest(), key));

        // RespWork, Conj, ConjWork and OtherChildInTerritory are set to Oui so that the questions
        // depending on them are asked. Each listed key must then return its own ErrorMsg rather
        // than a shared text.
        var empty = new NurseryPreRegJson { RespWork = NonOui.Oui, Conj = NonOui.Oui, ConjWork = NonOui.Oui, OtherChildInTerritory = NonOui.Oui };
        foreach (var key in new[] { Key.Child, Key.SelectedStructures, Key.AssMatTown, Key.AssMatDate, Key.BeginDate, Key.RespWorkTown, Key.ConjWorkTown, Key.OtherChildInDetails, Key.Needs })
            Assert.Equal("Réponse attendue : " + key, Check(empty, key));

        // Dates thirteen months ahead are rejected for both AssMatDate and BeginDate, while the
        // fixture's two and three months pass, so the accepted window ends somewhere in between.
        var farDate = CompleteRequest();
        farDate.AssMatDate = DateTime.Now.AddMonths(13);
        farDate.BeginDate = DateTime.Now.AddMonths(13);
        Assert.Equal("Réponse attendue : AssMatDate", Check(farDate, Key.AssMatDate));
        Assert.Equal("Réponse attendue : BeginDate", Check(farDate, Key.BeginDate));
    }

    [Fact]
    public void QuestionCheck_PastCommissionAndDateBeforeTheMinimum()
    {
        var old = CompleteRequest();
        // The minimum is one month after the request's begin date, so the stored request now falls
        // before the portal's minimum.
        var beginDateMin = old.BeginDate.AddMonths(1);
        const string locked = "Vous ne pouvez plus modifier cette demande car la commission d'attribution est passée.<br />Vous pouvez en revanche la supprimer, et en créer une nouvelle";

        // For an existing request (isNew false) in modes 1 and 2, the question returns the lock
        // message. Mode 0, a manager, or a selection holding only structure 2 lifts the lock.
        Assert.Equal(locked, Check(old, Key.Needs, mode: 1, isNew: false, beginDateMin: beginDateMin));
        Assert.Equal(locked, Check(old, Key.Needs, mode: 2, isNew: false, beginDateMin: beginDateMin));
        Assert.Equal("", Check(old, Key.Needs, mode: 0, isNew: false, beginDateMin: beginDateMin));
        Assert.Equal("", Check(old, Key.Needs, mode: 1, isNew: false, isManager: true, beginDateMin: beginDateMin));
        old.SelectedStructures = [2];
        Assert.Equal("", Check(old, Key.Needs, mode: 1, isNew: false, beginDateMin: beginDateMin));
        // With no structure selected, the lock is not reported and the question's own
        // missing-answer text comes back instead, so the lock depends on the selected structures.
        old.SelectedStructures = [];
        Assert.Equal("Réponse attendue : SelectedStructures", Check(old, Key.SelectedStructures, mode: 1, isNew: false, beginDateMin: beginDateMin));

        // A new request whose begin date is before the minimum gets a hint naming that minimum.
        // Mode 1 adds advice to contact the structure, mode 2 ends at the date, and mode 0 returns
        // nothing.
        var early = CompleteRequest();
        var withHint = Check(early, Key.BeginDate, mode: 1, beginDateMin: beginDateMin);
        Assert.StartsWith($"Les préinscriptions depuis le portail concernent les besoins d'accueils à partir du {beginDateMin.ToShortDateString()} :<br />", withHint);
        Assert.EndsWith($"supérieure au {beginDateMin.ToShortDateString()}, ou contacter directement la structure souhaitée.", withHint);
        Assert.EndsWith($"supérieure au {beginDateMin.ToShortDateString()}.", Check(early, Key.BeginDate, mode: 2, beginDateMin: beginDateMin));
        Assert.Equal("", Check(early, Key.BeginDate, mode: 0, beginDateMin: beginDateMin));
    }

    [Fact]
    public void QuestionCheck_PartnerAndClearedAnswers()
    {
        // With Conj Oui and no partner record, a manager is told to create the partner while a
        // family gets a link to the profile page; once the partner exists the answer passes.
        var request = CompleteRequest();
        request.Conj = NonOui.Oui;
        Assert.Equal("Vous devez créer le conjoint pour poursuivre<br />", Check(request, Key.Conj, isManager: true, conjExists: false));
        Assert.StartsWith("Cliquez <a class='cursor-pointer text-decoration-underline fw-bold text-primary' href='profile/f_profile'>ICI</a>", Check(request, Key.Conj, conjExists: false));
        Assert.Equal("", Check(request, Key.Conj, conjExists: true));

        // Checking the Conj question with Conj Non also resets the partner's work answers:
        // ConjWork goes back to Non and ConjWorkTown to empty.
        request.ConjWork = NonOui.Oui;
        request.ConjWorkTown = "69123";
        request.Conj = NonOui.Non;
        Check(request, Key.Conj);
        Assert.Equal((NonOui.Non, ""), (request.ConjWork, request.ConjWorkTown));

        // RespWork is not Oui in this request, so checking RespWork wipes a town entered for the
        // responsible person.
        request.RespWorkTown = "75056";
        Check(request, Key.RespWork);
        Assert.Equal("", request.RespWorkTown);

        // Sibling details survive while OtherChildInSameStruc is Oui and are emptied once it
        // becomes Non.
        request.OtherChildInSameStruc = NonOui.Oui;
        request.OtherChildInDetails = "Tom, Crèche des Lilas";
        Check(request, Key.OtherChildInSameStruc);
        Assert.Equal("Tom, Crèche des Lilas", request.OtherChildInDetails);
        request.OtherChildInSameStruc = NonOui.Non;
        Check(request, Key.OtherChildInSameStruc);
        Assert.Equal("", request.OtherChildInDetails);
    }

    [Fact]
    public void CommuneLookup_CodeKeepsItsCode_NameGetsItsCode_UnknownStaysAsGiven()
    {
        // RespWork Oui makes the work-town question apply; the check then normalises the town
        // through a commune lookup, in the three ways traced below.
        var request = CompleteRequest();
        request.RespWork = NonOui.Oui;

        // A known code such as 69123 stays as the code and fills RespWorkTownStr with the matching
        // name, Lyon.
        request.RespWorkTown = "69123";
        Assert.Equal("", Check(request, Key.RespWorkTown));
        Assert.Equal(("69123", "Lyon"), (request.RespWorkTown, request.RespWorkTownStr));

        // A name typed in lower case with surrounding spaces is still matched and replaced by its
        // code, with the name restored in its proper case.
        request.RespWorkTown = "  lyon ";
        request.RespWorkTownStr = "";
        Check(request, Key.RespWorkTown);
        Assert.Equal(("69123", "Lyon"), (request.RespWorkTown, request.RespWorkTownStr));

        // An unknown value leaves both the code field and the display name exactly as entered.
        request.RespWorkTown = "Trifouillis";
        request.RespWorkTownStr = "Trifouillis-les-Oies";
        Check(request, Key.RespWorkTown);
        Assert.Equal(("Trifouillis", "Trifouillis-les-Oies"), (request.RespWorkTown, request.RespWorkTownStr));

        // The partner's town is typed in ConjWorkTownStr before any code is known.
        request.ConjWorkTown = null;
        // Upper-case input with an accent is matched, giving code 42218 and the name in its usual
        // case, and the question passes.
        request.ConjWorkTownStr = "SAINT-ÉTIENNE";
        Assert.Equal("", Check(request, Key.ConjWorkTown));
        Assert.Equal(("42218", "Saint-Étienne"), (request.ConjWorkTown, request.ConjWorkTownStr));
    }

    [Fact]
    public void CommissionCheck_DatesInOrder()
    {
        // Commission() builds a valid commission whose dates are day offsets from one captured
        // now, so the comparisons between them stay stable within the test.
        var now = DateTime.Now;
        NurseryPreRegCommissionJson Commission() => new(0, "Commission de juin", now.AddDays(30), now.AddDays(60), now.AddDays(300),
                                                       now.AddDays(10), now.AddDays(20), now.AddDays(45));
        Assert.Empty(Commission().GetListError());

        // Each change breaks one rule: empty designation, end before begin, mail after the
        // commission, and dateDelete equal to dateCom, which fails because the report limit must
        // be strictly later. Moving the mail date also trips the confirmation-limit rule, since
        // that limit must lie after the mail date.
        var broken = Commission();
        broken.designation = "";
        broken.dateEnd = broken.dateBegin.AddDays(-1);
        broken.dateMail = broken.dateCom.AddDays(1);
        broken.dateDelete = broken.dateCom;
        Assert.Equal(
            ["Renseigner la désignation de la commission.",
             "La date de début des besoins doit être antérieure de la date de fin.",
             "La date d'envoi du mail de confirmation doit être antérieure à la date de la commission.",
             "La date limite de confirmation doit être antérieure à la date de la commission, et postérieure ) la date d'envoi du mail de confirmation.",
             "La date limite de report doit être postérieure à la date de la commission."],
            broken.GetListError());

        // A commission date after the start of the needs is rejected. A dateDelete of
        // DateTime.MinValue adds no report-limit message, so that value counts as unset.
        var late = Commission();
        late.dateCom = late.dateBegin.AddDays(1);
        late.dateDelete = DateTime.MinValue;
        Assert.Equal(["La date de la commission doit être antérieure à la date de début des besoins."], late.GetListError());

        // A commission date in the past is refused only while id is 0. The mail dates are moved
        // before it so no ordering rule fires, and with id 4 the same dates pass.
        var past = Commission();
        past.dateCom = now.AddDays(-1);
        past.dateMail = past.dateMailMax = now.AddDays(-2);
        Assert.Equal(["Merci de renseigner une date de commission postérieure à la date actuelle."], past.GetListError());
        past.id = 4;
        Assert.Empty(past.GetListError());

        // Clone yields an independent copy: edits to the copy leave the source's designation and
        // commission date unchanged, while untouched dates stay equal.
        var copy = past.Clone();
        copy.designation = "Copie";
        copy.dateCom = now.AddDays(90);
        Assert.Equal(("Commission de juin", now.AddDays(-1)), (past.designation, past.dateCom));
        Assert.Equal(past.dateEnd, copy.dateEnd);
    }

    [Fact]
    public void ListAndHistory()
    {
        // Ids are mapped to names in selection order, and an id with no matching structure, 9
        // here, is dropped.
        var line = new NurseryPreRegList_LineJson { SelectedStructures = [3, 1, 9] };
        Assert.Equal(["Halte-garderie", "Crèche des Lilas"], line.localSelectedStructures(Structures));

        // Each state must map to its label and CSS class after Fill recomputes them. The same line
        // object is reused across states, so Fill has to overwrite both values every time.
        var expected = new Dictionary<Commission_State, (string, string)>
        {
            [Commission_State.Trashed] = ("Terminée", "text-danger"),
            [Commission_State.Confirmed] = ("Confirmée par la famille", "text-green"),
            [Commission_State.Inter_Commission_1_msg] = ("Inter-commission", "text-info"),
            [Commission_State.Accepted] = ("Acceptée", "text-success"),
            [Commission_State.Accepted_Partialy] = ("Acceptée (partiel)", "text-success"),
            [Commission_State.Accepted_Assmat] = ("Acceptée (assmat)", "text-success"),
            [Commission_State.Wait_Family_Report] = ("Attente report famille", "text-indigo"),
            [Commission_State.Waitlist] = ("Liste d'attente", "text-warning"),
            [Commission_State.Wait_Family_Confirm] = ("Attente validation famille", "text-purple"),
            [Commission_State.Wait_Assmat_Confirm] = ("Attente placement ass. mat.", "text-warning"),
        };
        foreach (var (state, labelAndColor) in expected)
        {
            line.CommissionState = state;
            line.Fill();
            Assert.Equal(labelAndColor, (line.localStatusText, line.localColor));
        }
        // Refused shares the danger colour with Trashed but reads Annulée.
        line.CommissionState = Commission_State.Refused;
        line.Fill();
        Assert.Equal(("Annulée", "text-danger"), (line.localStatusText, line.localColor));

        // Five minutes ago counts as just now, worded differently when the flag is false. Forty
        // minutes reads in minutes, and three hours ten reads as 3 hours, so partial hours are
        // dropped.
        var item = new NurseryPreRegHisto_ItemJson { DateC = DateTime.Now.AddMinutes(-5) };
        Assert.Equal("à l'instant", item.DateC_(true));
        Assert.Equal("juste avant", item.DateC_(false));
        item.DateC = DateTime.Now.AddMinutes(-40);
        Assert.Equal("il y a 40 minutes.", item.DateC_(true));
        item.DateC = DateTime.Now.AddHours(-3).AddMinutes(-10);
        Assert.Equal("il y a 3 heures.", item.DateC_(true));
        // A fixed timestamp well in the past switches to the absolute form: zero-padded day and
        // month, with hours and minutes joined by h.
        item.DateC = new DateTime(2024, 3, 5, 14, 7, 0);
        Assert.Equal("le 05/03/2024 à 14h07", item.DateC_(true));

        // Img picks the icon from SenderIsAdmin: the family icon by default, the verified-user
        // icon for an administrator.
        Assert.Equal("/content/images/icons8-famille-homme-femme-96.png", item.Img());
        item.SenderIsAdmin = true;
        Assert.Equal("/content/images/icons8-utilisateur-vérifié-femme-96.png", item.Img());

        // localSelectedChild finds the child by Id, not by position: id 5 is the second entry.
        var page = new NurseryPreRegNew_AllJson { ChildsAll = [new ObjetIdPlus { Id = 4, Str1 = "Tom" }, new ObjetIdPlus { Id = 5, Str1 = "Léa" }] };
        Assert.Equal("Léa", page.localSelectedChild(5).Str1);
    }

    [Fact]
    public void StructureCheck()
    {
        // A structure passes with a non-empty fifth argument, or with an empty one when the last
        // argument is Oui. A default structure misses name, email and service.
        Assert.Empty(new StructureJson(1, "Crèche des Lilas", "Lyon", "lilas@example.org", "[4]", NonOui.Non).GetListError());
        Assert.Empty(new StructureJson(2, "Assistantes maternelles", "Lyon", "am@example.org", "", NonOui.Oui).GetListError());
        Assert.Equal(
            ["Merci de renseigner le nom de la structure.",
             "Merci de renseigner au moins une adresse email pour cette structure.",
             "Merci de renseigner au moins un service pour cette structure"],
            new StructureJson().GetListError());
    }
}
