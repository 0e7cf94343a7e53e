using System;
using ExcelConnectService;
using PsService;

namespace ExcelImport
{
    public partial class ExcelImport:IDisposable
    {
        /// <summary>
        /// Only the Import overload with no arguments uses these services; the file path overload
        /// opens its own Excel and ObvaVo instances.
        /// </summary>
        public ExcelImport(ExcelService excelService, ObvavoService psService)
        {
            ExcelService = excelService;
            PsService = psService;
        }
       

        private ExcelService ExcelService { get; set; }

        private ObvavoService PsService { get; set; }

        public void Import(string filePath)
        {
            // The file path constructor never sets the services, so this import talks to ObvaVo
            // directly, through the overload that takes the progress form.
            var importService = new ImportService(filePath);
            importService.ImportToObvaVo(null);
        }

        public void Import()
        {
            var importService = new ImportService(ExcelService, PsService);
            importService.ImportToObvaVo();
        }

        public void Dispose()
        {
        }
    }
}
