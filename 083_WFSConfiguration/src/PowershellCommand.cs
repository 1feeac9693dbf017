namespace WFSConfiguration
{
    using System;
    using System.Collections.ObjectModel;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;

    /// <summary>
    /// One cmdlet with its parameters, run on a runspace. A parameter whose value is null (or all
    /// of them, when values is null) is passed as a switch. Run keeps the failure instead of
    /// throwing it: Succeeded tells whether the cmdlet ran without error, GetLastException gives the
    /// exception or the last error record's exception.
    /// </summary>
    public class PowershellCommand
    {
        private readonly Runspace runspace;
        private readonly string cmdletName;
        private readonly string[] parameterNames;
        private readonly object[] parameterValues;
        private Exception lastException;

        public PowershellCommand(Runspace runspace, string cmdletName, string[] parameterNames, object[] parameterValues)
        {
            this.runspace = runspace;
            this.cmdletName = cmdletName;
            this.parameterNames = parameterNames ?? new string[0];
            this.parameterValues = parameterValues;
        }

        public bool Succeeded
        {
            get { return lastException == null; }
        }

        public Exception GetLastException()
        {
            return lastException;
        }

        /// <summary>Runs the cmdlet; its output, or null when it failed to run.</summary>
        public Collection<PSObject> Run()
        {
            lastException = null;
            try
            {
                using (Pipeline pipeline = runspace.CreatePipeline())
                {
                    Command command = new Command(cmdletName);
                    for (int i = 0; i < parameterNames.Length; i++)
                    {
                        object value = parameterValues == null ? null : parameterValues[i];
                        if (value == null)
                            command.Parameters.Add(parameterNames[i]);
                        else
                            command.Parameters.Add(parameterNames[i], value);
                    }
                    pipeline.Commands.Add(command);
                    Collection<PSObject> results = pipeline.Invoke();
                    foreach (object error in pipeline.Error.ReadToEnd())
                    {
                        ErrorRecord record = ((PSObject)error).BaseObject as ErrorRecord;
                        if (record != null)
                            lastException = record.Exception;
                    }
                    return results;
                }
            }
            catch (Exception e)
            {
                lastException = e;
                return null;
            }
        }
    }
}
