/*
 * Holds one browse facet as a record that cannot change after construction, and a typed list of
 * facets built on CollectionBase. The collection casts on every read, and Add returns the index of
 * the new entry.
 */
using System.Collections;

namespace Obrotro.ObtaNo.BusinessLogic {
    /// <summary>
    /// A browse facet: a named dimension of the browse tree and the term it starts from.
    /// </summary>
    public class BrowseFacet {
        private int _facetID;
        private string _name;
        private int _rootTermID;
        private string _localizedName;

        public BrowseFacet(int facetID, string name, int rootTermID, string localizedName) {
            _facetID = facetID;
            _name = name;
            _rootTermID = rootTermID;
            _localizedName = localizedName;
        }

        public int FacetID { get { return _facetID; } }
        public string Name { get { return _name; } }
        public int RootTermID { get { return _rootTermID; } }
        public string LocalizedName { get { return _localizedName; } }
    }

    public class BrowseFacetCollection : CollectionBase {
        public BrowseFacet this[int index] {
            get {
                // The cast throws InvalidCastException if an object of another type was added
                // through CollectionBase's untyped IList interface.
                return (BrowseFacet) List[index];
            }
        }

        public int Add(BrowseFacet facet) {
            return List.Add(facet);
        }
    }
}
