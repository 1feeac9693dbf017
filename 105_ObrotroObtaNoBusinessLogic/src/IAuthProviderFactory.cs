/*
 * Builds auth provider entities by type string, and an untyped provider dictionary.
 */
using System.Collections;

namespace Obrotro.ObtaNo.BusinessLogic {
    public interface IAuthProviderFactory {
        IAuthProviderEntity CreateAuthProvider(string providerType);
        IDictionary CreateAuthProviderCollection();
    }
}
