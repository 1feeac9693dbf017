/*
 * Finds the search roots whose names contain the context's match string, ignoring case, and
 * reports them to the progress service in batches of up to 64. A true result from an update ends
 * the search as Terminated. Otherwise the leftover matches are reported and the search returns
 * Completed.
 */
using System.Text.RegularExpressions;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Localisation;


namespace Obrotro.CMI.CmiFramework.ExtSearches
{
    public class DiscoveredObjectsByName : BaseSearch
    {
        private const int BATCH_SIZE = 64;
        public DiscoveredObjectsByName()
        {}

        public override SearchStatus Search(ISearchContext ctx, ICmiExtension extension)
        {
            ISearchProgressService psrv = ctx.GetService(typeof(ISearchProgressService)) as ISearchProgressService;
            CollectionOfICmo discTreeCmos = ctx.Roots.GetRoots() as CollectionOfICmo;
            CollectionOfICmo cmos = new CollectionOfICmo();
            try
            {
                foreach (ICmo cmo in discTreeCmos)
                {
                    // Escaping makes the match string literal, so "a.b" matches only a real dot,
                    // anywhere in the name.
                    if (Regex.Match(cmo.Name, Regex.Escape(ctx.TheMatchString), 
                        RegexOptions.Compiled | RegexOptions.IgnoreCase).Success)
                    {
                        cmos.Add(cmo);

                        // When the 64th match is added, the batch is sent and a fresh collection
                        // starts the next one.
                        if (cmos.Count >= BATCH_SIZE)
                        {
                            if (psrv.Update(cmos))
                            {
                                // search terminated
                                return SearchStatus.Terminated;
                            }
                            else
                            {
                                cmos = new CollectionOfICmo();
                            }
                        }
                    }
                }
            }
            catch { }

            // The final partial batch is reported, and its result is not checked.
            if (cmos.Count > 0) psrv.Update(cmos);

            return SearchStatus.Completed;
        }

        public override string Name
        {
            get { return _loc("$DiscoveredObjectsByName"); }
        }

        public override int Priority
        {
            get { return int.MaxValue; }
        }

        private static string _loc(string id)
        {
            return LocalisedString.Load("Framework_", id);
        }
    }
}
