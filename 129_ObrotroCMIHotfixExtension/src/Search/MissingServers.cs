/*
 * Reports the servers that lack the hotfix named by the search's match string. It collects the
 * servers under the search roots from the hotfix library, asks the library which of them lack the
 * match, and sends one result object per such server to the progress service in a single update.
 */
using System.Collections.Specialized;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes;

namespace Obrotro.CMI.HotfixExtension.Search
{
    public class MissingServers : BaseSearch
    {
        public MissingServers()
        {
        }

        #region ISearch Members

        public override int Priority
        {
            get { return 0; }
        }

        public override string Name
        {
            get { return LocalisedString.Load(LocalisedString.EX_GLOBAL, "$ServersWithoutHotfix"); }
        }

        public override SearchStatus Search(ISearchContext ctx, ICmiExtension extension)
        {
            StringDictionary servers = null;

            ISearchProgressService progress = ctx.GetService(typeof(ISearchProgressService)) as ISearchProgressService;

            CollectionOfICmo roots = ctx.Roots.GetRoots(extension) as CollectionOfICmo;
            // When the only root has type HOTFIXMANAGEMENT, the whole supported tree is searched,
            // wrapped in a one-item collection so GetServers takes the same argument type in both
            // branches.
            if(roots.Count == 1 && roots[0].CboType.Name == "HOTFIXMANAGEMENT") // querying entire location
            {
                CollectionOfCmoTreeNode supportedTree = new CollectionOfCmoTreeNode();
                supportedTree.Add(HotfixExtension.Extension.SupportedTree);
                servers = HotfixExtension.Extension.HotfixLibrary.GetServers(supportedTree);
            }
            else
            {
                servers = HotfixExtension.Extension.HotfixLibrary.GetServers(roots);
            }

            // A null server map ends the search with NoProvider before any result is reported.
            if(servers == null)
            {
                return SearchStatus.NoProvider;
            }
            
            // Only the dictionary's values are passed, so its keys play no part in the match.
            StringCollection listofServers = HotfixExtension.Extension.HotfixLibrary.GetServerWithoutHotfix(ctx.TheMatchString, servers.Values);
            
            CollectionOfICmo results = new CollectionOfICmo();

            foreach(string server in listofServers)
            {
                // Each result gets a fresh one-element path holding the match string.
                StringCollection path = new StringCollection();
                path.Add(ctx.TheMatchString);
                results.Add(new MissingServerHotfixesCmo(server, path));
            }
            progress.Update(results);

            return SearchStatus.Success;
        }
        #endregion
    }
}
