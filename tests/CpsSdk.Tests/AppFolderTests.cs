/*
 * Runs against a farm connection opened locally. One test creates a folder under the root
 * application folder and reads it back. The other test deletes the same folder through two objects
 * read separately. Open returns a connection that the caller must dispose. Each folder name
 * carries a fresh GUID, so repeated runs against the same farm never clash.
 */
using System;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;
using Xunit;

namespace CpsSdk.Tests
{
    public class AppFolderTests
    {
        private static FarmConnection Open()
        {
            FarmConnection connection = new FarmConnection();
            connection.OpenLocal();
            return connection;
        }

        [Fact]
        public void CreatedFolderIsSeenUnderItsParentByTheNextRead()
        {
            using (FarmConnection connection = Open())
            {
                Farm farm = connection.GetFarm();
                AppFolder folder = connection.CreateObject<AppFolder>();
                folder.ParentFolderTypedKey = farm.RootAppFolderTypedKey;
                folder.Name = "Office " + Guid.NewGuid().ToString("N");
                folder.Save();

                AppFolder root = connection.GetObject(farm.RootAppFolderTypedKey);
                Assert.Contains(folder.TypedKey, root.SubFolderTypedKeys);
                AppFolder reread = connection.GetObject(folder.TypedKey);
                // The DN joins the parent's path, Applications, to the folder name with a slash.
                Assert.Equal("Applications/" + folder.Name, reread.DN);
            }
        }

        [Fact]
        public void DeletingAFolderTwiceReportsTheFarmsResultCode()
        {
            using (FarmConnection connection = Open())
            {
                Farm farm = connection.GetFarm();
                AppFolder folder = connection.CreateObject<AppFolder>();
                folder.ParentFolderTypedKey = farm.RootAppFolderTypedKey;
                folder.Name = "Temp " + Guid.NewGuid().ToString("N");
                folder.Save();
                // A second object for the same key, read before the delete, so its own Delete
                // reaches a folder that is already gone.
                AppFolder again = connection.GetObject(folder.TypedKey);
                folder.Delete();

                ServerException e = Assert.Throws<ServerException>(() => again.Delete());
                // The farm's failure arrives as an inner exception with a non-zero code, and no
                // per-object exceptions are attached.
                ImaException inner = Assert.IsType<ImaException>(e.InnerException);
                Assert.NotEqual(0, inner.ErrorCode);
                Assert.Null(e.ObjectExceptions);
            }
        }
    }
}
