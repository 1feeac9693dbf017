/*
 * Extends ICboType with a read-write PseTasks collection of tasks.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes
{
    using Obrotro.CMI.CmiInterface;

    public interface IKbCboType : ICboType
    {
        CollectionOfICmiTask PseTasks { get; set; }
    }
}
