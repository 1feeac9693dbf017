/*
 * Wraps a COM or redirection object behind a remoting transparent proxy typed as the interface, so
 * every call made through that proxy arrives at Invoke, is traced, and is replayed by reflection
 * on the wrapped object. Create must be used rather than the constructor, because it caches the
 * transparent proxy that callers read through Proxy. The object starts with one reference; AddRef
 * and Release change the count under a lock, and the Release that reaches zero frees the COM
 * object and drops both cached references. An exception thrown by the wrapped object passes
 * through the optional handler and then goes back to the caller in a ReturnMessage.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Activation;
using System.Collections.Generic;

namespace Obrotro.CpsSdk.Connections
{
    /// <summary>
    /// Reference counted proxy class for com interfaces
    /// part of ConnectionManager
    /// </summary>
    internal class ComInterfaceProxy : RealProxy
    {
        /// <summary>
        /// The object that calls are forwarded to; it is set to null once the count reaches zero.
        /// </summary>
        private object m_rawInterface;
        /// <summary>
        /// cached copy of proxy recieved from GetTransparentProxy for reference counting
        /// </summary>
        private object m_proxyInterface;
        private Type m_itfType;
        /// <summary>
        /// Given this proxy and the exception the target threw, it returns the exception the caller
        /// will see; when it is null the target's exception is passed on unchanged.
        /// </summary>
        private ExceptionHandler m_excHandler;

        /// <summary>
        /// reference count, guarded by m_refCountLock
        /// </summary>
        private uint m_refCount = 1;
        private object m_refCountLock = new object();

        /// <summary>
        /// list of thread ids we have set the com security on the proxy for
        /// </summary>
        private List<int> m_threadIdsComSecuritySetFor = new List<int>(); 

        /// <summary>
        /// base(itfType) makes the transparent proxy implement itfType; a null object is rejected
        /// at once, but itfType and the handler are not checked.
        /// </summary>
        protected ComInterfaceProxy(object itf, Type itfType, ExceptionHandler exceptionHandler)
            : base(itfType)
        {
            if (itf == null) { throw new ArgumentNullException(); }
            
            m_rawInterface = itf;
            m_itfType = itfType;
            m_excHandler = exceptionHandler;
        }

        internal static ComInterfaceProxy Create(object itf, Type itfType, ExceptionHandler exceptionHandler)
        {
            ComInterfaceProxy proxy = new ComInterfaceProxy(itf, itfType, exceptionHandler);
            // The transparent proxy is cached here so every holder shares the one proxy instance
            // that the reference count applies to.
            proxy.m_proxyInterface = proxy.GetTransparentProxy();
            return proxy;
        }

        public object Proxy { get { return m_proxyInterface; } }
        public Type InterfaceType { get { return m_itfType; } }

        internal uint AddRef()
        {
            uint refCount;
            lock (m_refCountLock)
            {
                // Once the count has reached zero the wrapped object is gone, so AddRef cannot
                // revive it.
                if (m_refCount == 0) { throw new System.InvalidOperationException(); }

                m_refCount++;
                refCount = m_refCount;
            }

            return refCount;
        }

        internal uint Release()
        {
            uint refCount;
            lock (m_refCountLock)
            {
                if (m_refCount == 0) { throw new System.InvalidOperationException(); }
                m_refCount--;
                if (m_refCount == 0)
                {
                    // Release all comobject references
                    if (Marshal.IsComObject(m_rawInterface))
                    {
                        // ReleaseComObject returns the remaining wrapper count, so looping until
                        // it returns zero drops every reference this process holds; a count of 3
                        // takes three calls.
                        while (Marshal.ReleaseComObject(m_rawInterface) > 0)
                        {
                        }
                    }

                    m_rawInterface = null;
                    m_proxyInterface = null;
                }
                // The value is copied inside the lock so it matches this call's decrement even if
                // another thread changes the count straight after.
                refCount = m_refCount;
            }
            return refCount;
        }

        public override IMessage Invoke(IMessage message)
        {
            if (message is IMethodCallMessage)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;

                // Extract Name, Args, etc
                string methodName = call.MethodName;
                object[] args = call.Args;

                object localRetVal = null;

                Obrotro.CpsSdk.Diagnostics.Tracer.Instance.TraceEntryExit("COMMS: {0}.{1} Called", m_itfType.Name, methodName);

                try
                {
                    // Call the method on the raw interface
                    MethodInfo methodInfo = m_itfType.GetMethod(methodName) ?? (MethodInfo)call.MethodBase;
                    localRetVal = methodInfo.Invoke(m_rawInterface, args);
                }
                catch (TargetInvocationException exc)
                {
                    // Reflection wraps whatever the target throws in TargetInvocationException, so
                    // the inner exception is the real failure; other exception types thrown by
                    // Invoke are not caught here.
                    Exception localExc = null;
                    
                    if (m_excHandler != null)
                    {
                        localExc = m_excHandler(this, exc.InnerException);
                    }
                    else
                    {
                        localExc = exc.InnerException;
                    }

                    Obrotro.CpsSdk.Diagnostics.Tracer.Instance.TraceEntryExit("COMMS: {0}.{1} threw exception: '{2}'", m_itfType.Name, methodName, exc);
                    // A ReturnMessage built from an exception makes the transparent proxy throw
                    // that exception in the caller.
                    return new ReturnMessage(localExc, call);
                }

                Obrotro.CpsSdk.Diagnostics.Tracer.Instance.TraceEntryExit("COMMS: {0}.{1} returned.", m_itfType.Name, methodName);

                // Passing args back as the out arguments lets values that the target wrote into
                // ref and out parameters reach the caller.
                return new ReturnMessage(localRetVal, args, args.Length, null, call);
            }
            else
            {
                // Messages that are not method calls are not handled and yield null.
                return null;
            }
        }

        public void SetComSecurityForCallingThread(Credentials creds)
        {
            // Impersonation is applied at most once per managed thread id, and the id is recorded
            // only after SetImpersonation returns, so a call that throws is tried again on the
            // next request from that thread.
            int tid = System.Threading.Thread.CurrentThread.ManagedThreadId;
            if (!m_threadIdsComSecuritySetFor.Contains(tid))
            {
                ComUtil.SetImpersonation(m_rawInterface, m_itfType, creds);
                m_threadIdsComSecuritySetFor.Add(tid);
            }
        }
    }
}
