/*
 * Bundles a pre-registration with what its edit screen works from: the questions, the structures
 * and children to choose from, ConjExistInDB, BeginDateMin and InterCommission_normal0_msg1_no2
 * for the validation.
 */
using AmiLite;
using MaliceLite;
using System;

namespace wPostGet_All
{
    public class NurseryPreRegEditJson
    {
        public NurseryPreRegJson NurseryPreReg { get; set; }
        public NurseryPreRegItem[] PreRegQuestions { get; set; }
        public NurseryPreRegStructureJson[] StructuresAll { get; set; }
        public ObjetIdPlus[] ChildsAll { get; set; }
        public bool ConjExistInDB { get; set; }
        public DateTime BeginDateMin { get; set; }
        public int InterCommission_normal0_msg1_no2 { get; set; }
    }
}
