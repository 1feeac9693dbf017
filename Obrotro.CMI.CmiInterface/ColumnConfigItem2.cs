namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// A column of a view that the user can not hide.
    /// </summary>
    public interface IColumnConfigItem2 : IColumnConfigItem
    {
        bool AlwaysVisible { get; }
    }
}
