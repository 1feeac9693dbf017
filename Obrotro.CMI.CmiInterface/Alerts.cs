using System;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// The object whose alerts are asked for, e.g. a farm.
    /// </summary>
    public interface IAlertScope
    {
        string Name { get; }
    }

    /// <summary>
    /// A kind of alert an extension can raise, with its state and knowledge base article.
    /// </summary>
    public interface IAlertPrototype : ICmo2
    {
        Guid AlertTypeGUID { get; }
        ICmiExtension Extension { get; }
        ICboType AffectedObjectType { get; }
        AlarmState Severity { get; }
        AlertPrototypeStatus Status { get; }
        bool Configurable { get; }
        bool HasObrotroKnowledge { get; }
        string KnowledgeBaseArticle { get; }

        /// <summary>Raised when the prototype's state or settings change.</summary>
        event EventHandler IAlertPrototypeUpdated;
    }

    /// <summary>
    /// A raised alert: what it is about, where it was raised and when.
    /// </summary>
    public interface IAlert : ICmo
    {
        AlertStatus Status { get; }
        ICmo AffectedObject { get; }
        ICmo AlertRaisedBy { get; }
        ICmo AlertRoot { get; }
        DateTime FirstTimeRaised { get; }
        DateTime TimeRaised { get; }
    }

    /// <summary>
    /// A raised alert with its alert type, the task that opens the affected object and its knowledge base article.
    /// </summary>
    public interface IAlert2 : IAlert
    {
        Guid AlertTypeGUID { get; }
        ICmiTask AffectedObjectDefaultTask { get; }
        bool Configurable { get; }
        bool HasObrotroKnowledge { get; }
        string KnowledgeBaseArticle { get; }
    }
}
