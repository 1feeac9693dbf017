/*
 * Declares a list-view comparer contract carrying the column, sort direction and comparison kind
 * to use, plus enums for sort kinds and dialog answers.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    public interface ICustomListViewComparer : IComparer
    {
        int Column { get; set; }
        SortOrder SortOrder { get; set; }
        SortType SortType { get; set; }
    }

    public enum SortType
    {
        String = 0,
        Numeric = 1,
        Date = 2
    }

    public enum DialogAction
    {
        Yes = 0,
        YesToAll = 1,
        No = 2,
        NoToAll = 3,
        Cancel = 4,
    }
}
