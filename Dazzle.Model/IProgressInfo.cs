using System.ComponentModel;
using Dazzle.DB;

namespace Dazzle.Model
{
    /// <summary>
    /// Progress of a provider's or a resource's work, dumped with its owner.
    /// </summary>
    public interface IProgressInfo : INotifyPropertyChanged, IDbDump
    {
        double Percentage { get; }
        bool InProgress { get; }
        ProgressErrorType ErrorType { get; }
        JobType Job { get; }
        void CancelAllErrors();
        void Retry();
    }
}
