using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using ObvaVo9;
using PsService.Constants;
using PsService.Controllers;
using PsService.Helpers;
using PsService.Models;
using PsTokenService;
using PsTokenService.Extensions;

namespace PsService
{
    /// <summary>
    /// The add-in's view of ObvaVo and its open job. The tokens are the ones the workbook side
    /// shares.
    /// </summary>
    public class ObvavoService : INotifyPropertyChanged
    {
        private const string ExcelWorkbookId = "ExcelWorkbookID";
        private const string SwiftExcel = "Swift Excel";
        private bool _isConnected;

        public ObvavoService(SwiftTokens comments)
        {
            Comments = comments;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private SwiftTokens Comments { get; }

        private ObvaVo Obvavo { get; set; }

        private IItem Job => Obvavo?.GetItem(@"\Job");

        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                _isConnected = value;
                OnPropertyChanged();
            }
        }

        public bool IsObvaVoProcessRunning => this.ObvaVoIsRunning();

        public bool HasOpenJob => Obvavo != null && Obvavo.IsJobOpen();

        public string ActiveJobName => Job?.GetPropertyResultAsString(ObvavoConstants.Name) ?? string.Empty;

        public string ActiveJobPath => Job?.FullPath() ?? string.Empty;

        public string ActiveJobGuid => Job?.GUID() ?? string.Empty;

        public List<PsPropertyModel> ActiveJobModel
        {
            get
            {
                using (var controller = new PropertyObjectModelController(Obvavo, IsConnected))
                    return controller.GetJobTakeoffModel(ActiveJobGuid);
            }
        }

        public List<string> GetPropertyNames(string itemGuid)
        {
            using (var controller = new PropertyObjectModelController(Obvavo, IsConnected))
                return controller.GetPropertyNames(itemGuid);
        }

        /// <summary>
        /// Attaches to ObvaVo and listens to its job events; with a job GUID, that job becomes the
        /// open one. False when ObvaVo doesn't run or the job can't be opened.
        /// </summary>
        public bool Connect(string jobGuid)
        {
            Disconnect();
            if (!IsObvaVoProcessRunning) return false;
            Obvavo = new ObvaVo();
            Obvavo.OnJobClose += Obvavo_OnJobClose;
            if (!string.IsNullOrEmpty(jobGuid) && !Obvavo.OpenJob(jobGuid)) return false;
            IsConnected = true;
            return true;
        }

        public void Disconnect()
        {
            if (Obvavo != null) Obvavo.OnJobClose -= Obvavo_OnJobClose;
            Obvavo = null;
            IsConnected = false;
        }

        private void Obvavo_OnJobClose()
        {
            OnPropertyChanged("JobClosed");
        }

        public string GetItemGuid(string path) => GetItemById(path)?.GUID();

        public IItem GetItemById(string pathOrGuid) => Obvavo?.GetItem(pathOrGuid);

        /// <summary>
        /// The open job carries a mark while a workbook is connected to it.
        /// </summary>
        public bool GetJobConnectionStatus() => Job?.GetPropertyResultAsBoolean(ExcelWorkbookId) ?? false;

        public void SetJobConnectionStatus(bool connected) => Job?.SetPropertyFormula(ExcelWorkbookId, connected.ToString());

        public void RemoveActiveWbId() => Job?.DeleteProperty(ExcelWorkbookId);

        public SwiftToken ItemToComment(string itemGuid, string sheetName, string address, string propertyName)
        {
            var item = GetItemById(itemGuid);
            var token = item.ToComment(sheetName, address, propertyName);
            token.Group = token.Path;
            Record(item, token);
            return token;
        }

        /// <summary>
        /// Records the token on its item, in the hidden property an import writes for its cell.
        /// </summary>
        private static void Record(IItem item, SwiftToken token)
        {
            var property = item.NewProperty($"{token.SheetName}{token.Range}", token.ToTokenString());
            property.UserLocked = true;
            property.UserHidden = true;
            property.Group = SwiftExcel;
        }

        public void UpdateComment(string itemPath)
        {
            var item = GetItemById(itemPath);
            if (item == null) return;
            foreach (var token in Comments.Tokens.Where(x => x.Path == itemPath))
                Record(item, token);
        }

        /// <summary>
        /// Removes the item's record of the token; every record of the item when tokenGuid is null.
        /// </summary>
        public void RemoveCommentFromItem(string itemPath, string tokenGuid)
        {
            var item = GetItemById(itemPath);
            if (item == null) return;
            var records = Enumerable.Range(0, item.PropertyCount()).Select(i => item.get_PropertyItem(i))
                .Where(p => p.Group == SwiftExcel && (tokenGuid == null || p.Formula.Contains($"TokenGuid={tokenGuid}")))
                .Select(p => p.Name).ToList();
            records.ForEach(item.DeleteProperty);
        }

        /// <summary>
        /// A new item of that type under \Job\Takeoff named token.Name, the token filled from it and
        /// recorded on it. Returns the item's GUID, empty when no job is open.
        /// </summary>
        public string CreateAndRecord(string itemType, SwiftToken token, bool startTakeoff)
        {
            var takeoff = GetItemById($@"\Job\{ObvavoConstants.Takeoff}");
            if (takeoff == null) return string.Empty;
            var item = takeoff.NewItem(itemType, token.Name);
            var filled = item.ToComment(token.SheetName, token.Range, ObvavoConstants.Qty);
            token.Path = filled.Path;
            token.Group = token.Group ?? filled.Path;
            token.PsData = filled.PsData;
            token.DigitizerType = filled.DigitizerType;
            token.Color = filled.Color;
            token.Description = filled.Description;
            token.PropertyName = filled.PropertyName;
            token.PropertyFormula = filled.PropertyFormula;
            token.Value = filled.Value;
            Record(item, token);
            if (startTakeoff) Obvavo.StartTakeoff(token.Path);
            return token.Path;
        }

        /// <summary>
        /// Takeoff continues on the token's item; returns the item's GUID.
        /// </summary>
        public string ContinueWith(SwiftToken token)
        {
            Obvavo?.StartTakeoff(token.Path);
            return GetItemGuid(token.Path);
        }

        public string GetPropertyResultFromItem(string path, string propertyName) =>
            GetItemById(path)?.GetPropertyResultAsString(propertyName) ?? string.Empty;

        /// <summary>
        /// Page name to page GUID, for the pages that hold the takeoff of the token's item.
        /// </summary>
        public SortedList<string, string> GetPagesFromComment(SwiftToken token)
        {
            var pages = new SortedList<string, string>();
            var item = GetItemById(token.Path);
            for (int i = 0, count = item?.ChildCount() ?? 0; i < count; i++)
            {
                if (!item[i].GetPropertyResultAsBoolean(ObvavoConstants.IsSection)) continue;
                var page = GetItemById(item[i].GetPropertyResultAsString(ObvavoConstants.PageGuid));
                if (page != null && !pages.ContainsKey(page.Name)) pages.Add(page.Name, page.GUID());
            }
            return pages;
        }

        public void GoToPage(string pageGuid) => Obvavo?.ShowPage(pageGuid);

        /// <summary>
        /// Reads each token's value again from its item.
        /// </summary>
        public void SyncData()
        {
            foreach (var token in Comments.Tokens.ToList())
            {
                token.Value = GetPropertyResultFromItem(token.Path, token.PropertyName);
                Comments.Add(token);
            }
            OnPropertyChanged("ItemChanged");
        }

        public void SendObvaVoToFront() => Obvavo?.BringObvavoToFront();
    }
}
