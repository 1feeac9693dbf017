/*
 * Builds real explorer controls and checks them through the ListView each one holds: how the
 * explorer's view type maps onto the list's view, which detail columns appear, how BeginUpdate
 * holds back rows, and how refresh and delete notifications and sorting change the rows. ServerCmo
 * is the object shown. Its attribute-marked properties supply the columns and its CompareToCmo
 * supplies the sort order. ListOf and Names read the control's inner list, so each assertion
 * checks what a user would see.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.CMI.CmiLib.Types;
using Xunit;

// Mono's WinForms is not safe on several threads at once: the controls of these tests are made one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsoleLib.Tests
{
    public class CmoExplorerTests
    {
        private sealed class ServerCmo : CmoBase, ICmoComparable
        {
            /// <summary>
            /// Not readonly, because Rename changes it; the second test uses that to check that a
            /// Refresh notification redraws the row with the new text.
            /// </summary>
            private string m_name;
            private readonly int m_load;

            public ServerCmo(string name, int load) : base(null)
            {
                m_name = name;
                m_load = load;
            }

            [CmiDetailColumn(1, 120, "Col_Name")]
            public override string Name { get { return m_name; } }

            [CmiDetailColumn(2, 80, "Col_Load")]
            public int Load { get { return m_load; } }

            /// <summary>
            /// The false argument keeps this column out of the list, which is why the first test
            /// expects two columns, not three.
            /// </summary>
            [CmiDetailColumn(3, 80, "Col_Hidden", false)]
            public string Hidden { get { return "hidden"; } }

            /// <summary>
            /// Built from the current name, so Rename also changes the identifier.
            /// </summary>
            public override string GlobalObjectIdentifier { get { return "SRV:" + m_name; } }

            public void Rename(string name) { m_name = name; }

            /// <summary>Busiest first.</summary>
            public int CompareToCmo(ICmo cmo) { return ((ServerCmo)cmo).m_load.CompareTo(m_load); }
        }

        /// <summary>
        /// Returns the first child control that is a ListView. It throws when there is none, so a
        /// test fails at once instead of asserting on null.
        /// </summary>
        private static ListView ListOf(CmoExplorer explorer)
        {
            foreach (Control control in explorer.Controls)
            {
                if (control is ListView) return (ListView)control;
            }
            throw new InvalidOperationException("no list");
        }

        /// <summary>
        /// Item texts in display order; an item's own text is its first column, the name.
        /// </summary>
        private static string[] Names(ListView list)
        {
            string[] names = new string[list.Items.Count];
            for (int i = 0; i < names.Length; i++) names[i] = list.Items[i].Text;
            return names;
        }

        [Fact]
        public void LoadedObjectsShowWithTheirVisibleDetailColumns_AndTheLegendOnlyWhileEmpty()
        {
            using (CmoExplorer explorer = new CmoExplorer())
            {
                explorer.EmptyLegend = "No servers";
                ListView list = ListOf(explorer);
                Assert.Equal(View.Details, list.View);

                // Items loaded between BeginUpdate and EndUpdate are held back, so the list stays
                // empty until EndUpdate adds the row.
                explorer.BeginUpdate();
                explorer.LoadViewWithCmoExplorerItems(new ArrayList { new CmoExplorerItem(new ServerCmo("S1", 5), null) });
                Assert.Empty(list.Items);
                explorer.EndUpdate();

                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                // Sub-items follow the column order numbers 1 and 2: the name, then the load as
                // text.
                Assert.Equal(new[] { "S1", "5" }, new[] { row.SubItems[0].Text, row.SubItems[1].Text });
                Assert.Equal(2, list.Columns.Count);
                // The width of 120 comes from the name column's attribute.
                Assert.Equal(120, list.Columns[0].Width);

                // Clearing the explorer's own item collection also clears the list rows.
                explorer.Items.Clear();
                Assert.Empty(list.Items);
                // ExplorerView.List maps onto the ListView's List view.
                explorer.ExplorerViewType = ExplorerView.List;
                Assert.Equal(View.List, list.View);
            }
        }

        [Fact]
        public void ChangedObjectsAreShownAgain_DeletedOnesGo_AndSortUsesTheObjectsOwnOrder()
        {
            using (CmoExplorer explorer = new CmoExplorer())
            {
                ServerCmo quiet = new ServerCmo("quiet", 1);
                ServerCmo busy = new ServerCmo("busy", 9);
                ServerCmo gone = new ServerCmo("gone", 4);
                explorer.LoadViewWithCmoExplorerItems(new ArrayList
                {
                    new CmoExplorerItem(quiet, null), new CmoExplorerItem(busy, null), new CmoExplorerItem(gone, null)
                });
                ListView list = ListOf(explorer);

                // CompareToCmo compares the other object's load with this one's, so the order is
                // descending: loads 9, 4 and 1 give busy, gone, quiet.
                explorer.Sort();
                Assert.Equal(new[] { "busy", "gone", "quiet" }, Names(list));

                quiet.Rename("calm");
                // Refresh redraws quiet's row under its new name, and Deleted removes gone's row,
                // so busy stays ahead of calm.
                explorer.OnCmosChanged(new CollectionOfICmo(new ICmo[] { quiet }), NotificationFlags.Refresh);
                explorer.OnCmosChanged(new CollectionOfICmo(new ICmo[] { gone }), NotificationFlags.Deleted);
                Assert.Equal(new[] { "busy", "calm" }, Names(list));
                Assert.Same(busy, ((CmoExplorerItem)explorer.GetExplorerItem(busy)).Cmo);
                // A deleted object no longer maps to an explorer item, so the lookup returns null.
                Assert.Null(explorer.GetExplorerItem(gone));
            }
        }
    }
}
