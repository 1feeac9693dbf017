/*
 * Contract for a configured authentication provider: ID, name, description, type, type display
 * name and default flag are settable, while Configuration is get-only, so its KeyValueCollection
 * settings are edited in place.
 */
namespace Obrotro.ObtaNo.BusinessLogic {
    public interface IAuthProviderEntity {
        KeyValueCollection Configuration {
            get;
        }

        string Description {
            get;
            set;
        }

        bool IsDefault {
            get;
            set;
        }

        string Name {
            get;
            set;
        }

        int ProviderID {
            get;
            set;
        }

        string ProviderType {
            get;
            set;
        }

        string ProviderTypeDisplayName {
            get;
            set;
        }
    }
}
