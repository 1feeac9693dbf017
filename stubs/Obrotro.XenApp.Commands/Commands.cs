// Stand-in for the farm's PowerShell command library (Obrotro.XenApp.Commands): the cmdlets that the XenApp
// activity library runs, working on the farm of the MetaFrameCOM stand-in (FarmStore: the servers that
// joined it, their zones, folders, load evaluators and published applications).
using System;
using System.Collections;
using System.Linq;
using System.Management.Automation;
using MetaFrameCOM;

namespace Obrotro.XenApp.Commands
{
    /// <summary>Get-XAServer: the farm's servers, those named, or those that match every filter given.</summary>
    [Cmdlet(VerbsCommon.Get, "XAServer")]
    public class GetXAServerCommand : Cmdlet
    {
        [Parameter(Position = 0)]
        public string[] ServerName { get; set; }

        [Parameter]
        public string ZoneName { get; set; }

        [Parameter]
        public string FolderPath { get; set; }

        [Parameter]
        public string LoadEvaluatorName { get; set; }

        /// <summary>The servers that publish this application.</summary>
        [Parameter]
        public string BrowserName { get; set; }

        /// <summary>The servers given (read again from the farm).</summary>
        [Parameter(ValueFromPipeline = true)]
        public XAServer[] InputObject { get; set; }

        protected override void ProcessRecord()
        {
            MetaFrameFarmClass farm = new MetaFrameFarmClass();
            farm.Initialize(MetaFrameObjectType.MetaFrameWinFarmObject);
            string[] names = ServerName ?? (InputObject == null ? null : InputObject.Select(s => s.ServerName).ToArray());
            // A named server whose file is written joins the farm when it is first named.
            foreach (string name in names ?? new string[0])
                new MetaFrameServerClass().Initialize(MetaFrameObjectType.mfObjServer, name);
            foreach (IMetaFrameServer6 server in (IEnumerable)farm.Servers)
            {
                IMetaFrameLoadEvaluator evaluator = server.AttachedLE as IMetaFrameLoadEvaluator;
                XAServer found = new XAServer
                {
                    ServerName = server.ServerName,
                    ZoneName = server.ZoneName,
                    LoadEvaluatorName = evaluator == null ? null : evaluator.LEName
                };
                if ((names == null || names.Contains(found.ServerName, StringComparer.OrdinalIgnoreCase))
                    && Matches(ZoneName, found.ZoneName) && Matches(FolderPath, server.ParentFolderDN) && Matches(LoadEvaluatorName, found.LoadEvaluatorName)
                    && (BrowserName == null || ((IEnumerable)server.Applications).Cast<IMetaFrameApplication>().Any(a => Matches(BrowserName, a.BrowserName))))
                    WriteObject(found);
            }
        }

        private static bool Matches(string filter, string value)
        {
            return filter == null || string.Equals(filter, value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
