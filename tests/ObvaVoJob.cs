using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A copy of the stand-in's sample job in a file of the test's own, with the ObvaVo process
    /// running (started by the stand-in's script) while the test needs it.
    /// </summary>
    public sealed class ObvaVoJob : IDisposable
    {
        private readonly Process _process;

        public ObvaVoJob(bool running = true)
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "job.xml"), JobFile, true);
            // A new ObvaVo run: nothing listens to its events yet.
            typeof(ObvaVo9.ObvaVo).GetField("JobClosed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Environment.SetEnvironmentVariable("OBVAVO_JOB", JobFile);
            if (!running) return;
            _process = Process.Start("bash", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "run-obvavo.sh"));
            for (var i = 0; i < 100 && !Process.GetProcesses().Any(p => p.ProcessName.Contains("PLANSW")); i++)
                Thread.Sleep(50);
        }

        public string JobFile { get; } = Path.GetTempFileName();

        public XElement Read() => XElement.Load(JobFile);

        public XElement Item(string name) => Read().Descendants("Item").FirstOrDefault(x => (string)x.Attribute("Name") == name);

        public static string Formula(XElement item, string property) =>
            (string)item?.Elements("Property").FirstOrDefault(p => (string)p.Attribute("Name") == property)?.Attribute("Formula");

        public void Dispose()
        {
            _process?.Kill();
            _process?.WaitForExit();
        }
    }
}
