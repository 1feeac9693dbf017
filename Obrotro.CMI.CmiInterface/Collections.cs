/*
 * Provides typed lists over CollectionBase, one per element type and all built the same way.
 * Constructors copy from an array or from another list of the same type, and the typed indexer
 * casts on read. Add, Insert and Remove go through CollectionBase's IList view, so its null and
 * range checks apply. AddRange calls the virtual Add once per item, so a subclass that overrides
 * Add sees every item added that way, but not items copied in by a constructor. Only the tree node
 * list adds sorting, which works on the inner list directly.
 */
using System;
using System.Collections;

namespace Obrotro.CMI.CmiInterface
{

    /// <summary>
    /// A strongly typed collection of ICmo objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfICmo : CollectionBase
    {
        public CollectionOfICmo() { }

        /// <summary>
        /// Copies references in source order, so both lists share the same element objects; a null
        /// source throws NullReferenceException at source.Count.
        /// </summary>
        public CollectionOfICmo(CollectionOfICmo source)
        {
            // With an empty source the loop never runs and the list starts empty.
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfICmo(ICmo[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// Reads and writes are range-checked against 0 to Count - 1 and throw
        /// ArgumentOutOfRangeException outside it; setting a null value throws
        /// ArgumentNullException from CollectionBase's validation.
        /// </summary>
        public ICmo this[int index] { get { return (ICmo)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// Returns the new item's zero-based position, which is the old Count: on a list of two
        /// items it returns 2.
        /// </summary>
        public virtual int Add(ICmo item) { return List.Add(item); }
        public virtual void AddRange(ICmo[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfICmo items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, ICmo item) { List.Insert(index, item); }
        public virtual void Remove(ICmo item) { List.Remove(item); }
        public bool Contains(ICmo item) { return List.Contains(item); }
        public int IndexOf(ICmo item) { return List.IndexOf(item); }
        public void CopyTo(ICmo[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of ICmiTask objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfICmiTask : CollectionBase
    {
        public CollectionOfICmiTask() { }

        /// <summary>
        /// Adds through List directly rather than the virtual Add, so a derived class that
        /// overrides Add does not see items copied in here.
        /// </summary>
        public CollectionOfICmiTask(CollectionOfICmiTask source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfICmiTask(ICmiTask[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public ICmiTask this[int index] { get { return (ICmiTask)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(ICmiTask item) { return List.Add(item); }
        /// <summary>
        /// Each item goes through this.Add, so overrides apply; if one item fails, for example a
        /// null element, the items before it stay in the list.
        /// </summary>
        public virtual void AddRange(ICmiTask[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfICmiTask items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, ICmiTask item) { List.Insert(index, item); }
        public virtual void Remove(ICmiTask item) { List.Remove(item); }
        /// <summary>
        /// A linear scan using Equals; a null item returns false rather than throwing.
        /// </summary>
        public bool Contains(ICmiTask item) { return List.Contains(item); }
        public int IndexOf(ICmiTask item) { return List.IndexOf(item); }
        public void CopyTo(ICmiTask[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of ICboType objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfICboType : CollectionBase
    {
        public CollectionOfICboType() { }

        public CollectionOfICboType(CollectionOfICboType source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// An empty array gives an empty list; any null element makes construction throw
        /// ArgumentNullException.
        /// </summary>
        public CollectionOfICboType(ICboType[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public ICboType this[int index] { get { return (ICboType)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(ICboType item) { return List.Add(item); }
        public virtual void AddRange(ICboType[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfICboType items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        /// <summary>
        /// Valid indexes run from 0 to Count inclusive: with three items, Insert(3, x) appends and
        /// Insert(4, x) throws ArgumentOutOfRangeException.
        /// </summary>
        public virtual void Insert(int index, ICboType item) { List.Insert(index, item); }
        public virtual void Remove(ICboType item) { List.Remove(item); }
        public bool Contains(ICboType item) { return List.Contains(item); }
        /// <summary>
        /// Returns -1 when the item is absent; a match is found by Equals, which only means the
        /// same reference if the element type keeps default equality.
        /// </summary>
        public int IndexOf(ICboType item) { return List.IndexOf(item); }
        public void CopyTo(ICboType[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of ICbo objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfICbo : CollectionBase
    {
        public CollectionOfICbo() { }

        public CollectionOfICbo(CollectionOfICbo source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfICbo(ICbo[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// Items added through CollectionBase's untyped IList view are only checked for null, not
        /// for type, so a foreign object there makes this getter throw InvalidCastException.
        /// </summary>
        public ICbo this[int index] { get { return (ICbo)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(ICbo item) { return List.Add(item); }
        public virtual void AddRange(ICbo[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfICbo items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        /// <summary>
        /// Removes only the first entry equal to the item; if there is none, CollectionBase throws
        /// ArgumentException instead of ignoring the call.
        /// </summary>
        public virtual void Insert(int index, ICbo item) { List.Insert(index, item); }
        public virtual void Remove(ICbo item) { List.Remove(item); }
        public bool Contains(ICbo item) { return List.Contains(item); }
        public int IndexOf(ICbo item) { return List.IndexOf(item); }
        /// <summary>
        /// The target array needs room from index onward: copying five items into an array of
        /// length six at index 2 needs slots 2 to 6, so it throws ArgumentException.
        /// </summary>
        public void CopyTo(ICbo[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of ICeo objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfICeo : CollectionBase
    {
        public CollectionOfICeo() { }

        /// <summary>
        /// The copy is independent in membership, so later adds or removes on either list do not
        /// affect the other, though the element objects stay shared.
        /// </summary>
        public CollectionOfICeo(CollectionOfICeo source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfICeo(ICeo[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public ICeo this[int index] { get { return (ICeo)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(ICeo item) { return List.Add(item); }
        public virtual void AddRange(ICeo[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfICeo items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        /// <summary>
        /// Later items move up one place: inserting c at 0 into [a, b] gives [c, a, b], so any
        /// index a caller holds shifts by one.
        /// </summary>
        public virtual void Insert(int index, ICeo item) { List.Insert(index, item); }
        /// <summary>
        /// A null item throws ArgumentNullException before any search is made.
        /// </summary>
        public virtual void Remove(ICeo item) { List.Remove(item); }
        public bool Contains(ICeo item) { return List.Contains(item); }
        public int IndexOf(ICeo item) { return List.IndexOf(item); }
        /// <summary>
        /// Overwrites array slots from index onward and leaves the rest of the array untouched.
        /// </summary>
        public void CopyTo(ICeo[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of ILegacyTool objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfILegacyTool : CollectionBase
    {
        public CollectionOfILegacyTool() { }

        public CollectionOfILegacyTool(CollectionOfILegacyTool source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfILegacyTool(ILegacyTool[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public ILegacyTool this[int index] { get { return (ILegacyTool)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// No duplicate check is made: adding the same object twice keeps two entries, and one
        /// Remove takes out only the first.
        /// </summary>
        public virtual int Add(ILegacyTool item) { return List.Add(item); }
        public virtual void AddRange(ILegacyTool[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfILegacyTool items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, ILegacyTool item) { List.Insert(index, item); }
        public virtual void Remove(ILegacyTool item) { List.Remove(item); }
        /// <summary>
        /// Contains, IndexOf and CopyTo are not virtual, so a derived class can change how items
        /// enter and leave, but not how they are found or copied out.
        /// </summary>
        public bool Contains(ILegacyTool item) { return List.Contains(item); }
        public int IndexOf(ILegacyTool item) { return List.IndexOf(item); }
        public void CopyTo(ILegacyTool[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of ICannedSearch objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfICannedSearch : CollectionBase
    {
        public CollectionOfICannedSearch() { }

        public CollectionOfICannedSearch(CollectionOfICannedSearch source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// The array is read once in index order and the list keeps that order; later changes to
        /// the array do not show in the list.
        /// </summary>
        public CollectionOfICannedSearch(ICannedSearch[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public ICannedSearch this[int index] { get { return (ICannedSearch)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(ICannedSearch item) { return List.Add(item); }
        public virtual void AddRange(ICannedSearch[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        /// <summary>
        /// Appends after existing items in source order: [a] plus [b, c] gives [a, b, c].
        /// </summary>
        public virtual void AddRange(CollectionOfICannedSearch items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, ICannedSearch item) { List.Insert(index, item); }
        /// <summary>
        /// Items after the removed one move down a place, so a loop over indexes that removes items
        /// must run from the end.
        /// </summary>
        public virtual void Remove(ICannedSearch item) { List.Remove(item); }
        public bool Contains(ICannedSearch item) { return List.Contains(item); }
        public int IndexOf(ICannedSearch item) { return List.IndexOf(item); }
        public void CopyTo(ICannedSearch[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IActiveContentTask objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIActiveContentTask : CollectionBase
    {
        /// <summary>
        /// Clear, Count, RemoveAt and enumeration come from CollectionBase; the members here add
        /// only the typed views.
        /// </summary>
        public CollectionOfIActiveContentTask() { }

        public CollectionOfIActiveContentTask(CollectionOfIActiveContentTask source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfIActiveContentTask(IActiveContentTask[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// The getter's cast is what makes reads typed; the setter replaces the entry at index
        /// without changing Count.
        /// </summary>
        public IActiveContentTask this[int index] { get { return (IActiveContentTask)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(IActiveContentTask item) { return List.Add(item); }
        public virtual void AddRange(IActiveContentTask[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfIActiveContentTask items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        /// <summary>
        /// Inserting at Count behaves like Add but returns nothing, so a caller that needs the
        /// position should use Add.
        /// </summary>
        public virtual void Insert(int index, IActiveContentTask item) { List.Insert(index, item); }
        public virtual void Remove(IActiveContentTask item) { List.Remove(item); }
        public bool Contains(IActiveContentTask item) { return List.Contains(item); }
        public int IndexOf(IActiveContentTask item) { return List.IndexOf(item); }
        public void CopyTo(IActiveContentTask[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IActiveContentControl objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIActiveContentControl : CollectionBase
    {
        /// <summary>
        /// Serialization stores the inner list, so every element held must itself be serializable
        /// or serialization fails.
        /// </summary>
        public CollectionOfIActiveContentControl() { }

        public CollectionOfIActiveContentControl(CollectionOfIActiveContentControl source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// A null array throws NullReferenceException at source.Length before anything is added.
        /// </summary>
        public CollectionOfIActiveContentControl(IActiveContentControl[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public IActiveContentControl this[int index] { get { return (IActiveContentControl)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(IActiveContentControl item) { return List.Add(item); }
        public virtual void AddRange(IActiveContentControl[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfIActiveContentControl items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, IActiveContentControl item) { List.Insert(index, item); }
        public virtual void Remove(IActiveContentControl item) { List.Remove(item); }
        public bool Contains(IActiveContentControl item) { return List.Contains(item); }
        public int IndexOf(IActiveContentControl item) { return List.IndexOf(item); }
        /// <summary>
        /// A null array throws ArgumentNullException and a negative index throws
        /// ArgumentOutOfRangeException; Count items are written starting at index.
        /// </summary>
        public void CopyTo(IActiveContentControl[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IAlertPrototype objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIAlertPrototype : CollectionBase
    {
        public CollectionOfIAlertPrototype() { }

        public CollectionOfIAlertPrototype(CollectionOfIAlertPrototype source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfIAlertPrototype(IAlertPrototype[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public IAlertPrototype this[int index] { get { return (IAlertPrototype)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// This is virtual and AddRange calls it, so an override that rejects an item by throwing
        /// stops AddRange part way.
        /// </summary>
        public virtual int Add(IAlertPrototype item) { return List.Add(item); }
        public virtual void AddRange(IAlertPrototype[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfIAlertPrototype items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, IAlertPrototype item) { List.Insert(index, item); }
        public virtual void Remove(IAlertPrototype item) { List.Remove(item); }
        /// <summary>
        /// Contains skips validation, so a null item yields false, while Remove with null throws.
        /// </summary>
        public bool Contains(IAlertPrototype item) { return List.Contains(item); }
        public int IndexOf(IAlertPrototype item) { return List.IndexOf(item); }
        public void CopyTo(IAlertPrototype[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IAlert2 objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIAlert2 : CollectionBase
    {
        public CollectionOfIAlert2() { }

        public CollectionOfIAlert2(CollectionOfIAlert2 source)
        {
            // Each element reference is added in turn through CollectionBase's checks; no element
            // object is cloned.
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfIAlert2(IAlert2[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// Reading index Count, for example index 3 of a three-item list, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IAlert2 this[int index] { get { return (IAlert2)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(IAlert2 item) { return List.Add(item); }
        public virtual void AddRange(IAlert2[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        /// <summary>
        /// Each item passes through the virtual Add, so a subclass that overrides Add sees every
        /// one of them.
        /// </summary>
        public virtual void AddRange(CollectionOfIAlert2 items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, IAlert2 item) { List.Insert(index, item); }
        public virtual void Remove(IAlert2 item) { List.Remove(item); }
        public bool Contains(IAlert2 item) { return List.Contains(item); }
        public int IndexOf(IAlert2 item) { return List.IndexOf(item); }
        /// <summary>
        /// Copies in list order, so array[index] receives item 0.
        /// </summary>
        public void CopyTo(IAlert2[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IWizardPage objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIWizardPage : CollectionBase
    {
        public CollectionOfIWizardPage() { }

        /// <summary>
        /// Order is kept, so pages copied here come out in the same sequence as in the source.
        /// </summary>
        public CollectionOfIWizardPage(CollectionOfIWizardPage source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfIWizardPage(IWizardPage[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public IWizardPage this[int index] { get { return (IWizardPage)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// The returned position holds only until an Insert or Remove before it shifts the items.
        /// </summary>
        public virtual int Add(IWizardPage item) { return List.Add(item); }
        public virtual void AddRange(IWizardPage[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfIWizardPage items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        /// <summary>
        /// A null item throws ArgumentNullException and nothing moves.
        /// </summary>
        public virtual void Insert(int index, IWizardPage item) { List.Insert(index, item); }
        public virtual void Remove(IWizardPage item) { List.Remove(item); }
        public bool Contains(IWizardPage item) { return List.Contains(item); }
        public int IndexOf(IWizardPage item) { return List.IndexOf(item); }
        /// <summary>
        /// Writes item 0 at array[index], item 1 at array[index + 1], and so on.
        /// </summary>
        public void CopyTo(IWizardPage[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IRollOverControl objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIRollOverControl : CollectionBase
    {
        public CollectionOfIRollOverControl() { }

        public CollectionOfIRollOverControl(CollectionOfIRollOverControl source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfIRollOverControl(IRollOverControl[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public IRollOverControl this[int index] { get { return (IRollOverControl)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(IRollOverControl item) { return List.Add(item); }
        /// <summary>
        /// Loops by index up to items.Length, so a null array throws NullReferenceException before
        /// anything is added.
        /// </summary>
        public virtual void AddRange(IRollOverControl[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfIRollOverControl items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, IRollOverControl item) { List.Insert(index, item); }
        /// <summary>
        /// Equality is decided by each element's Equals, so two distinct objects that compare equal
        /// are interchangeable here.
        /// </summary>
        public virtual void Remove(IRollOverControl item) { List.Remove(item); }
        public bool Contains(IRollOverControl item) { return List.Contains(item); }
        public int IndexOf(IRollOverControl item) { return List.IndexOf(item); }
        /// <summary>
        /// Throws ArgumentException when the array is too short from index onward, for example
        /// three items at index 1 of an array of length 3.
        /// </summary>
        public void CopyTo(IRollOverControl[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IIdentity objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIIdentity : CollectionBase
    {
        public CollectionOfIIdentity() { }

        /// <summary>
        /// Works for any CollectionOfIIdentity, including a subclass, because it reads through the
        /// typed indexer.
        /// </summary>
        public CollectionOfIIdentity(CollectionOfIIdentity source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfIIdentity(IIdentity[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public IIdentity this[int index] { get { return (IIdentity)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// A null item throws ArgumentNullException and the list is left unchanged.
        /// </summary>
        public virtual int Add(IIdentity item) { return List.Add(item); }
        public virtual void AddRange(IIdentity[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        public virtual void AddRange(CollectionOfIIdentity items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, IIdentity item) { List.Insert(index, item); }
        public virtual void Remove(IIdentity item) { List.Remove(item); }
        public bool Contains(IIdentity item) { return List.Contains(item); }
        /// <summary>
        /// A linear scan from index 0, so the first of several equal entries is the one reported.
        /// </summary>
        public int IndexOf(IIdentity item) { return List.IndexOf(item); }
        public void CopyTo(IIdentity[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IObjectPicker objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIObjectPicker : CollectionBase
    {
        public CollectionOfIObjectPicker() { }

        public CollectionOfIObjectPicker(CollectionOfIObjectPicker source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// A null array throws NullReferenceException; an empty one gives an empty list.
        /// </summary>
        public CollectionOfIObjectPicker(IObjectPicker[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public IObjectPicker this[int index] { get { return (IObjectPicker)this.List[index]; } set { List[index] = value; } }
        /// <summary>
        /// The list holds references only and never disposes the items it holds.
        /// </summary>
        public virtual int Add(IObjectPicker item) { return List.Add(item); }
        public virtual void AddRange(IObjectPicker[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        /// <summary>
        /// Items are taken one at a time in source order, so a failure part way leaves the earlier
        /// ones added.
        /// </summary>
        public virtual void AddRange(CollectionOfIObjectPicker items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, IObjectPicker item) { List.Insert(index, item); }
        public virtual void Remove(IObjectPicker item) { List.Remove(item); }
        public bool Contains(IObjectPicker item) { return List.Contains(item); }
        public int IndexOf(IObjectPicker item) { return List.IndexOf(item); }
        public void CopyTo(IObjectPicker[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of IColumnConfigItem objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfIColumnConfigItem : CollectionBase
    {
        public CollectionOfIColumnConfigItem() { }

        public CollectionOfIColumnConfigItem(CollectionOfIColumnConfigItem source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// Array order becomes list order, and the array itself is not kept, so changing it later
        /// does not change the list.
        /// </summary>
        public CollectionOfIColumnConfigItem(IColumnConfigItem[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        public IColumnConfigItem this[int index] { get { return (IColumnConfigItem)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(IColumnConfigItem item) { return List.Add(item); }
        public virtual void AddRange(IColumnConfigItem[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        /// <summary>
        /// Items are appended after any already present; an empty source leaves the list as it was.
        /// </summary>
        public virtual void AddRange(CollectionOfIColumnConfigItem items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, IColumnConfigItem item) { List.Insert(index, item); }
        /// <summary>
        /// Removal compares by Equals; to delete by position, use CollectionBase's RemoveAt
        /// instead.
        /// </summary>
        public virtual void Remove(IColumnConfigItem item) { List.Remove(item); }
        public bool Contains(IColumnConfigItem item) { return List.Contains(item); }
        public int IndexOf(IColumnConfigItem item) { return List.IndexOf(item); }
        /// <summary>
        /// With index 0 the array must be at least Count long; slots past Count are left untouched.
        /// </summary>
        public void CopyTo(IColumnConfigItem[] array, int index) { List.CopyTo(array, index); }
    }

    /// <summary>
    /// A strongly typed collection of CmoTreeNode objects.
    /// </summary>
    [Serializable()]
    public class CollectionOfCmoTreeNode : CollectionBase
    {
        public CollectionOfCmoTreeNode() { }

        /// <summary>
        /// Copies node references only, so a node changed through one list appears changed in the
        /// other, while sorting one list does not reorder the other.
        /// </summary>
        public CollectionOfCmoTreeNode(CollectionOfCmoTreeNode source)
        {
            for (int i = 0; i < source.Count; i++)
                this.List.Add(source[i]);
        }

        public CollectionOfCmoTreeNode(CmoTreeNode[] source)
        {
            for (int i = 0; i < source.Length; i++)
                this.List.Add(source[i]);
        }

        /// <summary>
        /// The setter goes through CollectionBase, so replacing a node with null throws
        /// ArgumentNullException.
        /// </summary>
        public CmoTreeNode this[int index] { get { return (CmoTreeNode)this.List[index]; } set { List[index] = value; } }
        public virtual int Add(CmoTreeNode item) { return List.Add(item); }
        public virtual void AddRange(CmoTreeNode[] items) { for (int i = 0; i < items.Length; i++) this.Add(items[i]); }
        /// <summary>
        /// Appends in source order; a later Sort rearranges these nodes together with the ones
        /// already present.
        /// </summary>
        public virtual void AddRange(CollectionOfCmoTreeNode items) { for (int i = 0; i < items.Count; i++) this.Add(items[i]); }
        public virtual void Insert(int index, CmoTreeNode item) { List.Insert(index, item); }
        public virtual void Remove(CmoTreeNode item) { List.Remove(item); }
        public bool Contains(CmoTreeNode item) { return List.Contains(item); }
        /// <summary>
        /// Returns -1 when the node is absent; after a Sort, positions found earlier no longer
        /// hold.
        /// </summary>
        public int IndexOf(CmoTreeNode item) { return List.IndexOf(item); }
        public void CopyTo(CmoTreeNode[] array, int index) { List.CopyTo(array, index); }

        /// <summary>Sorts the nodes in place with the comparer.</summary>
        public void Sort(IComparer comparer) { InnerList.Sort(comparer); }
    }
}
