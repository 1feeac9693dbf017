/*
 * Sends single-setting updates for a named monitor to a remote NSConfig SOAP endpoint, with one
 * operation per setting. Each operation has four parts. A blocking method passes the operation
 * name and a positional argument array to the base Invoke and casts the first result to
 * simpleResult. One Async overload forwards with a null user state, and the full Async overload
 * caches a completion callback in a field and calls InvokeAsync. A private handler wraps the
 * finished call in typed event args and raises the matching Completed event. Every argument list
 * starts with the monitor name and the monitor type.
 */
namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
	public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol
	{
		/// <summary>
		/// The RPC attribute sends urn:NSConfigAction as the SOAPAction and puts the request and
		/// response elements in the urn:NSConfig namespace. Every operation here uses that same
		/// action, so only the operation element name differs between them on the wire. The return
		/// attribute expects the response value in an element named return.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_querytype(string monitorname, monitortypeEnum type, dnsqueryEnum querytype)
		{
			// Invoke finds the operation by this string among the proxy's reflected methods, so
			// the string must match the C# method name exactly. It then serializes the array by
			// position against that method's parameters, so the order monitorname, type, querytype
			// must match the signature.
			object[] results = this.Invoke("setlbmonitor_querytype", new object[] { monitorname, type, querytype });
			// results[0] holds the deserialized return element. With no out or ref parameters
			// there are no further entries. A SOAP fault is thrown as an exception from Invoke
			// before this line runs.
			return (simpleResult)results[0];
		}

		/// <summary>
		/// Passes null as the user state, so completions of calls started this way cannot be told
		/// apart by UserState.
		/// </summary>
		public void setlbmonitor_querytypeAsync(string monitorname, monitortypeEnum type, dnsqueryEnum querytype)
		{
			this.setlbmonitor_querytypeAsync(monitorname, type, querytype, null);
		}

		/// <summary>
		/// userState is carried unchanged into the completion event args, which lets a caller that
		/// starts several updates match each Completed event to its request.
		/// </summary>
		public void setlbmonitor_querytypeAsync(string monitorname, monitortypeEnum type, dnsqueryEnum querytype, object userState)
		{
			// The callback is built on first use and then reused by every later asynchronous call
			// to this operation on the same proxy instance.
			if (this.setlbmonitor_querytypeOperationCompleted == null)
			{
				this.setlbmonitor_querytypeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_querytypeOperationCompleted);
			}
			// InvokeAsync returns at once. The result arrives later through the cached callback,
			// which the base class posts on the synchronization context captured when the call
			// began.
			this.InvokeAsync("setlbmonitor_querytype", new object[] { monitorname, type, querytype }, this.setlbmonitor_querytypeOperationCompleted, userState);
		}

		/// <summary>
		/// Receives the base class's completion notice as an untyped object and turns it into this
		/// operation's own event args.
		/// </summary>
		private void Onsetlbmonitor_querytypeOperationCompleted(object arg)
		{
			// When nothing is subscribed, the outcome of the call, including any Error, is not
			// raised anywhere.
			if (this.setlbmonitor_querytypeCompleted != null)
			{
				// The cast holds because InvokeAsync hands this callback an
				// InvokeCompletedEventArgs.
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				// Results, Error, Cancelled and UserState are passed across as they are, with this
				// proxy as the sender.
				this.setlbmonitor_querytypeCompleted(this, new setlbmonitor_querytypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// Same shape as setlbmonitor_querytype, but the value is a plain string. The proxy does
		/// not check username, so null or empty text goes to the serializer as given.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_username(string monitorname, monitortypeEnum type, string username)
		{
			// The array order monitorname, type, username must follow the method's parameter order
			// for the positional serialization in Invoke.
			object[] results = this.Invoke("setlbmonitor_username", new object[] { monitorname, type, username });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_usernameAsync(string monitorname, monitortypeEnum type, string username)
		{
			// Forwards to the overload that takes userState, passing null.
			this.setlbmonitor_usernameAsync(monitorname, type, username, null);
		}

		public void setlbmonitor_usernameAsync(string monitorname, monitortypeEnum type, string username, object userState)
		{
			if (this.setlbmonitor_usernameOperationCompleted == null)
			{
				// This callback is kept in its own field, separate from the other operations, so
				// each completion reaches its own handler and event.
				this.setlbmonitor_usernameOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_usernameOperationCompleted);
			}
			// The operation name string has to match the synchronous method's name, because the
			// base class resolves it the same way as in Invoke.
			this.InvokeAsync("setlbmonitor_username", new object[] { monitorname, type, username }, this.setlbmonitor_usernameOperationCompleted, userState);
		}

		private void Onsetlbmonitor_usernameOperationCompleted(object arg)
		{
			if (this.setlbmonitor_usernameCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				// Raises setlbmonitor_usernameCompleted with this proxy as the sender and the
				// caller's user state attached.
				this.setlbmonitor_usernameCompleted(this, new setlbmonitor_usernameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// The password is written into the SOAP request body as an ordinary string argument,
		/// exactly as passed. The proxy applies nothing beyond XML serialization.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_password(string monitorname, monitortypeEnum type, string password)
		{
			// Blocks the calling thread until the response arrives or the proxy's Timeout elapses,
			// in which case the base class throws.
			object[] results = this.Invoke("setlbmonitor_password", new object[] { monitorname, type, password });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_passwordAsync(string monitorname, monitortypeEnum type, string password)
		{
			// Starts the password update with no caller state, so overlapping password updates
			// cannot be told apart in their events.
			this.setlbmonitor_passwordAsync(monitorname, type, password, null);
		}

		public void setlbmonitor_passwordAsync(string monitorname, monitortypeEnum type, string password, object userState)
		{
			if (this.setlbmonitor_passwordOperationCompleted == null)
			{
				this.setlbmonitor_passwordOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_passwordOperationCompleted);
			}
			// Only the operation name and the value slot differ from the username call. The
			// callback field and the completion handler are specific to the password operation.
			this.InvokeAsync("setlbmonitor_password", new object[] { monitorname, type, password }, this.setlbmonitor_passwordOperationCompleted, userState);
		}

		private void Onsetlbmonitor_passwordOperationCompleted(object arg)
		{
			if (this.setlbmonitor_passwordCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				// Each completion raises only setlbmonitor_passwordCompleted. Subscribers to other
				// operations' events are not notified.
				this.setlbmonitor_passwordCompleted(this, new setlbmonitor_passwordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// radkey is sent as the third positional argument after the monitor name and type, with no
		/// processing of its content.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_radkey(string monitorname, monitortypeEnum type, string radkey)
		{
			// Invoke names each request element after the matching method parameter, so renaming
			// radkey would change the element name the server receives.
			object[] results = this.Invoke("setlbmonitor_radkey", new object[] { monitorname, type, radkey });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_radkeyAsync(string monitorname, monitortypeEnum type, string radkey)
		{
			this.setlbmonitor_radkeyAsync(monitorname, type, radkey, null);
		}

		public void setlbmonitor_radkeyAsync(string monitorname, monitortypeEnum type, string radkey, object userState)
		{
			if (this.setlbmonitor_radkeyOperationCompleted == null)
			{
				// Created once per proxy instance. Later radkey calls reuse the same delegate.
				this.setlbmonitor_radkeyOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_radkeyOperationCompleted);
			}
			this.InvokeAsync("setlbmonitor_radkey", new object[] { monitorname, type, radkey }, this.setlbmonitor_radkeyOperationCompleted, userState);
		}

		private void Onsetlbmonitor_radkeyOperationCompleted(object arg)
		{
			if (this.setlbmonitor_radkeyCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				// The typed args keep the raw Results array; the simpleResult in its first slot is
				// not unpacked in this handler.
				this.setlbmonitor_radkeyCompleted(this, new setlbmonitor_radkeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// radnasid is a free-form string; the proxy performs no format check on it.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_radnasid(string monitorname, monitortypeEnum type, string radnasid)
		{
			// The argument array has three elements, matching the three parameters of this method.
			object[] results = this.Invoke("setlbmonitor_radnasid", new object[] { monitorname, type, radnasid });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_radnasidAsync(string monitorname, monitortypeEnum type, string radnasid)
		{
			this.setlbmonitor_radnasidAsync(monitorname, type, radnasid, null);
		}

		public void setlbmonitor_radnasidAsync(string monitorname, monitortypeEnum type, string radnasid, object userState)
		{
			if (this.setlbmonitor_radnasidOperationCompleted == null)
			{
				this.setlbmonitor_radnasidOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_radnasidOperationCompleted);
			}
			this.InvokeAsync("setlbmonitor_radnasid", new object[] { monitorname, type, radnasid }, this.setlbmonitor_radnasidOperationCompleted, userState);
		}

		private void Onsetlbmonitor_radnasidOperationCompleted(object arg)
		{
			if (this.setlbmonitor_radnasidCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_radnasidCompleted(this, new setlbmonitor_radnasidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// radnasip is typed as a string, so no address parsing or validation happens here, and any
		/// text passed is sent as given.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_radnasip(string monitorname, monitortypeEnum type, string radnasip)
		{
			// If the server rejects the value, the fault reaches the caller as an exception from
			// Invoke, not as a returned simpleResult.
			object[] results = this.Invoke("setlbmonitor_radnasip", new object[] { monitorname, type, radnasip });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_radnasipAsync(string monitorname, monitortypeEnum type, string radnasip)
		{
			this.setlbmonitor_radnasipAsync(monitorname, type, radnasip, null);
		}

		public void setlbmonitor_radnasipAsync(string monitorname, monitortypeEnum type, string radnasip, object userState)
		{
			if (this.setlbmonitor_radnasipOperationCompleted == null)
			{
				this.setlbmonitor_radnasipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_radnasipOperationCompleted);
			}
			// Completion comes back through Onsetlbmonitor_radnasipOperationCompleted, and from
			// there through setlbmonitor_radnasipCompleted if it has subscribers.
			this.InvokeAsync("setlbmonitor_radnasip", new object[] { monitorname, type, radnasip }, this.setlbmonitor_radnasipOperationCompleted, userState);
		}

		private void Onsetlbmonitor_radnasipOperationCompleted(object arg)
		{
			if (this.setlbmonitor_radnasipCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_radnasipCompleted(this, new setlbmonitor_radnasipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// lrtM is an enabledisabledEnum, which is serialized in the enum's text form rather than
		/// as its numeric value.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_lrtm(string monitorname, monitortypeEnum type, enabledisabledEnum lrtM)
		{
			// The parameter keeps its mixed-case name lrtM. Because request element names come
			// from parameter names, renaming it would change what is sent.
			object[] results = this.Invoke("setlbmonitor_lrtm", new object[] { monitorname, type, lrtM });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_lrtmAsync(string monitorname, monitortypeEnum type, enabledisabledEnum lrtM)
		{
			this.setlbmonitor_lrtmAsync(monitorname, type, lrtM, null);
		}

		public void setlbmonitor_lrtmAsync(string monitorname, monitortypeEnum type, enabledisabledEnum lrtM, object userState)
		{
			if (this.setlbmonitor_lrtmOperationCompleted == null)
			{
				this.setlbmonitor_lrtmOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_lrtmOperationCompleted);
			}
			// Arguments are passed in the same order as in the synchronous call, so both paths
			// produce the same request.
			this.InvokeAsync("setlbmonitor_lrtm", new object[] { monitorname, type, lrtM }, this.setlbmonitor_lrtmOperationCompleted, userState);
		}

		private void Onsetlbmonitor_lrtmOperationCompleted(object arg)
		{
			if (this.setlbmonitor_lrtmCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_lrtmCompleted(this, new setlbmonitor_lrtmCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// Unlike most operations here, this one takes two value arguments: a deviation count and
		/// its time unit.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_deviation(string monitorname, monitortypeEnum type, int deviation, timeunitsEnum units)
		{
			// For example, setlbmonitor_deviation("m1", t, 50, u) builds the four-element array
			// {"m1", t, 50, u}. The count and the unit travel separately, so the proxy does no
			// unit conversion, and an int such as 0 or -5 is sent unchanged.
			object[] results = this.Invoke("setlbmonitor_deviation", new object[] { monitorname, type, deviation, units });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_deviationAsync(string monitorname, monitortypeEnum type, int deviation, timeunitsEnum units)
		{
			// The unit argument must be supplied here too; only userState is defaulted, to null.
			this.setlbmonitor_deviationAsync(monitorname, type, deviation, units, null);
		}

		public void setlbmonitor_deviationAsync(string monitorname, monitortypeEnum type, int deviation, timeunitsEnum units, object userState)
		{
			if (this.setlbmonitor_deviationOperationCompleted == null)
			{
				this.setlbmonitor_deviationOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_deviationOperationCompleted);
			}
			// The array must keep units in the fourth slot, after deviation, to match the
			// positional serialization.
			this.InvokeAsync("setlbmonitor_deviation", new object[] { monitorname, type, deviation, units }, this.setlbmonitor_deviationOperationCompleted, userState);
		}

		private void Onsetlbmonitor_deviationOperationCompleted(object arg)
		{
			if (this.setlbmonitor_deviationCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_deviationCompleted(this, new setlbmonitor_deviationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// scriptname is sent as one string value. The proxy does not look up or check the named
		/// script.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_scriptname(string monitorname, monitortypeEnum type, string scriptname)
		{
			// The return value reports the server's outcome for this one setting only; other
			// monitor settings are not touched by this call.
			object[] results = this.Invoke("setlbmonitor_scriptname", new object[] { monitorname, type, scriptname });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_scriptnameAsync(string monitorname, monitortypeEnum type, string scriptname)
		{
			this.setlbmonitor_scriptnameAsync(monitorname, type, scriptname, null);
		}

		public void setlbmonitor_scriptnameAsync(string monitorname, monitortypeEnum type, string scriptname, object userState)
		{
			if (this.setlbmonitor_scriptnameOperationCompleted == null)
			{
				this.setlbmonitor_scriptnameOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_scriptnameOperationCompleted);
			}
			this.InvokeAsync("setlbmonitor_scriptname", new object[] { monitorname, type, scriptname }, this.setlbmonitor_scriptnameOperationCompleted, userState);
		}

		private void Onsetlbmonitor_scriptnameOperationCompleted(object arg)
		{
			if (this.setlbmonitor_scriptnameCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_scriptnameCompleted(this, new setlbmonitor_scriptnameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// scriptargs goes over as a single string; the proxy does not split it into separate
		/// arguments.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_scriptargs(string monitorname, monitortypeEnum type, string scriptargs)
		{
			// An empty string is still sent as a value, since the proxy makes no distinction
			// between empty and non-empty text.
			object[] results = this.Invoke("setlbmonitor_scriptargs", new object[] { monitorname, type, scriptargs });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_scriptargsAsync(string monitorname, monitortypeEnum type, string scriptargs)
		{
			this.setlbmonitor_scriptargsAsync(monitorname, type, scriptargs, null);
		}

		public void setlbmonitor_scriptargsAsync(string monitorname, monitortypeEnum type, string scriptargs, object userState)
		{
			if (this.setlbmonitor_scriptargsOperationCompleted == null)
			{
				this.setlbmonitor_scriptargsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_scriptargsOperationCompleted);
			}
			// This cached callback is what routes completions of scriptargs calls to their own
			// handler.
			this.InvokeAsync("setlbmonitor_scriptargs", new object[] { monitorname, type, scriptargs }, this.setlbmonitor_scriptargsOperationCompleted, userState);
		}

		private void Onsetlbmonitor_scriptargsOperationCompleted(object arg)
		{
			if (this.setlbmonitor_scriptargsCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_scriptargsCompleted(this, new setlbmonitor_scriptargsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// dispatcherip is a plain string with no client-side address parsing, in the same way as
		/// radnasip.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_dispatcherip(string monitorname, monitortypeEnum type, string dispatcherip)
		{
			// Three arguments, in signature order, are sent under the operation name
			// setlbmonitor_dispatcherip.
			object[] results = this.Invoke("setlbmonitor_dispatcherip", new object[] { monitorname, type, dispatcherip });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_dispatcheripAsync(string monitorname, monitortypeEnum type, string dispatcherip)
		{
			this.setlbmonitor_dispatcheripAsync(monitorname, type, dispatcherip, null);
		}

		public void setlbmonitor_dispatcheripAsync(string monitorname, monitortypeEnum type, string dispatcherip, object userState)
		{
			if (this.setlbmonitor_dispatcheripOperationCompleted == null)
			{
				this.setlbmonitor_dispatcheripOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_dispatcheripOperationCompleted);
			}
			this.InvokeAsync("setlbmonitor_dispatcherip", new object[] { monitorname, type, dispatcherip }, this.setlbmonitor_dispatcheripOperationCompleted, userState);
		}

		private void Onsetlbmonitor_dispatcheripOperationCompleted(object arg)
		{
			if (this.setlbmonitor_dispatcheripCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_dispatcheripCompleted(this, new setlbmonitor_dispatcheripCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// dispatcherport is a uint, so negative values cannot be passed. Anything from 0 to
		/// 4294967295 is accepted and sent without a range check, which means values above 65535
		/// also reach the server unchanged.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_dispatcherport(string monitorname, monitortypeEnum type, uint dispatcherport)
		{
			// The uint is boxed into the argument array and serialized as an unsigned integer
			// element.
			object[] results = this.Invoke("setlbmonitor_dispatcherport", new object[] { monitorname, type, dispatcherport });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_dispatcherportAsync(string monitorname, monitortypeEnum type, uint dispatcherport)
		{
			this.setlbmonitor_dispatcherportAsync(monitorname, type, dispatcherport, null);
		}

		public void setlbmonitor_dispatcherportAsync(string monitorname, monitortypeEnum type, uint dispatcherport, object userState)
		{
			if (this.setlbmonitor_dispatcherportOperationCompleted == null)
			{
				this.setlbmonitor_dispatcherportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_dispatcherportOperationCompleted);
			}
			// The same unsigned value is boxed here for the asynchronous request, so both paths
			// send identical data.
			this.InvokeAsync("setlbmonitor_dispatcherport", new object[] { monitorname, type, dispatcherport }, this.setlbmonitor_dispatcherportOperationCompleted, userState);
		}

		private void Onsetlbmonitor_dispatcherportOperationCompleted(object arg)
		{
			if (this.setlbmonitor_dispatcherportCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_dispatcherportCompleted(this, new setlbmonitor_dispatcherportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// units2 is only a local parameter name. It fills the fourth slot just as units does in
		/// setlbmonitor_deviation, and it also becomes the request element name.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_interval(string monitorname, monitortypeEnum type, int interval, timeunitsEnum units2)
		{
			// For example, setlbmonitor_interval("m1", t, 5, u) sends {"m1", t, 5, u}. The count
			// and the unit stay separate on the wire, and the proxy converts neither of them.
			object[] results = this.Invoke("setlbmonitor_interval", new object[] { monitorname, type, interval, units2 });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_intervalAsync(string monitorname, monitortypeEnum type, int interval, timeunitsEnum units2)
		{
			this.setlbmonitor_intervalAsync(monitorname, type, interval, units2, null);
		}

		public void setlbmonitor_intervalAsync(string monitorname, monitortypeEnum type, int interval, timeunitsEnum units2, object userState)
		{
			if (this.setlbmonitor_intervalOperationCompleted == null)
			{
				this.setlbmonitor_intervalOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_intervalOperationCompleted);
			}
			// The argument order here must stay the same as in the synchronous method, or the two
			// paths would send different requests.
			this.InvokeAsync("setlbmonitor_interval", new object[] { monitorname, type, interval, units2 }, this.setlbmonitor_intervalOperationCompleted, userState);
		}

		private void Onsetlbmonitor_intervalOperationCompleted(object arg)
		{
			if (this.setlbmonitor_intervalCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_intervalCompleted(this, new setlbmonitor_intervalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// Follows the same count-plus-unit shape as interval and deviation, with the local unit
		/// parameter named units3.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_resptimeout(string monitorname, monitortypeEnum type, int resptimeout, timeunitsEnum units3)
		{
			// resptimeout is a signed int with no client-side check, so zero or negative values
			// are sent as given.
			object[] results = this.Invoke("setlbmonitor_resptimeout", new object[] { monitorname, type, resptimeout, units3 });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_resptimeoutAsync(string monitorname, monitortypeEnum type, int resptimeout, timeunitsEnum units3)
		{
			this.setlbmonitor_resptimeoutAsync(monitorname, type, resptimeout, units3, null);
		}

		public void setlbmonitor_resptimeoutAsync(string monitorname, monitortypeEnum type, int resptimeout, timeunitsEnum units3, object userState)
		{
			if (this.setlbmonitor_resptimeoutOperationCompleted == null)
			{
				this.setlbmonitor_resptimeoutOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_resptimeoutOperationCompleted);
			}
			this.InvokeAsync("setlbmonitor_resptimeout", new object[] { monitorname, type, resptimeout, units3 }, this.setlbmonitor_resptimeoutOperationCompleted, userState);
		}

		private void Onsetlbmonitor_resptimeoutOperationCompleted(object arg)
		{
			if (this.setlbmonitor_resptimeoutCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_resptimeoutCompleted(this, new setlbmonitor_resptimeoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// resptimeoutthresh is a uint, so it cannot be negative at the call site. It has no unit
		/// argument, unlike resptimeout.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_resptimeoutthresh(string monitorname, monitortypeEnum type, uint resptimeoutthresh)
		{
			// The unsigned value is boxed into the array and serialized by position against this
			// method's uint parameter.
			object[] results = this.Invoke("setlbmonitor_resptimeoutthresh", new object[] { monitorname, type, resptimeoutthresh });
			return (simpleResult)results[0];
		}

		public void setlbmonitor_resptimeoutthreshAsync(string monitorname, monitortypeEnum type, uint resptimeoutthresh)
		{
			this.setlbmonitor_resptimeoutthreshAsync(monitorname, type, resptimeoutthresh, null);
		}

		public void setlbmonitor_resptimeoutthreshAsync(string monitorname, monitortypeEnum type, uint resptimeoutthresh, object userState)
		{
			if (this.setlbmonitor_resptimeoutthreshOperationCompleted == null)
			{
				this.setlbmonitor_resptimeoutthreshOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsetlbmonitor_resptimeoutthreshOperationCompleted);
			}
			// The result later reaches setlbmonitor_resptimeoutthreshCompleted through the cached
			// callback, together with the caller's userState.
			this.InvokeAsync("setlbmonitor_resptimeoutthresh", new object[] { monitorname, type, resptimeoutthresh }, this.setlbmonitor_resptimeoutthreshOperationCompleted, userState);
		}

		private void Onsetlbmonitor_resptimeoutthreshOperationCompleted(object arg)
		{
			if (this.setlbmonitor_resptimeoutthreshCompleted != null)
			{
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
				this.setlbmonitor_resptimeoutthreshCompleted(this, new setlbmonitor_resptimeoutthreshCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}

		/// <summary>
		/// retries takes a bare int, with no unit argument and no range check in the proxy.
		/// </summary>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:NSConfigAction", RequestNamespace = "urn:NSConfig", ResponseNamespace = "urn:NSConfig")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public simpleResult setlbmonitor_retries(string monitorname, monitortypeEnum type, int retries)
		{
			// Zero or negative retry counts are serialized and sent as given, and only the
			// server's answer in results[0] shows whether the value was accepted.
			object[] results = this.Invoke("setlbmonitor_retries", new object[] { monitorname, type, retries });
			return (simpleResult)results[0];
		}

		/// <summary>
		/// Starts the retries update without caller state, so its completion cannot be matched to a
		/// request by UserState.
		/// </summary>
		public void setlbmonitor_retriesAsync(string monitorname, monitortypeEnum type, int retries)
		{
			// Passes null as the userState argument of the overload that takes one.
			this.setlbmonitor_retriesAsync(monitorname, type, retries, null);
		}
	}
}
