/*
 * Maps an ObvaVo9 item into the service's own types. It builds either a PsPropertyModel node with
 * an empty child list, or a SwiftToken describing one property of the item at a given sheet and
 * range. The third helper reports whether a matching process is running.
 */
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using ObvaVo9;
using PsService.Models;
using PsTokenService;

namespace PsService.Helpers
{
    public static class ItemExtensions
    {
        public static PsPropertyModel ToPropertyModel(this ObvaVo9.IItem itm)
        {

            var model = new PsPropertyModel
            {
                Name = itm.Name,
                Guid = itm.GUID(),
                ParentGuid = itm.ParentItem().GUID(),
                Color = itm.GetPropertyResultAsInteger("Color"),
                ChildModels = new List<PsPropertyModel>(),
            };

            return model;
        }

        public static SwiftToken ToComment(this ObvaVo9.IItem itm, string sheetName, string address, string propertyName)
        {
            var digType = "Other";
            // Unlike RecurseModel, this reads ItemType rather than the "Type" property. The same
            // five names are kept and anything else is reported as "Other".
            if (itm.ItemType == "Area" || 
                itm.ItemType == "Linear" ||
                itm.ItemType == "Segment" || 
                itm.ItemType == "Count" ||
                itm.ItemType == "Folder")
            {
                digType = itm.ItemType;
            }

            var comment = new SwiftToken
            {
                PsData = bool.TrueString,
                Color = itm.GetPropertyResultAsInteger("Color"),
                Description = itm.GetPropertyResultAsString("Description", ""),
                DigitizerType = digType,
                Name = itm.Name,
                Path = itm.GUID(),
                PropertyFormula = itm.GetPropertyFormula(propertyName),
                PropertyName = propertyName,
                Value = itm.GetPropertyResultAsString(propertyName, ""),
                Range = address,
                SheetName = sheetName
            };
            return comment;
        }

        public static bool ObvaVoIsRunning(this ObvavoService connection)
        {
            // The answer comes from the machine's process list by substring match, so any process
            // whose name contains the text counts.
            return Process.GetProcesses().Any(x => x.ProcessName.Contains("PLANSW"));
        }

    }
}
