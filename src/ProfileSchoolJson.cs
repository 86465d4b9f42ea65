/*
 * Carries a school id and name with a flag for pending database changes.
 */
namespace wPostGet_All
{
    public class ProfileSchoolJson
    {
        public int School { get; set; }
        public bool DBChangesPending { get; set; }
        public string SchoolName { get; set; }

        public ProfileSchoolJson() { }
    }
}
