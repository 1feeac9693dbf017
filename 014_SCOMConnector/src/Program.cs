/*
 * Runs the connector as a command-line tool. It reads slash-prefixed switches and validates them,
 * then connects to the management group named after /rms and looks up the server monitoring class.
 * It then builds an event from the switches and inserts it on the matching monitored server. Each
 * step needs the previous one's result, and each helper logs its own failure and returns null or
 * false, so Main only maps those outcomes to exit code 1. The using block disposes the connector
 * on every return path.
 */
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using System.Diagnostics;

namespace SCOMConnector
{
    class Program
    {

        static int Main(string[] args)
        {

            using (SCOMConnector ObtaNoConnector = new SCOMConnector())
            {

                // No arguments were specified. Exit.
                if (args.Length == 0)
                {
                    System.Console.WriteLine(ObtaNoConnector.help);
                    ObtaNoConnector.WriteEvent((long)MessageIds.NoArguments, EventLogEntryType.Error);
                    return 1;
                }
                // Help was specified.  Print help and exit.
                if (args[0] == "/?" || args[0] == "help" || args[0] == "/help" || args[0] == "?" )
                {
                    System.Console.WriteLine(ObtaNoConnector.help);
                    return 0;
                }
                List<string> argsList = new List<string>();
                foreach (string s in args)
                {
                    // Only switch names are lowercased, so /RMS matches the lowercase names the
                    // validator compares against while values keep their case, e.g. "/Text" "Disk
                    // Full" becomes "/text" "Disk Full".
                    if (s.StartsWith("/"))
                    {
                        argsList.Add(s.ToLowerInvariant());
                    }
                    else
                    {
                        argsList.Add(s);
                    }
                }
                try
                {
                    if (ObtaNoConnector.ValidateArgs(argsList))
                    {
                        // ValidateArgs has already required /rms followed by a non-switch value,
                        // so the index plus one is in range.
                        ManagementGroup sourceRMS = ObtaNoConnector.ConnectToManagementGroup(argsList[argsList.IndexOf("/rms") + 1]);
                        if (sourceRMS == null) {
                            return 1;
                        }
                        MonitoringClass CtxServerClass = ObtaNoConnector.GetCtxServerClass(sourceRMS);
                        if (CtxServerClass == null)
                        {
                                return 1;
                        }
                        CustomMonitoringEvent ObtaNoAlert = ObtaNoConnector.CreateSCOMEvent(argsList);
                        if (ObtaNoAlert == null)
                        {
                            return 1;
                        }
                        ObtaNoConnector.InsertSCOMEvent(sourceRMS, CtxServerClass, ObtaNoAlert);
                    }
                    else
                    {
                        return 1;
                    }
                }
                catch (Exception e)
                {
                    // Exceptions that escape the helpers' own handlers are logged here as a
                    // generic failure.
                    ObtaNoConnector.WriteEvent((long)MessageIds.GenericException, EventLogEntryType.Error, e.Message);
                    return 1;
                }
            }
            // Also reached when no monitored server matched the device, because InsertSCOMEvent
            // logs that case rather than throwing.
            return 0;
        }
    }
}
