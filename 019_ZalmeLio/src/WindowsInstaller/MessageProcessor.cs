/*
 * Turns raw external UI messages into .NET events and computes the integer each message returns to
 * the installer. ProcessMessage splits the message type into a kind and style flags, then
 * dispatches to a Process method that parses the text, updates state and raises its events.
 * Progress is tracked across messages in private fields. A reset sets the total and direction,
 * later reports and action-data messages move the value, and a terminate message clears
 * everything. Setting CancellationPending turns every reply built by MakeResult into the cancel
 * value until the next terminate.
 */
using System;
namespace ZalmeLio.WindowsInstaller
{
	public sealed class MessageProcessor
	{
		public event InstallerActionDataEventHandler ActionData;
		public event InstallerActionStartEventHandler ActionStart;
		public event InstallerCancelStateEventHandler CancelState;
		public event InstallerInformationEventHandler Information;
		public event InstallerEventHandler Initialize;
		public event InstallerMessageBoxEventHandler MessageBox;
		public event InstallerProgressEventHandler Progress;
		public event InstallerEventHandler Terminate;
		public MessageProcessor()
		{
		}
		/// <summary>
		/// This flag is read on every reply. Setting it inside an event handler already cancels
		/// that same message, because MakeResult runs after the event is raised.
		/// </summary>
		public bool CancellationPending
		{
			get
			{
				return this._cancellationPending;
			}
			set
			{
				this._cancellationPending = value;
			}
		}
		/// <summary>
		/// Returns all progress and cancel state to its starting values, so the instance can serve
		/// another installation after a terminate message.
		/// </summary>
		private void Reset()
		{
			this._cancellationPending = false;
			this._progressReset = false;
			this._progressForward = false;
			this._progressValue = 0;
			this._progressTotal = 0;
			this._progressStep = false;
			this._progressStepValue = 0;
		}
		/// <summary>
		/// Entry point used by ExternalUIContext. An exception from parsing or from an event
		/// handler is traced and answered with -1 instead of propagating.
		/// </summary>
		internal int ProcessMessage(int messageType, string message)
		{
			int result;
			try
			{
				result = this.InternalProcessMessage(messageType, message);
			}
			catch (Exception ex)
			{
				LocalDebug.WriteLine(ex.ToString());
				result = -1;
			}
			return result;
		}
		private int InternalProcessMessage(int messageType, string message)
		{
			// The top byte selects the message kind and the low 24 bits hold the style flags. For
			// 0x02000031 the kind is 0x02000000 and flags is 0x31.
			NativeMethods.INSTALLMESSAGE installMessage = (NativeMethods.INSTALLMESSAGE)(messageType & -16777216);
			int flags = messageType & 16777215;
			switch (installMessage)
			{
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_ACTIONDATA:
				return this.ProcessActionData(message);
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_ACTIONSTART:
				return this.ProcessActionStart(message);
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_COMMONDATA:
				return this.ProcessCommonData(message);
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_INFO:
				return this.ProcessInformation(message);
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_INITIALIZE:
				return this.ProcessInitialize();
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_FATALEXIT:
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_ERROR:
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_WARNING:
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_USER:
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_OUTOFDISKSPACE:
				return this.ProcessMessageBox(message, flags);
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_PROGRESS:
				return this.ProcessProgress(message);
			case NativeMethods.INSTALLMESSAGE.INSTALLMESSAGE_TERMINATE:
				return this.ProcessTerminate();
			default:
				return this.MakeResult();
			}
		}
		private int ProcessActionData(string message)
		{
			if (string.IsNullOrEmpty(message))
			{
				return this.MakeResult();
			}
			this.OnActionData(message);
			// When the last action-info message turned stepping on, each action-data message moves
			// progress by one step. With a step of 5 going forward, a value of 10 becomes 15 and a
			// Progress event follows.
			if (this._progressStep)
			{
				if (this._progressForward)
				{
					this._progressValue += this._progressStepValue;
				}
				else
				{
					this._progressValue -= this._progressStepValue;
				}
				this.OnProgress();
			}
			return this.MakeResult();
		}
		private int ProcessActionStart(string message)
		{
			if (string.IsNullOrEmpty(message))
			{
				return this.MakeResult();
			}
			string actionName;
			string actionDescription;
			DateTime startTime;
			// Messages that do not begin with "Action " are ignored. Messages that do begin that
			// way but lack the expected separators make the parser throw, and ProcessMessage
			// answers those with -1.
			if (!MessageProcessor.ParseActionStartMessage(message, out actionName, out actionDescription, out startTime))
			{
				return this.MakeResult();
			}
			this.OnActionStart(actionName, actionDescription, startTime);
			return this.MakeResult();
		}
		private int ProcessCommonData(string message)
		{
			if (string.IsNullOrEmpty(message))
			{
				return this.MakeResult();
			}
			int subMessageType;
			// Field 1 picks the sub-message, and only CancelShow (2) is acted on, with field 2
			// giving the flag. For example, "1: 2 2: 0" raises CancelState(false).
			if (!MessageProcessor.GetIntegerField(message, "1: ", out subMessageType))
			{
				return this.MakeResult();
			}
			if ((MessageProcessor.CommonDataSubMessageType)subMessageType == MessageProcessor.CommonDataSubMessageType.CancelShow)
			{
				int cancelShowState;
				if (MessageProcessor.GetIntegerField(message, "2: ", out cancelShowState))
				{
					this.OnCancelState(cancelShowState != 0);
				}
			}
			return this.MakeResult();
		}
		private int ProcessInformation(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return this.MakeResult();
			}
			this.OnInformation(text);
			return this.MakeResult();
		}
		private int ProcessInitialize()
		{
			this.OnInitialize();
			return this.MakeResult();
		}
		private int ProcessMessageBox(string text, int flags)
		{
			if (string.IsNullOrEmpty(text))
			{
				return this.MakeResult();
			}
			// The handler's converted answer is the reply unless cancellation is pending. With no
			// MessageBox handler the reply is 0.
			return this.MakeResult(this.OnMessageBox(text, flags));
		}
		private int ProcessProgress(string message)
		{
			if (string.IsNullOrEmpty(message))
			{
				return this.MakeResult();
			}
			int subMessageType;
			int field2;
			int field3;
			int field4;
			// Fields 2 to 4 default to 0 when absent; only a missing or non-numeric field 1 drops
			// the message.
			if (!MessageProcessor.ParseProgressMessage(message, out subMessageType, out field2, out field3, out field4))
			{
				return this.MakeResult();
			}
			switch ((MessageProcessor.ProgressSubMessageType)subMessageType)
			{
			// For a reset, field 2 is the total and field 3 is the direction, with 0 meaning
			// forward. "1: 0 2: 100 3: 0" starts at 0 of 100; with "3: 1" it starts at 100 and
			// counts down.
			case MessageProcessor.ProgressSubMessageType.Reset:
				this._progressReset = true;
				this._progressForward = field3 == 0;
				this._progressTotal = field2;
				this._progressStep = false;
				this._progressStepValue = 0;
				if (this._progressForward)
				{
					this._progressValue = 0;
				}
				else
				{
					this._progressValue = this._progressTotal;
				}
				this.OnProgress();
				break;
			// A nonzero field 3 makes each later action-data message a step of field 2, and zero
			// turns stepping off. Like the next two cases, this is ignored until a reset has been
			// seen.
			case MessageProcessor.ProgressSubMessageType.ActionInfo:
				if (this._progressReset)
				{
					if (field3 == 0)
					{
						this._progressStep = false;
						this._progressStepValue = 0;
					}
					else
					{
						this._progressStep = true;
						this._progressStepValue = field2;
					}
				}
				break;
			// Going forward, a value of 30 plus a report of 20 gives 50. Going backward from 100,
			// a report of 20 gives 80. The value is not clamped to the range from 0 to the total.
			case MessageProcessor.ProgressSubMessageType.ProgressReport:
				if (this._progressReset)
				{
					if (this._progressForward)
					{
						this._progressValue += field2;
					}
					else
					{
						this._progressValue -= field2;
					}
					this.OnProgress();
				}
				break;
			// An addition enlarges the total without moving the value: a total of 100 plus an
			// addition of 20 gives 120.
			case MessageProcessor.ProgressSubMessageType.ProgressAddition:
				if (this._progressReset)
				{
					this._progressTotal += field2;
					this.OnProgress();
				}
				break;
			}
			return this.MakeResult();
		}
		private int ProcessTerminate()
		{
			this.OnTerminate();
			// The reply is taken before Reset, so a pending cancel still reaches the installer on
			// the terminate message; Reset then clears it.
			int result = this.MakeResult();
			this.Reset();
			return result;
		}
		private void OnActionData(string data)
		{
			if (this.ActionData != null)
			{
				this.ActionData(this, new InstallerActionDataEventArgs(data));
			}
		}
		private void OnActionStart(string name, string description, DateTime startTime)
		{
			if (this.ActionStart != null)
			{
				this.ActionStart(this, new InstallerActionStartEventArgs(name, description, startTime));
			}
		}
		private void OnCancelState(bool enabled)
		{
			if (this.CancelState != null)
			{
				this.CancelState(this, new InstallerCancelStateEventArgs(enabled));
			}
		}
		private void OnInformation(string text)
		{
			if (this.Information != null)
			{
				this.Information(this, new InstallerInformationEventArgs(text));
			}
		}
		private void OnInitialize()
		{
			if (this.Initialize != null)
			{
				this.Initialize(this, new InstallerEventArgs());
			}
		}
		/// <summary>
		/// Splits the flags into button, icon, default-button and option values, raises MessageBox,
		/// then converts whatever Result the handler left into an integer. With no handler it
		/// returns 0.
		/// </summary>
		private int OnMessageBox(string text, int flags)
		{
			int result = 0;
			if (this.MessageBox != null)
			{
				InstallMessageBoxButtons buttons;
				InstallMessageBoxIcon icon;
				InstallMessageBoxDefaultButton defaultButton;
				InstallMessageBoxOptions options;
				MessageProcessor.ConvertMessageBoxFlags(flags, out buttons, out icon, out defaultButton, out options);
				InstallerMessageBoxEventArgs installerMessageBoxEventArgs = new InstallerMessageBoxEventArgs(text, buttons, icon, defaultButton, options);
				this.MessageBox(this, installerMessageBoxEventArgs);
				result = MessageProcessor.ConvertMessageBoxResult(installerMessageBoxEventArgs.Result);
			}
			return result;
		}
		private void OnProgress()
		{
			if (this.Progress != null)
			{
				this.Progress(this, new InstallerProgressEventArgs(this._progressValue, this._progressTotal));
			}
		}
		private void OnTerminate()
		{
			if (this.Terminate != null)
			{
				this.Terminate(this, new InstallerEventArgs());
			}
		}
		private int MakeResult()
		{
			return this.MakeResult(0);
		}
		/// <summary>
		/// A pending cancel overrides every other answer with 2, the same value
		/// ConvertMessageBoxResult gives for Cancel.
		/// </summary>
		private int MakeResult(int nonCancelResult)
		{
			if (!this._cancellationPending)
			{
				return nonCancelResult;
			}
			return 2;
		}
		/// <summary>
		/// Expects "Action &lt;time&gt;: &lt;name&gt;. &lt;description&gt;". For "Action 12:34:56:
		/// InstallFiles. Copying new files", the first ": " ends the time, because the colons
		/// inside the time have no space after them. The name is then "InstallFiles" and the
		/// description is "Copying new files". DateTime.Parse fills in today's date for a time-only
		/// string.
		/// </summary>
		private static bool ParseActionStartMessage(string message, out string actionName, out string actionDescription, out DateTime actionStartTime)
		{
			actionName = null;
			actionDescription = null;
			actionStartTime = DateTime.MinValue;
			if (!message.StartsWith("Action "))
			{
				return false;
			}
			int position = "Action ".Length;
			int timeLength = message.IndexOf(": ", position) - position;
			actionStartTime = DateTime.Parse(message.Substring(position, timeLength));
			position += timeLength + ": ".Length;
			int nameLength = message.IndexOf(". ", position) - position;
			actionName = message.Substring(position, nameLength);
			position += nameLength + ". ".Length;
			actionDescription = message.Substring(position).Trim();
			return true;
		}
		private static bool ParseProgressMessage(string message, out int field1, out int field2, out int field3, out int field4)
		{
			field1 = 0;
			field2 = 0;
			field3 = 0;
			field4 = 0;
			if (!MessageProcessor.GetIntegerField(message, "1: ", out field1))
			{
				return false;
			}
			MessageProcessor.GetIntegerField(message, "2: ", out field2);
			MessageProcessor.GetIntegerField(message, "3: ", out field3);
			MessageProcessor.GetIntegerField(message, "4: ", out field4);
			return true;
		}
		/// <summary>
		/// Finds the first occurrence of the lead text and parses from there up to the next space
		/// or the end of the string. In "1: 0 2: 100", the lead "2: " yields 100. Returns false
		/// with value 0 when the lead is absent or the text is not an integer.
		/// </summary>
		private static bool GetIntegerField(string message, string leadString, out int value)
		{
			value = 0;
			int leadIndex = message.IndexOf(leadString);
			if (leadIndex == -1)
			{
				return false;
			}
			int valueStart = leadIndex + leadString.Length;
			int valueEnd = message.IndexOf(' ', valueStart);
			string valueText = (valueEnd == -1) ? message.Substring(valueStart) : message.Substring(valueStart, valueEnd - valueStart);
			return int.TryParse(valueText, out value);
		}
		/// <summary>
		/// For flags 0x31, the button bits 0x31 &amp; 15 = 1 give OKCancel, the icon bits 0x31
		/// &amp; 240 = 48 give Exclamation, and the default-button bits are 0, so Button1. Unknown
		/// button or icon values fall back to OK and None.
		/// </summary>
		private static void ConvertMessageBoxFlags(int flags, out InstallMessageBoxButtons buttons, out InstallMessageBoxIcon icon, out InstallMessageBoxDefaultButton defaultButton, out InstallMessageBoxOptions options)
		{
			int buttonBits = flags & 15;
			switch (buttonBits)
			{
			case 0:
				buttons = InstallMessageBoxButtons.OK;
				break;
			case 1:
				buttons = InstallMessageBoxButtons.OKCancel;
				break;
			case 2:
				buttons = InstallMessageBoxButtons.AbortRetryIgnore;
				break;
			case 3:
				buttons = InstallMessageBoxButtons.YesNoCancel;
				break;
			case 4:
				buttons = InstallMessageBoxButtons.YesNo;
				break;
			case 5:
				buttons = InstallMessageBoxButtons.RetryCancel;
				break;
			default:
				buttons = InstallMessageBoxButtons.OK;
				break;
			}
			int iconBits = flags & 240;
			switch (iconBits)
			{
			case 16:
				icon = InstallMessageBoxIcon.Error;
				break;
			case 32:
				icon = InstallMessageBoxIcon.Question;
				break;
			case 48:
				icon = InstallMessageBoxIcon.Exclamation;
				break;
			case 64:
				icon = InstallMessageBoxIcon.Asterisk;
				break;
			default:
				icon = InstallMessageBoxIcon.None;
				break;
			}
			int defaultButtonBits = flags & 3840;
			switch (defaultButtonBits)
			{
			case 256:
				defaultButton = InstallMessageBoxDefaultButton.Button2;
				break;
			case 512:
				defaultButton = InstallMessageBoxDefaultButton.Button3;
				break;
			default:
				defaultButton = InstallMessageBoxDefaultButton.Button1;
				break;
			}
			options = (InstallMessageBoxOptions)0;
			int optionBits = flags & 1572864;
			if ((optionBits & 524288) == 524288)
			{
				options |= InstallMessageBoxOptions.RightAlign;
			}
			if ((optionBits & 1048576) == 1048576)
			{
				options |= InstallMessageBoxOptions.RtlReading;
			}
		}
		/// <summary>
		/// Maps the handler's choice to the integer the installer receives; a value outside the
		/// seven listed ones gives 0.
		/// </summary>
		private static int ConvertMessageBoxResult(InstallMessageBoxResult messageBoxResult)
		{
			switch (messageBoxResult)
			{
			case InstallMessageBoxResult.Abort:
				return 3;
			case InstallMessageBoxResult.Cancel:
				return 2;
			case InstallMessageBoxResult.Ignore:
				return 5;
			case InstallMessageBoxResult.No:
				return 7;
			case InstallMessageBoxResult.OK:
				return 1;
			case InstallMessageBoxResult.Retry:
				return 4;
			case InstallMessageBoxResult.Yes:
				return 6;
			default:
				return 0;
			}
		}
		private bool _cancellationPending;
		/// <summary>
		/// Set by a progress reset; until then, action-info, report and addition messages are
		/// ignored.
		/// </summary>
		private bool _progressReset;
		private bool _progressForward;
		private int _progressValue;
		private int _progressTotal;
		private bool _progressStep;
		private int _progressStepValue;
		/// <summary>
		/// The implicit values 0, 1 and 2 match the integers in field 1 of a common-data message,
		/// as the implicit values 0 to 3 below do for progress messages.
		/// </summary>
		private enum CommonDataSubMessageType
		{
			Language,
			Caption,
			CancelShow
		}
		private enum ProgressSubMessageType
		{
			Reset,
			ActionInfo,
			ProgressReport,
			ProgressAddition
		}
	}
}
