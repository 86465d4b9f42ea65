/*
 * Wraps a family profile with what a profile form needs: organisms, season texts, contact
 * qualifications, registered sites and option flags. The full constructor turns the NonOui
 * settings into booleans and assigns roles to the first two entities. GetErrorList finds the
 * chosen organism and passes to FamilyProfilesJson.GetErrorList whether its Id is 1 and whether
 * the profile's CafNbNeeded is not Rien.
 */
namespace wPostGet_All
{
    public class FamilyProfiles_with_paramsJson
    {
        public int Responsable_Id { get; set; }
        public FamilyProfilesJson FamilyProfile { get; set; }
        public AmiLite.ObjetIdPlus[] Organismes { get; set; }
        public string CurrentSeasonText { get; set; }
        public string NextSeasonText { get; set; }
        public AmiLite.ObjetId[] ContactQualifs { get; set; }
        public AmiLite.ObjetId[] RegisteredSites { get; set; }
        public bool wwwProfile_NoFoodCard { get; set; }
        public bool wwwProfile_NoHealthCard { get; set; }
        public bool wwwProfile_NoFiles { get; set; }
        public bool wwwProfile_HideUnborn { get; set; }
        public bool wwwProfile_CafNotObligatory { get; set; }
        public bool SessionDebug { get; set; }

        // ******************************************************************
        /// <summary>
        /// Pour la désérialisation
        /// </summary>
        public FamilyProfiles_with_paramsJson() { }

        // ******************************************************************
        public FamilyProfiles_with_paramsJson(int respId, FamilyProfilesJson model, AmiLite.ObjetIdPlus[] organismes,
                                              string currentSeasonText, string nextSeasonText,
                                              AmiLite.ObjetId[] contactQualifs,
                                              AmiLite.Enums.NonOui noHealthCard,
                                              AmiLite.Enums.NonOui noFoodCard,
                                              AmiLite.Enums.NonOui noFiles,
                                              AmiLite.Enums.NonOui hideUnborn,
                                              AmiLite.Enums.NonOui cafNotObligatory)
        {
            Responsable_Id = respId;
            FamilyProfile = model;
            // This changes the passed model. The first entity is marked Responsable and, when
            // present, the second is marked Conjoint. Entities must hold at least one item or
            // First throws.
            FamilyProfile.Entities.First().Role = AmiLite.Enums.ForWho.Responsable;
            if (FamilyProfile.Entities.Count > 1) FamilyProfile.Entities[1].Role = AmiLite.Enums.ForWho.Conjoint;
            Organismes = organismes;
            CurrentSeasonText = currentSeasonText;
            NextSeasonText = nextSeasonText;
            ContactQualifs = contactQualifs;
            // Each flag is true only for Oui; any other NonOui value gives false. RegisteredSites
            // is not set by this constructor and stays null.
            wwwProfile_NoHealthCard = noHealthCard == AmiLite.Enums.NonOui.Oui;
            wwwProfile_NoFoodCard = noFoodCard == AmiLite.Enums.NonOui.Oui;
            wwwProfile_NoFiles = noFiles == AmiLite.Enums.NonOui.Oui;
            wwwProfile_HideUnborn = hideUnborn == AmiLite.Enums.NonOui.Oui;
            wwwProfile_CafNotObligatory = cafNotObligatory == AmiLite.Enums.NonOui.Oui;
        }

        // ******************************************************************
        public List<string> GetErrorList(bool isManager)
        {
            // A null organism is treated the same as one whose Id is not 1.
            AmiLite.ObjetIdPlus org = FamilyProfile.Home.SelectedOrg(Organismes);

            // Si Id = 1, c'est CAF tout autre chose sera CMSA pour imposer X5.1
            return FamilyProfilesJson.GetErrorList(FamilyProfile, org != null && org.Id == 1, FamilyProfile.CafNbNeeded() != AmiLite.Enums.CafNbEnum.Rien, isManager);
        }
    }
}
