/*
 * Builds a two-level list of activity changes grouped by service. ActivityChangesListJson keeps
 * one group node per service value and hangs change nodes under it through the inherited Children
 * collection. Group nodes come from the Base_StrInt constructor, which sets NodeType to Service,
 * and DescriptionStr then shows the service text. Any other node turns its Action, EntityName,
 * ActivityName and presence day into a one-line French message. ActivityChangePresenceJson carries
 * the presence a change refers to, and DDay reads its day.
 */
using AmiLite;
using AmiLite.HtmlOptions;
using System;
using System.Collections.Generic;
using System.Linq;
using UTLite;

namespace wPostGet_All;

public class ActivityChangeJson : TreeNode<ActivityChangeJson>
{
    public Base_StrInt Service { get; set; }
    public ActivityChangePresenceJson Presence { get; set; }
    public string ActivityName { get; set; }
    public string Description { get; set; }
    public enum ActionEnum { Info, UpdateH1H2, UpdateH1H2Ref, ReSlot3, ReSlot2, UpdateRef, OnLine2, NoBirthDate, NoAgeRange, MultipleActivities };
    /// <summary>
    /// Group nodes return Service.Str, so Service must be set on them. Change nodes pick a French
    /// template by Action, and Info, having no case, falls back to the free Description text. Every
    /// dated template calls DDay, so a change without Presence prints the default DateTime.
    /// </summary>
    public string DescriptionStr
    {
        get
        {
            if (NodeType == NodeTypeEnum.Service)
            {
                return Service.Str;
            }
            else
            {
                switch (Action)
                {
                    case ActionEnum.UpdateH1H2:
                        return EntityName + " " + DDay().ToShortDateString() + " : " + "Reprise horaires " + ActivityName;
                    case ActionEnum.UpdateH1H2Ref:
                        return EntityName + " " + DDay().ToShortDateString() + " : " + "Reprise horaires et réaffectation vers " + ActivityName;
                    case ActionEnum.UpdateRef:
                        return EntityName + " " + DDay().ToShortDateString() + " : " + "Réaffectation vers " + ActivityName;
                    case ActionEnum.ReSlot3:
                        return EntityName + " " + DDay().ToShortDateString() + " : " + "Redécoupage en 3 créneaux";
                    case ActionEnum.ReSlot2:
                        return EntityName + " " + DDay().ToShortDateString() + " : " + "Redécoupage en 2 créneaux";
                    case ActionEnum.NoBirthDate:
                        return "** " + EntityName + " : Pas de date de naissance";
                    case ActionEnum.NoAgeRange:
                        return "** " + EntityName + " : Pas de tranche d'âge trouvée";
                    case ActionEnum.OnLine2:
                        return EntityName + " " + DDay().ToShortDateString() + " : " + "Impossible à réattribuer automatiquement, inscrit sur ligne secondaire (" + ActivityName + ")";
                    case ActionEnum.MultipleActivities:
                        return "** " + EntityName + " " + DDay().ToShortDateString() + " : plusieurs activités possibles";
                    default:
                        return Description;
                }
            }
        }
    }
    public string EntityName { get; set; }
    public int IdE { get; set; }
    public NodeTypeEnum NodeType { get; set; }
    public List<ActivityChangePresenceJson> PresenceToAddOrDeleteList { get; set; }
    public ActionEnum Action { get; set; }
    public enum NodeTypeEnum { Change, Service, ChangeDetail };
    public ActivityChangeJson()
    {
    }
    public ActivityChangeJson(ActionEnum action, ActivityChangePresenceJson presence)
    {
        Action = action;
        Presence = presence;
    }
    public ActivityChangeJson(ActionEnum action, ActivityChangePresenceJson presence, string txt, string activityName, int idE)
    {
        Action = action;
        Presence = presence;
        Description = txt;
        ActivityName = activityName;
        IdE = idE;
    }
    /// <summary>
    /// Returns the default DateTime (year 1, midnight) instead of throwing when no presence is
    /// attached.
    /// </summary>
    public DateTime DDay()
    {
        if (Presence != null)
        {
            return Presence.Day;
        }
        return new DateTime();
    }
    /// <summary>
    /// Separator node: the id goes to the base constructor and the text colour is set to dark grey.
    /// NodeType is not set, so it stays Change, the enum's first value.
    /// </summary>
    public ActivityChangeJson(bool isSeparator, int id) : base(id)
    {
        IsSeparator = isSeparator;
        ForeColor = WebColor.DarkGray;
    }
    /// <summary>
    /// Group node for one service; NodeType Service is what makes DescriptionStr return the service
    /// text.
    /// </summary>
    public ActivityChangeJson(Base_StrInt service)
    {
        Service = service;
        IsGroup = true;
        NodeType = NodeTypeEnum.Service;
    }
}

public class ActivityChangePresenceJson
{
    public int Id { get; set; }
    public DateTime Day { get; set; }
    public AmiCommun.DateHours.DayTime H1_ { get; set; }
    public AmiCommun.DateHours.DayTime H2_ { get; set; }
    public int Ref { get; set; }
    public int AboId { get; set; }

    public ActivityChangePresenceJson()
    {
    }
}

public class ActivityChangesListJson : List<ActivityChangeJson>
{
    /// <summary>
    /// Finds or creates the group whose Service.Int matches, then adds a child only if none already
    /// has the same IdE, Action and Description, so repeated calls with equal arguments leave a
    /// single entry. The child gets no Presence, so its dated texts show the default day. Every
    /// top-level item is read through Service.Int, so each one needs a Service.
    /// </summary>
    public void Add(Base_StrInt service, ActivityChangeJson.ActionEnum action, int idE, string txt = "")
    {
        ActivityChangeJson serviceGroup = this.Where(x => x.Service.Int == service.Int).FirstOrDefault();
        if (serviceGroup == null)
        {
            serviceGroup = new ActivityChangeJson(service);
            Add(serviceGroup);
        }
        ActivityChangeJson child = serviceGroup.Children.Where(x => x.IdE == idE && x.Action == action && x.Description == txt).FirstOrDefault();
        if (child == null)
        {
            serviceGroup.Children.Add(new ActivityChangeJson { Action = action, IdE = idE, Description = txt });
        }
    }
    /// <summary>
    /// Uses the same grouping as the other overload, but appends the given change without any
    /// duplicate check.
    /// </summary>
    public void Add(Base_StrInt service, ActivityChangeJson change)
    {
        ActivityChangeJson serviceGroup = this.Where(x => x.Service.Int == service.Int).FirstOrDefault();
        if (serviceGroup == null)
        {
            serviceGroup = new ActivityChangeJson(service);
            Add(serviceGroup);
        }
        serviceGroup.Children.Add(change);
    }
}
