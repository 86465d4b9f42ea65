// Checks a family profile with a mistake in it, shows its summary, then reads back a card
// payment reference.
using AmiLite;
using AmiLite.Enums;
using wPostGet_All;

// The constructor takes the responsible's mail address and already holds a first entity, which is
// filled in below as the responsible.
var family = new FamilyProfilesJson("marie.durand@example.org");
family.Home.Organisme = "1";
var responsible = family.Entities[0];
responsible.Quality = Quality.Mere;
responsible.Name = "Durand";
responsible.Firstname = "Marie";
responsible.Address1 = "1 rue de la Paix";
responsible.CP = 75001;
responsible.Town = "Paris";
responsible.PhoneStr = "01 02 03 04 5";   // one digit short
responsible.BirthDate = DateTime.Today.AddYears(-40);
family.Childs.Add(new FamilyProfile_ChildJson { Name = "Durand", Firstname = "Emma", BirthDate = DateTime.Today.AddYears(-6) });

// The organisation with id 1 is labelled CAF, which matches Home.Organisme above. Next come the
// current and next season labels, an empty list of contact qualities and five NonOui.Non flags.
var page = new FamilyProfiles_with_paramsJson(1, family, [new ObjetIdPlus { Id = 1, Str1 = "CAF" }], "2024-2025", "2025-2026",
                                              [], NonOui.Non, NonOui.Non, NonOui.Non, NonOui.Non, NonOui.Non);
Console.WriteLine("Check:");
// Passing false runs the full check. The tests show that true skips the at-least-one-child rule
// and the card-validation messages.
foreach (var message in page.GetErrorList(false))
    Console.WriteLine("  " + message);

Console.WriteLine("Summary:");
// Summary(false) is the wide layout, with both phones on one line.
Console.WriteLine(responsible.Summary(false));

var reference = new Bank.BankRef("WBDT 12 345");
Console.WriteLine("Ref: " + reference.Ref());
Console.WriteLine("TipiRefDette: " + reference.TipiRefDette("AB", 2023, true, true));
