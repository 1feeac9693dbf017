/*
 * Contract for looking up dynamic property lists by cmdlet and noun, and for listing provider item
 * types.
 */
using System.Collections.Generic;

namespace Obrotro.Commands.HelpGenerator.Attributes
{
    public interface IProviderHelp
    {
        DynamicPropertiesByCmdlet GetDynamicPropertyFromCmdlet(string provCmdlet, string noun);

        IEnumerable<string> ProviderItemTypes { get; }
    }
}
