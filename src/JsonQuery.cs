/*
 * Plain data classes for a school bus service: lines with timed routes, stops, carriers and
 * schools, a transport subscription request that ties a child, guardians, stops and lines to a
 * Sub140 record, and classes shaped like GeoJSON features. BusJson bundles lists of these objects
 * for one exchange. Each GetListError method checks the fields a form must fill and returns French
 * messages, and an empty list means the object passes. The Clone methods are shallow
 * MemberwiseClone copies, so a cloned Ligne shares its Trajet dictionary and its Transporteur
 * reference with the source.
 */
namespace wPostGet_All
{
    public class SupportJson
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// A bus line with its number, layer, path type, carrier reference and timed route. Trajet maps
    /// each passing time to a stop, so it holds one stop per time. Dictionary does not sort its
    /// keys, so a caller that wants the stops in time order has to sort them.
    /// </summary>
    public class Ligne
    {
        public int Id { get; set; }
        public string Numero { get; set; }
        public string Layer { get; set; }

        public PathType Type { get; set; }

        /// <summary>
        /// This is typed as AmiLite.ObjetId, not as the Transporteur class in this file.
        /// GetListError counts it as set only when its Objet string is non-empty.
        /// </summary>
        public AmiLite.ObjetId Transporteur { get; set; }

        public Dictionary<DateTime, ArretBus> Trajet { get; set; }

        public Ligne()
        {

        }

        /// <summary>
        /// Leaves Trajet null and Type and Layer at their defaults. GetListError reads
        /// Trajet.Count, so a route must be assigned before validation.
        /// </summary>
        public Ligne(int id, string numero, AmiLite.ObjetId transporteur)
        {
            this.Id = id;
            this.Numero = numero;
            this.Transporteur = transporteur;
        }
        public Ligne(int id, string numero, AmiLite.ObjetId transporteur, Dictionary<DateTime, ArretBus> trajet, PathType type, string layer)
        {
            this.Id = id;
            this.Numero = numero;
            this.Transporteur = transporteur;
            this.Trajet = trajet;
            this.Type = type;
            this.Layer = layer;
        }
        /// <summary>
        /// Same as the full constructor but with no carrier. Transporteur stays null, so
        /// GetListError reports the carrier as missing until it is set.
        /// </summary>
        public Ligne(int id, string numero, Dictionary<DateTime, ArretBus> trajet, PathType type, string layer)
        {
            this.Id = id;
            this.Numero = numero;
            this.Trajet = trajet;
            this.Type = type;
            this.Layer = layer;
        }

        /// <summary>
        /// Adds one message per failed rule, in a fixed order: number, carrier, route length, path
        /// type, passing times. Example: number "12", a null carrier, a one-stop route keyed by
        /// DateTime.MinValue and Type None give four messages, one for every rule except the
        /// number.
        /// </summary>
        public List<string> GetListError()
        {
            var errors = new List<string>() { };
            if (string.IsNullOrEmpty(this.Numero))
            {
                errors.Add("Merci de renseigner le nom de la ligne.");
            }
            if(this.Transporteur == null || string.IsNullOrEmpty(this.Transporteur.Objet))
            {
                errors.Add("Merci de renseigner le transporteur");

            }
            // A route needs a start and an end. Fewer than two stops fails this check, and a
            // two-stop route passes it.
            if (Trajet.Count < 2)
            {
                errors.Add("Merci de renseigner un trajet pour la ligne");
            }
            if (this.Type == PathType.None)
            {
                errors.Add("Merci de renseigner le type de trajet de la ligne");
            }
            // A stop without a passing time has the unset DateTime as its key.
            if(Trajet.ContainsKey(DateTime.MinValue))
            {
                errors.Add("Merci de renseigner les heures de passage pour chaque arrêt");
            }
            return errors;
        }

        /// <summary>
        /// Shallow copy. The clone and the source share one Trajet dictionary, so adding or
        /// removing a stop on either one changes both.
        /// </summary>
        public Ligne Clone()
        {
            return (Ligne)this.MemberwiseClone();
        }
    }

    public class ArretBus
    {
        public int Id { get; set; }
        public string Nom { get; set; }
        public string Ville { get; set; }
        public int CP { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public int Etablissement { get; set; }


        public DateTime Hour { get; set; }

        public PathType Type { get; set; }
        public ArretBus()
        {

        }
        public ArretBus(string nom, string ville)
        {
            this.Nom = nom;
            this.Ville = ville;
        }
        public ArretBus(int id,string nom, string ville, int cP, int etablissement, double longitude, double latitude,PathType type)
        {
            this.Id=id;
            this.Nom = nom;
            this.Ville = ville;
            this.CP = cP;
            this.Etablissement = etablissement;
            this.Longitude = longitude;
            this.Latitude = latitude;   
            this.Type = type;
        }
        /// <summary>
        /// Copies every field, then stamps the copy with the given passing time and leaves the
        /// source unchanged, so one stop can be placed at several times. The default argument is
        /// DateTime.MinValue, the same value that Ligne.GetListError reports as a missing passing
        /// time.
        /// </summary>
        public ArretBus Clone(DateTime hour = new DateTime())
        {
            var arret= (ArretBus)this.MemberwiseClone();
            arret.Hour = hour;
            return arret;
        }
        /// <summary>
        /// Nom is required. The town counts as missing when either Ville is empty or CP is 0, so
        /// both must be filled to clear the second message.
        /// </summary>
        public List<string> GetListError()
        {
            var errors=new List<string>() { };
            if(string.IsNullOrEmpty(this.Nom))
            {
                errors.Add("Merci de renseigner le nom de l'arrêt");
            }
            if(string.IsNullOrEmpty(this.Ville) || this.CP == 0)
            {
                errors.Add("Merci de renseigner la commune où se situe l'arrêt");
            }
            return errors;
        }
    }
    /// <summary>
    /// Describes either a carrier or, through TypeEtablissement, a school. BusJson keeps both its
    /// Transporteurs list and its Etablissements list as lists of this class.
    /// </summary>
    public class Transporteur
    {
        public int Id { get; set; }
        public string Nom { get; set; }
        public string Email { get; set; }

        public string Adresse { get; set; }

        public string Tel { get; set; }

        public SchoolType TypeEtablissement { get; set; }

        public Transporteur() { }

        /// <summary>
        /// Defaults TypeEtablissement to SchoolType.School, so objects built here pass the type
        /// check in GetListError. The other constructor takes the type explicitly.
        /// </summary>
        public Transporteur(int id, string nom, string email, string adresse, string tel)
        {
            this.Id = id;
            this.Nom = nom;
            this.Email = email;
            this.Adresse = adresse;
            this.Tel = tel;
            this.TypeEtablissement = SchoolType.School;
        }

        public Transporteur(int id, string nom, string email, string adresse, string tel,SchoolType typeEtablissement)
        {
            this.Id = id;
            this.Nom = nom;
            this.Email = email;
            this.Adresse = adresse;
            this.Tel = tel;
            this.TypeEtablissement = typeEtablissement;
        }

        /// <summary>
        /// Id, Nom, Email, Adresse and Tel are ints or immutable strings, so changing them on the
        /// copy leaves the source as it was.
        /// </summary>
        public Transporteur Clone()
        {
            return (Transporteur)this.MemberwiseClone();
        }

        /// <summary>
        /// Email and Tel are not checked. Only the name, the address and a chosen establishment
        /// type are required.
        /// </summary>
        public List<string> GetListError()
        {
            var errors=new List<string>() { };
            if(string.IsNullOrEmpty(this.Nom))
            {
                errors.Add("Merci de renseigner le nom");
            }
            if (string.IsNullOrEmpty(this.Adresse))
            {
                errors.Add("Merci de renseigner l'adresse");
            }
            if (this.TypeEtablissement == SchoolType.None)
            {
                errors.Add("Merci de renseigner le type d'établissement");
            }
            return errors;
        }
    }

    /// <summary>
    /// Each constructor fills only its own group of lists and leaves the others null rather than
    /// empty.
    /// </summary>
    public class BusJson
    {
        public List<Ligne> LignesBus { get; set; }

        public List<Transporteur> Transporteurs { get; set; }
        public List<ArretBus> Arrets { get; set; }
        public List<Transporteur> Etablissements { get; set; }
        public Sub140Json Contrat { get; set; }    
        public BusJson() { }

        public BusJson(List<Transporteur> transporteurs) 
        {
            this.Transporteurs = transporteurs;
        }
        public BusJson(List<ArretBus> arrets,List<Ligne> lignesBus, Sub140Json contrat)
        {
            this.Arrets = arrets ;
            this.LignesBus = lignesBus ;
            this.Contrat = contrat ;
        }

        public class BusChildJson
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Firstname { get; set; }
            public string Age { get; set; }
            public DateTime DateN { get; set; }
            /// <summary>
            /// Joins the first name, a space and the last name. A null part concatenates as an
            /// empty string, so a missing last name still leaves the trailing space.
            /// </summary>
            public string FirstnameName()
            {
                return this.Firstname + " " + this.Name;
            }
            public BusChildJson() { }
            public BusChildJson(string name, string firstname, DateTime dateN, int id, string age)
            {
                this.Name = name;
                this.Firstname = firstname;
                this.DateN = dateN;
                this.Id = id;
                this.Age = age;
            }
            public BusChildJson(string name, string firstname, int id)
            {
                this.Name = name;
                this.Firstname = firstname;
                this.Id = id;
            }
            /// <summary>
            /// Example: Firstname "A", Name "B" and Age "8" give "A B (8)".
            /// </summary>
            public override string ToString()
            {
                return this.FirstnameName() + " (" + this.Age + ")";
            }
        }

        public class BusFamilyJson
        {
            public int Id { get; set; }
            public string Surname { get; set; }
            public string Name { get; set; }
            public string NameConjoint { get; set; }
            public string Adresse { get; set; }
            public string Adr2 { get; set; }
            public string Town { get; set; }
            public string CP { get; set; }
            public string Mail { get; set; }
            public string Tel1 { get; set; }
            public string Tel2 { get; set; }

            public DateTime DateDemande { get; set; }

            public DateTime DateSouhaitee { get; set; }

            /// <summary>
            /// Starts as an empty list, but the constructors that take children replace it with
            /// whatever is passed, including null.
            /// </summary>
            public List<BusChildJson> Children { get; set; } = new List<BusChildJson>();
            public BusFamilyJson() { }

            public BusFamilyJson(int id)
            {
                this.Id = id;
            }
            /// <summary>
            /// Address form. It sets both address lines and Tel1 but leaves NameConjoint, Tel2 and
            /// both dates unset.
            /// </summary>
            public BusFamilyJson(int id, string surname, string name, string adresse,string adr2, string town, string cP, string tel1, string mail)
            {
                this.Id = id;
                this.Surname = surname;
                this.Name = name;
                this.Adresse = adresse;
                this.Adr2 = adr2;
                this.Town = town;
                this.CP = cP;
                this.Mail = mail;
                this.Tel1 = tel1;
            }
            public BusFamilyJson(int id, string surname, string name,string nameConjoint, string town, string cP,  string mail,string tel1,string tel2, List<BusChildJson> children)
            {
                this.Id = id;
                this.Surname = surname;
                this.Name = name;
                this.NameConjoint = nameConjoint;
                this.Town = town;
                this.CP = cP;
                this.Mail = mail;
                this.Tel1 = tel1;
                this.Tel2 = tel2;
                this.Children = children;
            }
            public BusFamilyJson(int id, string surname, string name, string nameConjoint, string town, string cP, string mail, string tel1, string tel2, DateTime dateDemande,DateTime dateSouhaitee, List<BusChildJson> children)
            {
                this.Id = id;
                this.Surname = surname;
                this.Name = name;
                this.NameConjoint = nameConjoint;
                this.Town = town;
                this.CP = cP;
                this.Mail = mail;
                this.Tel1 = tel1;
                this.Tel2 = tel2;
                this.DateDemande = dateDemande;
                this.DateSouhaitee = dateSouhaitee;
                this.Children = children;
            }
            /// <summary>
            /// &amp;&amp; binds tighter than ||, so this is true when Name is empty, or when
            /// Surname, Adresse, Town, Mail and Tel1 are all empty together. Example: a filled Name
            /// with only Town set returns false, while an empty Name returns true whatever else is
            /// filled.
            /// </summary>
            public bool AdrEmpty()
            {
                return this == null
                    || string.IsNullOrEmpty(this.Name)
                    || string.IsNullOrEmpty(this.Surname)
                        && string.IsNullOrEmpty(this.Adresse)
                        && string.IsNullOrEmpty(this.Town)
                        && string.IsNullOrEmpty(this.Mail)
                        && string.IsNullOrEmpty(this.Tel1);
            }
        }

        public class BusStructureJson
        {
            public string Name { get; set; }
            public string AssmatTown { get; set; }
            public int Id { get; set; }
            public AmiLite.Enums.NonOui Assmat { get; set; }

            public BusStructureJson()
            {
            }
            public BusStructureJson(int id) 
            {
                this.Id = id;
            }

            public BusStructureJson(int id, string name, AmiLite.Enums.NonOui assmat)
            {
                this.Name = name;
                this.Id = id;
                this.Assmat = assmat;
            }
        }
    }
    /// <summary>
    /// A transport request as edited in a form: the Sub140 record in A140 plus the child, up to two
    /// guardians, two stops, the lines and the period dates. A140 starts as a new Sub140, but Child
    /// starts null, and GetListError reads Child.Id.
    /// </summary>
    public class Sub140Json
    {
        public int Id { get; set; }
        public bool Enabled { get; set; } = true;
        public decimal Amount { get; set; } 
        public decimal Balance { get; set; }
        public decimal BalanceMin { get; set; }
        public DateTime RulesBeginDate { get; set; }
        public DateTime PayBeginDate { get; set; }

        public Sub140 A140 { get; set; } = new Sub140();

        public BusJson.BusChildJson Child { get; set; }

        public BusJson.BusFamilyJson Responsable { get; set; }

        public BusJson.BusFamilyJson SecondResponsable { get; set; }


        public ArretBus Depart1 { get; set; }

        public ArretBus Arret2 { get; set; }


        public Ligne[] LigneBus { get; set; }
        public int GovId { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }



        public Sub140Json() { }
        /// <summary>
        /// Route-oriented constructor. It sets the child, the stops and the lines but not Id or the
        /// guardians.
        /// </summary>
        public Sub140Json(BusJson.BusChildJson child, Sub140 a140,ArretBus depart1, ArretBus arret2,Ligne[] ligneBus, DateTime rulesBeginDate, DateTime payBeginDate, int govId, DateTime beginDate, DateTime endDate)
        {
            this.Child = child ;
            this.A140 = a140 ;
            this.Depart1 = depart1;
            this.Arret2 = arret2 ;
            this.LigneBus = ligneBus ;
            this.PayBeginDate = payBeginDate;
            this.RulesBeginDate = rulesBeginDate;
            this.GovId = govId;
            this.BeginDate = beginDate;
            this.EndDate = endDate;
        }
        /// <summary>
        /// Family-oriented constructor. It sets Id and both guardians but leaves Depart1, Arret2
        /// and LigneBus null.
        /// </summary>
        public Sub140Json(int id, BusJson.BusChildJson child,BusJson.BusFamilyJson responsable,BusJson.BusFamilyJson secondResponsable, Sub140 a140, DateTime rulesBeginDate, DateTime payBeginDate, int govId,DateTime beginDate, DateTime endDate)
        {
            this.Id = id;
            this.Child = child ;
            this.Responsable = responsable ;
            this.SecondResponsable = secondResponsable;
            this.A140 = a140 ;
            this.PayBeginDate = payBeginDate;
            this.RulesBeginDate = rulesBeginDate;
            this.GovId = govId;
            this.BeginDate = beginDate;
            this.EndDate = endDate;
        }

        /// <summary>
        /// Checks the whole request against A140: a child id, start and arrival stop ids with at
        /// least one line, a grade with a school town, and bank details for monthly payment. A
        /// PaymentMode of None is not reported here. Example: Child.Id 5, BusDepart 3 and BusArrive
        /// 0 give the route message.
        /// </summary>
        public List<string> GetListError()
        {
            var errors = new List<string>() { };
            if(this.Child.Id == 0)
            {
                errors.Add("Merci de renseigner l'enfant concerné par la demande");
            }
            if(this.A140.BusDepart == 0 || this.A140.BusArrive == 0 || this.A140.BusLines.Count==0)
            {
                errors.Add("Merci de renseigner le trajet de l'enfant");
            }
            if(this.A140.Classe == Sub140.Grade.None || string.IsNullOrEmpty(this.A140.VilleEtablissement))
            {
                errors.Add("Merci de renseigner l'établissement et la classe de l'enfant");
            }
            // Only the ten-instalment mode needs IBAN and BIC. The card and town-hall modes skip
            // this check.
            if(this.A140.PaymentMode==Sub140.TransportContract_Payment.MonthlyPayment)
            {
                if(string.IsNullOrEmpty(this.A140.IBAN) || string.IsNullOrEmpty(this.A140.BIC))
                    errors.Add("Merci de renseigner votre RIB");
            }
            return errors;
        }
        /// <summary>
        /// Requires a chosen payment mode and, for MonthlyPayment, both IBAN and BIC. The same RIB
        /// message can come from this method and from GetListError.
        /// </summary>
        public List<string> GetListErrorPayment()
        {
            var errors = new List<string>() { };
            if (this.A140.PaymentMode == Sub140.TransportContract_Payment.None )
            {
                errors.Add("Merci de choisir votre mode de paiement");
            } 
            if (this.A140.PaymentMode == Sub140.TransportContract_Payment.MonthlyPayment)
            {
                if (string.IsNullOrEmpty(this.A140.IBAN) || string.IsNullOrEmpty(this.A140.BIC))
                    errors.Add("Merci de renseigner votre RIB");
            }
            return errors;
        }
    }
    public class Properties
    {
        public string name { get; set; }
        public string layer { get; set; }
        public string description { get; set; }
        public string type { get; set; }
    }
    public class Geometry
    {
        public string type { get; set; }
        /// <summary>
        /// Typed as List&lt;object&gt; because GeoJSON nests coordinates to a depth that depends on
        /// the geometry type: a Point holds one position, a LineString holds a list of positions.
        /// </summary>
        public List<object> coordinates { get; set; }
    }
    public class Feature
    {
        public string type { get; set; }
        public Properties properties { get; set; }
        public Geometry geometry { get; set; }
    }

    /// <summary>
    /// The lowercase names match GeoJSON member names, so a serializer that keeps property names as
    /// written maps them without renaming.
    /// </summary>
    public class GeoJson
    {
        public string type { get; set; }
        public List<Feature> features { get; set; }
    }
}
