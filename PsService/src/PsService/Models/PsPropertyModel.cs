/*
 * Plain data node for one item in the takeoff tree. Id and ParentId are the sequential numbers
 * RecurseModel assigns, and -1 marks the root's parent.
 */
namespace PsService.Models
{
    using System.Collections.Generic;

    public class PsPropertyModel
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Guid { get; set; }
        public string ParentGuid { get; set; }
        public int Color { get; set; }
        public int Id { get; set; }
        public int ParentId { get; set; }
        public List<PsPropertyModel> ChildModels { get; set; }
    }
}
