/*
 * Carries a family's nursery pre-registration request and the rules for filling it in.
 * SelectedStructures holds structure ids, and localSelectedStructuresJson resolves them against a
 * supplied structure list and caches the result for AssMatOnly and the name helper. ErrorsListGet
 * checks the whole request at once. UpdateFillError checks one question's answer, clears answers
 * that no longer apply, resolves work towns asynchronously and returns one message or an empty
 * string.
 */
using AmiCommun;
using AmiLite;
using AmiLite.Enums;
using MaliceLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace wPostGet_All
{
    public class NurseryPreRegJson
    {
        /// <summary>
        /// Backing list for SelectedStructures, kept private so that each assignment goes through
        /// the setter that drops the cache.
        /// </summary>
        private List<int> _SelectedStructures;
        /// <summary>
        /// Cache of the structures resolved by localSelectedStructuresJson. Null means the cache is
        /// rebuilt on the next call.
        /// </summary>
        private NurseryPreRegStructureJson[] _localSelectedStructuresJson;

        public int Id { get; set; }
        public string ParentsNameFirstName { get; set; }
        public int FamilyId { get; set; }
        public int ChildId { get; set; }
        public Commission_State CommissionState { get; set; }
        /// <summary>
        /// Replacing the list resets the cache, but adding or removing ids on the existing list
        /// does not. Code that edits the list in place keeps the old structures until the property
        /// is reassigned.
        /// </summary>
        public List<int> SelectedStructures { get => _SelectedStructures; set { _SelectedStructures = value; _localSelectedStructuresJson = null; } }
        public DateTime AssMatDate { get; set; }
        public string AssMatTown { get; set; }
        public AssMatTypeEnum AssMatType { get; set; }
        public DateTime BeginDate { get; set; }
        public NonOui RespWork { get; set; }
        public string RespWorkTown { get; set; }
        public string RespWorkTownStr { get; set; }
        public NonOui Conj { get; set; }
        public NonOui ConjWork { get; set; }
        public string ConjWorkTown { get; set; }
        public string ConjWorkTownStr { get; set; }
        public NonOui JobTransfer { get; set; }
        public NonOui JobSoon { get; set; }
        public NonOui Adoption { get; set; }
        public NonOui Twins { get; set; }
        public NonOui ParentMinor { get; set; }
        public NonOui ChildHandicaped { get; set; }
        public NonOui ChildSick { get; set; }
        public NonOui ParentSick { get; set; }
        public NonOui OtherSick { get; set; }
        public NonOui OtherChildInSameStruc { get; set; }
        public NonOui OtherChildInSameTown { get; set; }
        public NonOui OtherChildInTerritory { get; set; }
        public string OtherChildInDetails { get; set; }
        public ReceptionMode ChildCurrentReceptionMode { get; set; }
        public NonOui ChildCurrentReceptionModeOk { get; set; }
        public NonOui Perisco { get; set; }
        public string Needs { get; set; }
        public string NeedsDetails { get; set; }
        public NonOui PartialReception { get; set; }
        public string SchoolSoon { get; set; }
        public NonOui MailPubOK { get; set; }
        public string Asso { get; set; }
        public string Manager_Comment { get; set; }
        public List<Base_StrInt> Manager_SpecList { get; set; }
        public int Manager_Score { get; set; }
        public string Manager_MedicInfo { get; set; }
        public double Manager_FuturePrice { get; set; }
        public int Score { get; set; }
        public bool Closed { get; set; }
        public bool Valid { get; set; }
        public DateTime DateC { get; set; }
        public DateTime DateCUpdated { get; set; }
        public DateTime ConfirmDate { get; set; }
        public bool ConfirmationNeeded { get; set; }
        public int CommissionNextId { get; set; }
        public NurseryPreRegJson()
        {
            SelectedStructures = new List<int>();
        }
        /// <summary>
        /// Inner-joins the selected ids with structuresAll on Id. The result keeps the order of
        /// SelectedStructures and drops ids that have no match, so ids [7, 3, 99] against
        /// structures 3 and 7 give [7, 3]. The array is built on the first call and then returned
        /// unchanged, even for a different structuresAll, until SelectedStructures is reassigned.
        /// </summary>
        public NurseryPreRegStructureJson[] localSelectedStructuresJson(NurseryPreRegStructureJson[] structuresAll)
        {
            if (_localSelectedStructuresJson == null)
            {
                _localSelectedStructuresJson = SelectedStructures.Join(structuresAll, x => x, y => y.Id,
                                    (x, y) => y).ToArray();
            }
            return _localSelectedStructuresJson;
        }
        public string[] localSelectedStructures(NurseryPreRegStructureJson[] structuresAll)
        {
            return localSelectedStructuresJson(structuresAll).Select(x => x.Name).ToArray();
        }
        public NurseryPreRegJson Clone()
        {
            return this.CreateDeepCopy();
        }
        /// <summary>
        /// Checks the whole request and returns every failing rule as a French message. Town and
        /// other-children details are required only when the matching question is in
        /// preRegQuestions, so a setup that leaves a question out also drops its requirement.
        /// </summary>
        public List<string> ErrorsListGet(NurseryPreRegStructureJson[] StructuresAll, MaliceLite.NurseryPreRegItem[] preRegQuestions)
        {
            var lstErrors = new List<string>();
            if (ChildId == 0)
                lstErrors.Add("Vous devez sélectionner au moins un enfant concerné par cette demande");
            // The AssMatTown rule is reached only when at least one structure is selected. It
            // applies only if a selected id belongs to a structure whose Assmat is Oui.
            if (!(SelectedStructures.Any()))
                lstErrors.Add("Vous devez sélectionner au moins une structure d'accueil");
            else if (string.IsNullOrEmpty(AssMatTown) && StructuresAll.Where(x => x.Assmat == NonOui.Oui && SelectedStructures.Contains(x.Id)).Any())
                lstErrors.Add("Veuillez renseigner une ville pour les assistant(e)s maternel(le)s");
            if (BeginDate < DateTime.Now)
                lstErrors.Add("La date de début d'accueil souhaitée est incorrecte");
            if (RespWork == NonOui.Oui && string.IsNullOrEmpty(RespWorkTown))
            {
                if (preRegQuestions.Where(x => x.ItemKey == NurseryPreRegItem.NurseryPreRegItem_Key.RespWorkTown).Any())
                    lstErrors.Add("Veuillez indiquer l'adresse où travail le responsable");
            }
            if (Conj == NonOui.Oui && ConjWork == NonOui.Oui && string.IsNullOrEmpty(ConjWorkTown))
            {
                if (preRegQuestions.Where(x => x.ItemKey == NurseryPreRegItem.NurseryPreRegItem_Key.ConjWorkTown).Any())
                    lstErrors.Add("Veuillez indiquer l'adresse où travail le conjoint");
            }
            if (OtherChildInTerritory == NonOui.Oui || OtherChildInSameStruc == NonOui.Oui || OtherChildInSameTown == NonOui.Oui)
            {
                if (string.IsNullOrEmpty(OtherChildInDetails))
                {
                    if (preRegQuestions.Where(x => x.ItemKey == NurseryPreRegItem.NurseryPreRegItem_Key.OtherChildInDetails).Any())
                        lstErrors.Add("Veuillez renseigner les noms et structures d'accueils des autres enfants inscrits dans une structure.");
                }
            }
            if (string.IsNullOrEmpty(Needs))
                lstErrors.Add("Veuillez renseigner la rubrique besoin.");

            return lstErrors;
        }
        /// <summary>
        /// Checks one question's answer and returns an error text, which may hold HTML, or an empty
        /// string. As side effects it clears fields that a Non answer makes irrelevant and rewrites
        /// the work town fields from CityCodeCityNameGetBy, so the caller should use this instance
        /// after awaiting. Its AssMatOnly call fills the structure cache.
        /// </summary>
        public async Task<string> UpdateFillError(NurseryPreRegItem preRegQuestion, int interCommission_normal0_msg1_no2, DateTime beginDateMin, bool isManager, bool New, bool ConjExistInDB, NurseryPreRegStructureJson[] StructuresAll)
        {
            // An empty structure selection is reported before the lock check below, so this error
            // is returned instead of the lock message.
            if (preRegQuestion.ItemKey == NurseryPreRegItem.NurseryPreRegItem_Key.SelectedStructures && !(SelectedStructures.Any()))
                return preRegQuestion.ErrorMsg;
            var isAssmatOnly = AssMatOnly(StructuresAll);
            // Locks an existing request for non-managers when BeginDate is before beginDateMin and
            // interCommission_normal0_msg1_no2 is above 0, unless the request is Assmat-only. The
            // BeginDate question is exempt, so the date can still be changed.
            if (!isManager && isAssmatOnly == false && !New && preRegQuestion.ItemKey != NurseryPreRegItem.NurseryPreRegItem_Key.BeginDate && BeginDate < beginDateMin && interCommission_normal0_msg1_no2 > 0)
                return "Vous ne pouvez plus modifier cette demande car la commission d'attribution est passée.<br />Vous pouvez en revanche la supprimer, et en créer une nouvelle";
            switch (preRegQuestion.ItemKey)
            {
                case NurseryPreRegItem.NurseryPreRegItem_Key.Child:
                    if (ChildId == 0)
                        return preRegQuestion.ErrorMsg;
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.SelectedStructures:
                    if (!(SelectedStructures.Any()))
                        return preRegQuestion.ErrorMsg;
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.AssMatTown:
                    if (string.IsNullOrEmpty(AssMatTown))
                        return preRegQuestion.ErrorMsg;
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.AssMatDate:
                    if (AssMatDate < DateTime.Now || AssMatDate > DateTime.Now.AddMonths(12))
                        return preRegQuestion.ErrorMsg;
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.BeginDate:
                    if (BeginDate < DateTime.Now || BeginDate > DateTime.Now.AddMonths(12))
                        return preRegQuestion.ErrorMsg;
                    // After the twelve-month range check, a request that is not Assmat-only must
                    // also start on or after beginDateMin when interCommission_normal0_msg1_no2 is
                    // positive. A value of 1 adds advice to contact the structure, and any other
                    // positive value ends the sentence.
                    if (isAssmatOnly==false && interCommission_normal0_msg1_no2 > 0 && BeginDate < beginDateMin)
                    {
                        var message = $"Les préinscriptions depuis le portail concernent les besoins d'accueils à partir du {beginDateMin.ToShortDateString()} :<br />" +
                          $"Merci de renseigner une date supérieure au {beginDateMin.ToShortDateString()}";
                        if (interCommission_normal0_msg1_no2 == 1)
                            return message + ", ou contacter directement la structure souhaitée.";
                        else
                            return message + ".";
                    }
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.RespWork:
                    // Answering Non empties the town so that an old value is not kept.
                    if (RespWork == NonOui.Non)
                        RespWorkTown = "";
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.RespWorkTown:
                    if (string.IsNullOrEmpty(RespWorkTown))
                        return preRegQuestion.ErrorMsg;
                    //Test si on a l'id ville de l'autocompletion ou le nom, si le nom on va chercher l'id correspondant
                    var respTown = await RespWorkTown.CityCodeCityNameGetBy(RespWorkTownStr);
                    // Relies on the lookup returning at least two entries: the first replaces
                    // RespWorkTown and the second replaces RespWorkTownStr.
                    RespWorkTown = respTown[0];
                    RespWorkTownStr = respTown[1];
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.Conj:
                    // Non also sets ConjWork to Non and clears ConjWorkTown, so those answers
                    // cannot outlast this one.
                    if (Conj == NonOui.Non)
                    {
                        ConjWork = NonOui.Non;
                        ConjWorkTown = "";
                    }
                    else
                    {
                        // Oui needs the record that ConjExistInDB reports. Managers get a plain
                        // instruction, and families get an HTML link to their profile page.
                        if (!ConjExistInDB)
                        {
                            if (isManager)
                                return "Vous devez créer le conjoint pour poursuivre<br />";
                            else
                                return "Cliquez <a class='cursor-pointer text-decoration-underline fw-bold text-primary' href='profile/f_profile'>ICI</a> pour aller sur votre profil, et créer votre conjoint<br />";
                        }
                    }
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.ConjWork:
                    if (ConjWork == NonOui.Non)
                        ConjWorkTown = "";
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.ConjWorkTown:
                    // Emptiness here is judged on ConjWorkTownStr. The lookup then sets
                    // ConjWorkTown and ConjWorkTownStr from its first two entries.
                    if (string.IsNullOrEmpty(ConjWorkTownStr))
                        return preRegQuestion.ErrorMsg;
                    //Test si on a l'id ville de l'autocompletion ou le nom, si le nom on va chercher l'id correspondant
                    var conjTown = await ConjWorkTown.CityCodeCityNameGetBy(ConjWorkTownStr);
                    ConjWorkTown = conjTown[0];
                    ConjWorkTownStr = conjTown[1];
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.OtherChildInTerritory:
                case NurseryPreRegItem.NurseryPreRegItem_Key.OtherChildInSameStruc:
                case NurseryPreRegItem.NurseryPreRegItem_Key.OtherChildInSameTown:
                    // Details are cleared only when all three answers are Non. Any Oui, or any
                    // other value, keeps them.
                    if (OtherChildInTerritory == NonOui.Non && OtherChildInSameStruc == NonOui.Non && OtherChildInSameTown == NonOui.Non)
                        OtherChildInDetails = "";
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.OtherChildInDetails:
                    if (OtherChildInTerritory == NonOui.Oui || OtherChildInSameStruc == NonOui.Oui || OtherChildInSameTown == NonOui.Oui)
                    {
                        if (string.IsNullOrEmpty(OtherChildInDetails))
                            return preRegQuestion.ErrorMsg;
                    }
                    break;
                case NurseryPreRegItem.NurseryPreRegItem_Key.Needs:
                    if (string.IsNullOrEmpty(Needs))
                        return preRegQuestion.ErrorMsg;
                    break;
            }
            return "";
        }
        /// <summary>
        /// DateTime.MinValue in DateCUpdated means the request was never updated, so the creation
        /// date is returned instead.
        /// </summary>
        public DateTime DateCOrUpdated()
        {
            if (DateCUpdated == DateTime.MinValue)
                return DateC;
            return DateCUpdated;
        }
        /// <summary>
        /// True only when exactly one selected id resolves to a structure and that structure's
        /// Assmat is Oui. For example, [4, 9] gives false even if both are Assmat, while [4, 99]
        /// with 99 absent resolves to one structure and is judged on 4 alone. It reads the cache,
        /// so the first StructuresAll passed decides the result.
        /// </summary>
        public bool AssMatOnly(NurseryPreRegStructureJson[] StructuresAll)
        {
            var selStructures = localSelectedStructuresJson(StructuresAll);
            if (selStructures.Length != 1)
                return false;
            return selStructures[0].Assmat == NonOui.Oui;
        }
    }
}
