/*
 * Declares an interface that supplies an error's component name and error text.
 */
namespace Obrotro.CMI.CdfExtension
{
    internal interface IErrorString
    {
        string GetErrorComponentName();
        string GetErrorString();
    }
}
