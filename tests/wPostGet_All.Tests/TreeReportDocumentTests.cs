/*
 * Unit tests for report and document models: class trees with parent links and depth-first walks,
 * attendance rows that render HTML icons per day, activity-change and duplicate-account reports,
 * upload of a browser file into a document object, and JSON round trips of booking, profile and
 * tree payloads. The helpers Node and Tree build a small fixed tree, AttendanceRow builds one
 * four-day attendance row, and Exchange serializes with web defaults and reads the text back.
 * Every test builds its own objects, so only the static serializer options are shared between
 * tests.
 */
using System.Text;
using System.Text.Json;
using AmiLite;
using AmiLite.Enums;
using AmiLite.HtmlOptions;
using Microsoft.AspNetCore.Components.Forms;
using wPostGet_All;
using static wPostGet_All.BookingHolidayJson;
using static wPostGet_All.BookingPeriJson;
using static wPostGet_All.FamilyProfile_Child_FoodJson;

namespace wPostGet_All.Tests;

public class TreeReportDocumentTests
{
    /// <summary>
    /// The second constructor argument is true only when children are passed. The name is "Classe "
    /// plus the id, which the JSON tree test reads back as "Classe 23". The spread copies the
    /// children into a new list.
    /// </summary>
    static ClasseNode Node(int id, int nb, params ClasseNode[] children) => new(id, children.Length > 0, "Classe " + id, [.. children], nb);

    // root(1) > a(2) > (a1(3), a2(4)), b(5)
    static (ClasseNode Root, ClasseNode A, ClasseNode A1, ClasseNode A2, ClasseNode B) Tree()
    {
        var a1 = Node(3, 10);
        var a2 = Node(4, 12);
        var a = Node(2, 5, a1, a2);
        var b = Node(5, 7);
        // The root's own count is 0, so every sum taken from it comes only from its descendants.
        return (Node(1, 0, a, b), a, a1, a2, b);
    }

    [Fact]
    public void Tree_LinksAndWalks()
    {
        var (root, a, a1, a2, b) = Tree();
        // Construction links each child to its container as Parent and stores its position in that
        // list as Index.
        Assert.Equal((root, a, 0, 1), (a.Parent, a2.Parent, a1.Index, a2.Index));
        // Parents() lists the ancestors nearest first, ending at the root.
        Assert.Equal([a, root], a2.Parents());
        // NodeWithChildren yields the node itself and then its descendants in preorder.
        Assert.Equal([1, 2, 3, 4, 5], root.NodeWithChildren().Select(x => x.Id));
        Assert.Equal((a1, b), (root.FirstLeaf(), root.LastLeaf()));

        // The next node after a2 crosses up a level to its parent's sibling b. The last leaf b has
        // no next node, so it yields null.
        Assert.Equal(a2, a1.GetNextDepthFirst());
        Assert.Equal(b, a2.GetNextDepthFirst());
        Assert.Null(b.GetNextDepthFirst());
        // Stepping forward from an inner node goes to its first child, and stepping back from a
        // first child returns its parent.
        Assert.Equal(a1, a.GetNextDepthFirst());
        Assert.Equal(a2, b.GetPreviousDepthFirst());
        Assert.Equal(a1, a2.GetPreviousDepthFirst());
        Assert.Equal(a, a1.GetPreviousDepthFirst());
        Assert.Null(root.GetPreviousDepthFirst());
        Assert.Equal([a1, a2], a.Children);

        // Assigning Parent moves the node: it leaves the old parent's Children list and joins the
        // new parent's.
        a2.Parent = b;
        Assert.Equal([a1], a.Children);
        Assert.Equal([a2], b.Children);
        Assert.Equal(b, a2.Parent);

        // FindNodeFromId searches a list of roots and their descendants and returns null when no
        // node matches, as with 99.
        var other = Node(9, 1, Node(10, 2));
        Assert.Equal(10, ClasseNode.FindNodeFromId(10, [root, other]).Id);
        Assert.Equal(a2, ClasseNode.FindNodeFromId(4, [root, other]));
        Assert.Null(ClasseNode.FindNodeFromId(99, [root, other]));

        // Checking a child sets its state to Checked and clears the parent's HideAllChildren flag.
        a.HideAllChildren = true;
        a1.CheckSelf();
        Assert.Equal((CheckingState.Checked, false), (a1.CheckState, a.HideAllChildren));
    }

    [Fact]
    public void Tree_SelectionColoursAndClassCounts()
    {
        var (root, a, a1, a2, b) = Tree();
        // Selecting swaps the colours to a crimson background and white text. Setting IsSelected
        // to true a second time must not overwrite the saved background, because deselecting
        // afterwards still brings back blue.
        b.BackColor = WebColor.blue;
        b.IsSelected = true;
        Assert.Equal((WebColor.crimson, WebColor.white), (b.BackColor, b.ForeColor));
        b.IsSelected = true;
        b.IsSelected = false;
        Assert.Equal((WebColor.blue, WebColor.crimson), (b.BackColor, b.ForeColor));

        // A row built with this constructor ignores selection: IsSelected stays false and both
        // colours keep their defaults.
        var fixedRow = new EntityFileNodeJson(8, "Document", "doc.pdf", 10f);
        fixedRow.IsSelected = true;
        Assert.False(fixedRow.IsSelected);
        Assert.Equal((default(WebColor), default(WebColor)), (fixedRow.BackColor, fixedRow.ForeColor));

        // Worked sum: with grand (3) under a1, a's subtree gives a1 10 + grand 3 + a2 12 = 25.
        // Adding a 5 and b 7 gives 37, and the root's own 0 is not counted.
        var grand = Node(6, 3);
        a1.Children = [grand];
        Assert.Equal(25 + 7 + 5, root.SumNbInClass());
        // The node's own count is left out of its sum: 10 + 3 + 12 = 25, without the top node's 3.
        var classes = Node(20, 3, Node(21, 10, Node(23, 3)), Node(22, 12));
        Assert.Equal(25, classes.SumNbInClass());
        // A node with children shows its own count and then the italic subtree sum. A leaf shows
        // only its own count.
        Assert.Equal("(3 - <i class=\"fst-italic\">25</i>)", classes.NbInClassStr);
        Assert.Equal("(7)", b.NbInClassStr);
    }

    [Fact]
    public void DocumentAndPreRegistrationRows()
    {
        // A child row gets a bold style, a user icon whose id is "Ide_" plus 12, and the default
        // foreground colour.
        var child = new EntityFileNodeJson("DURAND Léa", DateTime.MaxValue.Date, DateTime.Today, "", EntityFileNodeJson.Line_Icon.Child, 12, 12);
        Assert.Equal(("<i id=\"Ide_12\" class=\"fas fa-user m-1 \"></i>", TextStyle.bold, default(WebColor)), (child.LineIconStr, child.Style, child.ForeColor));
        // A file row uses a "file_" icon id taken from 40 and blue text. TextStr wraps the text in
        // a new-tab link and HTML-encodes both the link (& becomes &amp;) and the angle brackets
        // in the text. EndDateStr is the short date form.
        var file = new EntityFileNodeJson("Vaccins <2024>", new DateTime(2025, 6, 30), DateTime.Today, "vaccins.pdf", EntityFileNodeJson.Line_Icon.File, 40, 12) { FileLink = "/files/get?id=40&t=1" };
        Assert.Equal(("<i id=\"file_40\" class=\"far fa-file m-1 \"></i>", WebColor.blue), (file.LineIconStr, file.ForeColor));
        Assert.Equal("<a href=\"/files/get?id=40&amp;t=1\" target=\"_blank\">Vaccins &lt;2024&gt;</a>", file.TextStr);
        Assert.Equal(new DateTime(2025, 6, 30).ToShortDateString(), file.EndDateStr);

        // A group header gets a folder icon whose id=0 has no quotes, crimson text, plain text
        // with no link and an empty end date.
        var header = new EntityFileNodeJson("Dossiers", "", EntityFileNodeJson.Line_Icon.Group);
        Assert.Equal(("<i id=0 class=\"far fa-folder m-1 \"></i>", WebColor.crimson, "Dossiers", ""), (header.LineIconStr, header.ForeColor, header.TextStr, header.EndDateStr));
        // An Abo row uses a file-alt icon with id file_0 and default colour and style. The None
        // icon type renders as an empty string.
        var abo = new EntityFileNodeJson("Cantine", "", EntityFileNodeJson.Line_Icon.Abo);
        Assert.Equal(("<i id=\"file_0\" class=\"far fa-file-alt m-1 \"></i>", default(WebColor), default(TextStyle)), (abo.LineIconStr, abo.ForeColor, abo.Style));
        Assert.Equal("", new EntityFileNodeJson("Aucun", "", EntityFileNodeJson.Line_Icon.None).LineIconStr);

        // Pre-registration rows follow the same icon, style and colour rules, with ids of 0.
        var preChild = new PreinscriptionNodeJson("Léa", "", PreinscriptionNodeJson.Line_Icon.Child);
        Assert.Equal(("<i id=\"Ide_0\" class=\"fas fa-user m-1 \"></i>", TextStyle.bold), (preChild.LineIconStr, preChild.Style));
        var preFile = new PreinscriptionNodeJson("Justificatif", "", PreinscriptionNodeJson.Line_Icon.File);
        Assert.Equal(("<i id=\"file_0\" class=\"far fa-file m-1 \"></i>", WebColor.blue), (preFile.LineIconStr, preFile.ForeColor));
        Assert.Equal(WebColor.crimson, new PreinscriptionNodeJson("Structures", "", PreinscriptionNodeJson.Line_Icon.Group).ForeColor);
        Assert.Equal(default(WebColor), new PreinscriptionNodeJson("Abo", "", PreinscriptionNodeJson.Line_Icon.Abo).ForeColor);
    }

    /// <summary>
    /// The row has four days with check values 1, 2, -1 and 0 and anomaly texts where only the
    /// second is non-empty. The optional pai argument fills the PAI slot.
    /// </summary>
    static ALNode AttendanceRow(string pai = null) => new(1, [4], "DURAND Léa", null, "", null, FoodRestriction.Sans_Porc, null, pai,
        [1, 2, -1, 0], null, null, null, null,
        [new DateTime(2024, 9, 2), new DateTime(2024, 9, 3), new DateTime(2024, 9, 5), new DateTime(2024, 9, 6)],
        0f, ["", "retard", "", ""], new DateTime(2024, 9, 2), DateTime.MinValue);

    [Fact]
    public void AttendanceRow_CountsSquaresAndIcons()
    {
        var row = AttendanceRow();
        // count is an eleven-slot tally built from the row's data. Here slots 0, 5 and 7 hold 1.
        // Passing a PAI text sets slot 1, as withPai shows below.
        Assert.Equal([1, 0, 0, 0, 0, 1, 0, 1, 0, 0, 0], row.count);

        // Each pass reads PresenceState and AnoState once and gets the next day's cell, so these
        // getters step through the days. The order and number of reads therefore matter.
        var cells = Enumerable.Range(0, 4).Select(_ => (row.PresenceState, row.AnoState)).ToList();
        // Value 1 renders a lime square and 2 a blue square. With no anomaly text, the anomaly
        // cell carries no collapseshow marker.
        Assert.Equal("<i class=\"cursor-pointer fas fa-square\" style=\"color:#32cd32;\"></i>", cells[0].PresenceState);
        Assert.DoesNotContain("collapseshow", cells[0].AnoState);
        Assert.Equal("<i class=\"cursor-pointer fas fa-square\" style=\"color:#5388fe;\"></i>", cells[1].PresenceState);
        // The anomaly text becomes the title of a red exclamation icon tagged collapseshow.
        Assert.Equal("<i style=\"cursor:help;\" class=\"fas fa-exclamation text-danger ps-1 collapseshow\" title=\"retard\"></i>", cells[1].AnoState);
        // Value -1 renders an empty outline square. Value 0 gives empty strings for both cells.
        Assert.Equal("<i class=\"cursor-pointer far fa-square \" style=\"\"></i>", cells[2].PresenceState);
        Assert.Equal(("", ""), cells[3]);

        // Splitting on "<i" and subtracting one counts the tags: PAIIcon holds exactly one icon,
        // here the piggy-bank one because the row has no PAI text.
        Assert.Equal(("Sans porc", 1), (row.FoodRestrictStr, row.PAIIcon.Split("<i").Length - 1));
        Assert.Contains("fa-piggy-bank", row.PAIIcon);
        var withPai = AttendanceRow("Trousse d'urgence");
        Assert.Equal(1, withPai.count[1]);
        Assert.StartsWith("<i class=\"cursor-pointer fas fa-exclamation-triangle", withPai.PAIIcon);

        // CheckValuesClone stays null until EntNameStr is read. Each read then takes a fresh copy
        // of CheckValues, so the edit to index 0 shows only after the second read.
        Assert.Null(row.CheckValuesClone);
        Assert.Equal("DURAND Léa", row.EntNameStr);
        row.CheckValues[0] = 2;
        Assert.Equal(1, row.CheckValuesClone[0]);
        _ = row.EntNameStr;
        Assert.Equal(2, row.CheckValuesClone[0]);
    }

    [Fact]
    public void ActivityChangeReport_GroupsByServiceWithoutDuplicates()
    {
        var report = new ActivityChangesListJson();
        var garderie = new Base_StrInt { Str = "Garderie", Int = 3 };
        // Repeating the same service, action and entity adds one entry only, even when a separate
        // Base_StrInt with equal values is passed. Entity 13 adds a second entry under Garderie.
        report.Add(garderie, ActivityChangeJson.ActionEnum.NoBirthDate, 12, "");
        report.Add(new Base_StrInt { Str = "Garderie", Int = 3 }, ActivityChangeJson.ActionEnum.NoBirthDate, 12, "");
        report.Add(garderie, ActivityChangeJson.ActionEnum.NoBirthDate, 13, "");
        // Groups keep first-seen order. For this action the free text becomes the child's
        // description.
        report.Add(new Base_StrInt { Str = "Cantine", Int = 4 }, ActivityChangeJson.ActionEnum.Info, 12, "Menu changé");
        Assert.Equal(["Garderie", "Cantine"], report.Select(x => x.DescriptionStr));
        Assert.Equal([2, 1], report.Select(x => x.Children.Count));
        Assert.Equal("Menu changé", report[1].Children[0].DescriptionStr);

        var day = new DateTime(2024, 9, 4);
        // One change object is reused and only Action varies per loop. DescriptionStr is rebuilt
        // on every read from the entity name, the day and the activity name.
        var change = new ActivityChangeJson(ActivityChangeJson.ActionEnum.UpdateH1H2, new ActivityChangePresenceJson { Day = day }, "", "Poney", 12) { EntityName = "DURAND Léa" };
        var expected = new Dictionary<ActivityChangeJson.ActionEnum, string>
        {
            [ActivityChangeJson.ActionEnum.UpdateH1H2] = $"DURAND Léa {day.ToShortDateString()} : Reprise horaires Poney",
            [ActivityChangeJson.ActionEnum.UpdateH1H2Ref] = $"DURAND Léa {day.ToShortDateString()} : Reprise horaires et réaffectation vers Poney",
            [ActivityChangeJson.ActionEnum.UpdateRef] = $"DURAND Léa {day.ToShortDateString()} : Réaffectation vers Poney",
            [ActivityChangeJson.ActionEnum.ReSlot3] = $"DURAND Léa {day.ToShortDateString()} : Redécoupage en 3 créneaux",
            [ActivityChangeJson.ActionEnum.ReSlot2] = $"DURAND Léa {day.ToShortDateString()} : Redécoupage en 2 créneaux",
            [ActivityChangeJson.ActionEnum.NoBirthDate] = "** DURAND Léa : Pas de date de naissance",
            [ActivityChangeJson.ActionEnum.NoAgeRange] = "** DURAND Léa : Pas de tranche d'âge trouvée",
            [ActivityChangeJson.ActionEnum.OnLine2] = $"DURAND Léa {day.ToShortDateString()} : Impossible à réattribuer automatiquement, inscrit sur ligne secondaire (Poney)",
            [ActivityChangeJson.ActionEnum.MultipleActivities] = $"** DURAND Léa {day.ToShortDateString()} : plusieurs activités possibles",
        };
        // The messages marked "** " flag problems, and the two birth-date and age-range ones omit
        // the day.
        foreach (var (action, text) in expected)
        {
            change.Action = action;
            Assert.Equal(text, change.DescriptionStr);
        }
        // This prebuilt change does not match the earlier NoBirthDate entries, so Garderie grows
        // to three children.
        report.Add(garderie, change);
        Assert.Equal(3, report[0].Children.Count);
    }

    [Fact]
    public void DuplicateAccountReport()
    {
        var family = new DuplicatesList();
        // Each Fill adds a reason and its percentage under the named account, and Percentage
        // reports the figure for the whole list.
        family.Fill("durand@example.org", Duplicates.DuplicateValue.resp_name, "Même nom", 50);
        Assert.Equal(50, family.Percentage);
        Assert.Contains("<small>Ce compte pourrait bien être à vous :", family.ToString());
        // Two 50 reasons on the same account give 75, so reasons for one account combine rather
        // than keep the highest.
        family.Fill("durand@example.org", Duplicates.DuplicateValue.resp_phone, "Même téléphone", 50);
        Assert.Equal(75, family.Percentage);
        // A second account opens its own group. The list percentage then follows the highest
        // account, 90.
        family.Fill("martin@example.org", Duplicates.DuplicateValue.home_caf, "Même numéro CAF", 90);
        Assert.Equal([2, 1], family.Duplicatespossible.Select(x => x.DuplicatesPercentList.Count));
        Assert.Equal(90, family.Percentage);
        // ToString writes one block per account. Its wording depends on that account's percentage:
        // 75 gets the "could be yours" text and 90 the underlined "very likely" text. Only the
        // reasons are encoded, with numeric entities for the accented letters.
        Assert.Equal(
            "Compte existant : <strong>durand@example.org</strong> :<br /><small>Ce compte pourrait bien être à vous :<ul class='m-0 p-0 text-danger'><li>M&#234;me nom</li><li>M&#234;me t&#233;l&#233;phone</li></ul></small><br />" +
            "Compte existant : <strong>martin@example.org</strong> :<br /><small><u>Il est fort probable que ce compte soit le vôtre</u> :<ul class='m-0 p-0 text-danger'><li>M&#234;me num&#233;ro CAF</li></ul></small><br />",
            family.ToString());
        // A 100 reason brings the account's combined figure to 100.
        family.Fill("durand@example.org", Duplicates.DuplicateValue.child_name, "Même enfant", 100);
        Assert.Equal(100, family.Duplicatespossible[0].Percentage);

        // Passing false selects the second set of wording, and ToString reads the current reason
        // percentages on each call.
        var staff = new DuplicatesList(false);
        staff.Fill("martin@example.org", Duplicates.DuplicateValue.home_caf, "Même numéro CAF", 90);
        Assert.Contains("<small>Ce compte est <strong>probablement</strong> celui correspondant à cette demande !", staff.ToString());
        // Lowering the only reason from 90 to 85 switches the text from "probably" to "could be
        // associated".
        staff.Duplicatespossible[0].DuplicatesPercentList[0].Percentage = 85;
        Assert.Contains("<small>Ce compte pourrait bien être associée à cette demande...", staff.ToString());
        // Both the account name and the reason are HTML-encoded in the output.
        staff.Fill("<b>x@example.org</b>", Duplicates.DuplicateValue.resp_name, "Nom <script>", 50);
        Assert.Contains("Compte existant : <strong>&lt;b&gt;x@example.org&lt;/b&gt;</strong> :<br />", staff.ToString());
        Assert.Contains("<li>Nom &lt;script&gt;</li>", staff.ToString());
    }

    class BrowserFile(string name, byte[] content) : IBrowserFile
    {
        public string Name => name;
        public DateTimeOffset LastModified => DateTimeOffset.Now;
        public long Size => content.Length;
        public string ContentType => "application/pdf";
        public Stream OpenReadStream(long maxAllowedSize = 512000, CancellationToken cancellationToken = default) => new MemoryStream(content);
    }

    [Fact]
    public async Task Documents_FillFromBrowserFileAndSites()
    {
        // Size() measures loaded data, so it is 0 before any upload, while KnownSize holds the
        // value that was assigned.
        var file = new EntityFileJson { KnownSize = 2048 };
        Assert.Equal((0L, 2048L), (file.Size(), file.KnownSize));

        // Fill reads the stream into Data and keeps only the file name from the path.
        // FileExtension returns the extension in lower case, and KnownSize becomes the loaded
        // length, here 5.
        await file.Fill(new BrowserFile("C:/Users/marie/Scans/Vaccins.PDF", [1, 2, 3, 4, 5]));
        Assert.Equal([1, 2, 3, 4, 5], file.Data);
        Assert.Equal(("Vaccins.PDF", ".pdf", "Vaccins"), (file.FullName, file.FileExtension(), file.NameWithoutExtension()));
        Assert.Equal((5L, 5L), (file.Size(), file.KnownSize));

        // SitesStr writes each id in brackets and StrToIntList parses that form back. An empty
        // list is written as "[0]".
        file.SitesId = [3, 12];
        Assert.Equal("[3][12]", file.SitesStr());
        Assert.Equal([3, 12], EntityFileJson.StrToIntList(file.SitesStr()));
        file.SitesId.Clear();
        Assert.Equal("[0]", file.SitesStr());

        // The stored-row constructor parses the bracketed sites text into SitesId and takes 4096
        // as KnownSize.
        var stored = new EntityFileJson(40, "vaccins.pdf", null, null, default, "[7][9]", 12, DateTime.MinValue, DateTime.MinValue, 4096, false);
        Assert.Equal([7, 9], stored.SitesId);
        Assert.Equal(4096L, stored.KnownSize);
    }

    /// <summary>
    /// Web defaults use camelCase names and case-insensitive reading.
    /// </summary>
    static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web);

    /// <summary>
    /// Serializes and deserializes with the same options and returns the JSON text through json, so
    /// tests can check property names.
    /// </summary>
    static T Exchange<T>(T value, out string json)
    {
        json = JsonSerializer.Serialize(value, Web);
        return JsonSerializer.Deserialize<T>(json, Web)!;
    }

    [Fact]
    public void JsonExchange_ProfileNurseryAndTransport()
    {
        // The family must be complete so the round-tripped profile yields no errors from
        // GetErrorList(false).
        var family = FamilyProfileTests.CompleteFamily();
        family.Childs[0].FutureFamilyNeedsListNextSeason = [new ProfileAboJson(0, 11, "Garderie", "", 2, 0, false)];
        var profile = new FamilyProfiles_with_paramsJson(7, family, [new ObjetIdPlus { Id = 1, Str1 = "CAF" }], "2024-2025", "2025-2026", [], NonOui.Non, NonOui.Oui, NonOui.Non, NonOui.Non, NonOui.Non);
        var profileBack = Exchange(profile, out _);
        Assert.Empty(profileBack.GetErrorList(false));
        Assert.True(profileBack.wwwProfile_NoFoodCard);
        Assert.Equal(("Marie", "0102030405"), (profileBack.FamilyProfile.Entities[0].Firstname, profileBack.FamilyProfile.Entities[0].Phone));
        Assert.Equal((11, 2), profileBack.FamilyProfile.Childs[0].FutureFamilyNeedsListNextSeason.Select(x => (x.ServiceId, x.PeriodId)).Single());

        var edit = new NurseryPreRegEditJson
        {
            NurseryPreReg = new NurseryPreRegJson { ChildId = 5, SelectedStructures = [1, 3], Needs = "Lundi", CommissionState = Commission_State.Waitlist },
            PreRegQuestions = [new MaliceLite.NurseryPreRegItem { ItemKey = MaliceLite.NurseryPreRegItem.NurseryPreRegItem_Key.Needs, ErrorMsg = "Besoins ?" }],
            StructuresAll = [new NurseryPreRegStructureJson(1, "Crèche", NonOui.Non, "Lyon")],
            BeginDateMin = new DateTime(2025, 9, 1),
            InterCommission_normal0_msg1_no2 = 1,
        };
        var editBack = Exchange(edit, out _);
        Assert.Equal([1, 3], editBack.NurseryPreReg.SelectedStructures);
        Assert.Equal(("Lundi", Commission_State.Waitlist), (editBack.NurseryPreReg.Needs, editBack.NurseryPreReg.CommissionState));
        Assert.Equal(("Besoins ?", "Crèche", 1), (editBack.PreRegQuestions[0].ErrorMsg, editBack.StructuresAll[0].Name, editBack.InterCommission_normal0_msg1_no2));

        // The same stop serves as both start and end, and the line's timetable is keyed by
        // departure time.
        var stop = new ArretBus(1, "Mairie", "Lyon", 69001, 0, 4.83, 45.76, PathType.AM);
        var request = new Sub140Json(new BusJson.BusChildJson("Martin", "Léa", 9), new Sub140 { BusLines = [3, 5], Classe = Sub140.Grade.CM1 }, stop, stop,
            [new Ligne(3, "L3", new ObjetId("Cars", 2), new Dictionary<DateTime, ArretBus> { [new DateTime(2000, 1, 1, 7, 30, 0)] = stop }, PathType.AM, "")],
            DateTime.Today, DateTime.Today, 1, DateTime.Today, DateTime.Today.AddMonths(10));
        var requestBack = Exchange(request, out _);
        Assert.Equal([3, 5], requestBack.A140.BusLines);
        // Child.ToString writes the first name, then the last name, then parentheses, which are
        // empty here.
        Assert.Equal((Sub140.Grade.CM1, "Léa Martin ()"), (requestBack.A140.Classe, requestBack.Child.ToString()));
        // The DateTime-keyed timetable comes back intact and can be looked up by the same time.
        Assert.Equal(("Cars", "Mairie"), (requestBack.LigneBus[0].Transporteur.Objet, requestBack.LigneBus[0].Trajet[new DateTime(2000, 1, 1, 7, 30, 0)].Nom));
    }

    [Fact]
    public void JsonExchange_BookingPayloadsUseShortNames()
    {
        var abo = new BookingHolidayAboJson(42, 3, "Accueil", 8, "6-11 ans", new DateTime(2024, 7, 1), new DateTime(2024, 7, 31), false);
        var day = new BookingHolidayDayJson(new DateTime(2024, 7, 3));
        day.RowsList.Add(new BookingHolidayRowJson { ActivitiesList = [new BookingHolidayActivityJson(DateTime.MinValue, false, false, false, 7, Booking_State.Reserved, "Poney", "", 5, new MaliceLite.DaySpan(), true)] });
        abo.PeriodDaysList.DaysList.Add(day);
        var user = new BookingHolidayUserJson(12, "DURAND Léa", new BookingHolidayPeriodJson(1, "Été", new DateTime(2024, 7, 1), new DateTime(2024, 7, 31), new DateTime(2024, 6, 20), 0));
        user.AbosList.Add(abo);
        var holiday = Exchange(new BookingHolidayJson { BookingUserList = [user], CartQty = 2 }, out var holidayJson);
        // These payloads use short JSON property names, so the test searches for each quoted name
        // followed by a colon.
        foreach (var name in new[] { "\"Ent\":", "\"Days\":", "\"Rows\":", "\"Acts\":", "\"ServId\":", "\"Begin\":" })
            Assert.Contains(name, holidayJson);
        var activity = holiday.BookingUserList[0].AbosList[0].PeriodDaysList.DaysList[0].RowsList[0].ActivitiesList[0];
        Assert.Equal((7, Booking_State.Reserved, NonOui.Oui, 42), (activity.ActivityId, activity.Status, activity.FoodNo_Enabled, holiday.BookingUserList[0].AbosList[0].AboId));
        // HasValue is true for a user holding an abo.
        Assert.True(holiday.BookingUserList[0].HasValue());

        var month = new PeriServiceMonthJson(3, "Garderie");
        month.ServiceWeeks.Add(new PeriServiceWeekJson { Monday = new DateTime(2024, 9, 2) });
        // ServiceDayCreate(1) creates and returns the day at index 1. Its first period slot is set
        // with true as the first flag, which reads back as Late.
        month.ServiceWeeks[0].ServiceDayCreate(1).ServiceDaysAM_Noon_Tap_PM[0] = new PeriServiceDayPeriodJson { Slots = [new PeriServiceDayPeriodSlotJson(true, false, DateTime.MinValue)] };
        var peri = Exchange(new BookingPeriJson { ServiceMonthList = [month], BookingUserList = [new PeriBookingUserJson(12, "DURAND Léa")] }, out var periJson);
        Assert.Contains("\"ServId\":3", periJson);
        Assert.Contains("\"ServWeeks\":", periJson);
        Assert.True(peri.ServiceMonthList[0].HasValue());
        // ServiceWeek finds a week by its Monday date.
        Assert.True(peri.ServiceMonthList[0].ServiceWeek(new DateTime(2024, 9, 2)).ServiceDays[1].ServiceDaysAM_Noon_Tap_PM[0].Slots[0].Late);
        Assert.Equal("DURAND Léa", peri.BookingUserList[0].EntNameFirstName);
    }

    [Fact]
    public void JsonExchange_TreesRelinkTheirChildren()
    {
        // After reading, every child's Parent is again the very object that holds it, and the sums
        // match the ones built in memory.
        var classes = Exchange(Node(20, 3, Node(21, 10, Node(23, 3)), Node(22, 12)), out _);
        Assert.Equal(25, classes.SumNbInClass());
        Assert.All(classes.Children, x => Assert.Same(classes, x.Parent));
        Assert.Same(classes.Children[0], classes.Children[0].Children[0].Parent);
        Assert.Equal("Classe 23", classes.Children[0].Children[0].ClassName);

        // A group row with id 50 wrapping one attendance row.
        var group = new ALNode("CM1", true, [AttendanceRow()], 50);
        var back = Exchange(group, out _);
        var row = back.Children.Single();
        Assert.Same(back, row.Parent);
        Assert.Equal((50, 1, "DURAND Léa", FoodRestriction.Sans_Porc), (back.Id, row.Id, row.EntName, row.FoodRestrict));
        Assert.Equal([1, 0, 0, 0, 0, 1, 0, 1, 0, 0, 0], row.count);
        // The rebuilt row's counts match the original, and its first cell read renders the first
        // day again.
        Assert.Equal("<i class=\"cursor-pointer fas fa-square\" style=\"color:#32cd32;\"></i>", row.PresenceState);
    }
}
