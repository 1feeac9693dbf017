/*
 * Gives CollectionBase a typed face for ButtonStripButton. Each member casts from or forwards to
 * the inner List, and Add returns the new item's index.
 */
using System;
using System.Collections;

namespace Obrotro.ObtaNo.Web.UI
{
	/// <summary>Provides a collection of ButtonStripButtons for use by the ButtonStrip html renderer.</summary>
	public class ButtonStripButtonCollection : CollectionBase
  {
    public ButtonStripButton this[int index]
    {
      get
      {
        // Items added through the base IList interface are not type-checked, so this cast throws
        // for a non-button item.
        return (ButtonStripButton) List[index];
      }
    }
    public int Add(ButtonStripButton value)
    {
      return (List.Add(value));
    }
    public bool Contains(ButtonStripButton value)
    {
      return (List.Contains(value));
    }
    public void CopyTo(ButtonStripButton[] buttons, int index)
    {
      List.CopyTo(buttons, index);
    }
    public int IndexOf(ButtonStripButton value)
    {
      return (List.IndexOf(value));
    }
    public void Insert(int index, ButtonStripButton value)
    {
      List.Insert(index, value);
    }
    public void Remove(ButtonStripButton value)
    {
      List.Remove(value);
    }
  }
}
