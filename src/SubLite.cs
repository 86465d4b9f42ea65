/*
 * A lightweight summary of one subscription: id, service code and name, service type, validity
 * period and a Valid flag. Clone returns a shallow MemberwiseClone copy.
 */
using AmiLite.Enums;

namespace wPostGet_All
{
    public class SubLite
    {
        public int Id { get; set; }
        public string ServiceCode { get; set; }
        public string Service { get; set; }
        public ServiceType ServiceType { get; set; }

        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool Valid { get; set; }

        public SubLite() { }

        public SubLite(int id) 
        {
            this.Id = id;
        }

        /// <summary>
        /// The parameter order differs from the property order: serviceType comes before
        /// serviceCode and service.
        /// </summary>
        public SubLite(int id, ServiceType serviceType, string serviceCode, string service, DateTime beginDate, DateTime endDate, bool valid)
        {
            this.Id = id;
            this.ServiceCode = serviceCode;
            this.ServiceType = serviceType;
            this.Service = service;
            this.BeginDate = beginDate;
            this.EndDate = endDate;
            this.Valid = valid;
        }

        public SubLite Clone()
        {
            return (SubLite)this.MemberwiseClone();
        }


    }
}
