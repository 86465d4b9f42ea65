/*
 * Carries a family's document view: the document tree, the uploaded files, sites and children
 * (valid and invalid) as id objects, two lists of needed files, and whether uploading is shown.
 */
namespace wPostGet_All
{
    public class FamilyDocumentsJson
    {
        public AmiLite.Base_ObjTree DocumentTree { get; set; }
        public List<EntityFileJson> UploadedFileList { get; set; }
        public AmiLite.ObjetId[] Sites { get; set; }                       // Sites pour l'enfant courant
        public AmiLite.ObjetId[] Childs { get; set; }
        public AmiLite.ObjetId[] InvalidChilds { get; set; }
        public List<FileNeededJson> FileNeededAboList { get; set; }
        public List<FileNeededJson> FileNeededNursList { get; set; }
        public bool UploadVisible { get; set; }
    }
}
