/*
 * Gathers the data a new pre-registration form starts from: family and child ids, the selectable
 * structures, children and questions, and the BeginDateMin and InterCommission_normal0_msg1_no2
 * values.
 */
using AmiLite;
using MaliceLite;
using System;
using System.Linq;

namespace wPostGet_All
{
    public class NurseryPreRegNew_AllJson
    {
        public int FamilyId { get; set; }
        public int ChildId { get; set; }
        public NurseryPreRegStructureJson[] StructuresAll { get; set; }
        public NurseryPreRegItem[] PreRegQuestions { get; set; }
        public ObjetIdPlus[] ChildsAll { get; set; }
        public bool ConjExistInDB { get; set; }
        public int AssMatId { get; set; }
        public bool FromManager { get; set; }
        public bool RespWork { get; set; }
        public bool Conj { get; set; }
        public bool ConjWork { get; set; }
        public DateTime BeginDateMin { get; set; }
        public int InterCommission_normal0_msg1_no2 { get; set; }

        /// <summary>
        /// Single throws InvalidOperationException when no child, or more than one child, in
        /// ChildsAll has that id. The childId must therefore match exactly one entry.
        /// </summary>
        public ObjetIdPlus localSelectedChild(int childId)
        {
            return ChildsAll.Where(x => x.Id == childId).Single();
        }
    }
}
