/*
 * One row of the pre-registration list, with a request's key dates, its structure ids and its
 * commission state. Fill turns the state into a French status label and a CSS colour class, which
 * it stores in the two public fields. localSelectedStructuresJson resolves the structure ids
 * against a supplied list and caches the result.
 */
using AmiLite;
using AmiLite.Enums;
using System;
using System.Linq;

namespace wPostGet_All
{
    public class NurseryPreRegList_LineJson
    {
        /// <summary>
        /// Filled on the first localSelectedStructuresJson call. Nothing in this class resets it,
        /// so changing SelectedStructures afterwards does not change the resolved structures.
        /// </summary>
        private NurseryPreRegStructureJson[] _localSelectedStructuresJson;

        public int Id { get; set; }
        public string Parents { get; set; }
        public ObjetId Child { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime AssMatDate { get; set; }
        public int[] SelectedStructures { get; set; }
        public DateTime BornDate { get; set; }
        public Commission_State CommissionState { get; set; }
        public bool Closed { get; set; }
        public bool Valid { get; set; }
        public bool FilesNeeded { get; set; }
        public bool FamilyConfirmAllowed { get; set; }
        public DateTime ConfirmDate { get; set; }
        /// <summary>
        /// Both fields start empty. They keep their last value when Fill meets a state that has no
        /// case.
        /// </summary>
        public string localStatusText = "";
        public string localColor = "";
        /// <summary>
        /// Inner join on Id that keeps the order of SelectedStructures and drops ids missing from
        /// structuresAll. A null SelectedStructures makes Join throw ArgumentNullException.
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
        /// <summary>
        /// The label and colour stay empty until this runs. Trashed reads Terminée and Refused
        /// reads Annulée, both in text-danger, and the three accepted states share text-success.
        /// Waitlist and Wait_Assmat_Confirm both use text-warning.
        /// </summary>
        public void Fill()
        {
            switch (CommissionState)
            {
                case Commission_State.Trashed:
                    localStatusText = "Terminée";
                    localColor = "text-danger";
                    break;
                case Commission_State.Confirmed:
                    localStatusText = "Confirmée par la famille";
                    localColor = "text-green";
                    break;
                case Commission_State.Inter_Commission_1_msg:
                    localStatusText = "Inter-commission";
                    localColor = "text-info";
                    break;
                case Commission_State.Accepted:
                    localStatusText = "Acceptée";
                    localColor = "text-success";
                    break;
                case Commission_State.Accepted_Partialy:
                    localStatusText = "Acceptée (partiel)";
                    localColor = "text-success";
                    break;
                case Commission_State.Accepted_Assmat:
                    localStatusText = "Acceptée (assmat)";
                    localColor = "text-success";
                    break;
                case Commission_State.Refused:
                    localStatusText = "Annulée";
                    localColor = "text-danger";
                    break;
                case Commission_State.Wait_Family_Report:
                    localStatusText = "Attente report famille";
                    localColor = "text-indigo";
                    break;
                case Commission_State.Waitlist:
                    localStatusText = "Liste d'attente";
                    localColor = "text-warning";
                    break;
                case Commission_State.Wait_Family_Confirm:
                    localStatusText = "Attente validation famille";
                    localColor = "text-purple";
                    break;
                case Commission_State.Wait_Assmat_Confirm:
                    localStatusText = "Attente placement ass. mat.";
                    localColor = "text-warning";
                    break;
            }
        }
    }
}
