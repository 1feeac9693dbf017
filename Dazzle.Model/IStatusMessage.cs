using System;
using System.ComponentModel;
using Dazzle.DB;

namespace Dazzle.Model
{
    /// <summary>
    /// The picker's status line. The view runs the fades: FadeOut and FadeInAndPause hand it the
    /// action to call when each fade has finished.
    /// </summary>
    public interface IStatusMessage : INotifyPropertyChanged, IDbDump
    {
        string StatusMessage { get; }
        StatusType StatusType { get; }
        event Action<Action> FadeOut;
        event Action<Action, TimeSpan> FadeInAndPause;
        void Clear();
        void NoteRegistered();
    }
}
