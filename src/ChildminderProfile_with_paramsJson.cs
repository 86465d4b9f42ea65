/*
 * Wraps a childminder profile with a session debug flag and passes validation through to the
 * wrapped profile.
 */
namespace wPostGet_All
{
    public class ChildminderProfile_with_paramsJson
    {
        public ChildminderProfileJson ChildminderProfile { get; set; }
        public bool SessionDebug { get; set; }


        // ******************************************************************
        public ChildminderProfile_with_paramsJson() { }

        // ******************************************************************
        public ChildminderProfile_with_paramsJson(ChildminderProfileJson childminderProfile)
        {
            ChildminderProfile = childminderProfile;
        }


        // ******************************************************************
        public List<string> GetErrorList(bool isManager)
        {
            // This only delegates to the wrapped profile. The parameterless constructor leaves
            // ChildminderProfile null, so it must be assigned before this call, or the call throws
            // NullReferenceException.
            return ChildminderProfile.GetErrorList(isManager);
        }
    }
}
