/*
 * Defines the data shapes that pages and server exchange as JSON. They cover editing a holiday
 * activity and its age range, screen parameters and saved screen state, login, mail campaigns,
 * projects, recipients and unsubscriptions, and the navigation bar. The validation methods
 * (ErrorGetTab, GetErrors) collect one French message per failed rule, and an empty result means
 * the object passed. Holiday_ActivityAndAgeRangeJson runs the checks of its two parts first, then
 * its own rules. MailTo keeps its status as a raw integer with an enum view over it.
 * NavBarItemJson pairs its optional properties with ShouldSerialize methods that report whether
 * each one differs from its default.
 */
using AmiCommun;
using AmiLite;
using AmiLite.Enums;
using MaliceLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;
using UTLite;
using DateTime = System.DateTime;

namespace wPostGet_All
{
	/// <summary>
	/// classe perso pour afficher les activités dans le tableau des activités et sites d'animation
	/// <para>Similaire à Holiday_Activity mais avec des enums locaux.</para>
	/// <para>A chaque modification à apporter dans Holiday_Activity, bien penser à le modifier ici aussi.</para>
	/// </summary>
	public class Holiday_ActivityJson
	{
		/// <summary>
		/// Becomes ActivityId in BookingHolidayActivityJsonGet.
		/// </summary>
		public int Id { get; set; }

		public DateTime BeginDate { get; set; }
		public DateTime EndDate { get; set; }
		public int ParentId { get; set; }
		public string Txt { get; set; }
		public int LineIndex { get; set; }
		public NonOui NoControlDayWeek { get; set; }
		/// <summary>
		/// May be null. ErrorGetTab reports a null Activity as a missing time slot, but
		/// BookingHolidayActivityJsonGet reads it without a null check, so it must be set before
		/// that call.
		/// </summary>
		public MaliceLite.Holiday_Activity Activity { get; set; }

		/// <summary>
		/// As a byte array, System.Text.Json writes it as a Base64 string and reads it back from
		/// one.
		/// </summary>
		public byte[] CampImage { get; set; }

		/// <summary>
		/// Utilisé par la dropdown du header
		/// </summary>
		[System.Text.Json.Serialization.JsonIgnore]
		public string LineIndexStr
		{
			// Index 0 is the main activity and any other index shows as "Ligne n", so LineIndex 3
			// gives "Ligne 3". The setter below reverses this mapping.
			get
			{
				return LineIndex == 0 ? "Activité principale" : "Ligne " + LineIndex.ToString();
			}
			set
			{
				// The setter reads the number after the last space, so "Ligne 12" sets 12. Any
				// value other than the exact main-activity label must end with that number, or
				// Convert.ToInt32 throws.
				LineIndex = value == "Activité principale" ? 0 : Convert.ToInt32(value.Split(' ').Last());
			}
		}


		#region methods

		public string[] ErrorGetTab()
		{
			List<string> erreur = [];

			// Only BeginDate is cut to its date, so a begin and end on the same calendar day never
			// fail, even when BeginDate's time is later than EndDate's.
			if (BeginDate.Date > EndDate)
				erreur.Add("La date de début de période doit être antérieure à la date de fin");
			// A single message covers three cases: no activity, no RowSpans, or a RowSpanByte of
			// zero.
			if (Activity == null || Activity.RowSpans == null || Activity.RowSpanByte == 0)
				erreur.Add("Il faut définir le créneau de l'activité");

			return erreur.ToArray();
		}

		public Holiday_ActivityJson Clone()
		{
			return AmiCommun.Ext.CreateDeepCopy(this);
		}

		/// <summary>
		/// Pour visionner un activité depuis l'onglet saison, affiche 
		/// </summary>
		public BookingHolidayJson.BookingHolidayActivityJson BookingHolidayActivityJsonGet()
		{
			// Copies the display fields of Activity into the booking view, with Id as the activity
			// key. Throws NullReferenceException when Activity is null.
			return new BookingHolidayJson.BookingHolidayActivityJson
			{
				ActivityId = Id,
				Html = Activity.HtmlValue,
				Span = Activity.RowSpans,
				Txt = Txt,
				FoodNo_Enabled = Activity.FoodNo_Enabled
			};
		}

		#endregion methods
	}

	public class Holiday_ActivityAndAgeRangeJson
	{
		#region properties
		public Holiday_ActivityJson ActivityJson { get; set; }
		public Holiday_AgeRangeJson AgeRangeJson { get; set; }
		#endregion properties

		#region methods

		/// <summary>
		/// Messages come in a fixed order: age range errors, then activity errors, then the
		/// registration rules that need both parts.
		/// </summary>
		public string[] ErrorGetTab()
		{
			List<string> err = [];

			// Both AgeRangeJson and ActivityJson must be non-null, or these calls throw before any
			// rule is checked.
			err.AddRange(AgeRangeJson.ErrorGetTab());
			err.AddRange(ActivityJson.ErrorGetTab());

			// Selecting by age method Age still needs localAgeRangeQuotasDateSelected to be true;
			// otherwise one message asks for an age or date selection.
			if (AgeRangeJson.AgeRangeQuotas.AgeMethod == AmiLite.Quotas.Age_Method.Age && !AgeRangeJson.localAgeRangeQuotasDateSelected)
				err.Add("Merci d'activer une sélection par âge ou par date");

			// Mode 2 needs RegisterBegin set. If Activity is null, the ?. comparison gives null,
			// which is not equal to MinValue, so no message is added.
			if (Camp_DayOrLimitDateLocal == 2 && ActivityJson.Activity?.RegisterBegin == DateTime.MinValue)
				err.Add("Merci d'indiquer le jour et les heures d'inscription");
			// Mode 1 needs both RegisterBegin and RegisterEnd. Either one left at
			// DateTime.MinValue adds the single deadline message.
			if (Camp_DayOrLimitDateLocal == 1 && (ActivityJson.Activity?.RegisterEnd == DateTime.MinValue || ActivityJson.Activity?.RegisterBegin == DateTime.MinValue))
				err.Add("Merci d'indiquer la date limite de dépôt de dossier");

			return err.ToArray();
		}
		#endregion methods

		/// <summary>
		/// Only the values 1 and 2 trigger checks in ErrorGetTab, and 0 or any other value adds no
		/// registration message. As a public field, System.Text.Json skips it unless IncludeFields
		/// is enabled.
		/// </summary>
		public int Camp_DayOrLimitDateLocal; //créneau d'inscription, 0 pour n'importe quel jour, 1 pour date limite de dépôt de dossier, 2 pour un jours spécifiques

	}


	public class ParametersVM
	{
		public ObjetId[] AgeRangeLightTab { get; set; }
		/// <summary>
		/// Pour diplay la liste des jours d'inscriptions, a gerer dans Household/Booking_Days
		/// </summary>
		public BookingHolidayJson.BookingHolidayDayListJson HolidayDayList { get; set; }
		public Base_ObjTree[] ServiceTab { get; set; }
		public int AgeRange_SelectedId { get; set; }
		public int Activity_SelectedId { get; set; }

		/// <summary>
		/// Message à afficher au client dans le message de retour du POST
		/// </summary>
		public string ServerMessage { get; set; }


		public ParametersVM() { }
		/// <summary>
		/// Fills only the age range list, the service tree and the selected age range.
		/// HolidayDayList, Activity_SelectedId and ServerMessage keep their defaults.
		/// </summary>
		public ParametersVM(ObjetId[] ageRangeTab, Base_ObjTree[] serviceTab, int ageRange_SelectedId)
		{
			AgeRangeLightTab = ageRangeTab;
			ServiceTab = serviceTab;
			AgeRange_SelectedId = ageRange_SelectedId;
		}


	}

	#region local storages
	/// <summary>
	/// Bundles the saved nursery and booking screen state into one object, so both can be stored or
	/// restored together.
	/// </summary>
	public class LocalStorageTemp
	{
		public NurseryLocalStorage NurseryDatas { get; set; }
		public BookingLocalStorage BookingDatas { get; set; }
	}

	public class NurseryLocalStorage
	{
		public int SelectedLine { get; set; }
		public int SelectedCommission { get; set; }
		public int OrderByColumn { get; set; }
		public string FilterChild { get; set; }
		public string FilterParent { get; set; }

		public List<int> ChildList { get; set; }
		public List<int> CommissionStatusList { get; set; }
		public List<int> StructureList { get; set; }
	}
	public class BookingLocalStorage
	{
		public bool WeekMode { get; set; }
		public DateTime BeginDate { get; set; }
		public BookingLocalStorage() { }
		/// <summary>
		/// Sets both fields at once, whether the booking view shows a week and the date it starts
		/// from.
		/// </summary>
		public BookingLocalStorage(bool weekMode, DateTime beginDate)
		{
			WeekMode = weekMode;
			BeginDate = beginDate;
		}
	}
	#endregion

	/// <summary>
	/// Utilisé pour savoir quelle base charger et définir les paramètres de homePage
	/// </summary>
	public class LoginDbJson
	{
		public string TitleMain { get; set; }
		public List<string> DbList { get; set; }
	}

	/// <summary>
	/// Pour envoyer les informations entrées par le user sur la page login
	/// </summary>
	public class LoginJson
	{
		public string Login { get; set; }
		public string Password { get; set; }
		public string PasswordConfirm { get; set; }
		public string Name { get; set; }
		public string Firstname { get; set; }
		public string CaptchaToken { get; set; }
		public string ExistingClientToken { get; set; }
		public string FC_Token { get; set; }
	}

	#region MailSendingJsons

	/// <summary>
	/// Json pour l'envoi de mail, par envoi
	/// </summary>
	[Table("MailCampaign")]
	public class MailCampaignJson
	{
		/// <summary>
		/// Members take the values 0 to 4 in declaration order. Inserting or reordering members
		/// changes which status a stored or serialized number stands for.
		/// </summary>
		public enum MailCampaignStatus
		{
			[Description("En cours de création")]
			Creating,
			[Description("Envoi programmé")]
			ReadyToSend,
			[Description("Envoi en cours")]
			Transmitting,
			[Description("Envoyé")]
			Transmitted,
			[Description("Envoi vérifié")]
			TransmittedOk
		}

		#region properties

		/// <summary>
		/// GetErrors treats only a negative Id as no campaign chosen, so 0 passes that check.
		/// </summary>
		public int Id { get; set; }
		public int MailProjectId { get; set; }
		public string MailRef { get; set; }
		public string MailSub { get; set; }
		public string MailBody { get; set; }
		public bool Valid { get; set; }
		public bool ModeTest { get; set; }
		public DateTime DateExp { get; set; }
		public string Sender { get; set; }
		public string ReplyTo { get; set; }
		public string DisplayName { get; set; }
		public MailCampaignStatus Status { get; set; }

		/// <summary>
		/// A remplir depuis une requete sql, il faut adapter le SQL Get et Set car la bdd est différentes des mails envoyés
		/// </summary>
		[NotMapped]
		public List<Base_StrLong> FilesUploaded { get; set; }

		/// <summary>
		/// A remplir depuis la page MailSending/Campaign
		/// </summary>
		[NotMapped]
		public List<FileDataJson> FilesToUpload { get; set; }

		#endregion properties

		#region constructors
		public MailCampaignJson()
		{
		}
		/// <summary>
		/// ModeTest, ReplyTo, DisplayName and both file lists are not set here and keep their
		/// defaults.
		/// </summary>
		public MailCampaignJson(int id, int mailProjectId, string mailRef, string mailSub, string mailBody, bool valid, DateTime dateExp, string sender, MailCampaignStatus status)
		{
			Id = id;
			MailProjectId = mailProjectId;
			MailRef = mailRef;
			MailSub = mailSub;
			MailBody = mailBody;
			Valid = valid;
			DateExp = dateExp;
			Sender = sender;
			Status = status;
		}
		#endregion constructors

		#region methods

		/// <summary>
		/// Vérifie si les informations présente dans cette classe sont valides
		/// </summary>
		/// <returns>Liste des erreurs présentes sur la campagne</returns>
		public List<string> GetErrors()
		{
			// Every check runs, so a campaign with an empty subject and an empty body returns two
			// messages. Whitespace-only text counts as empty. ReplyTo, DisplayName and DateExp are
			// not checked.
			List<string> result = [];

			//Test ID
			if (Id < 0)
			{
				result.Add("Veuillez choisir une campagne de mail.");
			}

			//Test référence.
			if (string.IsNullOrWhiteSpace(MailRef))
			{
				result.Add("La référence de la campagne de mail est vide.");
			}

			//Test MailSub
			if (string.IsNullOrWhiteSpace(MailSub))
			{
				result.Add("Le sujet de la campagne de mail est vide.");
			}

			//Test MailBody.
			if (string.IsNullOrWhiteSpace(MailBody))
			{
				result.Add("Le message de la campagne de mail est vide.");
			}

			//Test sender.
			if (string.IsNullOrWhiteSpace(Sender))
			{
				result.Add("L'expéditeur n'a pas été renseigné.");
			}
			return result;
		}

		/// <summary>
		/// Copies the same thirteen properties that Equals compares, so Equals(value) is true right
		/// after FillFrom(value). FilesUploaded is assigned by reference, so both objects then
		/// share one list. FilesToUpload is left unchanged.
		/// </summary>
		public void FillFrom(MailCampaignJson value)
		{
			DateExp = value.DateExp;
			FilesUploaded = value.FilesUploaded;
			Id = value.Id;
			MailBody = value.MailBody;
			MailProjectId = value.MailProjectId;
			MailRef = value.MailRef;
			MailSub = value.MailSub;
			ModeTest = value.ModeTest;
			ReplyTo = value.ReplyTo;
			DisplayName = value.DisplayName;
			Sender = value.Sender;
			Status = value.Status;
			Valid = value.Valid;
		}
		public bool Equals(MailCampaignJson value)
		{
			// Strings are compared by value but FilesUploaded by reference, so two distinct lists
			// with equal content make the result false. This is an overload, not an override of
			// object.Equals, so collections and LINQ that use default equality do not call it.
			return value.DateExp == this.DateExp
				&& value.FilesUploaded == this.FilesUploaded
				&& value.Id == this.Id
				&& value.MailBody == this.MailBody
				&& value.MailProjectId == this.MailProjectId
				&& value.MailRef == this.MailRef
				&& value.MailSub == this.MailSub
				&& value.ModeTest == this.ModeTest
				&& value.ReplyTo == this.ReplyTo
				&& value.DisplayName == this.DisplayName
				&& value.Sender == this.Sender
				&& value.Status == this.Status
				&& value.Valid == this.Valid;
		}
		#endregion methods
	}

	[Table("MailProject")]
	public class MailProjectJson
	{
		#region properties
		public int Id { get; set; }
		public int ClientId { get; set; }
		public string Project { get; set; }
		public bool Valid { get; set; }
		public string ClientName { get; set; }
		public int ParentId { get; set; }
		public string CryptKey { get; set; }
		public string Comment { get; set; }
		public int Ord { get; set; }
		#endregion properties

		#region constructors

		public MailProjectJson() { }

		public MailProjectJson(int id, int clientId, string project, bool valid, string clientName, int parentId, string cryptKey, string comment, int ord)
		{
			Id = id;
			ClientId = clientId;
			Project = project;
			Valid = valid;
			ClientName = clientName;
			ParentId = parentId;
			CryptKey = cryptKey;
			Comment = comment;
			Ord = ord;
		}
		#endregion constructors

		#region methods
		/// <summary>
		/// Copies six of the nine properties. CryptKey, Comment and Ord keep their current values.
		/// </summary>
		public void Update(MailProjectJson value)
		{
			Id = value.Id;
			ClientId = value.ClientId;
			Project = value.Project;
			Valid = value.Valid;
			ClientName = value.ClientName;
			ParentId = value.ParentId;
		}
		#endregion methods
	}

	[Table("MailTo")]
	public class MailTo
	{
		#region properties
		#region property MailUserStatus
		/// <summary>
		/// Members take the values 0 to 8 in declaration order, and the integer Status stores these
		/// numbers.
		/// </summary>
		public enum MailUserStatus
		{
			[Description("En attente d'envoi")]
			None,
			[Description("Envoyé")]
			Sended,
			[Description("Désabonné")]
			Unsubscribed,
			[Description("Envoi en cours")]
			Waiting,
			[Description("Erreur inconnue, nouvelle tentative")]
			Error,
			[Description("Erreur sur le serveur mail, n'existe pas ou mal orthographié (ex : gmail.fr)")]
			MailServerError,
			[Description("L'adresse mail n'existe pas")]
			WrongAddress,
			[Description("Erreur boîte mail (ex : pleine, mail trop lourd)")]
			SoftError,
			[Description("Envoi en liste d'attente")]
			DeliveryPending
		}

		#endregion property MailUserStatus

		public int Id { get; set; }
		public int IdE { get; set; }
		public int MailCampaignId { get; set; }
		public string Mail { get; set; }
		public int Status { get; set; }
		/// <summary>
		/// Status_ casts the stored integer both ways with no range check, so a stored 12 reads
		/// back as an enum value that matches no member.
		/// </summary>
		[NotMapped]
		public MailUserStatus Status_ { get => (MailUserStatus)Status; set => Status = (int)value; }


		#endregion properties

		#region constructors
		public MailTo() { }

		public MailTo(int id, int idE, int mailCampaignId, string mail, int status)
		{
			Id = id;
			IdE = idE;
			MailCampaignId = mailCampaignId;
			Mail = mail;
			Status = status;
		}

		/// <summary>
		/// Leaves Id at 0; every other field comes from the arguments.
		/// </summary>
		public MailTo(int idE, int mailCampaignId, string mail, int status)
		{
			IdE = idE;
			MailCampaignId = mailCampaignId;
			Mail = mail;
			Status = status;
		}

		#endregion constructors
	}

	[Table("MailUnsubscribe")]
	public class MailUnsubscribeJson
	{
		#region properties

		public int Id { get; set; }
		public int MailProjectId { get; set; }
		public string Mail { get; set; }

		#endregion properties

		#region constructors

		public MailUnsubscribeJson() { }

		public MailUnsubscribeJson(int id, int mailProjectId, string mail)
		{
			Id = id;
			MailProjectId = mailProjectId;
			Mail = mail;
		}
		#endregion constructors
		#region methods
		/// <summary>
		/// Unlike MailProjectJson.Update, this copies every property, Id included.
		/// </summary>
		public void Update(MailUnsubscribeJson value)
		{
			Id = value.Id;
			MailProjectId = value.MailProjectId;
			Mail = value.Mail;
		}
		#endregion methods
	}

	public class CampaignEntityStatus
	{
		public int IdE { get; set; }
		public string FullName { get; set; }
		public string Mail { get; set; }
		public MailTo.MailUserStatus Status { get; set; }

		public CampaignEntityStatus() { }

		/// <summary>
		/// The nom argument is stored in FullName.
		/// </summary>
		public CampaignEntityStatus(int idE, string nom, string mail, MailTo.MailUserStatus status)
		{
			IdE = idE;
			FullName = nom;
			Mail = mail;
			Status = status;
		}
	}

	/// <summary>
	/// Pour la liste de destination>Selectionné
	/// </summary>
	public class MailsFromToSelect_Model : BaseObject
	{
		public int Id { get; set; }
		public bool Select { get; set; }
		public int IdFamily { get; set; }
		public string FullName { get; set; }
		public string Email { get; set; }

		public MailsFromToSelect_Model() : base(nameof(FullName))
		{
		}

		public MailsFromToSelect_Model(int id, int idFamily, string email, string fullName, bool select) : base(nameof(FullName))
		{
			Id = id;
			IdFamily = idFamily;
			Email = email;
			FullName = fullName;
			Select = select;
		}

		/// <summary>
		/// An empty or null FullName selects the placeholder label for families outside the filter.
		/// Example: FullName "A &amp; B" and Email "x@y" give "A &amp;amp; B" followed by the
		/// right-floated "[x@y]".
		/// </summary>
		public override string UnselectedItemToString()
		{
			// Entries without a name are families outside the current filter and get a placeholder
			// label. Name and email are HTML-encoded; Email.ToString() throws if it is null.
			if (string.IsNullOrEmpty(FullName))
				return "<span class=\"fst-italic\" style=\"font-weight:500;\">Famille hors filtre</span><span class=\"float-end\">[" + HttpUtility.HtmlEncode(Email.ToString()) + "]</span>";

			return HttpUtility.HtmlEncode(FullName) + " <span class=\"float-end\">[" + HttpUtility.HtmlEncode(Email.ToString()) + "]</span>";
		}

		/// <summary>
		/// Builds the same markup as UnselectedItemToString, so selected and unselected entries
		/// look alike.
		/// </summary>
		public override string SelectedItemToString()
		{
			if (string.IsNullOrEmpty(FullName))
				return "<span class=\"fst-italic\" style=\"font-weight:500;\">Famille hors filtre</span><span class=\"float-end\">[" + HttpUtility.HtmlEncode(Email.ToString()) + "]</span>";

			return HttpUtility.HtmlEncode(FullName) + " <span class=\"float-end\">[" + HttpUtility.HtmlEncode(Email.ToString()) + "]</span>";
		}

	}

	public class MailFilter
	{
		public int IdEnum { get; set; }
		public DateTime DateForFilterMin { get; set; }
		public DateTime DateForFilterMax { get; set; }

		public MailFilter() { }
		public MailFilter(int idEnum, DateTime dateForFilterMin, DateTime dateForFilterMax)
		{
			IdEnum = idEnum;
			DateForFilterMin = dateForFilterMin;
			DateForFilterMax = dateForFilterMax;
		}

		/// <summary>
		/// Returns an empty string when the minimum date is at or before DateHours.Date1900.
		/// Otherwise it returns the minimum date, followed by "-" and the maximum date only when
		/// the maximum is later, so equal dates give a single date. Dates use the current culture's
		/// short format.
		/// </summary>
		public string DateMinMaxStr()
		{
			if (DateForFilterMin <= DateHours.Date1900)
				return "";

			var txt = DateForFilterMin.ToShortDateString();

			if (DateForFilterMax > DateForFilterMin)
				txt += "-" + DateForFilterMax.ToShortDateString();

			return txt;
		}
	}

	public class MailCampaignTabJson
	{
		public MailCampaignJson[] MailCampaigns { get; set; }
		public int UpdatedId { get; set; }
	}

	#endregion MailSendingJsons

	/// <summary>
	/// Jsons pour NavBar.razor
	/// </summary>
	public class NavBarJson
	{
		#region NavJsons
		/// <summary>
		/// Both lists start empty, so callers can add items without a null check unless something
		/// later sets them to null.
		/// </summary>
		public List<NavBarItemJson> Items { get; set; } = [];
		public List<NavBarItemJson> RightItems { get; set; } = [];
		public int ScreenSelected { get; set; }
		public string User { get; set; } = "";
		public string CustName { get; set; } = "";
		public bool FranceConnect { get; set; }
		#endregion NavJsons

		/// <summary>
		/// Autorisé à accéder à son propre profil
		/// </summary>
		public bool ProfileAllowed { get; set; }

	}


	public class NavBarItemJson
	{

		public int Id { get; set; }
		/// <summary>
		/// Each ShouldSerialize method returns false when its property still holds its initial
		/// default. Id counts as set only when positive, so negative ids also report false.
		/// </summary>
		public bool ShouldSerializeId() { return Id > 0; }
		public string Label { get; set; } = "";
		public bool ShouldSerializeLabel() { return Label != ""; }
		public string ShortLabel { get; set; } = "";
		public bool ShouldSerializeShortLabel() { return ShortLabel != ""; }
		public string Link { get; set; } = "";
		public bool ShouldSerializeLink() { return Link != ""; }
		public string Icon { get; set; }
		/// <summary>
		/// Icon, Params and SpecStyle have no initializer, so a null value is unequal to "" and
		/// reports true.
		/// </summary>
		public bool ShouldSerializeIcon() { return Icon != ""; }
		public NavTypeMode NavType { get; set; }
		/// <summary>
		/// str is value 0, the default, and ShouldSerializeNavType returns false for it.
		/// </summary>
		public enum NavTypeMode
		{
			str,
			line,
			dropdown,
			dropdownwithsplit
		}
		public bool ShouldSerializeNavType() { return NavType != NavTypeMode.str; }
		public string Params { get; set; }
		public bool ShouldSerializeParams() { return Params != ""; }
		public string SpecStyle { get; set; }
		public bool ShouldSerializeSpecStyle() { return SpecStyle != ""; }
		public bool ShortLink { get; set; }
		public bool ForceReload { get; set; }

		/// <summary>
		/// The constructor below never fills this list, so drop-down children are added after
		/// construction.
		/// </summary>
		public List<NavBarItemJson> DropDownItems { get; set; } = [];

		public NavBarItemJson() { }
		/// <summary>
		/// SpecStyle is not a parameter and stays null. Params defaults to "" here, unlike with the
		/// parameterless constructor.
		/// </summary>
		public NavBarItemJson(string Label, string shortLabel, int Id = 0, string Link = "", string Icon = "", NavTypeMode NavType = NavTypeMode.str, bool ShortLink = false, string Params = "", bool forceReload = false)
		{
			this.Label = Label;
			this.ShortLabel = shortLabel;
			this.Id = Id;
			this.Link = Link;
			this.Icon = Icon;
			this.NavType = NavType;
			this.ShortLink = ShortLink;
			this.Params = Params;
			this.ForceReload = forceReload;
		}
		/// <summary>
		/// Encodes Params as UTF-8 bytes, then as Base64, so "ab" gives "YWI=". Params must be
		/// non-null, because Encoding.GetBytes throws on a null string and the parameterless
		/// constructor leaves Params null.
		/// </summary>
		public string ParamsStr()
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(Params));
		}


	}

}
