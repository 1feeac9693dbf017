/*
 * Two flags for special folder redirection, with Enabled reading and writing the provideToAll
 * field. There is no constructor, so both start false.
 */
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class SpecialFolderRedirection : ISpecialFolderRedirection
    {
        bool customizable;
        bool provideToAll;

        public bool Customizable
        {
            get
            {
                return customizable;
            }

            set
            {
                customizable = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return provideToAll;
            }

            set
            {
                provideToAll = value;
            }
        }
    }
}
