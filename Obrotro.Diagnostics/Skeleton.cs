namespace Obrotro.Diagnostics { public class Trace { public Trace(System.Type t){} } public class TraceModule {} public class TracingModuleAttribute : System.Attribute { public TracingModuleAttribute(string a, string b){} } }
namespace Obrotro.Diagnostics.Recorder.Cdf { public class Placeholder {} }
