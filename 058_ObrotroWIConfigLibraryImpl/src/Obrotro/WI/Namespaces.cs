// Obrotro.WI.Shared.XML is named by a using line in the client and authentication files, but none of
// them uses a type from it; declaring the namespace lets those lines stand.
namespace Obrotro.WI.Shared.XML
{
}

// The same holds for Obrotro.WI.ConfigLibraryIfs in the 4.6 and 5.0 client templates.
namespace Obrotro.WI.ConfigLibraryIfs
{
}

// And for Obrotro.WI.ConfigLibraryImpl.Authentication.Server in PNAClient.cs.
namespace Obrotro.WI.ConfigLibraryImpl.Authentication.Server
{
}
