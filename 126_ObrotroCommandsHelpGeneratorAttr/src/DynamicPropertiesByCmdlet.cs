/*
 * Plain data holder pairing a cmdlet type with two string lists, Include and Exclude, all freely
 * settable.
 */
using System;
using System.Collections.Generic;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    public class DynamicPropertiesByCmdlet
    {
        public Type CmdletType { get; set; }

        public IEnumerable<string> Exclude { get; set; }

        public IEnumerable<string> Include { get; set; }
    }
}
