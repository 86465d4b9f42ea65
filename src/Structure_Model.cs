/*
 * Structure_Model pairs a structure list with the services that structures can offer.
 * StructureJson holds one structure's contact and service data, can be copied memberwise, and
 * reports its missing fields as French messages.
 */
using AmiLite;
using AmiLite.Enums;
using System.Collections.Generic;

namespace wPostGet_All
{
    public class Structure_Model
    {
        public StructureJson[] Model { get; set; }
        public ObjetId[] Services { get; set; }
        public Structure_Model()
        { }
        public Structure_Model(StructureJson[] model, ObjetId[] services)
        {
            Model = model;
            Services = services;
        }
    }
    public class StructureJson
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string Mails { get; set; }
        public string ServicesId { get; set; }
        public string ServicesShow { get; set; }
        public NonOui Assmat { get; set; }
        public StructureJson()
        { }
        public StructureJson(int id, string name, string city, string mails, string servicesId, NonOui assmat)
        {
            Id = id;
            Name = name;
            City = city;
            Mails = mails;
            ServicesId = servicesId;
            Assmat = assmat;
        }
        /// <summary>
        /// MemberwiseClone copies each property value, so the copy shares the same string instances
        /// as the original.
        /// </summary>
        public StructureJson Clone()
        {
            return (StructureJson)this.MemberwiseClone();
        }
        /// <summary>
        /// Name and Mails are always required. ServicesId is required only when Assmat is Non, so
        /// an Assmat structure may have no service. An empty list means no rule failed.
        /// </summary>
        public List<string> GetListError()
        {
            var errors = new List<string>();
            if (string.IsNullOrEmpty(Name))
                errors.Add("Merci de renseigner le nom de la structure.");
            if (string.IsNullOrEmpty(Mails))
                errors.Add("Merci de renseigner au moins une adresse email pour cette structure.");
            if (string.IsNullOrEmpty(ServicesId)&& Assmat==NonOui.Non)
                errors.Add("Merci de renseigner au moins un service pour cette structure");
            return errors;
        }
    }
}
