/*
 * Packages the schools, services, periods and season dates offered for registration.
 * SchoolGroupJson forms a tree of groups through ParentId, ParentName and the Children and
 * ChildIds lists.
 */
using AmiLite;
using System;

namespace wPostGet_All
{
    public class SchoolsAndServicesAllJson
    {
        public DateBeginEnd SeasonDates { get; set; }
        public SchoolGroupJson[] AvailableSchools { get; set; }
        public ProfileServiceJson[] AvailableServices { get; set; }
        public ConfigPeriod_Json[] Periods { get; set; }
        public DateTime AboRenewDate { get; set; }
        public DateTime AboRegisterAdhDate { get; set; }
        public DateTime AboRegisterDate { get; set; }
        public string TextForAdd { get; set; }
        /// <summary>
        /// Sets only the three collections and the season dates. The other three dates keep
        /// DateTime.MinValue and TextForAdd stays null until they are set separately.
        /// </summary>
        public SchoolsAndServicesAllJson(SchoolGroupJson[] schoolGroups, ProfileServiceJson[] needsChoices, ConfigPeriod_Json[] periods, DateBeginEnd seasonDates)
        {
            AvailableSchools = schoolGroups;
            AvailableServices = needsChoices;
            Periods = periods;
            SeasonDates = seasonDates;
        }
        public SchoolsAndServicesAllJson()
        {}
    }
    public class SchoolGroupJson
    {
        public int Id { get; set; }
        public int NbInGroup { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public string ParentName { get; set; }
        public System.Collections.Generic.List<SchoolGroupJson> Children { get; set; }
        public System.Collections.Generic.List<int> ChildIds { get; set; }
        public SchoolGroupJson() { }
        /// <summary>
        /// Both constructors leave Children and ChildIds null, so code that walks the tree has to
        /// fill them or check them for null.
        /// </summary>
        public SchoolGroupJson(int id, int parentId, string name, string parentName)
        {
            Id = id;
            ParentId = parentId;
            Name = name;
            ParentName = parentName;
        }
    }
}
