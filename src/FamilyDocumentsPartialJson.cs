/*
 * Carries only the uploaded files and the two needed-file lists, a subset of what
 * FamilyDocumentsJson holds.
 */
namespace wPostGet_All
{
    public class FamilyDocumentsPartialJson
    {
        public List<EntityFileJson> UploadedFileList { get; set; }
        public List<FileNeededJson> FileNeededAboList { get; set; }
        public List<FileNeededJson> FileNeededNursList { get; set; }
    }
}
