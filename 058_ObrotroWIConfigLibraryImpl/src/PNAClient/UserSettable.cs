/*
 * Typed holders for settings a user may change, one for a boolean and one for a string. Each adds
 * a Value property to the UserSettable base, which supplies the Modifiable and ForceDefault flags.
 * Value is stored exactly as given, and the string holder accepts null.
 */
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient
{
    public class UserSettableBoolean : UserSettable, IUserSettableBoolean
    {
        bool val;

        public UserSettableBoolean() {}

        public bool Value
        {
            get
            {
                return val;
            }

            set
            {
                val = value;
            }
        }
    }

    public class UserSettableString : UserSettable, IUserSettableString
    {
        string val;

        public UserSettableString() {}

        public string Value
        {
            get
            {
                return val;
            }

            set
            {
                val = value;
            }
        }
    }
}
