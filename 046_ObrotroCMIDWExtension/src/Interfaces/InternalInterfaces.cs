using System.Collections.Generic;
using System.Threading;

using CmiInterface = Obrotro.CMI.CmiInterface;
using DwTypes = Obrotro.CMI.DWExtension.Types;
using FarmCmoTypes = Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Timer = System.Timers.Timer;

using Obrotro.CMI.DWExtension.COM;

using CM = Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CMI.DWExtension.Interfaces
{
	// Interface for making modifications to objects in IMA atomically
	interface ICpsSdkUpdate
	{
		// Called within a sequence of other updates to allow for atomic table updating (similar to begin update)
		void Update(int updatedGroupIdHint);
	}

	/// <summary>
	/// Single-method delete contract with no arguments, so the implementer must know its own
	/// target.
	/// </summary>
	interface IDiscoveryDelete
	{
		void Delete();
	}

	/// <summary>
	/// Batch callbacks for adds, deletes, moves and updates under one farm Cmo. Each receives the
	/// aggregator that collects that batch's node changes.
	/// </summary>
	internal delegate void AddCmos(List<KeyedObject> sdkObjects, Cmo farmCmo, AddNodeAggregator addNodeAggregator);
	internal delegate void DeleteCmos(List<CmiInterface.ICmo> cmos, Cmo farmCmo, DeleteNodeAggregator deleteNodeAggregator);
	/// <summary>
	/// Moved and target Cmos arrive as separate lists.
	/// </summary>
	internal delegate void MoveCmos(List<CmiInterface.ICmo> movedCmos, List<CmiInterface.ICmo> targetCmos,
	                                Cmo farmCmo, MoveNodeAggregator moveNodeAggregator);
	/// <summary>
	/// Each Cmo to update is paired with an int hint.
	/// </summary>
	internal delegate void UpdateCmos(Dictionary<CmiInterface.ICmo, int> cmoToUpdateHint, Cmo farmCmo,
	                                  ChangeNodeAggregator changeNodeAggregator);
}
