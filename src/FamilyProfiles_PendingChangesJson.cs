/*
 * Carries a responsible person's pending changes as a tree: a list of root nodes, each of which
 * may hold child nodes in Details, plus a message and subscription names. The holder's lists start
 * empty, while a node's Details stays null unless it is given.
 */
namespace wPostGet_All
{
    public class FamilyProfiles_PendingChangesListAndParams
    {
        public int Resp_Id { get; set; }
        public List<FamilyProfiles_PendingChangesNode> PendingChangesNodeList { get; set; } = new List<FamilyProfiles_PendingChangesNode>();
        public AmiLite.ApiMsg Msg { get; set; }
        public List<string> Subscriptions { get; set; } = new List<string>();

        // ******************************************************************
        public FamilyProfiles_PendingChangesListAndParams() { }

        // ******************************************************************
        public FamilyProfiles_PendingChangesListAndParams(int respId)
        {
            Resp_Id = respId;
        }
    }

    public class FamilyProfiles_PendingChangesNode
    {
        public int EntityChange_Id { get; set; } // Id de la modification en attente ICI c'est l'Id du dernier sur la branche
        public int TimeLine_Id { get; set; }     // Id du node sur l'arbre
        /// <summary>
        /// Gives TimeLine_Id only when the node has no change id, and 0 otherwise. For example,
        /// EntityChange_Id 0 with TimeLine_Id 12 gives 12, and EntityChange_Id 5 gives 0 whatever
        /// TimeLine_Id is.
        /// </summary>
        public int TimeLineIdOr0IfIdFilled => EntityChange_Id == 0 ? TimeLine_Id : 0;

        public int ParentTimeLineId { get; set; } // Id de la modification en attente ICI c'est l'Id du precedent sur la branche
        public string? EntityChange_Name { get; set; }
        public AmiLite.Enums.ForWho ForWho { get; set; }
        public AmiLite.Enums.ChangeAction ChangeAction { get; set; }   // Id de l'action Create =1, Modify = 2, Suppress = 3 
        public List<string> Before_After { get; set; }
        public List<FamilyProfiles_PendingChangesNode>? Details { get; set; }

        // ******************************************************************
        public FamilyProfiles_PendingChangesNode() { }

        // ******************************************************************
        public FamilyProfiles_PendingChangesNode(int timeLine_Id, int entityChange_Id, int parentTimeLineId, string? entiteChange_Name, AmiLite.Enums.ForWho forWho, AmiLite.Enums.ChangeAction changeAction, List<string> before_After, List<FamilyProfiles_PendingChangesNode>? details = null)
        {
            TimeLine_Id = timeLine_Id;
            EntityChange_Id = entityChange_Id;
            ParentTimeLineId = parentTimeLineId;
            EntityChange_Name = entiteChange_Name;
            ForWho = forWho;
            ChangeAction = changeAction;
            Before_After = before_After;
            Details = details;
        }
    }
}
