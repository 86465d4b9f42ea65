/*
 * Describes a structure that a pre-registration can select: its id, name, town and Assmat flag.
 * NurseryPreRegJson reads the Assmat flag for its AssMatTown rule and for AssMatOnly.
 */
using AmiLite.Enums;

namespace wPostGet_All
{
    public class NurseryPreRegStructureJson
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string StructureTown { get; set; }
        public NonOui Assmat { get; set; }
        public NurseryPreRegStructureJson()
        {}
        public NurseryPreRegStructureJson(int id, string name,NonOui assmat,string structureTown)
        {
            Name = name;
            Id = id;
            Assmat = assmat;
            StructureTown = structureTown;
        }
    }
}
