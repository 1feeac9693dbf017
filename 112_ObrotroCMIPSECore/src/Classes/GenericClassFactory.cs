namespace Obrotro.CMI.PSE.Core.Classes
{
    /// <summary>
    /// Creates the implementation TClass of the interface TInterface, so that callers hold only
    /// the interface.
    /// </summary>
    public class GenericClassFactory<TInterface, TClass> where TClass : TInterface, new()
    {
        public static TInterface CreateInstance()
        {
            return new TClass();
        }
    }
}
