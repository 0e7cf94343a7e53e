/*
 * Shows the job's item models as a fully expanded tree keyed by item GUID. Selecting a node loads
 * that item's property names and clears any chosen property. Picking a list entry sets
 * PropertyName, which callers read with ItemGuid after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PsService;
using PsService.Models;

namespace TorsaLix.Forms
{
    /// <summary>
    /// The job's takeoff tree; the chosen item and one of its properties.
    /// </summary>
    public partial class ExistingItemsForm : Form
    {
        private readonly ObvavoService _obvavoService;

        public ExistingItemsForm(ObvavoService obvavoService, List<PsPropertyModel> models)
        {
            _obvavoService = obvavoService;
            InitializeComponent();
            // A null model list gives an empty tree instead of failing in AddNodes.
            AddNodes(treeItems.Nodes, models ?? new List<PsPropertyModel>());
            treeItems.ExpandAll();
        }

        public string ItemGuid { get; private set; }

        public string PropertyName { get; private set; }

        private static void AddNodes(TreeNodeCollection nodes, IEnumerable<PsPropertyModel> models)
        {
            foreach (var model in models)
            {
                // Recurses into ChildModels, so the tree mirrors the model hierarchy at any depth.
                AddNodes(nodes.Add(model.Guid, model.Name).Nodes, model.ChildModels);
            }
        }

        private void treeItems_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ItemGuid = e.Node.Name;
            PropertyName = null;
            listBoxProperties.Items.Clear();
            listBoxProperties.Items.AddRange(_obvavoService.GetPropertyNames(ItemGuid).ToArray());
        }

        private void listBoxProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            PropertyName = listBoxProperties.SelectedItem as string;
        }
    }
}
