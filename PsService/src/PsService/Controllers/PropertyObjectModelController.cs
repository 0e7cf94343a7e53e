/*
 * Builds a nested tree of property models from the item hierarchy reached through the ObvaVo
 * object, and reads a single model or a list of property names by item GUID. GetJobTakeoffModel
 * resets the shared ModelIndex counter and starts RecurseModel at the chosen root. RecurseModel
 * walks depth-first, numbering each item it keeps and nesting its children in ChildModels. Item
 * walks sit between BeginUpdate and EndUpdate, and EndUpdate is in a finally block so it runs even
 * when a call throws.
 */
using System.Collections.Generic;
using System;
using ObvaVo9;
using PsService.Models;
using PsService.Helpers;

namespace PsService.Controllers
{
  public class PropertyObjectModelController : IDisposable
  {
    public PropertyObjectModelController(ObvaVo obvavo, bool connected)
    {
      Obvavo = obvavo;
      IsConnected = connected;
    }

    private ObvaVo Obvavo { get; }

    private bool IsConnected { get; }

    /// <summary>
    /// Next Id to hand out. It is shared across the recursive calls, so ids follow depth-first
    /// pre-order: root 0, its first child 1, that child's first child 2.
    /// </summary>
    private int ModelIndex { get; set; }


    private void RecurseModel(IItem itm, ICollection<PsPropertyModel> models, int parentId)
    {
      PsPropertyModel model = null;
      // Only folders and takeoff items are kept. Any other item returns below, which drops its
      // whole subtree.
      if (itm.ItemType == "Folder" || itm.GetPropertyResultAsBoolean("IsTakeoffItem"))
      {
        model = itm.ToPropertyModel();
        model.Id = ModelIndex++;
        model.ParentId = parentId;
        models.Add(model);
      }

      if (model == null)
      {
        return;
      }

      var modelType = itm.GetPropertyResultAsString("Type", "");
      // For example, "New Area" becomes "Area". Values outside the five listed names map to
      // "Other".
      modelType = modelType.Replace("New ", string.Empty).Trim();
      var digType = "Other";
      if (modelType == "Area" || modelType == "Linear" || modelType == "Segment" || modelType == "Count" || modelType == "Folder")
      {
        digType = modelType;
      }

      model.Type = digType;

      // Items without children, such as a takeoff item with no takeoff yet, end here with their
      // type set.
      if (!itm.HasChildren())
      {
        return;
      }

      for (int i = 0, count = itm.ChildCount(); i < count; i++)
      {
        RecurseModel(itm[i], model.ChildModels, model.Id);
      }
    }

    public List<PsPropertyModel> GetJobTakeoffModel(string itemGuid)
    {
      var models = new List<PsPropertyModel>();
      // When not connected this returns null. When connected but no job is open it returns an
      // empty list.
      if (!IsConnected)
        return null;

      if (!Obvavo.IsJobOpen()) return models;
      try
      {
        Obvavo.BeginUpdate();
        var mainItem = Obvavo.GetItem(itemGuid);
        var type = mainItem.GetPropertyResultAsString("Type");
        if (type == "Job")
        {
          mainItem = mainItem.GetItem("Takeoff");
        }
        ModelIndex = 0;
        RecurseModel(mainItem, models, -1);
      }
      finally
      {
        Obvavo.EndUpdate();
      }

      return models;
    }

    public PsPropertyModel GetPropertyModel(string itmGuid)
    {
      return Obvavo.GetItem(itmGuid).ToPropertyModel();
    }

    public List<string> GetPropertyNames(string itemGuid)
    {
      var names = new List<string>();
      var itm = Obvavo.GetItem(itemGuid);
      var count = itm.PropertyCount();
      try
      {
        Obvavo.BeginUpdate();
        for (int i = 0; i < count; i++)
        {
          names.Add(itm.get_PropertyItem(i).Name);
        }
      }
      finally
      {
        Obvavo.EndUpdate();
      }

      return names;
    }

    public void Dispose()
    {
    }
  }
}
